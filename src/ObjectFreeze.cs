/*
 * Freezes or unfreezes the object when it receives the matching configured message.
 */
using UnityEngine;

public class ObjectFreeze : ObjBase {

    public string messageToFreeze;
    public string messageToUnFreeze;
	
    protected override void CatchMessage(string message) {
        Debug.Log(name + " catched " + message + " vs " + messageToFreeze);
        // When both fields hold the same text, one message freezes and then unfreezes the object.
        if (message == messageToFreeze) freeze();
        if (message == messageToUnFreeze) unfreeze();

    }
}
