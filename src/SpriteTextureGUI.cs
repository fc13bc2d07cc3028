/*
 * Draws one named frame from a texture atlas with immediate-mode GUI at a cached screen position,
 * and reports taps inside the drawn rectangle. Each instance adds itself to a static list on Awake
 * and removes itself on OnDestroy. The list is kept sorted by Layer, so RedrawAll draws lower
 * layers first and higher layers paint over them. The atlas lookup (texMap, mapItem) comes from
 * the atlas name and pictureName and is refreshed lazily when missing. SetPosition and SetActive
 * both cascade to child GUI sprites.
 */
using UnityEngine;
using System;
using System.Collections;

[ExecuteInEditMode()]
[AddComponentMenu("Sprites/SpriteTextureGUI")]
public class SpriteTextureGUI : ObjBase
{
	// --- internal --- //
	public static SpriteTextureGUIManager manager = null;

	// --- inspector --- //
	[SerializeField] private UnityEngine.Texture textureAtlas = null;
	[SerializeField] private string pictureName = "none.png";
	[SerializeField] private int layer = 0;

	/// <summary>
	/// Stored as a fraction of size, where 0.5 means the centre. The Zero getter scales it: a size
	/// of (200,100) gives (100,50). The setter divides by size and does nothing if either size
	/// component is 0.
	/// </summary>
	[SerializeField] private Vector2 zero = 0.5f * Vector2.one;
	/// <summary>
	/// GetRectPosition adds this raw value times the transform scale, in pixels. setZeroOffset and
	/// getZeroOffset use the raw value, while the ZeroOffset property converts it through size.
	/// </summary>
	[SerializeField] private Vector2 zeroOffset = Vector2.zero;
	
	[SerializeField] private bool rescale = false;
	
	private TextureMapPlist texMap = null;
	private TextureMapItem mapItem = null;
	private Vector2 size = Vector2.one;

	public Vector2 Zero
	{
		get
		{
			return Vector2.Scale(zero, size);
		}
		set
		{
			if(size.x != 0 && size.y != 0)
			{
				zero = new Vector2(value.x / size.x, value.y / size.y);
			}
		}
	}
	
	public Vector2 ZeroOffset
	{
		get
		{
			return Vector2.Scale(zeroOffset, size);
		}
		set
		{
			if(size.x != 0 && size.y != 0)
			{
				zeroOffset = new Vector2(value.x / size.x, value.y / size.y);
			}
		}
	}
	
	public void setZeroOffset(Vector2 offset)
	{
		zeroOffset = offset;
	}
	
	public Vector2 getZeroOffset()
	{
		return zeroOffset;
	}
	
	public bool Rescale
	{
		get
		{
			return rescale;
		}
		set
		{
			rescale = value;
		}
	}
	
	public int Layer
	{
		get
		{
			return layer;
		}
		set
		{
			layer = value;
			AddItem(this);
		}
	}

	protected Vector2 position = Vector2.zero;

	public Texture TextureAtlas
	{
		get
		{
			return textureAtlas;
		}
		set
		{
			SetTextureData(value);
			// AddItem does not add a duplicate here, but it does re-sort the list by layer.
			AddItem(this);
		}
	}
	
	private string lastPictureName = null;
	
	public string PictureName
	{
		get
		{
			return pictureName;
		}
		set
		{
			pictureName = value;
			// lastPictureName holds the last name applied through setPictureName, so assigning the
			// same name again skips the atlas lookup.
			if(pictureName != lastPictureName)
			{
				setPictureName(pictureName);
				AddItem(this);
			}
		}
	}
	
	protected Vector3 lastPositionWorld = Vector3.zero;

	void Awake()
	{
		AddItem(this);
		SetTextureData();
		UpdatePosition();
	}
	
	void OnDestroy()
	{
		DelItem(this);
	}

	protected virtual void Update_This()
	{
	}

    public string onTapMessage;

	protected virtual void onTapAction()
	{
	}
	
	public System.Action<int> onTapActionExtern = null;
	
	void Update() 
	{
		if(!frozen)
		{
			if(isActive)
			{
				Update_This();
				
				// No press edge is detected: while the touch point stays inside the rect, the tap
				// fires on every frame.
				if(IsTouched(TouchObject.getTouchPointScreen()))
				{
					if(onTapActionExtern != null)
					{
						onTapActionExtern(gameObject.GetInstanceID());
					}
					
					onTapAction();
					// This uses Unity's default RequireReceiver option, so a component on this
					// GameObject must have a method with this name.
					SendMessage(onTapMessage);
				}
			}
		}
	}
	
	void OnGUI()
	{
	}
	
	public void Redraw()
	{
		Redraw(GetPosition());
	}
	
