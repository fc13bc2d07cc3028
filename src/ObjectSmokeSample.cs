/*
 * Animates one smoke puff from its spawn point by the time elapsed since startTime. move places it
 * on a constant-acceleration path set by wind and optional gravity, getScale grows it with the
 * cube of time, and fade handles its alpha. The puff deletes itself once lifeTime has passed, and
 * setTime moves startTime back so a puff can begin partway through its life.
 */
using UnityEngine;

public class ObjectSmokeSample : ObjBase {
  public string sampleName;
  public float sampleAlfaFrom = 1f;
  public float sampleScaleFrom;
  public float sampleScale = 1;

  public float lifeTime = 10f;

  public float windDirection;
  public float windForce;
  public bool useGravitation;
  
  private float startTime;

  private float dA;
  private float mass = 0.01f;
  private float fadeRate = 0.3f;

  private Vector3 startPos = Vector3.zero;

  private void Awake () {
   startPos = transform.localPosition;
   startTime = Time.time;
   // dA varies this puff's wind angle by up to 10 percent.
   dA = Random.Range(-0.1f, 0.1f);
  }

  private void Start () {
    setAlfa(sampleAlfaFrom);
  }

  private void Update () {
   move();
   fade();
   if (Time.time - startTime > lifeTime) {
      ObjBase.Delete(gameObject);
   }
  }

  public void setTime(float time){
    startTime = Time.time - time;
    move();
  }

  void fade () {
    float dTime = Time.time - startTime;
    float fTime = lifeTime * fadeRate;
    float aTime = 2 * lifeTime * fadeRate;
    // Over the last fadeRate share of the life, alpha drops toward zero; with lifeTime 10 that is
    // the last 3 seconds.
    if (dTime > lifeTime - fTime){
      Color col = GetComponent<Renderer>().material.color;
      setAlfa(Mathf.Max(0, col.a - Time.deltaTime / fTime));
    }
    // A puff starting below full alpha first rises to 1 over twice the fade time; starting at 0.4,
    // it reaches 0.7 at 3 of 6 seconds.
    if ((sampleAlfaFrom < 1) && (dTime < aTime)){
      setAlfa(sampleAlfaFrom + (1 - sampleAlfaFrom) * dTime/ aTime);
    }
  }

  void setAlfa(float a) {
    Color col = GetComponent<Renderer>().material.color;
    col.a = a;
    GetComponent<Renderer>().material.color = col;
  }

  void move() {
    if (!frozen) {     
      float dTime = Time.time - startTime;
      float g = mass * 9.8f;
      if (!useGravitation) {
         g = 0;
      }
      float radAngle = (1 + dA) * windDirection* Mathf.PI / 180f;
      // Displacement is force times t squared over 2, so windForce 1 at angle 0 gives x of 2 after
      // 2 seconds.
      float x = (windForce * Mathf.Cos(radAngle)) * dTime * dTime /2;
      float y = (windForce * Mathf.Sin(radAngle) - g) * dTime * dTime /2;
      transform.localPosition = new Vector3(startPos.x + x , startPos.y + y, startPos.z);
      transform.localScale = getScale(dTime);
      transform.Rotate(new Vector3(0, 0, 1), Time.deltaTime /3);
    }
  }


 Vector3 getScale(float dt){
    // Scale grows from at least 0.1 by t cubed over 125, so after 5 seconds it has grown by 1.
    float a = Mathf.Max(sampleScaleFrom, 0.1f) + Mathf.Pow(dt, 3) / 125;
    return Vector3.one * a * sampleScale ;
  }
}
