/*
 * Turns this object about axis by the same amounts its leader objects turn, scaled by rate. Start
 * finds each leader by name and records its current angle. Every unfrozen frame, each leader's
 * change since the last frame is added to this object's rotation. Several leaders add up.
 */
using UnityEngine;

public class ObjectFollowRotation : ObjBase {

	//rotate around groove parent
	public string[] leaderNames;
	public bool randomStartAngle;
	public Vector3 axis=Vector3.forward;//general to parent object setting
	public float rate=1;
	private float[] lastAngles;

	private GameObject[] objsTo;



	void Start () {
        Debug.Log("----->> " + name + " STARTED");

        objsTo = new GameObject[leaderNames.Length];
        lastAngles = new float[leaderNames.Length];

        for (int i = 0; i < leaderNames.Length; i++) {
            objsTo[i] = GameObject.Find(leaderNames[i]);
            lastAngles[i] = getParentAngle(objsTo[i]);
        }
        if (randomStartAngle) transform.Rotate(axis, Random.Range(0f, 360f));

	}
	private  float getParentAngle(GameObject objTo) {
		Vector3 parentAxis=Vector3.forward;
		float angle;
		objTo.transform.localRotation.ToAngleAxis (out angle, out parentAxis);
		// ToAngleAxis returns a positive angle with an axis that may flip sign. An axis opposite
		// to ours is read as 360 minus the angle, so the readings stay comparable.
		return Vector3.Dot(parentAxis, axis) < 0 ? 360 - angle : angle;
	}
	void Update () {
        if (!frozen) { 
		    for (int i=0;i<objsTo.Length;i++) {
			    float curAngle=getParentAngle(objsTo[i]);
			    // DeltaAngle gives the shortest signed difference, so a step from 359 to 1 counts
			    // as +2 and not -358.
			    float deltaAngle=Mathf.DeltaAngle(lastAngles[i], curAngle);
                lastAngles[i] = curAngle;
			    transform.Rotate (axis, deltaAngle*rate);
		    }
        }

	}
}
