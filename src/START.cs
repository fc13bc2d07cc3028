/*
 * Runs the startup loading screen. Each frame it waits until the screen orientation matches the
 * target aspect, or passes at once off Android. Then, after half a second, it loads the first
 * scene additively and shows the load as a percentage. When loading ends it hides the texts, shows
 * the start button and switches off every camera except the intro camera. Tapping start raises
 * darkness over the intro camera. When the screen is dark it turns the cameras back on, hands
 * control to the loaded scene and deletes this object, setting the static flag complete back to
 * true.
 */
using UnityEngine;
using System.Collections;

public class START : ObjBase
{
  /// <summary>
  /// Set false in Start and back to true only in StartGameComplete, so it reads false for as long
  /// as the intro sequence is running.
  /// </summary>
  static public bool complete = true;

  private GameObject buttonStart;
  bool toLoad;
  bool finished = false;
  AsyncOperation async = null;
  float startTime = -1;

  ObjectText[] txt;
  ObjectText[] txtPercent;

  GameObject objCamIntro;
  System.Collections.ArrayList cams;

  void Start()
  {
    complete = false;
    objCamIntro = findWithNameDeep("CameraIntro");
    // Moving the intro camera up to this object's parent takes it out of this object's hierarchy.
    objCamIntro.transform.parent = transform.parent;

    txt = findObjectText("txt");
    txtPercent = findObjectText("txt-percent");
    setActiveText(txtPercent, false);

    buttonStart = findWithNameDeep("button-start");
    // The tap handler is wired now, but the button stays hidden until Update sees the load finish.
    buttonStart.GetComponent<TouchObject>().onTapActionExtern = StartGame;
    buttonStart.SetActive(false);

    CheckOrientation();
  }

  ObjectText[] findObjectText(string objName)
  {
    // Stays null when no object with the name is found; setActiveText and setText both accept a
    // null array.
    ObjectText[] ret = null;
    GameObject[] objs = findWithNameDeepSet(objName);
    if (objs != null)
    {
      ret = new ObjectText[objs.Length];
      for (int i = 0; i < objs.Length; i++)
      {
        ret[i] = objs[i].GetComponent<ObjectText>();
      }
    }
    return ret;
  }

  void setActiveText(ObjectText[] txts, bool state)
  {
    if (txts != null)
    foreach(ObjectText txt in txts)
    {
      txt.gameObject.SetActive(state);
    }
  }

  bool isLandscape()
  {
    if ((Screen.orientation == ScreenOrientation.Landscape) ||
       (Screen.orientation == ScreenOrientation.LandscapeLeft) ||
       (Screen.orientation == ScreenOrientation.LandscapeRight))
    {
      return true;
    }
    return false;
  }
  bool isPortrait()
  {
    if ((Screen.orientation == ScreenOrientation.Portrait) ||
       (Screen.orientation == ScreenOrientation.PortraitUpsideDown)) 
    {
      return true;
    }
    return false;
  }

  bool correctRotation()
  {
    bool ret = false;
    // Off Android the check always passes, whatever the orientation.
    if (Application.platform != RuntimePlatform.Android)
    {
      ret = true;
    }
    // On Android the orientation must match the target shape: for example 1024x768 needs a
    // landscape orientation. When width equals height, Android never passes.
    if (Camera2D.targetWidth > Camera2D.targetHeight)
    {
      if (isLandscape()) ret = true;
    }
    if (Camera2D.targetWidth < Camera2D.targetHeight)
    {
      if (isPortrait()) ret = true;
    }
    return ret;
  }
  /// <summary>
  /// Called from Start and then every frame from Update until it succeeds once; after that toLoad
  /// keeps it from running again.
  /// </summary>
  void CheckOrientation()
  {
    if (correctRotation())
    {
      ObjBase.Delete(findWithNameDeep("star"));
      setActiveText(txtPercent, true);
      setText(txt, RecordLocalization.getStringLoc("loading").getString());
      startTime = Time.time;
      toLoad = true;
    }
  }

  void setText(ObjectText[] txts, string str)
  {
    if (txts != null)
    foreach (ObjectText txt in txts)
    {
      txt.setTextAll(str);
      txt.redraw();
    }
  }

  void setProgress(float progress)
  {
    // Converts the 0 to 1 progress to a whole percent, for example 0.456 becomes 46 and shows as
    // "46%".
    int progr = Mathf.RoundToInt(progress * 100f);
    setText(txtPercent, progr.ToString() + "%");
  }

  void Update()
  {
    if (!finished)
    {
      if (toLoad)
      {
        // The 0.5 second delay counts from the moment the orientation was accepted; the async null
        // test makes sure the level load is started only once.
        if ((Time.time - startTime > 0.5f) && (async == null))
        {
          string levelName = Task.GetQuest(0).scene_name;
          // A player with any stars goes straight to "main"; otherwise the first quest's scene is
          // loaded.
          if (ACCOUNT.GetStars() > 0)
          {
            levelName = "main";
          }
          async = Application.LoadLevelAdditiveAsync(levelName);
        }
      }
      else
      {
        CheckOrientation();
      }
      if (async != null)
      {
        if (async.isDone)
        {
          setProgress(1);
          buttonStart.SetActive(true);
          setActiveText(txt, false);
          setActiveText(txtPercent, false);
          SetCamsActive(false);
          finished = true;
        }
        else
        {
          setProgress(async.progress);
        }
      }
    }
  }

  /// <summary>
  /// The first call builds the cache from every camera other than the intro camera and applies the
  /// state. Later calls reuse that cache and skip entries that have become null.
  /// </summary>
  void SetCamsActive(bool active)
  {
    if (cams != null)
    {
      for (int i = 0; i < cams.Count; i++)
      {
        Camera cam = (Camera)cams[i];
        if (cam != null)
        {
          cam.gameObject.SetActive(active);
        }
      }
    }
    else
    {
      cams = new System.Collections.ArrayList();
      foreach (Camera cam in Camera.allCameras)
      {
        // Compares the camera's GameObject with objCamIntro by instance id, so only the intro
        // camera is left alone.
        if (cam.gameObject.GetInstanceID() != objCamIntro.GetInstanceID())
        {
          Debug.Log(cam.name);
          cam.gameObject.SetActive(active);
          cams.Add(cam);
        }
      }
    }
  }

  void StartGame()
  {
    Debug.Log("StartGame");
    // Disabling the collider stops further taps from starting the darkness sequence a second time.
    buttonStart.GetComponent<Collider>().enabled = false;
    PUBLIC.riseDarkness(StartGameComplete);
    // Placing the darkness 5% beyond the intro camera's near clip plane keeps it just in front of
    // that camera.
    PUBLIC.attachDarkness(objCamIntro.transform, objCamIntro.GetComponent<Camera>().nearClipPlane * 1.05f);
  }

  void StartGameComplete()
  {
    Debug.Log("StartGame complete");
    // The cameras cached when loading finished are switched back on before the current scene
    // removes its cameras and fades in through Go.
    SetCamsActive(true);
    SCENE.currScene.RemoveCameras();
    PUBLIC.downDarkness(SCENE.currScene.Go);
    complete = true;
    Delete();
  }
}
