/*
 * Runs a colour-mixing puzzle in which each drag handle slides along handleShift and sets the
 * colour of the indicator with the same index. That colour is read from six colour points, one of
 * which, at a random place, is the target colors[n]. Lamps, if named, show the target colours.
 * Touching a handle freezes the others until release. Each update while unsolved recomputes the
 * dragged handle's indicator and checks whether every indicator is within precision of its target;
 * success freezes all handles and completes the view point.
 */
using UnityEngine;
using System.Collections;

public class ViewPointRGB : ViewPoint {
    public string[] handleNames;
    public string[] indicatorNames;
    public string[] lampNames;
    /// <summary>
    /// Target colours, matched by index to handleNames, indicatorNames and lampNames.
    /// </summary>
    public Color[] colors;
    public Vector3 handleShift = Vector3.zero;
    public float precision = 0.1f;

    private ObjectDragAxis[] handles;
    private GameObject[] indicators;
    private GameObject[] lamps;
    private int currId = 0;
    /// <summary>
    /// One Color[6] per handle, which setColor reads as a piecewise-linear gradient.
    /// </summary>
    private ArrayList colorPoints;

    protected override void init()
    {
        isDone = false;
        // This local GameObject array shadows the field, which holds the ObjectDragAxis components
        // instead.
        GameObject[] handles = getObjects(getSkin(), handleNames);
        indicators = getObjects(getSkin(), indicatorNames);
        lamps = getObjects(getSkin(), lampNames);
        this.handles = new ObjectDragAxis[handles.Length];
        colorPoints = new ArrayList();
        for (int n = 0; n < this.handles.Length; n++)
        {
            BoxCollider outCollider = handles[n].GetComponent<BoxCollider>();
            if(outCollider == null)
            {
                handles[n].AddComponent<BoxCollider>();
            }
            ObjectDragAxis oDrag = handles[n].GetComponent<ObjectDragAxis>();
            if (oDrag == null)
            {
                oDrag = handles[n].AddComponent<ObjectDragAxis>();
            }
            oDrag.dragTo = handleShift;
            oDrag.mirror = true;
            oDrag.onTouchActionExternId = onTouch;
            oDrag.onReleaseAction = onRelease;
            // The current local position becomes the base from which updateColor measures the drag
            // offset.
            oDrag.setBasePos(oDrag.transform.localPosition);
            this.handles[n] = oDrag;
            colorPoints.Add(createColorPoints(colors[n]));
        }
        Reset();
    }

    private Color[] createColorPoints(Color c)
    {
        Color[] outColors = new Color[6];
        outColors[0] = new Color(c.r, c.g, c.b);
        // A random point within precision of the target in every channel is replaced by the target
        // with its red and blue swapped.
        for (int n = 1; n < outColors.Length; n++)
        {
            outColors[n] = new Color(Random.Range(0f, 1f), Random.Range(0f, 1f), Random.Range(0f, 1f));
            if (colorCompare(outColors[0], outColors[n], precision))
            {
                outColors[n] = new Color(c.b, c.g, c.r);
            }
        }
        // Each slot is swapped with a random slot, so the target ends up at a random position
        // along the handle's travel.
        for (int n = 0; n < outColors.Length; n++)
        {
            int id = Random.Range(0, outColors.Length);
            Color outColor = outColors[n];
            outColors[n] = outColors[id];
            outColors[id] = outColor;
        }
        return outColors;
    }

    private GameObject[] getObjects(GameObject parentObj, string[] names)
    {
        // Empty name lists give null. Reset accepts missing lamps, but indicators and handles are
        // used without a null check.
        if(names == null || names.Length < 1)
        {
            return null;
        }
        GameObject[] outObjs = new GameObject[names.Length];
        for (int n = 0; n < outObjs.Length; n++)
        {
            outObjs[n] = ObjBase.findWithNameDeep(parentObj, names[n]);
        }
        return outObjs;
    }

