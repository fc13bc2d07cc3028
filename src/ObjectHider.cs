/*
 * Shows or hides an object together with all its descendants by enabling or disabling their
 * renderers and colliders. The object can start hidden. Messages toggle, hide or show it, and each
 * matching message plays the action sound.
 */
using UnityEngine;

public class ObjectHider : TouchObject {

    public bool hideOnAwake;
    public string messageToSwitch;
    public string messageToHide;
    public string messageToUnhide;
    /// <summary>
    /// Tracks the state last applied, used by the toggle message.
    /// </summary>
    private bool visible = true;
	
    void Start () {
        if (hideOnAwake) {
            visible = false; 
            SetVisible(gameObject, visible);
        }
	}
    /// <summary>
    /// Recurses depth-first through every child, so hidden children also stop receiving collider
    /// hits.
    /// </summary>
    void SetVisible(GameObject obj, bool visible) {
        if (obj!=null) {
            if (obj.GetComponent<Renderer>()!=null) obj.GetComponent<Renderer>().enabled = visible;
            if (obj.GetComponent<Collider>() != null) obj.GetComponent<Collider>().enabled = visible;
            for (int i=0;i<obj.transform.childCount;i++)
                SetVisible(obj.transform.GetChild(i).gameObject, visible);
        }
    }
    protected override void CatchMessage(string message) {
        // Empty messages are ignored, so unset message fields never match.
        if ((message != null) && (message.Length>0)) {
            if (message == messageToSwitch) {
                visible = !visible;
                SetVisible(gameObject, visible);
                playAudio(audioAction);
            }
            if (message == messageToHide) {
                visible = false;
                SetVisible(gameObject, visible);
                playAudio(audioAction);
                
            }
            if (message == messageToUnhide) {
                visible = true;
                SetVisible(gameObject, visible);
                playAudio(audioAction);
            }
        }
    }
}
