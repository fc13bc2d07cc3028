/*
 * A tap button that cycles through states, each shown by a prefab loaded from Resources under the
 * name in stateNames and placed as a child. Awake deletes any existing first child and spawns
 * state 0. Each tap deletes the current visual and spawns the next one, wrapping back to 0.
 */
using UnityEngine;

public class ObjectButton : TouchObject {

	public string[] stateNames = {"off", "on"};

	GameObject state;
	int stateNum;

	void Awake()
	{
		if(transform.childCount > 0) state = transform.GetChild(0).gameObject;
		if(state != null) deleteState(state);
		state = getState(0);
	}

	protected override void onTapAction()
	{
		updateState();
	}

	private void updateState()
	{
		stateNum ++;
		if(stateNum >= stateNames.Length) stateNum = 0;
		deleteState(state);
		state = getState(stateNum);
	}

	private GameObject getState(int n)
	{
		GameObject result = null;
		string s = stateNames[n];
		GameObject prefab = Resources.Load(s) as GameObject;
		// If the prefab is missing, no visual is shown for that state and state stays null.
		if(prefab != null)
		{
			result = Instantiate(prefab, transform.position, transform.rotation);
			result.transform.parent = gameObject.transform;
		}
		return result;
	}

	public bool isPressed()
	{
		bool result = false;
		// Pressed means any state other than the first.
		if(stateNum > 0) result = true;
		return result;
	}

	private void deleteState(GameObject obj)
	{
		ObjBase.Delete(obj);
	}
}