    private void Reset()
    {
        if(lamps != null)
        {
            for (int n = 0; n < lamps.Length; n++)
            {
                lamps[n].GetComponent<Renderer>().material.color = colors[n];
            }
        }
        // Paints each indicator from its handle's current position, so there must be no more
        // indicators than handles.
        for (int n = 0; n < indicators.Length; n++)
        {
            updateColor(n);
        }
    }

    private void onTouch(int id)
    {
        // Touching the already-current handle again does nothing; a new id freezes every other
        // handle, so only one moves at a time.
        if(currId != id)
        {
            currId = id;
            for (int n = 0; n < handles.Length; n++)
            {
                if (handles[n].gameObject.GetInstanceID() != id)
                {
                    handles[n].freeze();
                }
            }
        }
    }

    private void onRelease(int id)
    {
        currId = 0;
        for (int n = 0; n < handles.Length; n++)
        {
            handles[n].unfreeze();
        }
    }

    private int getHandleIndex(int id)
    {
        for (int n = 0; n < handles.Length; n++)
        {
            if (handles[n].gameObject.GetInstanceID() == id)
            {
                return n;
            }
        }
        return -1;
    }

    private void setColor(int index, float rate)
    {
        Color[] points = (Color[])colorPoints[index];
        // Rate is clamped to 0..1 and spread over five segments. Rate 0.5 gives 2.5, so first = 2
        // and p = 0.5, an even mix of points 2 and 3. Rate 1 gives first = 5 and the last point
        // unblended.
        rate = Mathf.Max(0f, Mathf.Min(1f, rate));
        int maxPoint = points.Length - 1;
        int first = Mathf.FloorToInt(maxPoint * rate);
        float p = maxPoint * rate - first;
        Color outColor = points[first];
        if (first < maxPoint)
        {
            Color c1 = points[first];
            Color c2 = points[first + 1];
            float r = c2.r * p + c1.r * (1 - p);
            float g = c2.g * p + c1.g * (1 - p);
            float b = c2.b * p + c1.b * (1 - p);
            outColor = new Color(r, g, b);
        }
        indicators[index].GetComponent<Renderer>().material.color = outColor;
    }

    private bool colorCompare(Color c1, Color c2, float precision)
    {
        if (Mathf.Abs(c1.r - c2.r) > precision)
        {
            return false;
        }
        if (Mathf.Abs(c1.g - c2.g) > precision)
        {
            return false;
        }
        if (Mathf.Abs(c1.b - c2.b) > precision)
        {
            return false;
        }
        return true;
    }

    private void checkComplete()
    {
        bool outComplete = true;
        for(int n = 0; n < indicators.Length; n++)
        {
            if(!colorCompare(indicators[n].GetComponent<Renderer>().material.color, colors[n], precision))
            {
                outComplete = false;
            }
        }
        // Checked on every update, but only the first success freezes the handles and completes.
        if (!isDone)
        {
            if (outComplete)
            {
                isDone = true;
                for (int n = 0; n < this.handles.Length; n++)
                {
                    handles[n].freeze();
                }
                this.Complete();
            }
        }
    }

    private void updateColor(int n)
    {
        if (n >= 0)
        {
            Vector3 p = handles[n].transform.localPosition - handles[n].getBasePos();
            // The offset from the base is converted through the parent's matrix into a world-space
            // vector, and its length is then signed by whether it points along handleShift.
            p = handles[n].transform.parent.localToWorldMatrix.MultiplyVector(p);
            float rate = p.magnitude;
            if (p.normalized != handleShift.normalized)
            {
                rate = -rate;
            }
            // Maps the signed offset from -|handleShift|..+|handleShift| onto 0..1. With
            // |handleShift| = 2 and an offset of 1 along it, z = 1.5 and r = 0.75; an offset of 0
            // gives 0.5.
            float z = (handleShift.magnitude + rate) / 2;
            float r = z / handleShift.magnitude;
            setColor(n, r);
        }
    }

    protected override void onUpdate()
    {
        if (!isDone)
        {
            checkComplete();
            // currId is 0 between touches, so only the handle being dragged is recomputed.
            if (currId != 0)
            {
                int n = getHandleIndex(currId);
                updateColor(n);
            }
        }
    }
}
