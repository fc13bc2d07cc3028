/*
 * Steps the tap message through a list of messages, one entry per tap. Once the list runs out, the
 * tap message is cleared and the collider is disabled.
 */
using UnityEngine;

public class ObjectMessageSender : TouchObject {

    public string[] onTapMessageSet;
    private int count;
	
    void Awake() {
        if ((onTapMessageSet != null) && (onTapMessageSet.Length>0))
            onTapMessage = onTapMessageSet[0];
    }
    /// <summary>
    /// With two entries, taps one and two select entries 0 and 1. Tap three clears the message and
    /// turns the collider off, so the object stops getting taps.
    /// </summary>
    protected override void onTapAction() {
        if ((onTapMessageSet != null) && (onTapMessageSet.Length > 0)) {
            if (count < onTapMessageSet.Length) 
                onTapMessage = onTapMessageSet[count];
            else {
                onTapMessage = null;
                if (GetComponent<Collider>()!=null) GetComponent<Collider>().enabled = false;
            }
            count++;
        }
    }
}