	/// <summary>
	/// GUI.DrawTextureWithTexCoords works only during an OnGUI pass, so Redraw and RedrawAll must
	/// be called from one.
	/// </summary>
	private void Redraw(Vector2 pos)
	{
		if(isActive)
		{
			if(textureAtlas != null)
			{
				if(mapItem == null || texMap == null)
				{ // update Item accordingly to pictureName
					SetTextureData();
				}
				
				Texture tex = textureAtlas;
				
				if(mapItem != null)
				{
					float aX = mapItem.textureRect.x / tex.width;
					float aY = mapItem.textureRect.y / tex.height;
					float aW = mapItem.textureRect.width / tex.width;
					float aH = mapItem.textureRect.height / tex.height;
					
					// Atlas rects are measured from the top while UV coordinates start at the
					// bottom. For example, aY=0 and aH=0.25 map to v from 0.75 to 1.
					Rect texRect = new Rect(aX, 1.0f - aY - aH, aW, aH);
					
                    GUI.DrawTextureWithTexCoords(GetRectPosition(pos), tex, texRect, true);
                }
			}
		}
	}
	
	public static Vector2 CalcPosition(GameObject obj)
	{
		return Camera.main.WorldToScreenPoint(obj.transform.position);
	}
	
	public Vector2 CalcPosition()
	{
		return CalcPosition(gameObject);
	}
	
	public Vector3 GetPositionWorld()
	{
		return Camera.main.ScreenToWorldPoint(position);
	}
	
	public Vector2 GetPosition()
	{
		return position;
	}
	
	public void UpdatePosition()
	{
		SetPosition(CalcPosition());
	}

	public Rect GetRectPosition()
	{
		return GetRectPosition(GetPosition());
	}

	public Rect GetRectPosition(Vector2 pos)
	{
		if(mapItem != null)
		{
			Vector2 scale = new Vector2(transform.localScale.x, transform.localScale.y); 
			
			if(rescale)
			{
				// Scales relative to a 1024-pixel-wide reference, so a 2048-wide screen doubles
				// the size.
				scale *= Screen.width / 1024.0f;
			}
			
			float width = scale.x * mapItem.spriteSize.x;
			float height = scale.y * mapItem.spriteSize.y;

			// The rect is centred on pos, and y is flipped because GUI y grows downward. With pos
			// (100,100), a screen height of 600, a 40x20 sprite, scale 1 and no offset, the result
			// is Rect(80, 490, 40, 20).
			return new Rect(pos.x - width / 2 + zeroOffset.x * scale.x, Screen.height - pos.y - height / 2 - zeroOffset.y * scale.y, width, height);
		}
		
		return new Rect();
	}
	
	public void SetPosition(Vector2 pos)
	{
		// Children keep their own cached positions, so they are shifted by the delta; each child
		// then recurses into its own children.
		Vector2 dpos = pos - position;
		position = pos;
		
		if(transform.childCount > 0)
		{
			for(int i = 0; i < transform.childCount; i++)
			{
				SpriteTextureGUI[] guis = transform.GetChild(i).gameObject.GetComponents<SpriteTextureGUI>();
				
				if(guis != null)
				{
					foreach(SpriteTextureGUI gui in guis)
					{
						gui.SetPosition(gui.GetPosition() + dpos);
					}
				}
			}
		}
	}

	public bool IsTouched(Vector2 posScreen)
	{
		// The touch point comes in bottom-up screen coordinates and is flipped to match the
		// top-down GUI rect.
		posScreen.y = Screen.height - posScreen.y;
		Rect r = GetRectPosition();
		
		if(posScreen.x >= r.xMin && posScreen.x <= r.xMax && posScreen.y >= r.yMin && posScreen.y <= r.yMax)
		{
			return true;
		}
		
		return false;
	}

	// --- Texture data --- //
	
	private Vector2 TextureSize
	{
		get
		{
			if(mapItem != null)
			{
				return mapItem.spriteSize;
			}
			return Vector2.zero;
		}
	}
	
	private void SetTextureData()
	{
		SetTextureData(textureAtlas);
	}
	
	private void SetTextureData(Texture tex)
	{
		if(tex != null)
		{
			textureAtlas = tex;
			// The atlas is found by texture name, and pictureName is then looked up inside it.
			texMap = ResourceManager.getAtlas(textureAtlas.name);
			if(pictureName != null)
			{
				mapItem = texMap.getItem(pictureName);
			}
			else
			{
				mapItem = null;
			}
		}
		else
		{
			textureAtlas = null;
			texMap = null;
			mapItem = null;
		}
	}
	
