/*
 * Puzzle view point whose goal is to turn every named rotor part back to its zero angle. init
 * finds the rotor parts under the skin and gives each one a disabled collider and an ObjectRotor3D
 * that starts at a random angle. It also attaches ObjectFollow to the linked parts so that each
 * one follows its rotor. Focusing in swaps this point's own collider for the rotor colliders so
 * that touches reach the rotors, and focusing out reverses that. onUpdate completes the point once
 * every rotor is within anglePrecision of zero.
 */
using UnityEngine;

/// <summary>
/// Все ротаторы должны быть доведены до поля.
/// </summary>
public class ViewPointRotateTo : ViewPoint {

	public Vector3 rotorAxis = Vector3.forward;
	public float rotorRate = 1.0f;
	/// <summary>
	/// Tolerance in degrees: a rotor counts as solved when the absolute value of GetCurrAngle is
	/// below this, so 2.5 passes with the default 3 but 3.0 does not.
	/// </summary>
	public float anglePrecision = 3.0f;
	public Vector2 touchAxis = Vector2.zero;
	
	// имена деталей ротаторов-----------
	public string[] rotorItemNames;
	// имена дочерних зависимых привязанных частей
	public string[] linkedItemNames;
	public bool meshCollider;
	/// <summary>
	/// When set, the linked parts are hidden in init and shown again on the first update in which
	/// the point is available.
	/// </summary>
	public bool hideLinkedOnUnavailable;
	
	// переменные ---------------------------
	private ObjectRotor3D[] rotors = null;
	private GameObject[] linkeds = null;
	private bool started = false;
	
	
	protected override void init () {
		isDone = false;
		initRotors();
		initLinkeds();
		
		if (hideLinkedOnUnavailable) {
			setLinkedsActive(false);
		}
	}
	
	void initRotors () {
		rotors = new ObjectRotor3D[rotorItemNames.Length];
		
		for (int i = 0; i < rotorItemNames.Length; i++) {
			GameObject rotorObj = ObjBase.findWithNameDeep(getSkin(), rotorItemNames[i]);
			
			// Colliders added here start disabled, and OnFocusIn switches them on only while this
			// point has focus.
			if (rotorObj.GetComponent<Collider>() == null) {
				if (meshCollider) {
					rotorObj.AddComponent<MeshCollider>();
				}
				else {
					rotorObj.AddComponent<BoxCollider>();
				}
				
				rotorObj.GetComponent<Collider>().enabled = false;
			}
			
			
			rotors[i] = rotorObj.GetComponent<ObjectRotor3D>();
			if (rotors[i] == null) {
				rotors[i] = rotorObj.AddComponent<ObjectRotor3D>();
			}
			
			rotors[i].randomOnStart = true;
			rotors[i].rotorAxis = rotorAxis;
			rotors[i].rotorRate = rotorRate;
			rotors[i].touchAxis = touchAxis;	
		}
	}
	
	void initRotorsColliders() {
		if (rotors != null) {
			for (int i = 0; i < rotors.Length; i++) {
				GameObject rotorObj = rotors[i].gameObject;
				
				if (rotorObj.GetComponent<Collider>() == null) {
					if (meshCollider) {
						rotorObj.AddComponent<MeshCollider>();
					}
					else {
						rotorObj.AddComponent<BoxCollider>();
					}
					
					rotorObj.GetComponent<Collider>().enabled = false;
				}
			}
		}
	}
	
	void initLinkeds () {
		if (linkedItemNames != null && linkedItemNames.Length > 0) {
			linkeds = new GameObject[linkedItemNames.Length];
		
			for (int i = 0; i < linkedItemNames.Length; i++) {
				linkeds[i] = ObjBase.findWithNameDeep(getSkin(), linkedItemNames[i]);
				
				// Only the first rotors.Length linked parts follow a rotor, pairing linkeds[i]
				// with rotors[i] by object name; any extra linked parts are only shown or hidden.
				if (i < rotors.Length) {
					ObjectFollow of = linkeds[i].AddComponent<ObjectFollow>();
					of.objectName = rotors[i].name;
				}
			}
		}
	}
	
	void setLinkedsActive (bool active) {
		if (linkeds != null) {
			foreach (GameObject go in linkeds) {
				go.SetActive(active);
			}
		}
	}
	
	
	protected override void OnFocusIn () {
		if (!isDone && isAvailable) {
			// The point's own collider is switched off so that taps land on the rotor colliders
			// instead.
			GetComponent<Collider>().enabled = false;
			setRotorsCollider(true);
		}
	}
	
	
	protected override void OnFocusOut () {
		if (!isDone) {
			setRotorsCollider(false);
		}
		
		foreach (ObjectRotor3D rotor in rotors) {
			rotor.StopRotation();
		}
		
		GetComponent<Collider>().enabled = true;
	}
	
	void setRotorsCollider (bool on) {
		foreach (ObjectRotor3D rotor in rotors) {
			if (rotor.GetComponent<Collider>() != null) {
				rotor.GetComponent<Collider>().enabled = on;
			}
		}
	}
	
	protected override void onUpdateAlways () {
		if (!started && isAvailable && hideLinkedOnUnavailable) {
			started = true;
			setLinkedsActive(true);
		}
	}
	
	protected override void onUpdate () {
		
		if (!isDone && isAvailable) {
			bool ok = true;
			// With no rotors, ok stays true, so the point completes on the first available update.
			foreach (ObjectRotor3D rotor in rotors) {
				if (Mathf.Abs(rotor.GetCurrAngle()) >= anglePrecision) {
					ok = false;
				}
			}
			
			if (ok) {
				isDone = true;
			
				foreach (ObjectRotor3D rotor in rotors) {
					rotor.StopRotation();
					rotor.GetComponent<Collider>().enabled = false;
					
					// Snaps the rotor exactly to zero; a rotor left at -2.4 gets +2.4.
					rotor.AddCurrAngle(-rotor.GetCurrAngle());
				}
			
				setRotorsCollider(false);
			
				Complete();
			}
		}
	}
}
