/*
 * Runs a sequence puzzle in which the children of a named scene object become tappable items, and
 * a line is drawn between each consecutive pair in the answer sequence. Tapping items in answer
 * order hides the line that leads to each correct tap and makes the latest tapped item pulse. A
 * wrong tap plays a sound, restores every line and item to full alpha and restarts from the first
 * answer entry. Finishing the whole sequence marks the view point done. Item colliders are enabled
 * only while the view point has focus, so taps reach the items only then.
 */
using UnityEngine;

public class ViewPointLinesUnlink : ViewPoint {
	public AudioClip onSuccessAudio;
	public AudioClip onWrongAudio;
    public string puzzleName;
    /// <summary>
    /// Item positions to visit, written 1-based against the children as ordered by
    /// PUBLIC.SortByIndex; init turns them into 0-based indices into items.
    /// </summary>
    public int[] puzzleAnswer;
    public GameObject lineProto;
    public float minColliderSize = 0.2f;
    public bool meshCollider = false;

    private GameObject puzzle;
    private GameObject[] items;
    /// <summary>
    /// Index into puzzleAnswer of the next item expected; it equals puzzleAnswer.Length once the
    /// sequence is solved.
    /// </summary>
    private int currIndex = 0;
    /// <summary>
    /// One segment per consecutive answer pair, created once and afterwards only shown or hidden.
    /// </summary>
    private GameObject[] lines;

    protected override void init()
    {
        isDone = false;
		puzzle = GameObject.Find(puzzleName);
        items = PUBLIC.SortByIndex(ObjBase.GetChilds(puzzle));
        for (int n = 0; n < items.Length; n++)
        {
            // An existing collider of any type is kept as it is; only items without one get a mesh
            // or box collider.
            if (items[n].GetComponent<Collider>() == null)
            {
                if (meshCollider == true)
                {
                    MeshCollider outMeshCollider = items[n].GetComponent<MeshCollider>();
                    if (outMeshCollider == null)
                    {
                        outMeshCollider = items[n].AddComponent<MeshCollider>();
                    }
                }
                else
                {
                    BoxCollider outCollider = items[n].GetComponent<BoxCollider>();
                    if (outCollider == null)
                    {
                        outCollider = items[n].AddComponent<BoxCollider>();
                    }
                    // A box collider whose size vector is shorter than minColliderSize is grown to
                    // a cube with that edge, so small items stay tappable.
                    if (outCollider.size.magnitude < minColliderSize)
                    {
                        outCollider.size = new Vector3(minColliderSize, minColliderSize, minColliderSize);
                    }
                }
            }
            TouchObject outTouchBase = items[n].GetComponent<TouchObject>();
            if (outTouchBase == null)
            {
                outTouchBase = items[n].AddComponent<TouchObject>();
            }
            // Each item reports taps to onTapItem with its instance id, which getItemIndex maps
            // back to a position in items.
            outTouchBase.onTapActionExternId = onTapItem;
        }
        // Converts the answer to 0-based, e.g. {1, 3, 2} becomes {0, 2, 1}, so the values index
        // items directly.
        for(int n = 0; n < puzzleAnswer.Length; n++)
        {
            puzzleAnswer[n]--;
        }
		redrawLines();
	}

    private void redrawLines()
    {
        // Lines are built only on the first call, and later calls just restore visibility. With
        // answer {0, 2, 1}, line-1 joins item 0 to item 2 and line-2 joins item 2 to item 1.
        if (lines == null)
        {
            lines = new GameObject[puzzleAnswer.Length - 1];
            for (int n = 0; n < puzzleAnswer.Length - 1; n++)
            {
                int fromIndex = puzzleAnswer[n];
                int toIndex = puzzleAnswer[n + 1];
                lines[n] = outLine(items[fromIndex].transform.position, items[toIndex].transform.position);
                lines[n].name = "line-" + (n + 1).ToString();
            }
        }
        // Resets the board by setting every line and item back to alpha 1, which also ends a
        // running pulse at its next step.
        foreach (GameObject line in lines)
        {
            setState(line, true);
        }
        foreach (GameObject item in items)
        {
            setState(item, true);
        }
    }

