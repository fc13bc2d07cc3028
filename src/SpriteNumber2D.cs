/*
 * Shows a non-negative integer as digit sprites, one GameObject per decimal place in sprs, with
 * index 0 holding the ones digit. setValue removes sprites for places the value no longer has,
 * then reuses or creates one sprite per digit. Each lower digit sits one sprite width right of the
 * next higher digit and is made its child. The highest digit is attached to this object and
 * shifted left by half of getOffset. setPrefixName rebuilds the current value with another digit
 * set.
 */
using UnityEngine;

public class SpriteNumber2D : ObjBase
{
	private GameObject[] sprs = new GameObject[50];
	private string prefix = "num-";
	private int currValue = -1;

	void Awake()
	{
	}

	private GameObject updateDigit(int n, int v)
	{
		GameObject go = null;
		if(n < sprs.Length)
		{
			if(sprs[n] != null)
			{
				go = sprs[n];
				SpriteTextureMap2D m = go.GetComponent<SpriteTextureMap2D>();
				m.setPictureName(prefix + v.ToString() + ".png");
			}
			else
			{
				sprs[n] = ResourceManager.createSprite("interface", prefix + v.ToString());
				go = sprs[n];
			}
		}
		return go;
	}
	
	private void clearDigit(int n)
	{
		if(n < sprs.Length && n > 0) // n>0 - 0 always alive if exist
		{
			GameObject go = sprs[n];
			if(go != null)
			{
				Delete(go);
			}
			sprs[n] = null;
		}
	}

	public void setValue(int n)
	{
		if(n == 0)
		{
			Clear();
		}

		currValue = n;

		GameObject last = null;
		Vector3 step = new Vector3(1, 0, 0);
		
		if(n > 0)
		{
			// p is the digit count when n is not a power of ten. For 345, ceil(2.54) gives 3, so
			// places 3 and up are cleared. For 100, log10 is exactly 2, so place 2 is cleared too
			// and then recreated by the loop below.
			int p = (int)(Mathf.Ceil(Mathf.Log10(n)));
			for(int i = p; i < sprs.Length; i++)
			{
				clearDigit(i);
			}
		}
		
		if(n == 0)
		{
			last = updateDigit(0, 0);
		}
		else
		{
			for(int i = 0; n >= Mathf.Pow(10, i); i++)
			{
				float magn = Mathf.Pow(10, i + 1);
				// Extracts digit i. For n=345 and i=1, magn is 100, 345 mod 100 is 45, and
				// floor(45/10) gives 4.
				float k = Mathf.Floor((n - Mathf.Floor(n / magn) * magn) / Mathf.Pow(10, i));
				GameObject go = updateDigit(i, (int)(k));
				if(last != null)
				{
					last.transform.position = go.transform.position + step * PUBLIC.getSpriteSize(go).x;
					last.transform.parent = go.transform;
				}
				last = go;
			}
		}
		// When the loop finishes, last is the highest digit, which is the root of the whole chain.
		last.transform.position = transform.position;
		last.transform.parent = transform;
		last.transform.localPosition = new Vector3(-getOffset().x / 2, 0, 0);
	}
	
	public void setPrefixName(string prefix)
	{
		this.prefix = prefix;
		if(currValue >= 0)
		{
			Clear();
			setValue(currValue);
		}
	}
	
	public void Clear()
	{
		for(int i = 0; i < sprs.Length; i++)
		{
			if(sprs[i] != null)
			{
				Delete(sprs[i]);
			}
		}
	}
	
	public Vector2 getOffset()
	{
		Vector2 res = Vector2.zero;
		for(int i = 1; i < sprs.Length; i++) // 0-sprite always in size
		{
			if(sprs[i] != null)
			{
				GameObject go = sprs[i];
				SpriteTextureMap2D m = go.GetComponent<SpriteTextureMap2D>();
				res.x += m.getSize().x;
				res.y = Mathf.Max(res.y, m.getSize().y);
			}
		}
		return res;
	}

	public Vector2 getSize()
	{
		Vector2 res = Vector2.zero;
		for(int i = 0; i < sprs.Length; i++) // 0-sprite always in size
		{
			if(sprs[i] != null)
			{
				GameObject go = sprs[i];
				SpriteTextureMap2D m = go.GetComponent<SpriteTextureMap2D>();
				res.x += m.getSize().x;
				res.y = Mathf.Max(res.y, m.getSize().y);
			}
		}
		return res;
	}
}
