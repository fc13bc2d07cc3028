/*
 * When a received message equals a non-empty messageToConnect, this object is reparented under the
 * object found by the name connectToName; nothing changes if none is found.
 */
using UnityEngine;

public class ObjectConnectTo : ObjBase
{
	public string messageToConnect;
	public string connectToName;

	void connectTo()
	{
		GameObject go = GameObject.Find(connectToName);
		if(go != null)
		{
			transform.parent = go.transform;
		}
	}

	protected override void CatchMessage(string message)
	{
		if(messageToConnect != null && messageToConnect.Length > 0 && messageToConnect == message)
		{
			connectTo();
		}
	}
}
