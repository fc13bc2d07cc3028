/*
 * Purchase scene. It shows the product price once IAP is ready and otherwise checks again every
 * second. Buying starts the IAP purchase behind darkness, or opens the store URL. Watching an ad
 * unlocks one more free level. IAP results arrive as messages through CatchMessage: success marks
 * the account full and returns to the current quest's scene, failure lowers the darkness and
 * unfreezes the scene.
 */
using UnityEngine;
using System.Collections;

public class ScenePurchase : SCENE
{
  public UnityEngine.UI.Text text_cost;
  public GameObject buttonAds;
  public GameObject buttonRestore;
  IEnumerator ieSetCost;

  protected override void Init()
  {
    SetCost();
    buttonRestore.SetActive(false);
  }

  void SetCost()
  {
    if (IAP.IsReady())
    {
      text_cost.text = IAP.GetProductPrice("ru.daldaza.rooms.full");
    }
    else
    {
      text_cost.text = RecordLocalization.getStringLoc("loading").getString();
      // ieSetCost keeps more than one polling coroutine from running; IESetCost clears it before
      // calling SetCost again so the next wait can start.
      if (ieSetCost == null)
      {
        ieSetCost = IESetCost();
        StartCoroutine(ieSetCost);
      }
    }
  }

  IEnumerator IESetCost()
  {
    yield return new WaitForSeconds(1);
    ieSetCost = null;
    SetCost();
  }

  public void OnAds()
  {
    if (BANNER.HasRewardedVideo())
    {
      // A rewarded video is tried first, then an interstitial; with neither, the unlock happens at
      // once. The reward amount is ignored.
      BANNER.ShowRewardedVideo(OnAdsCompleteInt);      
    }
    else
    { 
      if (BANNER.HasInterstitial())
      {
        BANNER.ShowInterstitial(OnAdsComplete);
      }
      else
      {
        OnAdsComplete();
      }
    }
  }

  void OnAdsCompleteInt(int reward)
  {
    OnAdsComplete();
  }

  void OnAdsComplete()
  {
    // Sets the free level value one above the current maximum, for example 5 becomes 6, then
    // leaves for the main scene.
    ACCOUNT.SetFreeLevel(ACCOUNT.MaxFreeLevels() + 1);
    OnClose();
  }

  public void OnClose()
  {
    Close("STARTLEVEL:main");
  }

  void startPurchase()
  {
    IAP.Purchase("ru.daldaza.rooms.full");
  }

  void startRestore()
  {
    IAP.RestorePurchase("ru.daldaza.rooms.full");
  }

  public void OnBuy()
  {
    if (IAP.IsReady() && !hack)
    {
      // The scene is frozen first so it ignores input, and the purchase itself starts only when
      // the darkness has risen.
      freeze();
      PUBLIC.riseDarkness(startPurchase);
    }
    else
    {
      Application.OpenURL(ACCOUNT.GetStoreURL());
    }
  }

  public void OnRestore()
  {
    freeze();
    PUBLIC.riseDarkness(startRestore);
  }

  void onFail()
  {
    PUBLIC.downDarkness(unfreeze);
  }

  void onSuccess()
  {
    ACCOUNT.SetFull(0);
    BANNER.Close();
    // Falls back to the main scene when there is no current quest; it may also be SceneMain's
    // placeholder quest, which points back to main.
    string levelName = SCENE.SCENE_MAIN;
    if (SCENE.currQuest != null)
    {
      levelName = SCENE.currQuest.scene_name;
    }
    Debug.LogWarning("currQuest=" + SCENE.currQuest + " sceneName=" + levelName);
    onKillMessage = "STARTLEVEL:" + levelName;
    Close();
  }

  void onExit()
  {
    onKillMessage = "STARTLEVEL:main";
    Close();
  }

  void OnDestroy()
  {
    // Stops a pending price check if the scene is destroyed during the one-second wait.
    if (ieSetCost != null)
    {
      StopCoroutine(ieSetCost);
    }
  }

  protected override void onAndroidEscape()
  {
    onExit();
  }

  protected override void CatchMessage(string message)
  {
    Debug.Log("GameIAP --- CatchMessage: " + message);
    switch (message)
    {
      // Purchase and restore share the same success and failure handlers; any other message is
      // ignored.
      case "IAP_PURCHASE_COMPLETE":
        {
          onSuccess();
          break;
        }
      case "IAP_RESTORE_COMPLETE":
        {
          onSuccess();
          break;
        }
      case "IAP_PURCHASE_FAILED":
        {
          onFail();
          break;
        }
      case "IAP_RESTORE_FAILED":
        {
          onFail();
          break;
        }
    }
  }
}
