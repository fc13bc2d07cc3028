/*
 * Turns a building made of child objects into a stack of explodable pieces that collapse from the
 * bottom up. Init collects the children and sorts them by height. It gives each one a collider, a
 * rigidbody (except the lowest) and an ObjectExplosion3D whose tap message carries the piece's
 * index. CatchMessage decodes that message and empties the piece's slot. It then wakes the pieces
 * above, pushes the one directly above and reports progress. The building is marked for removal
 * once the number of destroyed pieces reaches the total.
 */
using UnityEngine;
using System.Collections;

public class ObjectBuildingLarge : ObjectBuilding {

	public AudioClip impulseAudio;

	protected static string TOUCH_MSG = "BUILDING_TOUCH_MESSAGE";

	private string touchMessage;
	private int itemCount;

	protected override void Init()
	{
		float yMin = float.MaxValue;
		touchMessage = TOUCH_MSG + GetInstanceID();
		items = new ArrayList();
		for(int i=0; i<transform.childCount; i++)
		{
			items.Add(transform.GetChild(i).gameObject);
		}
		// This is an exchange sort into ascending world y, and it tracks the lowest y along the
		// way. With a single child the loop never runs and yMin stays float.MaxValue, so the last
		// loop clears groundTag on that child.
		for(int i=0; i<items.Count-1; i++)
		{
			for(int j=i+1; j<items.Count; j++)
			{
				GameObject obj1 = (GameObject)items[i];
				GameObject obj2 = (GameObject)items[j];
				yMin = Mathf.Min(yMin, Mathf.Min(obj1.transform.position.y, obj2.transform.position.y));
				if(obj1.transform.position.y > obj2.transform.position.y)
				{
					items[i] = obj2;
					items[j] = obj1;
				}
			}
		}
		for(int i=0; i<items.Count; i++)
		{
			GameObject objI = (GameObject)items[i];
			if(objI.GetComponent<Collider>() == null) addCollider(objI);
			// Index 0, the lowest piece, gets no added rigidbody and stays in place as the base
			// unless it already had one.
			if(objI.GetComponent<Rigidbody>() == null && i > 0)
			{
				addRigidBody(objI);
			}
			if(objI.GetComponent<Rigidbody>() != null)
			{
				objI.GetComponent<Rigidbody>().Sleep();
			}
			ObjectExplosion3D ex = objI.GetComponent<ObjectExplosion3D>();
			if(ex == null) ex = objI.AddComponent<ObjectExplosion3D>();
			if(explosionName != null) ex.explosionName = explosionName;
			if(ex.pieceName == null)
			{
				ex.pieceName = pieceName;
				ex.pieceNFrom = pieceNFrom;
				ex.pieceNTo = pieceNTo;
			}
			ex.pieceNumber = pieceNumber;
			ex.pieceLifeTime = pieceLifeTime;
			// The format is "<touchMessage>:<index>", which CatchMessage splits back into the slot
			// index.
			ex.onTapMessage = touchMessage + ":" + i;
		}
		for(int i=0; i<items.Count; i++)
		{
			GameObject objI = (GameObject)items[i];
			// Pieces at the lowest starting height have groundTag cleared.
			if(objI.transform.position.y <= yMin)
			{
				ObjectExplosion3D explosion = objI.GetComponent<ObjectExplosion3D>();
				if(explosion != null) explosion.groundTag = null;
			}
		}
	}

	private void addCollider(GameObject obj)
	{
		// The box is fitted by Unity, then size and center are rounded to one decimal, e.g. 2.347
		// becomes 2.3.
		BoxCollider col = obj.AddComponent<BoxCollider>();
		Vector3 v;
		v = col.size;
		v.x = Mathf.Round(v.x*10)/10;
		v.y = Mathf.Round(v.y*10)/10;
		v.z = Mathf.Round(v.z*10)/10;
		col.size = v;
		v = col.center;
		v.x = Mathf.Round(v.x*10)/10;
		v.y = Mathf.Round(v.y*10)/10;
		v.z = Mathf.Round(v.z*10)/10;
		col.center = v;
	}

	private void activate(int n)
	{
		// Index 0 is never activated, and emptied slots are skipped.
		if(n > 0 && n < items.Count && items[n] != null)
		{
			GameObject obj = (GameObject)items[n];
			if(obj != null)
			{
				if(obj.GetComponent<Rigidbody>() != null)
				{
					obj.GetComponent<Rigidbody>().WakeUp();
				}
				// This runs only when every lower slot is empty, so this piece is now the bottom.
				// It and every piece within 0.1 of its height have groundTag cleared.
				if(!previousExist(n))
				{
					ObjectExplosion3D explosion = obj.GetComponent<ObjectExplosion3D>();
					if(explosion != null) explosion.groundTag = null;
					for(int i=0; i<items.Count; i++)
					{
						GameObject objI = (GameObject)items[i];
						if(objI != null)
						{
							if(Mathf.Abs(objI.transform.position.y - obj.transform.position.y) < 0.1f)
							{
								explosion = objI.GetComponent<ObjectExplosion3D>();
								if(explosion != null) explosion.groundTag = null;
							}
						}
					}
				}
			}
		}
	}

	private void addForce(GameObject obj)
	{
		if(obj != null && obj.GetComponent<Rigidbody>() != null)
		{
			// The direction is random sideways with an upward y between 0.5 and 1, then scaled by
			// 500000.
			Vector3 v = new Vector3(Random.Range(-1.0f, 1.0f), Random.Range(0.5f, 1.0f), Random.Range(-1.0f, 1.0f));
			obj.GetComponent<Rigidbody>().AddForce(v*500000);
		}
	}

	private bool previousExist(int n)
	{
		bool result = false;
		// Returns true when any slot below n still holds an object.
		for(int i=0; i<n; i++)
		{
			if(items[i] != null)
			{
				result = true;
			}
		}
		return result;
	}

	protected override bool isAudioPlay()
	{
		bool result = false;
		// The loop stops at the first child whose AudioSource is playing.
		for(int i=0; (i<transform.childCount) && !result; i++)
		{
			GameObject obj = transform.GetChild(i).gameObject;
			if(obj != null && obj.GetComponent<AudioSource>() != null && obj.GetComponent<AudioSource>().isPlaying)
			{
				result = true;
			}
		}
		return result;
	}

	protected override void CatchMessage(string message)
	{
		if(message != null && message.Length > 0 && touchMessage != null && message.StartsWith(touchMessage + ":"))
		{
			string[] msg = message.Split(new char[]{':'});
			int index = int.Parse(msg[1]);
			// The slot is set to null rather than removed, so the indices baked into the other
			// pieces' messages stay valid.
			items[index] = null;
			for(int i=index+1; i<items.Count; i++)
			{
				GameObject obj = (GameObject)items[i];
				activate(i);
				// Only the piece directly above gets the push; addForce ignores it if that slot is
				// already empty.
				if(i==index+1) addForce(obj);
			}
			itemCount++;
			if(countAction != null)
			{
				// Each call reports one piece's share, e.g. 4 pieces give 0.25.
				float rate = 1.0f / items.Count;
				countAction(rate);
			}
			// After as many tap messages as there are pieces, onDestroyMessage is sent and toKill
			// is set.
			if(itemCount >= items.Count)
			{
				SendMessage(onDestroyMessage);
				toKill = true;
			}
		}
	}
}
