/*
 * Moves all children around an ellipse fitted to the bounding box of their positions at Start.
 * Each child keeps its starting angle and its own radius factor. Every update advances all of them
 * by the same angle, making one full turn per rotationTime.
 */
using UnityEngine;

public class ObjectHorovod : TouchObject {

    /// <summary>
    /// The centre (x0, y0), the half-extents a and b, and per-child start angles and radius
    /// factors.
    /// </summary>
    private float x0;private float y0;private float[] angle;private float[] rate;
    private float startTime;private float a = 1;private float b = 1;
    public float rotationTime = 1;//full rotation delay
    /// <summary>
    /// Any value above zero turns one way, and zero or below turns the other.
    /// </summary>
    public int dir = 1;//1,0 direction of rotation
 
    void Start () {
        if (dir > 0) dir = 1; else dir = -1;
        init();
        startTime = Time.time;
    }
    private void init() {
        float maxX=0;float minX=0;float maxY = 0; float minY = 0;
        for (int i=0;i<transform.childCount;i++) {
            Vector3 p=transform.GetChild(i).transform.position;
            if (i == 0) {maxX = minX = p.x;maxY = minY = p.y;}
            else {
                maxX = Mathf.Max(maxX, p.x);minX = Mathf.Min(minX, p.x);
                maxY = Mathf.Max(maxY, p.y);minY = Mathf.Min(minY, p.y);
            }
        } 
        x0 = (maxX + minX) / 2;y0 = (maxY + minY) / 2;
        // Half of the box width and height serve as the ellipse's semi-axes.
        a = Mathf.Abs(maxX - minX) / 2;b = Mathf.Abs(maxY - minY) / 2;

        angle=new float[transform.childCount];rate=new float[transform.childCount];
        for (int i = 0; i < transform.childCount; i++) {
            Vector3 p = transform.GetChild(i).transform.position;
            angle[i] = Mathf.Atan2(p.y - y0, p.x - x0);
            float newR = Mathf.Sqrt(Mathf.Pow(a*Mathf.Cos(angle[i]),2) + Mathf.Pow(b*Mathf.Sin(angle[i]),2));
            float oldR = Mathf.Sqrt(Mathf.Pow(p.x - x0,2) + Mathf.Pow(p.y - y0,2));
            // Radius factor: a child at (x0+a, y0) has angle 0 and equal old and new radii, so the
            // factor is 1.
            rate[i] = Mathf.Sqrt(oldR / newR);
        }
    }
	protected override void Update_This () {
        float dt = Time.time-startTime;
        // Time restarts each cycle, which keeps the angle within one turn. With rotationTime 4, a
        // dt of 1 is a quarter turn.
        if (dt>=rotationTime) {
            startTime = Time.time;
            dt = 0;
        }
		for (int i=0;i<transform.childCount;i++) {
            Transform child = transform.GetChild(i);
            Vector3 p=child.position;
            float angle2=angle[i]+dir*Mathf.PI * 2 *dt/rotationTime;
            p.x = x0 + rate[i] * a * Mathf.Cos(angle2);
            p.y = y0 + rate[i] * b * Mathf.Sin(angle2);
            child.position = p;
        }
	}
}
