/*
 * Spawns copies of sampleProto under this object, one every sampleDelay seconds while active and
 * not frozen, and lets iTween animate each copy over sampleLifeTime. A copy starts at
 * sampleScaleFrom and sampleAlphaFrom. It then drifts linearly by wind times the lifetime, fades
 * to sampleAlphaTo and scales to sampleScaleTo, with small random variation. When the move
 * completes, removeSample on this object deletes the copy. messageToStart and messageToStop switch
 * emission.
 */
using UnityEngine;

public class ObjectSmoke3D : ObjBase {
  public float sampleAlphaFrom = 1.0f;
  public float sampleAlphaTo = 0f;
  public float sampleScaleFrom = 0.1f;
  public float sampleScaleTo = 1.0f;
  public float sampleDelay = 1f;
  public float sampleLifeTime = 10f;
  public Vector3 wind = new Vector3(0, 0, 0.1f);
  public float deviationRate = 0.1f;
  public bool startOnAwake = true;

  public GameObject sampleProto;

  public string messageToStart;
  public string messageToStop;
     
  private float lastTime;

  private bool active;
     
  private void Start() {
    if (startOnAwake) {
      active = true;
    }
    // Backdating lastTime by one delay makes the first Update emit a puff at once.
    lastTime = Time.time - sampleDelay;
  }

  private GameObject generateCloud() {
      GameObject cloud = Instantiate(sampleProto, transform.position, transform.rotation);
      cloud.transform.parent = transform;

      // The start scale is the prototype's scale times sampleScaleFrom, varied by up to 20 percent
      // either way.
      cloud.transform.localScale *= sampleScaleFrom  * (1 + Random.Range(-0.2f, 0.2f));
      ObjBase.SetAlpha(cloud, sampleAlphaFrom);
      ObjectFace faceScript = cloud.GetComponent<ObjectFace>();
       if (faceScript == null) {
        faceScript = cloud.AddComponent<ObjectFace>();
      }
      Vector3 drift = wind * sampleLifeTime;
      // Each axis of the drift is stretched independently by 0 to deviationRate, and a zero wind
      // component stays zero.
      drift.x *= 1 + Random.Range(0, deviationRate);
      drift.y *= 1 + Random.Range(0, deviationRate);
      drift.z *= 1 + Random.Range(0, deviationRate);
      Vector3 newPos = cloud.transform.position + drift;
      iTween.MoveTo(cloud, iTween.Hash("position", newPos, "time", sampleLifeTime, "easetype", "linear", "oncompletetarget", gameObject, "oncomplete", "removeSample", "oncompleteparams", cloud));
      iTween.FadeTo(cloud, iTween.Hash("alpha", sampleAlphaTo, "time", sampleLifeTime, "easetype", "linear"));
      // The target scale is absolute, Vector3.one times sampleScaleTo, not relative to the
      // prototype's scale.
      iTween.ScaleTo(cloud, iTween.Hash("scale", Vector3.one * sampleScaleTo  * (1 + Random.Range(-0.1f, 0.1f)), "time", sampleLifeTime, "easetype", "linear"));
      return cloud;
    }

    public void removeSample(GameObject obj) {
      ObjBase.Delete(obj);
    }

    private void Update () {
      float dTime = Time.time - lastTime;
      // Counts whole delays elapsed, so a sampleDelay of 0.5 and a 1.2 second gap emit 2 puffs,
      // and the leftover 0.2 is dropped when lastTime is reset.
      int sampleCount = Mathf.FloorToInt(dTime / sampleDelay);
      if (sampleCount > 0) {
        lastTime = Time.time;
        // The timer advances even while stopped or frozen, so puffs missed then are not emitted
        // later.
        if (!frozen && active) {
           for (int i = 0; i < sampleCount; i++) {
             generateCloud();
            }
        }
       }
    }

  protected override void CatchMessage(string message) {
    if (message == messageToStart) {
      active = true;
    }
    if (message == messageToStop) {
      active = false;
    }
  }
}
