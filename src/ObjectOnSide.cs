/*
 * In Start, snaps the object to a screen edge chosen by alignX and alignY, converting half the
 * screen size to world units with screenToWorldX. An axis set to NONE keeps its current
 * coordinate.
 */
using UnityEngine;

public class ObjectOnSide : TouchObject {

	public enum AlignX { NONE, LEFT, RIGHT } 
	public enum AlignY { NONE, BOTTOM, TOP }

	public AlignX alignX = AlignX.NONE;
	public AlignY alignY = AlignY.NONE;
	
	private float screen2World(float xy) {
		return screenToWorldX(xy);
	}
		
	// Use this for initialization
	void Start () {
		
		float sx = screen2World(Screen.width/2f);
		// The height also goes through the same x conversion.
		float sy = screen2World(Screen.height/2f);
		
		Vector3 pos = transform.position;
		
		switch(alignX) {
		case AlignX.LEFT: pos.x = -sx; break;
		case AlignX.RIGHT: pos.x = sx; break;
		}

		switch(alignY) {
		case AlignY.BOTTOM: pos.y = -sy; break;
		case AlignY.TOP: pos.y = sy; break;
		}
		
		transform.position = pos;
	}
}
