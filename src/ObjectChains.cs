/*
 * Hangs a chain of alternating prefab links below this object and attaches its last child as a
 * weight at the end. Awake takes that child before the links exist. initChains then spawns each
 * link chainDistance below the previous one, parents it there and gives it a HingeJoint. It limits
 * the link to the XY plane with rotation about Z and connects the previous hinge to it.
 * AttachCoreObject places the weight under the last link and joins it to the last hinge.
 */
using UnityEngine;
using System.Collections;

public class ObjectChains : ObjBase
{
	GameObject coreObject;
	GameObject chainLast;
	ArrayList chains = new ArrayList();
	public int chainsNumber = 3;
	public float chainMass = 0.01f;
	public float chainDistance = 10.0f;
	public string chainName1 = "chain1";
	public string chainName2 = "chain2";

	void initChains()
	{
		chainLast = gameObject;
		for(int i=0; i<chainsNumber; i++)
		{
			Vector3 pos = chainLast.transform.position;
			int way = -1;
			pos.y += way * chainDistance;
			Quaternion rot = chainLast.transform.rotation;

			string prefName = chainName2;
			// Because i/2 is integer division, this expression is i mod 2, so links 0, 2, 4 use
			// chainName1 and links 1, 3 use chainName2.
			if((i - 2*Mathf.Floor(i/2)) == 0) prefName = chainName1;
			// The link prefab must carry a Rigidbody, since it is used below without a check.
			GameObject go = Instantiate(Resources.Load(prefName), pos, rot) as GameObject;
			go.transform.parent = chainLast.transform;
			go.gameObject.AddComponent<HingeJoint>();
			go.GetComponent<Rigidbody>().constraints = RigidbodyConstraints.FreezePositionZ | RigidbodyConstraints.FreezeRotationX | RigidbodyConstraints.FreezeRotationY;
			// The first link is frozen in position and acts as the fixed anchor, while still able
			// to rotate about Z.
			if(i==0) go.GetComponent<Rigidbody>().constraints = RigidbodyConstraints.FreezePositionX | RigidbodyConstraints.FreezePositionY | RigidbodyConstraints.FreezePositionZ | RigidbodyConstraints.FreezeRotationX | RigidbodyConstraints.FreezeRotationY;
			go.GetComponent<Rigidbody>().mass = chainMass;
			go.GetComponent<Rigidbody>().useGravity = true;
			// On the first pass the host object is connected only if it has a HingeJoint of its
			// own.
			if( chainLast.GetComponent<HingeJoint>() != null )
			{
				HingeJoint hj = chainLast.GetComponent<HingeJoint>();
				hj.connectedBody = go.GetComponent<Rigidbody>();
				pos = go.transform.localPosition;
				// The anchor is the new link's position in its parent's local space.
				hj.anchor = go.transform.localPosition;
				hj.axis = new Vector3(0, 0, 1);
			}
			chainLast = go;
			chains.Add(go);
		}
	}
	
	void initChains2()
	{
		chainLast = gameObject;
		for(int i=0; i<chainsNumber; i++)
		{
			Vector3 pos = chainLast.transform.position;
			pos.y -= chainDistance;
			Quaternion rot = chainLast.transform.rotation;
			string prefName = chainName2;
			if((i - 2*Mathf.Floor(i/2)) == 0) prefName = chainName1;
			GameObject go = Instantiate(Resources.Load(prefName), pos, rot) as GameObject;
			go.transform.parent = chainLast.transform;
			go.gameObject.AddComponent<FixedJoint>();
			setRigidBody(go, chainMass, i);
			connectObjects(chainLast, go);
			chainLast = go;
			chains.Add(go);
		}
	}
	
	void setRigidBody(GameObject obj, float mass, int zeroIndex)
	{
		if(obj.GetComponent<Rigidbody>() == null) obj.AddComponent<Rigidbody>();
		Rigidbody r = obj.GetComponent<Rigidbody>();
		r.constraints = RigidbodyConstraints.FreezePositionZ | RigidbodyConstraints.FreezeRotationX | RigidbodyConstraints.FreezeRotationY;
		// zeroIndex 0 freezes everything; AttachCoreObject passes 1, so the weight gets the plane
		// constraints instead.
		if(zeroIndex == 0) r.constraints = RigidbodyConstraints.FreezeAll;
		r.mass = mass;
		r.useGravity = true;
	}
	
	void connectObjects(GameObject mainObj, GameObject slaveObj)
	{
		if( mainObj.GetComponent<HingeJoint>() != null )
		{
			HingeJoint hj = mainObj.GetComponent<HingeJoint>();
			hj.connectedBody = slaveObj.GetComponent<Rigidbody>();
			hj.anchor = slaveObj.transform.localPosition;
			hj.axis = new Vector3(0, 0, 1);
		}
	}

	void AttachCoreObject()
	{
		// chainsNumber must be at least 1, otherwise the index here is -1. The last link must have
		// the HingeJoint added in initChains.
		GameObject obj = (GameObject)chains[chains.Count-1];
		Vector3 pos = obj.transform.position;
		// The weight is placed one object-height below the last link, using the size from
		// getObjSize.
		coreObject.transform.position = new Vector3(pos.x, pos.y - getObjSize(obj).y, pos.z);
		if(coreObject.GetComponent<Rigidbody>() == null) setRigidBody(coreObject, chainMass, 1);
		obj.GetComponent<HingeJoint>().connectedBody = coreObject.GetComponent<Rigidbody>();
	}

	GameObject getCoreObject()
	{
		return transform.GetChild(transform.childCount-1).gameObject;
	}

	Vector2 getObjSize(GameObject obj)
	{
		Vector3 v = obj.transform.localScale;
		Vector2 result = new Vector2(v.x,v.y);
		Sprite2D sprSc = obj.GetComponent<Sprite2D>();
		// A Sprite2D size overrides the scale-based size.
		if(sprSc != null) result = sprSc.Size;
		return result;
	}

	void Awake()
	{
		// This must run before initChains, because the first link is parented under this object
		// and would become its last child.
		coreObject = getCoreObject();
		print(coreObject.ToString());
		initChains();
		AttachCoreObject();
	}

	void Update()
	{
	}
}
