/*
 * Plays a numbered series of Resources prefabs named slideName followed by a number from 1 to
 * slideCount, keeping one instance under this object at a time. While isPlay is set, Update_This
 * accumulates time and isTime decides when updateSlide steps slideNum by dir. A tap, startMessage
 * or autoPlay starts play, and with switchOnTap each tap steps exactly once and leaves play
 * stopped.
 */
using UnityEngine;

public class ObjectSlider : TouchObject {
  public string slideName = "none";
  public int slideCount = 1;
  public float slideDelay = 0.5f;
  public float slideLastDelay = 1f;
  public string startMessage;
  public bool switchOnTap;
  public bool autoPlay;
  public float autoPlayDelay;
  public bool frontAndBack = true;
  public bool loop;
  public bool randomStartSlide;
	private GameObject slide;
  private int slideNum = 1;
  private int dir = 1;
  private float dTime;
  private bool isPlay;

  private void Start () {
    if (transform.childCount > 0) {
      slide = transform.GetChild(0).gameObject;
    }
    if (slide) {
      deleteSlide(slide);
    }
    if (randomStartSlide) {
       // Integer Random.Range excludes its upper bound, giving 1 to slideCount.
       slideNum = Mathf.Min(slideCount, (int)Mathf.Round(Random.Range(1, slideCount +1)));
    }
    slide = getSlide(slideNum);
  }
	protected override void CatchMessage (string message){
		if (message != null && message.Length > 0 && message == startMessage) {
			startPlay();
			playAudio();
      		if (onTapMessage != null && onTapMessage.Length > 0) {
        		SendMessage(onTapMessage);
      		}
		}
	}

	void startPlay() {
		dir = 1;
		isPlay = true;
		dTime = 0;
		if (slide != null && !randomStartSlide) {
			slideNum = 1;
		}
	}
    
	protected override void onTapAction(){			
		if (!switchOnTap) {
			if (!loop){
				if (!isPlay) {
					startPlay();
				}
			} else {
				// With loop, a tap toggles between playing and pausing.
				isPlay = !isPlay;
			}
		} else {
      updateSlide();
      isPlay = false;
    }
	}

	protected override void Update_This () {
	   if (isPlay) {
         dTime += Time.deltaTime;
         if (isTime(dTime)) {
           updateSlide();
           dTime = 0;
         }
       } else {
       	checkAutoPlay();
       }
	}

	void checkAutoPlay(){
	   if (autoPlay) {
	   	dTime += Time.deltaTime;
	   	// dTime is shared with the playback timer in Update_This.
	   	if (dTime >= autoPlayDelay){
	   		isPlay = true;
	   		slideNum = 1;
	   		dir = 1;
	   	}
	   }
	} 

  bool isTime(float dt){
    bool result = false;
    // The last slide is held for slideLastDelay and every other slide for slideDelay.
    if ((slideNum == slideCount) && (dt >= slideLastDelay)) {
      result = true;
    }
    if ((slideNum != slideCount)  && (dt >= slideDelay)) {
      result = true;
    }      
    return result;
  }

  void updateSlide(){
    slideNum += dir;
    // Without frontAndBack, slideCount 3 runs 1, 2, 3, 1; with it, 1, 2, 3, 2, 1.
    if (!frontAndBack && (dir < 0)) {
      slideNum = 1;
      dir = 1;
    }
    if ((slideNum >= slideCount) && (dir > 0)) {                              
       dir = -1;
    }
    if (slideNum <= 1) dir = 1; // a loop turns back at the first slide
    // Back at slide 1, play stops unless loop is set.
    if ((slideNum <= 1) && (!loop))  {
      isPlay = false;
	   } 
	   GameObject tmp = getSlide(slideNum);

    if (slide != null) {
      deleteSlide(slide);
    }
    slide = tmp;
	}

  GameObject getSlide(int n) {
    GameObject sl = null;
    string slideName = this.slideName + n.ToString();
    GameObject prefab = Resources.Load(slideName) as GameObject;
    if (prefab != null) {
		sl = Instantiate(prefab, transform.position, transform.rotation);
		sl.transform.parent = transform;
	}
  	return sl;
  }

  void deleteSlide(GameObject obj) {
	   // Removes the old slide at once instead of at the end of the frame.
	   DestroyImmediate(obj);
  }

}
