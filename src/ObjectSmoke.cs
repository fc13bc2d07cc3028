/*
 * Emits smoke puffs from the Resources prefab named sampleName every generateTime seconds while
 * the object is neither frozen nor paused. Each puff is given an ObjectSmokeSample set up from
 * this emitter's fields, and that component moves, scales, fades and deletes the puff.
 * stateSwitchMessage toggles the pause.
 */
using UnityEngine;

public class ObjectSmoke : ObjBase {
  public string sampleName = "none";

  public float sampleAlfaFrom = 1.0f;
  public float sampleScaleFrom = 0.1f;
  public float sampleScale = 1.0f;
  public float generateTime = 1f;
  public bool playOnStart = true;
  public float cloudLifeTime = 10f;
  public string stateSwitchMessage;

  public float windDirection;
  public float windForce;

  public bool useGravitation;

  private float lastTime;

  private bool pause;
     
  private void Start() {
    if (!playOnStart) {
      pause = true;
    }
  }

  private void startClouds() {
     lastTime = Time.time;
     // Puffs aged 0 to 9 seconds give a trail that already looks developed.
     for (int i = 0; i < 10; i++) {
       generateCloud(i);
     }
  }

  private GameObject generateCloud(float time) {
      GameObject cloud = Instantiate(Resources.Load(sampleName), transform.position, transform.rotation) as GameObject;
      // Puffs go under the topmost transform rather than under this emitter.
      cloud.transform.parent = transform.root;
      cloud.AddComponent<ObjectSmokeSample>();
      ObjectSmokeSample smSample = cloud.GetComponent<ObjectSmokeSample>();
      smSample.sampleName = sampleName;
      smSample.windForce = windForce;
      smSample.windDirection = windDirection;
      // Each puff's final scale falls up to 10 percent below sampleScale.
      smSample.sampleScale = sampleScale * Random.Range(0.9f, 1.0f);
      smSample.sampleScaleFrom = sampleScaleFrom;
      smSample.sampleAlfaFrom = sampleAlfaFrom;
      smSample.useGravitation = useGravitation;
      smSample.lifeTime = cloudLifeTime;
      // Backdates the puff's start by time seconds and places it along its path at once.
      smSample.setTime(time);
     
      return cloud;
    }

  private void Update () {
    if (!frozen && !pause) {
      if ((Time.time - lastTime) >= generateTime) {
        lastTime = Time.time;
        generateCloud(0);
      }
    }
  }

  protected override void CatchMessage(string message) {
    if (message == stateSwitchMessage) {
      pause = !pause;
    }
  }
}
