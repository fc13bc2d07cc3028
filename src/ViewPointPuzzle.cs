/*
 * Wraps an ObjectPuzzle found by name inside the skin. It adds the component if needed, hooks its
 * completion callback and switches the puzzle's child colliders on and off with focus.
 */
using UnityEngine;

public class ViewPointPuzzle : ViewPoint
{
    public string puzzleName = "PUZZLE";
    public AudioClip onCompleteAudio;

    private ObjectPuzzle puzzle;

    protected override Task getTask()
    {
        return base.getTask();
    }

    protected override void init()
    {
        isDone = false;
        skin = GameObject.Find(skinName);
        GameObject obj = ObjBase.findWithNameDeep(skin, puzzleName);
        puzzle = obj.GetComponent<ObjectPuzzle>();
        if (puzzle == null)
        {
            puzzle = obj.AddComponent<ObjectPuzzle>();
        }
        puzzle.onCompleteAction = onPuzzleComplete;
    }

    private void onPuzzleComplete()
    {
        playAudio(onCompleteAudio);
        isDone = true;
        // Focus-in turned this collider off so taps would reach the pieces; it is turned back on
        // here because the view point is done.
        this.GetComponent<Collider>().enabled = true;
        Complete();
    }

    private void enableCollider(GameObject obj, bool enabled)
    {
        GameObject[] items = ObjBase.GetChilds(obj);
        foreach (GameObject item in items)
        {
            item.GetComponent<Collider>().enabled = enabled;
        }
    }

    protected override void OnFocusIn()
    {
        if (!isDone && isAvailable)
        {
            enableCollider(puzzle.gameObject, true);
            this.GetComponent<Collider>().enabled = false;
        }
    }

    protected override void OnFocusOut()
    {
        // Unlike focus-in, this also runs after completion.
        enableCollider(puzzle.gameObject, false);
        this.GetComponent<Collider>().enabled = true;
    }

}
