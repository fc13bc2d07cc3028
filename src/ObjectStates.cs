/*
 * Keeps one state prefab from Resources under this object, starting with baseStateName. A message
 * that matches an entry in stateSwitchMessages loads the prefab at the same index in stateNames.
 * After stateDuration seconds in any other state, Update returns to the base state. Each swap
 * deletes the old instance first and resets the timer.
 */
using UnityEngine;

public class ObjectStates : ObjBase {
  public float stateDuration = 1f;

	public string baseStateName;
	public string[] stateNames;
	public string[] stateSwitchMessages;

	private GameObject state;
	private string currentStateName;
	private float dTime;

  private void Start () {
    if (transform.childCount > 0) {
      state = transform.GetChild(0).gameObject;
    }
    if (state != null) {
      deleteState(state);
    }
    state = getState(baseStateName);
    currentStateName = baseStateName;
  }

	private void Update () {
		dTime += Time.deltaTime;
		// The timer always runs but only matters outside the base state, and each switch message
		// restarts it.
		if ((currentStateName != baseStateName) && (dTime >= stateDuration)) {
			updateState(baseStateName);
		}
	}

	protected override void CatchMessage(string message) {
		string stateName = null;
		// The loop does not break, so when several entries match, the last one wins.
		for (int i = 0; i < stateSwitchMessages.Length; i++) {
			if (stateSwitchMessages[i] == message) {
				stateName = stateNames[i];
			}
		}
		if (stateName != null) {
			updateState(stateName);
		}
	}

	void updateState(string stateName) {
      deleteState(state);
	    state = getState(stateName);
      currentStateName = stateName;
	    dTime = 0;
	}

	GameObject getState(string stateName) {
	    GameObject st = null;
		GameObject prefab = Resources.Load(stateName) as GameObject;
		if (prefab != null) {
			st = Instantiate(prefab, transform.position, transform.rotation);
			st.transform.parent = gameObject.transform;
		}
  		return st;
  	}

	void deleteState(GameObject obj) {
    Delete (obj);
	}
}
