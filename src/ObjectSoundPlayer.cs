/*
 * Plays audio on this object, using the inherited audioAction or a clip picked from audioActions
 * through a Randomizer. Update_This watches the AudioSource. When it falls silent, a looping
 * player waits a random pause between pauseMin and pauseMax before the next clip, and a
 * non-looping one sends onFinishMessage once. messageToStart starts playback and ramps the volume
 * with iTween, and messageToStop fades to silence over one second before stopAudio stops the
 * source.
 */
using UnityEngine;

public class ObjectSoundPlayer : TouchObject {
  public string onFinishMessage;
  public AudioClip[] audioActions;

  public bool startOnAwake;
  public string messageToStart;
  public string messageToStop;

  public bool loop;
  public float pauseMin;
  public float pauseMax = 1.0f;

  private Randomizer randomizer;

  private bool stopped;

  private float nextPlayTime = -1f;
     
  private void Start() {
    if (startOnAwake) {
      startAudio();
    }
  }

	protected override void Update_This() {
    if ((GetComponent<AudioSource>() != null) && !GetComponent<AudioSource>().isPlaying) {
        if (loop && !stopped) {
          // A negative nextPlayTime means no pause is scheduled; it is set once when the source
          // goes quiet and cleared after playback restarts.
          if (nextPlayTime < 0) {
            nextPlayTime = Time.time + Random.Range(pauseMin, pauseMax);
          }
          if (Time.time >= nextPlayTime) {
            startAudio();
            nextPlayTime = -1f;
          }
        } else if (!stopped) {
          // stopped makes the finish message go out only once, until startAudio clears it again.
          stopped = true;
          SendMessage(onFinishMessage);
        }
    }
	}

	private void startAudio() {
    AudioClip clip = audioAction;
    if (audioActions != null && audioActions.Length > 0) {
      if (randomizer == null) {
        // The Randomizer is created on first use and reused for every later pick.
        randomizer = new Randomizer(0, audioActions.Length);
      }
      int i = randomizer.GetRandom();
      clip = audioActions[i];
    }    
    stopped = false;
   
    this.playAudio(clip);
	}

  private void stopAudio(){
    if (loop) stopped = true; // a stopped loop waits for the start message
    if (GetComponent<AudioSource>() != null) {
       GetComponent<AudioSource>().Stop();
    }
  }

  protected override void CatchMessage(string message) {
    if (message == messageToStart) {
      if ((GetComponent<AudioSource>() == null) || !GetComponent<AudioSource>().isPlaying) {
        startAudio();
        if (GetComponent<AudioSource>() != null) {
           iTween.AudioTo(this.gameObject, 1, 1, 1);
        }
      }
    }
     // With loop, the stop fade also runs during a pause between clips, so stopAudio still marks
     // the loop as stopped.
     if ((message == messageToStop) &&  (GetComponent<AudioSource>() != null) && (GetComponent<AudioSource>().isPlaying || loop)) {
       iTween.AudioTo(this.gameObject, iTween.Hash("volume", 0, "time", 1, "oncomplete", "stopAudio"));
    }
  }
}
