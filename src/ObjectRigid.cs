/*
 * Applies a torque about the z axis on touch, at most once per delayAnimation seconds.
 */
using UnityEngine;

[RequireComponent (typeof (Rigidbody))]

public class ObjectRigid : TouchObject {
    public float torqueForce = 10f;
	public float delayAnimation = 0;

	float dTime = 0;

	protected override void onTouchAction(){
		if(dTime>=delayAnimation){
			GetComponent<Rigidbody>().AddTorque(0, 0, torqueForce);	
			dTime = 0;
			print ("rigid torqued");
		}
	}

	protected override void Update_This (){
        // dTime is clamped at delayAnimation, so it reaches the threshold and stays there until
        // the next torque resets it.
        dTime = Mathf.Min (dTime+ Time.deltaTime, delayAnimation);
	}
}
