/*
 * Breaks an object into pieces stored in items, each expected to carry an ObjectExplosion3D. The
 * pieces fire either all at once through Explode or one by one on a timer set by TimeExplode and
 * stepped in Update. AddForce gives each piece physics before pushing it. Setting toKill deletes
 * the object once isAudioPlay reports false.
 */
using UnityEngine;
using System.Collections;

public class ObjectBuilding : ObjBase {
	public int pieceNFrom = 1;
    public int pieceNTo = 2;
	public int pieceNumber = 20;
    public float pieceLifeTime = 1;
	public string onDestroyMessage;
    public string explosionName;
    public string pieceName;
	
	protected System.Action<float> countAction;
	protected bool toKill;

	/// <summary>
	/// Must be filled before Explode, AddForce or a scheduled TimeExplode runs, since each of them
	/// reads items.Count.
	/// </summary>
	protected System.Collections.ArrayList items;

    private float timeExplode = -1;
    private float startTime = -1;

    private int explodeCount;
	
    private bool isExploded;
    
    void Start() {
        Init();
    }

    protected virtual void Init() {
    }

	protected virtual bool isAudioPlay() {
		return false;
	}

	public void setCountAction(System.Action<float> action) {
		countAction = action;
	}

	protected void addRigidBody(GameObject obj) {
		Rigidbody r = obj.AddComponent<Rigidbody>();
		r.mass = 500;
		r.drag = 0.05f;
		r.useGravity = true;
	}

    public void Explode() {
        isExploded = true;
        for (int i = 0; i < items.Count; ++i) {
            if (items[i] != null) {
                ObjectExplosion3D e = ((GameObject)items[i]).GetComponent<ObjectExplosion3D>();
                e.activateOnTap();
            }
        }
    }

    public void AddForce(Vector3 force) {
        for (int i = 0; i < items.Count; ++i) {
            if (items[i] != null) {
                GameObject obj = (GameObject)items[i];
                ObjectExplosion3D e = obj.GetComponent<ObjectExplosion3D>();
                if (obj.GetComponent<Rigidbody>() == null) {
                    addRigidBody(obj);
                    e.groundTag = null;
                }
                
                obj.GetComponent<Rigidbody>().WakeUp();
                obj.GetComponent<Rigidbody>().AddForce(force);
            }
        }
          
    }

    public void TimeExplode(float time, float dtime) {
        startTime = Time.time + time;

        if (transform.childCount > 0) {
            // Example: 4 children and dtime 2 give 0.5 s between pieces, with the first firing 0.5
            // s after startTime. With no children, pieces fire one per frame. items.Count, not
            // childCount, bounds how many pieces fire.
            timeExplode = dtime / transform.childCount;
        }
        else
        {
            timeExplode = 0;
        }
    }
    
    void Update() {
        // A startTime of -1 means nothing is scheduled. Each firing resets startTime, so the
        // interval runs from the previous piece.
        if (timeExplode >= 0 && startTime > 0 && Time.time - startTime >= timeExplode && explodeCount < items.Count) {
            GameObject obj = (GameObject)items[explodeCount];
            if (obj != null) {
                ObjectExplosion3D e = obj.GetComponent<ObjectExplosion3D>();
                if (e != null) {
                    e.activateOnTap();
                }
            }
            startTime = Time.time;
            explodeCount++;
        }

        if (toKill && !isAudioPlay()) {
            delete();
        }
    }

    public bool IsExploded() {
        // A scheduled timed explosion counts as exploded before any piece fires.
        if (timeExplode >= 0) {
            return true;
        }
        return isExploded;
    }

}