    private int getItemIndex(int id)
    {
        for (int n = 0; n < items.Length; n++)
        {
            if (items[n] != null)
            {
                if (items[n].GetInstanceID() == id)
                {
                    return n;
                }
            }
        }
        return -1;
    }

    private void setState(GameObject obj, bool state)
    {
        if (state)
        {
            ObjBase.SetAlpha(obj, 1.0f);
        }
        else
        {
            ObjBase.SetAlpha(obj, 0.0f);
        }
    }

    private GameObject outLine(Vector3 pointFrom, Vector3 pointTo)
    {
        GameObject outObj = GameObject.Instantiate(lineProto);
        outObj.transform.position = pointFrom;
        // LookAt aims the local z axis at the target and the z scale is set to the distance, so a
        // prototype one unit long along z spans exactly from one item to the other.
        outObj.transform.LookAt(pointTo);
        Debug.DrawLine(pointFrom, pointTo, Color.yellow, 10f);
        outObj.transform.localScale = new Vector3(1f, 1f, (pointTo - pointFrom).magnitude);
        outObj.transform.parent = puzzle.transform;
        return outObj;
    }

    private void onTapItem(int id)
    {
        if (focusOn == true && isAvailable == true && isDone == false)
        {
            int itemIndex = getItemIndex(id);
            int waitingIndex = puzzleAnswer[currIndex];
            if (itemIndex == waitingIndex)
            {
                // The first correct tap hides nothing; each later one hides the line that ends at
                // the tapped item, e.g. the second correct tap hides line-1.
                if (currIndex > 0)
                {
                    setState(lines[currIndex - 1], false);
                }
                currIndex++;
                pulseFade(items[itemIndex]);
                // Reaching the end of the sequence means every line is hidden; isDone then blocks
                // further taps.
                if (currIndex >= puzzleAnswer.Length)
                {
                    isDone = true;
                    Complete();
                }
            }
            else
            {
                // A tap that matches no item gives -1 from getItemIndex and is also handled here
                // as wrong.
                playAudioClip(onWrongAudio);
                redrawLines();
                currIndex = 0;
            }
        }
    }

    /// <summary>
    /// Called right after currIndex advances, so puzzleAnswer[currIndex - 1] is the item just
    /// tapped. While it stays the latest correct item, each 0.5 s fade toggles alpha between 0 and
    /// 1, and iTween calls pulseFade again when the fade completes. Once the sequence moves on or
    /// is finished, the item is set back to alpha 1 and the loop stops.
    /// </summary>
    private void pulseFade(GameObject obj)
    {
        if (obj != null)
        {
            if (currIndex > 0 && currIndex < puzzleAnswer.Length)
            {
                int n = getItemIndex(obj.GetInstanceID());
                int index = puzzleAnswer[currIndex - 1];
                if (n == index)
                {
                    float time = 0.5f;
                    float alpha = ObjBase.GetAlpha(obj);
                    if (alpha == 0.0f)
                    {
                        alpha = 1.0f;
                    }
                    else
                    {
                        alpha = 0.0f;
                    }
                    iTween.FadeTo(obj, ObjBase.Hash("alpha", alpha, "time", time, "easetype", "linear", "oncompletetarget", this.gameObject, "oncomplete", "pulseFade", "oncompleteparams", obj));
                }
                else
                {
                    ObjBase.SetAlpha(obj, 1.0f);
                }
            }
            else
            {
                ObjBase.SetAlpha(obj, 1.0f);
            }
        }
    }

    protected override void OnFocusIn()
    {
        if (isAvailable && !isDone)
        {
            // Enabling the child colliders and turning off this object's own collider sends taps
            // to the items rather than to the view point.
            enableCollider(puzzle, true);
            this.GetComponent<Collider>().enabled = false;
        }
    }

    protected override void OnFocusOut()
    {
        // After completion the colliders are left as they are when focus leaves.
        if (!isDone)
        {
            enableCollider(puzzle, false);
            this.GetComponent<Collider>().enabled = true;
        }
    }

    private void enableCollider(GameObject obj, bool enabled)
    {
        GameObject[] items = ObjBase.GetChilds(obj);
        foreach (GameObject item in items)
        {
            if (item != null)
            {
                if (item.GetComponent<Collider>() != null)
                {
                    item.GetComponent<Collider>().enabled = enabled;
                }
            }
        }
    }

}
