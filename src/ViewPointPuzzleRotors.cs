/*
 * Runs a rotor puzzle on the children of the skin. Each child becomes a tappable rotor that turns
 * by angleStep around axisRotor, and most rotors start in a random rotation. Optional links make a
 * tap on one rotor call Activate on a fixed group of others. The puzzle is solved when no rotor
 * reports isRotated, which onUpdateAlways checks every half second while the view point is
 * available and unfinished. The first tap is reported once through tapReport.
 */
using UnityEngine;

public class ViewPointPuzzleRotors : ViewPoint
{
    /// <summary>
    /// A link group: tapping the rotor whose instance id is id activates the rotors listed in ids.
    /// </summary>
    private struct Links
    {
        public int id;
        public int[] ids;
    }

    public float angleStep = 90f;
    public float rotationTime = 1f;
    public Vector3 axisRotor = new Vector3(0, 1, 0);
    public AudioClip onCompleteAudio;
    public bool useMeshCollider = true;
    /// <summary>
    /// Rotors per link group; linksRate sets how many groups are created relative to the rotor
    /// count.
    /// </summary>
    public int linksCount = 0;
    public float linksRate = 0f;

    private ObjectRotorTap[] items;
    private bool complete = false;
    private bool tapReported = false;
    private float lastCheckTime = 0f;
    private Links[] links;

    protected override void init()
    {
        isDone = false;
        skin = GameObject.Find(skinName);
        GameObject[] objs = PUBLIC.SortByIndex(ObjBase.GetChilds(skin));
        items = new ObjectRotorTap[objs.Length];
        bool someOneRotated = false;
        for (int n = 0; n < objs.Length; n++)
        {
            if (objs[n].GetComponent<Collider>() == null)
            {
                if (useMeshCollider)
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
            items[n].angleStep = angleStep;
            items[n].delayTap = rotationTime;
            items[n].audioAction = audioAction;
            items[n].onTapActionExternId = onTapItem;
            // For any angleStep other than 180 every rotor starts randomized. For 180 each rotor
            // gets a coin flip, and the last one is forced if none before it was, so at least one
            // rotor starts out of place.
            if (angleStep != 180f || Random.Range(0f, 1f) > 0.5f || (n == objs.Length - 1 && !someOneRotated))
            {
                items[n].randomStartRotation = true;
            }
            else
            {
                items[n].randomStartRotation = false;
            }
            if (items[n].randomStartRotation)
            {
                someOneRotated = true;
            }
        }
        createLinks();
    }

    private void createLinks()
    {
        if (linksCount > 0 && linksRate > 0)
        {
            // Capping the rate at 1 / (2 * linksCount) keeps the total draws within the rotor
            // count, since each group takes linksCount + 1 draws. With 12 rotors, linksCount 2 and
            // linksRate 0.5, the rate becomes 0.25, giving 3 groups and 9 draws.
            linksRate = Mathf.Min(linksRate, 1f / (this.linksCount * 2f));
            // This local holds the number of groups and shadows the field; this.linksCount below
            // still means the group size.
            int linksCount = Mathf.FloorToInt(items.Length * linksRate);
            links = new Links[linksCount];
            Randomizer rRandom = new Randomizer(items.Length);
            for (int n = 0; n < linksCount; n++)
            {
                int[] ids = new int[this.linksCount];
                for (int i = 0; i < this.linksCount; i++)
                {
                    ids[i] = items[rRandom.GetRandom()].gameObject.GetInstanceID();
                }
                links[n] = new Links()
                {
                    id = items[rRandom.GetRandom()].gameObject.GetInstanceID(),
                    ids = ids
                };
            }
            for (int n = 0; n < links.Length; n++)
            {
                string outStr = "ids=";
                for (int i = 0; i < links[n].ids.Length; i++)
                {
                    outStr += links[n].ids[i].ToString() + ", ";
                }
            }
        }
    }

    private ObjectRotorTap getItem(int id)
    {
        foreach (ObjectRotorTap item in items)
        {
            if (item.gameObject.GetInstanceID() == id)
            {
                return item;
            }
        }
        return null;
    }

    private ObjectRotorTap[] getLinkedItems(int id)
    {
        // Only the first group whose source id matches is used; null means the tapped rotor has no
        // links.
        if (links != null && links.Length > 0)
        {
            foreach (Links link in links)
            {
                if (link.id == id)
                {
                    ObjectRotorTap[] outItems = new ObjectRotorTap[link.ids.Length];
                    for (int n = 0; n < link.ids.Length; n++)
                    {
                        outItems[n] = getItem(link.ids[n]);
                    }
                    return outItems;
                }
            }
        }
        return null;
    }

    private void onTapItem(int id)
    {
        ObjectRotorTap[] linkedItems = getLinkedItems(id);
        if (linkedItems != null)
        {
            foreach (ObjectRotorTap linkedItem in linkedItems)
            {
                linkedItem.Activate();
            }
        }
        if (!tapReported)
        {
            tapReport();
            tapReported = true;
        }
    }

    /// <summary>
    /// Solved means no rotor reports isRotated; with no items it also counts as solved.
    /// </summary>
    private bool thisComplete()
    {
        if (items != null)
        {
            for (int n = 0; n < items.Length; n++)
            {
                if (items[n].isRotated())
                {
                    return false;
                }
            }
        }
        return true;
    }

    private void onPuzzleComplete()
    {
        Debug.Log(name + ": onPuzzleComplete ------- COMPLETE");
        audioReaction = onCompleteAudio;
        enableCollider(skin, false);
        isDone = true;
        // Complete is skipped if isComplete is already set.
        if (!isComplete)
        {
            Complete();
        }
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
        if (isAvailable && !isDone)
        {
            enableCollider(skin, true);
            // disableColliderOnFocus decides whether this view point's own collider stops catching
            // taps while it is focused.
            if (disableColliderOnFocus)
            {
                this.GetComponent<Collider>().enabled = false;
            }
        }
    }

    protected override void OnFocusOut()
    {
        if (!isDone)
        {
            enableCollider(skin, false);
            this.GetComponent<Collider>().enabled = true;
        }
    }

    protected override void onUpdateAlways()
    {
        if (isAvailable && !isDone)
        {
            // Polls every 0.5 s. lastCheckTime starts at 0, so the first check runs once game time
            // passes half a second.
            if (Time.time - lastCheckTime > 0.5f)
            {
                if (thisComplete())
                {
                    onPuzzleComplete();
                }
                lastCheckTime = Time.time;
            }
        }
    }

}
