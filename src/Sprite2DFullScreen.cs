/*
 * Keeps any attached Sprite2D and SpriteTextureMap2D sized to the whole screen. Start caches
 * whichever of the two components exist and resizes them, and Update repeats this every frame so
 * that a change in screen size is followed. setSize is called only when the size differs.
 */
using UnityEngine;

public class Sprite2DFullScreen : ObjBase
{
	private Sprite2D spr2D = null;
	private SpriteTextureMap2D sprTex = null;
	
	void Start()
	{
		spr2D = GetComponent<Sprite2D>();
		sprTex = GetComponent<SpriteTextureMap2D>();
		
		if(spr2D != null)
		{
			resize2D(spr2D);
		}
		if(sprTex != null)
		{
			resizeTex(sprTex);
		}
	}
	
	void resize2D(Sprite2D spr)
	{
		Vector2 fullSize = getFullSize();
		if(fullSize != spr.Size)
		{
			spr.setSize(fullSize);
		}
	}
	void resizeTex(SpriteTextureMap2D spr)
	{
		Vector2 fullSize = getFullSize();
		if(fullSize != spr.getSize())
		{
			spr.setSize(fullSize);
		}
	}
	
	Vector2 getFullSize()
	{
		// The top-right screen corner is converted to world space, and its x and y are used
		// directly as the width and height.
		Vector3 topRight = TouchObject.screenToWorld3(new Vector3(Screen.width, Screen.height, 0));
		
		return new Vector2(topRight.x, topRight.y);
	}
	
	void Update()
	{
		if(spr2D != null)
		{
			resize2D(spr2D);
		}
		if(sprTex != null)
		{
			resizeTex(sprTex);
		}
	}
}
