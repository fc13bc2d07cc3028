/*
 * Runs a matching puzzle in which each child of a named scene object is a tile that turns 180
 * degrees on tap and starts in a random rotation, and itemTypes gives each tile's type by its
 * sorted child position. Taps and finished rotations only record an instance id in a callback, and
 * onUpdateAlways handles them on the next update. Those updates collect the turned tiles and check
 * whether their types agree. A mismatch, or a full group of N matching tiles, locks all colliders,
 * and about one second later the tiles are turned back or removed. The view point completes once
 * every tile has been removed.
 */
using UnityEngine;
using System.Collections;

public class ViewPointOpenSame : ViewPoint {
    public string puzzleName;
    public AudioClip onOkAudio;
    public AudioClip onWrongAudio;
    public AudioClip onCompleteAudio;

    /// <summary>
    /// Indexed like the sorted children, so itemTypes[n] is the type of tile n and both need the
    /// same length.
    /// </summary>
    public int[] itemTypes;
    public Vector3 axisRotor = new Vector3(0, 1, 0);
    public float rotationTime = 0.5f;
    public int N = 3;
    public bool meshCollider = false;

    private GameObject puzzle;
    private ObjectRotorTap[] items;
    private int currType = -1;
    private ArrayList currItems = new ArrayList();
    private bool toWrong = false;
    private bool toOk = false;
    /// <summary>
    /// Time of the last check, or -1 when no delayed resolve is pending.
    /// </summary>
    private float checkTime = -1f;
    /// <summary>
    /// Pending instance ids handed from the callbacks to onUpdateAlways, with 0 meaning none. Each
    /// is a single slot, so only the latest id before the next update is kept.
    /// </summary>
    private int doCheckId = 0;
    private int doTapId = 0;

    protected override void init()
    {
        isDone = false;
        puzzle = GameObject.Find(puzzleName);
        GameObject[] objs = PUBLIC.SortByIndex(ObjBase.GetChilds(puzzle));
        items = new ObjectRotorTap[objs.Length];
        for (int n = 0; n < objs.Length; n++)
        {
            if (objs[n].GetComponent<Collider>() == null)
            {
                if (meshCollider == true)
                {
                    objs[n].AddComponent<MeshCollider>();
                }
                else
                {
                    objs[n].AddComponent<BoxCollider>();
                }
            }
            items[n] = objs[n].GetComponent<ObjectRotorTap>();
            if (items[n] == null)
            {
                items[n] = objs[n].AddComponent<ObjectRotorTap>();
            }
            items[n].axisRotor = axisRotor;
            // A half turn per tap, so a tile shows one face or the other, and the half turn in
            // onWrong brings it back.
            items[n].angleStep = 180f;
            items[n].delayTap = rotationTime;
            items[n].audioAction = audioAction;
            items[n].onTapActionExternId = onTapItem;
            items[n].onRotationCompleteAction = onRotationComplete;
            items[n].randomStartRotation = true;
        }
    }

    private int getItemIndex(int id)
    {
        for (int n = 0; n < items.Length; n++)
        {
            if (items[n] != null)
            {
                if (items[n].gameObject.GetInstanceID() == id)
                {
                    return n;
                }
            }
        }
        return -1;
    }

    private void onTapItem(int id)
    {
        doTapId = id;
    }

    private void onRotationComplete(int id)
    {
        doCheckId = id;
    }

    private void doTap(int id)
    {
        if (focusOn && isAvailable)
        {
            int n = getItemIndex(id);
            // A tile already in the current group, or an unknown id (-1), is ignored. A picked
            // tile's collider is turned off so it cannot be tapped again until the group resolves.
            if (n >= 0 && !currItems.Contains(items[n]))
            {
                currItems.Add(items[n]);
                items[n].GetComponent<Collider>().enabled = false;
                if (currType < 0)
                {
                    currType = itemTypes[n];
                }
            }
        }
    }

