/*
 * A message equal to messageToDestroy only sets a flag; the game object is deleted later in Update
 * rather than inside CatchMessage.
 */
using UnityEngine;

public class ObjectDestroyOnMessage : ObjBase {

	public string messageToDestroy;
	private bool killThis;

	void Update()
	{
		if(killThis)
		{
			Delete(gameObject);
		}
	}

	protected override void CatchMessage(string message)
	{
		if(message != null && message.Length > 0 && message == messageToDestroy)
		{
			killThis = true;
		}
	}
}