	private void setZero()
	{
		Vector2 offset = Vector2.zero;
		if(mapItem != null)
		{
			offset = mapItem.spriteOffset;
		}
		Zero = new Vector2(size.x / 2 - offset.x, size.y / 2 - offset.y);
		
	}
	
	// --- Common --- //

	private bool isActive = true;
	
	public bool IsActive()
	{
		return isActive;
	}
	
	public void SetActive(bool active)
	{
		isActive = active;
		
		if(transform.childCount > 0)
		{
			for(int i = 0; i < transform.childCount; i++)
			{
				SpriteTextureGUI gui = transform.GetChild(i).gameObject.GetComponent<SpriteTextureGUI>();
				
				if(gui != null)
				{
					gui.SetActive(active);
				}
			}
		}
	}
	
	public void setPictureName(string str)
	{
		pictureName = str;
		lastPictureName = pictureName;
		SetTextureData();
	}
	
	public string getPictureName()
	{
		return pictureName;
	}
	
	public TextureMapPlist getTexMap()
	{
		if(texMap == null)
		{
			SetTextureData();
		}
		return texMap;
	}
	
	public TextureMapItem getMapItem()
	{
		if(mapItem == null)
		{
			SetTextureData();
		}
		return mapItem;
	}
	
	public Vector2 getSize()
	{
		return size;
	}
		
	public Vector2 getSourceSize()
	{
		Vector2 res = Vector2.zero;
		if(mapItem != null)
		{
			res = mapItem.spriteSourceSize;
		}
		return res;
	}
	
	public Vector2 getOffset()
	{
		Vector2 res = Vector2.zero;
		if(mapItem != null)
		{
			res = mapItem.spriteOffset;
		}
		return res;
	}

	public float getAlpha()
	{
		return GetComponent<Renderer>().material.color.a;
	}
	
	// --- static --- //
	
	private static SpriteTextureGUI[] list = null;
	
	public static void RedrawAll()
	{
		if(list != null && list.Length > 0)
		{
			for(int i = 0; i < list.Length; i++)
			{
				if(list[i] != null)
				{
					if(list[i].IsActive())
					{
						list[i].Redraw();
					}
				}
			}
		}
	}
	
	public static void AddItem(SpriteTextureGUI item)
	{
		if(list == null)
		{
			// Entries are compared by GameObject instance ID, so a second SpriteTextureGUI on the
			// same GameObject counts as already listed and is not added.
			list = new SpriteTextureGUI[]{item};
		}
		else
		{
			bool wasInList = false;
			foreach(SpriteTextureGUI li in list)
			{
				if(li != null && li.gameObject.GetInstanceID() == item.gameObject.GetInstanceID())
				{
					wasInList = true;
				}
			}
			
			if(!wasInList)
			{
				SpriteTextureGUI[] items = new SpriteTextureGUI[list.Length + 1];
				list.CopyTo(items, 0);
				items[items.Length - 1] = item;
			
				list = items;
			}
		}
		
		list = sortByLayer(list);
	}
	
	static private SpriteTextureGUI[] sortByLayer(SpriteTextureGUI[] list)
	{
		// Sorts ascending by Layer with exchange passes. Ties can change order: [A1,B1,C0] becomes
		// [C0,B1,A1].
		for(int i = 0; i < list.Length - 1; i++)
		{
			if(list[i] != null)
			{
				for(int j = i + 1; j < list.Length; j++)
				{
					if(list[j] != null && list[i].Layer > list[j].Layer)
					{
						SpriteTextureGUI tmp = list[i];
						list[i] = list[j];
						list[j] = tmp;
					}
				}
			}
		}
		return list;
	}
	
	static public void DelItem(int id)
	{
		if(list != null && list.Length > 0)
		{
			// Rebuilds the list without every entry on that GameObject, and drops null entries
			// along the way.
			ArrayList ar = new ArrayList();
			for(int i = 0; i < list.Length; i++)
			{
				if(list[i] != null && list[i].gameObject.GetInstanceID() != id)
				{
					ar.Add(list[i]);
				}
			}
			list = new SpriteTextureGUI[ar.Count];
			for(int i = 0; i < ar.Count; i++)
			{
				list[i] = (SpriteTextureGUI)ar[i];
			}
		}
	}
	
	static public void DelItem(SpriteTextureGUI item)
	{
		if(item != null)
		{
			DelItem(item.gameObject.GetInstanceID());
		}
	}
	
	private static bool Contains(SpriteTextureGUI item)
	{
		if(list != null)
		{
			for(int i = 0; i < list.Length; i++)
			{
				if(list[i] != null && list[i].gameObject.GetInstanceID() == item.gameObject.GetInstanceID())
				{
					return true;
				}
			}
		}
		return false;
	}
}