    private void checkState()
    {
        // Runs after each rotation ends and compares every picked tile with the type of the first
        // one. With N = 3 and types {0, 1, 0, 0}, picking tiles 0, 2 and 3 gives a full group,
        // while picking 0 and then 1 is a mismatch.
        if (currItems.Count > 0)
        {
            // This local shadows the field, which is why the field is written as this.toWrong
            // below.
            bool toWrong = false;
            int type = -1;
            for (int n = 0; n < currItems.Count; n++)
            {
                ObjectRotorTap item = (ObjectRotorTap)currItems[n];
                int index = getItemIndex(item.gameObject.GetInstanceID());
                if (n == 0)
                {
                    type = itemTypes[index];
                }
                else
                {
                    if (itemTypes[index] != type)
                    {
                        toWrong = true;
                    }
                }
            }
            if (toWrong)
            {
                this.toWrong = true;
                enableCollider(puzzle, false);
                playAudio(onWrongAudio);
            }
            else
            {
                // A matching group still short of N only stamps checkTime, so colliders are
                // re-enabled a second later and nothing is resolved.
                if (currItems.Count >= N)
                {
                    this.toOk = true;
                    enableCollider(puzzle, false);
                    playAudio(onOkAudio);
                }
            }
            checkTime = Time.time;
        }
    }

    /// <summary>
    /// Matched tiles are set to null in items, so an array holding only nulls means every tile has
    /// been cleared.
    /// </summary>
    private bool checkComplete()
    {
        for (int n = 0; n < items.Length; n++)
        {
            if (items[n] != null)
            {
                return false;
            }
        }
        return true;
    }

    private void onOk()
    {
        for (int n = 0; n < currItems.Count; n++)
        {
            ObjectRotorTap item = (ObjectRotorTap)currItems[n];
            // Deactivated tiles are also nulled in items, and getItemIndex and checkComplete skip
            // those entries.
            item.gameObject.SetActive(false);
            int index = getItemIndex(item.gameObject.GetInstanceID());
            items[index] = null;
        }
        currItems.Clear();
        currItems = new ArrayList();
        if (checkComplete())
        {
            isDone = true;
            audioReaction = onCompleteAudio;
            Complete();
        }
    }

    private void onWrong()
    {
        // Each mismatched tile gets another half turn over rotationTime, back to the face it had
        // before the tap.
        for (int n = 0; n < currItems.Count; n++)
        {
            ((ObjectRotorTap)currItems[n]).RotateOn(180f, rotationTime);
        }
        currItems.Clear();
        currItems = new ArrayList();
    }

    protected override void onUpdateAlways()
    {
        if (doTapId != 0)
        {
            doTap(doTapId);
            doTapId = 0;
        }
        if (doCheckId != 0)
        {
            checkState();
            doCheckId = 0;
        }
        if (checkTime >= 0f)
        {
            // The one-second wait lets the last tile finish turning into view before tiles flip
            // back or vanish.
            if (Time.time - checkTime > 1f)
            {
                if (toWrong)
                {
                    onWrong();
                }
                if (toOk)
                {
                    onOk();
                }
                toWrong = false;
                toOk = false;
                checkTime = -1f;
                // Colliders come back only if the view point still has focus; enableCollider keeps
                // tiles that are still in currItems disabled.
                if (focusOn)
                {
                    enableCollider(puzzle, true);
                }
            }
        }
    }

    protected override void OnFocusIn()
    {
        if (isAvailable && !isDone)
        {
            enableCollider(puzzle, true);
            this.GetComponent<Collider>().enabled = false;
        }
    }

    protected override void OnFocusOut()
    {
        enableCollider(puzzle, false);
        this.GetComponent<Collider>().enabled = true;
    }

    private void enableCollider(GameObject obj, bool enabled)
    {
        GameObject[] items = ObjBase.GetChilds(obj);
        foreach(GameObject item in items)
        {
            // A child counts as picked when its ObjectRotorTap is in currItems, and such tiles
            // stay disabled whatever enabled is.
            item.GetComponent<Collider>().enabled = enabled && !currItems.Contains(item.GetComponent<ObjectRotorTap>());
        }
    }
}
