/*
 * Pins a SpriteTextureGUI to a screen edge once, in Start. x is taken from alignX and y from
 * alignY, in screen pixels with the origin at bottom-left; NONE leaves that axis at 0.
 */
using UnityEngine;

public class SpriteGuiOnSide : SpriteTextureGUI
{
	public enum AlignY
	{
		NONE,
		BOTTOM,
		TOP
	}
	public enum AlignX
	{
		NONE,
		LEFT,
		RIGHT
	}
	public AlignX alignX = AlignX.NONE;
	public AlignY alignY = AlignY.NONE;
	
	private Vector2 lastPos;
	
	
	void Start()
	{
		SetPosition(getPos());
	}
	
	private Vector2 getPos()
	{
		Vector2 pos = Vector2.zero;
		switch(alignX)
		{
		case AlignX.LEFT:
			pos.x = 0;
			break;
		case AlignX.RIGHT:
			pos.x = Screen.width;
			break;
		}
		switch(alignY)
		{
		case AlignY.TOP:
			pos.y = Screen.height;
			break;
		case AlignY.BOTTOM:
			pos.y = 0;
			break;
		}
		return pos;
	}
}
