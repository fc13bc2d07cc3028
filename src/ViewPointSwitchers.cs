/*
 * Puzzle of rotating switchers. init finds each named switcher under the skin and gives it a
 * tappable collider and a TouchObject. It then records the switcher's starting local z angle and
 * turns it away by a random whole number of angle steps. Each tap turns the tapped switcher one
 * more step. The point is done once every switcher is back at its base angle, or 180 degrees off
 * it when switch180 is set.
 */
using UnityEngine;
using System.Linq;

/// <summary>
/// Переключатели.
/// </summary>
public class ViewPointSwitchers : ViewPoint {

	public float angleStep = 45;
	public bool switch180 = true;
	public float minColliderSize = 0.2f;
	public string[] switchersNames;
	
	private GameObject[] switchers;
	private float[] switchersBaseAngles;
	
	protected override Task getTask ()
	{
		return base.getTask ();
	}
	
	
	
	protected override void init() {
		isDone = false;
		
		GameObject obj = null;
		if (skinName != null && skinName.Length > 0) {
			obj = GameObject.Find(skinName);
		}
		if (obj == null) {
			obj = transform.root.gameObject;
		}
		
		switchers = new GameObject[switchersNames.Length];
		switchersBaseAngles = new float[switchers.Length];
		
		for (int i = 0; i < switchers.Length; i++) {
			switchers[i] = ObjBase.findWithNameDeep(obj, switchersNames[i]);
			
			if (switchers[i].GetComponent<Collider>() == null) {
				BoxCollider bc = switchers[i].AddComponent<BoxCollider>();
				// A new box collider is widened to at least minColliderSize in x and y so that
				// thin parts stay tappable; z keeps the mesh size.
				bc.size = new Vector3(Mathf.Max(bc.size.x, minColliderSize), 
				                      Mathf.Max(bc.size.y, minColliderSize), 
				                      bc.size.z);
			}
			
			TouchObject to = switchers[i].GetComponent<TouchObject>();
			if (to == null) {
				to = switchers[i].AddComponent<TouchObject>();
			}
			to.onTapActionExternId = onSwitchTap;
			
			switchersBaseAngles[i] = switchers[i].transform.localRotation.eulerAngles.z;
			
			float maxStepAngle = 360 - angleStep;
			if (switch180) {
				maxStepAngle = 180 - angleStep;
			}
			
			// The offset is a multiple of angleStep and is never 0. With angleStep 45 and
			// switch180 it is 45, 90 or 135; without switch180 it ranges from 45 to 315.
			float rnd = Mathf.Round (Random.Range(0, maxStepAngle) / angleStep) * angleStep;
			if (rnd == 0) {
				rnd += angleStep;
			}
			
			RotateSwitcher(switchers[i], rnd);
		}
	}
	
	bool CheckComplete() {
		
		for (int i = 0; i < switchers.Length; i++) {
			
			// Angles are rounded to whole degrees before comparing, which absorbs small float
			// drift from repeated Rotate calls.
			float a = Mathf.Round(switchers[i].transform.localRotation.eulerAngles.z) % 360;
			float b = Mathf.Round(switchersBaseAngles[i]) % 360;
			
			if (a != b) {
				if (!switch180 || a != b + 180 && a != b - 180) {
					return false;
				}
			}
		}
		
		return true;
	}
	
	void onSwitchTap (int id) {
		if (!isComplete && !isDone) {
			
			GameObject sw = ObjBase.findObjectById(switchers, id);
			if (sw != null) {
				RotateSwitcher(sw, angleStep);
			}
				
			if (CheckComplete()) {
				print ("SWITCHERS COMPLETE!");
				
				isDone = true;
				// isDone is set even while the point is unavailable, but Complete is called here
				// only when it is available.
				if (isAvailable) {
					Complete();
				}
			}
		}
	}
	
	void RotateSwitcher(GameObject switcher, float a) {
		if (switcher != null) {
			switcher.transform.Rotate(Vector3.forward, a, Space.Self);
		}
	}
}
