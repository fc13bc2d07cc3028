/*
 * A cycling button that shows its state by switching the picture name on the SpriteTextureMap2D
 * fetched in Awake. Taps advance the state only while the component is enabled. The messages
 * onTapMessage + "-OFF" and "-ON" force state 0 or 1 directly.
 */
using UnityEngine;

public class ObjectButtonSprite : TouchObject {

	public string[] stateNames = {"off", "on"};

	int stateNum;
	SpriteTextureMap2D spr;

	void Awake()
	{
		spr = gameObject.GetComponent<SpriteTextureMap2D>();
	}

	protected override void onTapAction()
	{
		if(enabled) updateState();
	}

	private void updateState()
	{
		setState(stateNum + 1);
	}

	private void setState(int n)
	{
		stateNum = n;
		// The state wraps around, e.g. with two names 2 becomes 0.
		if(stateNum >= stateNames.Length) stateNum = 0;
		spr.setPictureName(stateNames[stateNum]);
	}

	public bool isPressed()
	{
		bool result = false;
		if(stateNum > 0) result = true;
		return result;
	}

	protected override void CatchMessage(string message)
	{
		if(message == onTapMessage + "-OFF")
		{
			setState(0);
		}
		if(message == onTapMessage + "-ON")
		{
			setState(1);
		}
	}

	private void deleteState(GameObject obj)
	{
		ObjBase.Delete(obj);
	}
}
