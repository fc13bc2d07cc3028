/*
 * Forwards taps and slides on a child to its parent dial, setting the starting touch on tap and
 * rotating on slide; setParentRotor must run before any touch.
 */
using UnityEngine;

public class ObjectRotorChild : TouchObject {

	ObjectRotor parentRotor;

	public void setParentRotor(ObjectRotor parentRotor){
		this.parentRotor = parentRotor;
	}

	protected override void onTapAction (){
		parentRotor.setLastTouch(getTouchPoint());
	}

	protected override void onSlideAction (Vector2 delta){
		parentRotor.setRotation(getTouchPoint());
	}
}
