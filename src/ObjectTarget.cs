/*
 * Pops this object to enlargeScale times its starting scale when it is touched or hit in a
 * collision, then shrinks it back by one unit per second. isScaled blocks a new enlargement until
 * the object is back at its start size and no touch has arrived since the last frame.
 */
using UnityEngine;

public class ObjectTarget : TouchObject { 
  private Vector3 startScale;
  private Vector3 myScale;
  private bool isScaled;
  private bool isTouched;
  public float enlargeScale = 1.5f;

  // Use this for initialization
  void Start () {
    startScale = transform.localScale;
  }

  protected override void Update_This (){
    // Only x is compared to decide whether the object is still shrinking.
    if (transform.localScale.x > startScale.x) {
      float m = 1.0f * Time.deltaTime;
      myScale.x = Mathf.Max(startScale.x, myScale.x - m);
      myScale.y = Mathf.Max(startScale.y, myScale.y - m);
      // z is set to 1 while shrinking instead of following startScale.
      myScale.z = 1;
      transform.localScale = myScale;
    } else {
      transform.localScale = startScale;
      // A touch that is still held keeps isScaled set, so holding does not retrigger the pop.
      if (!isTouched) {
        isScaled = false;
      }
      isTouched = false;
    }
  }

  override protected void onTouchAction(){
    if (!isScaled) {
      enlarge();
    }
    isTouched = true;
  }

  void OnCollisionEnter (Collision collision) {
    if (!isScaled) {
      enlarge();
    }
  }

  void enlarge() {
    float enlScale = enlargeScale;
    transform.localScale = new Vector3 (startScale.x * enlScale, startScale.y * enlScale, startScale.z * enlScale);
    myScale = startScale * enlScale;
    isScaled = true;
  }
}
