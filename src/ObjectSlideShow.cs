/*
 * Shows prefabs loaded from Resources by the names in slideNames, one at a time, at this object's
 * position. Start replaces any existing first child with slide 0. activate runs on a tap, on
 * startMessage or from Update_This. It advances only when slideDelay has passed and the current
 * slide has no animation still playing. The first activation plays slide 0's own animation if it
 * has one. Later activations go through updateSlide, which loads the next name (wrapping to 0),
 * destroys the old slide and plays the new one.
 */
using UnityEngine;

public class ObjectSlideShow : TouchObject {
  public float slideDelay = 0.2f;
  public string startMessage;
  public bool playOnAwake;
  public bool autoPlay;
  public bool loop;
	public string[] slideNames;

	private GameObject slide;
  private int slideNum;
  private float lastTime;
  private bool playStarted;
  private bool firstPlay = true;

  private void Start () {
    if (transform.childCount > 0) {
      slide = transform.GetChild(0).gameObject;
    }
    if (slide != null) {
      deleteSlide(slide);
    }
    slide = getSlide(0);
  }

  private void playSlide() {
    firstPlay = false;
    // An Animation component takes precedence over an AnimatedSprite, and a slide with neither is
    // only shown.
    if (slide.GetComponent<Animation>() != null) {
      slide.GetComponent<Animation>().Play();
    } else {
      AnimatedSprite aSprite = slide.GetComponent<AnimatedSprite>();
      if (aSprite != null) {
        aSprite.Play();
      }
    }
  }
    
  private bool hasAnimation(GameObject obj) {
    bool result = false;
    if (obj.GetComponent<Animation>() != null) {
      result = true;
    } else {
      AnimatedSprite aSprite = obj.GetComponent<AnimatedSprite>();
      if (aSprite != null) {
        result = true;
      }
    }   
    return result;
  }

  private bool isPlaying(GameObject obj) {
    bool result = false;
    if ((obj.GetComponent<Animation>() != null) && obj.GetComponent<Animation>().isPlaying) {
      result = true;
    } else {
      AnimatedSprite aSprite = obj.GetComponent<AnimatedSprite>();
      if (aSprite != null && aSprite.isPlaying()) {
        result = true;
      }
    }   
    return result;
  }

  protected override void onTapAction() {
    print("onTapAction: " + hasAnimation(slide) + isPlaying(slide));
    activate();
	}

	private void activate() {
    float dTime = Time.time - lastTime;
    playStarted = true;
    if (dTime >= slideDelay) {
      bool activateIt = false;
      if (!hasAnimation(slide)) {
        activateIt = true;
      }
      if (hasAnimation(slide) && !isPlaying(slide)) {
        activateIt = true;
      }
      if (activateIt) {
        print ("activate");
        lastTime = Time.time;
		    // On the first activation the slide created in Start is played in place rather than
		    // replaced.
		    if (firstPlay && hasAnimation(slide)) {
          playSlide();
        } else {
          updateSlide();
        }
      } 
		}
	}

	protected override void Update_This() {
    bool activate = false;
    if (playOnAwake && firstPlay) {
      activate = true;
    }
    if (playStarted && loop) {
      activate = true;
    }
    // Once the show has moved past slide 0 it keeps advancing by itself every slideDelay.
    if (playStarted && (slideNum > 0)) {
      activate = true;
    }
    // Without autoPlay, automatic advancing stops at the last name. For example, with three names
    // a tap moves to slide 1 and Update then moves to 2 and stops; taps still reach activate
    // directly.
    if ((slideNum >= slideNames.Length - 1) && !autoPlay) {
      activate = false;
    }
    if (activate) {
      this.activate(); 
    }
	}

	private void updateSlide() {
    slideNum += 1;
    // Wraps past the last name back to the first.
    if (slideNum >= slideNames.Length) {
      slideNum = 0;
    }
	   GameObject tmp = getSlide(slideNum);

    if (slide != null) {
      deleteSlide(slide);
    }
    slide = tmp;
    // getSlide parents the slide to this object; here it is moved up to this object's parent.
    slide.transform.parent = transform.parent;
    playSlide();
	}

	protected override void CatchMessage(string message) {
		if (message.Length > 0 && message == startMessage) {
			onTapAction();
		}
	}

	private GameObject getSlide(int n) {
		GameObject sl = null;
		string slideName = slideNames[n];
		// A name with no matching prefab yields a null slide.
		GameObject prefab = Resources.Load(slideName) as GameObject;
		if (prefab != null) {
			sl = Instantiate(prefab, transform.position, transform.rotation);
			sl.transform.parent = transform;
		}
		return sl;
	}

	private void deleteSlide(GameObject obj) {
		MeshFilter meshF = obj.GetComponent<MeshFilter>();	
		if (meshF != null && meshF.mesh != null) {
			meshF.mesh.Clear();
		}
		Destroy(obj);
	}
}
