/*
 * Main menu scene. The children of "SCREENS" become quest items, grouped into pages of
 * itemsOnPage, and the whole row slides sideways by pageDX per page when an arrow is pressed; the
 * bookmark button for the current page is swapped for an "on" prefab. On Init it may also show an
 * interstitial every few visits. Tapping an item opens that quest's scene, or the purchase or
 * download scene when the quest is locked or missing. Android escape opens a single quit menu.
 */
using UnityEngine;

public class SceneMain : SCENE
{
  const int pageDX = 1024;

  public AudioClip pageMoveSound;

  GameObject screens;
  Vector3 screensBasePos = Vector3.zero;

  GameObject arrowLeft;
  GameObject arrowRight;

  int pagesCount = -1;
  int currPage;

  public int itemsOnPage = 9;

  bool started;
  private Menu menuQuit;
  /// <summary>
  /// Static, so the visit count carries over between loads of the main scene, while bannerRoundMax
  /// goes back to 4 with each new instance.
  /// </summary>
  private static int bannerRound = 0;
  private int bannerRoundMax = 4;

  protected override void Init()
  {
    initButtons();
    initScreens();
    SendMessage("START-MAIN-ANIMATION");
    if (BANNER.HasInterstitial())
    {
      // The limit is halved to 2 for these players. With a limit of 4, inits one to four raise the
      // counter to 4 and the fifth shows the ad and resets it; with 2, every third init shows one.
      if (ACCOUNT.GetXK() > 0 || Task.GetLastOpenQuestIndex() >= ACCOUNT.MaxFreeLevels())
      {
        bannerRoundMax /= 2;
      }
      if (bannerRound >= bannerRoundMax)
      {
        BANNER.ShowInterstitial(null);
        bannerRound = 0;
      }
      else
      {
        bannerRound++;
      }
    }
  }

  void initButtons()
  {
    if (ACCOUNT.IsFull())
    {
      findWithNameDeep("button-buy").SetActive(false);
    }
    else
    {
      MenuClass.SetButtonAction(gameObject, "button-buy", onBuy);
    }
    // arrows:
    MenuClass.SetButtonAction(gameObject, "arrow-left", onArrowLeft);
    MenuClass.SetButtonAction(gameObject, "arrow-right", onArrowRight);

    arrowLeft = findWithNameDeep("arrow-left");
    arrowRight = findWithNameDeep("arrow-right");
  }

  void onBuy()
  {
    if (!ObjBase.hack)
    {
      // A placeholder quest pointing at the main scene, so that ScenePurchase.onSuccess, which
      // loads currQuest.scene_name, comes back here after a purchase.
      currQuest = new RecordQuest(); // fake quest
      currQuest.scene_name = SCENE_MAIN;
      onKillMessage = "STARTLEVEL:purchase";
      Close();
    }
    else
    {
      Application.OpenURL(ACCOUNT.GetStoreURL());
    }
  }

  void onTapScreen(string quest_id)
  {
    // This default is kept when the quest id is unknown (index below zero): purchase, or download
    // when IAP is not ready.
    string page = SCENE_PURCHASE;
    if (!IAP.IsReady())
    {
      page = SCENE_DOWNLOAD;
    }
    int questIndex = Task.GetQuestIndex(quest_id);
    if (questIndex >= 0)
    {
      // Quests below the MaxFreeLevels index are open to everyone; a full account opens them all.
      if ((questIndex < ACCOUNT.MaxFreeLevels()) || ACCOUNT.IsFull())
      {
        RecordQuest quest = Task.GetQuest(questIndex);
        if (quest != null)
        {
          currQuest = quest;
          page = currQuest.scene_name;
        }
        else
        {
          page = SCENE_PURCHASE;
          if (!IAP.IsReady())
          {
            page = SCENE_DOWNLOAD;
          }
        }
      }
      else
      {
        page = SCENE_PURCHASE;
      }
    }
    Close("STARTLEVEL:" + page);
  }

  protected virtual void initScreens()
  {
    int added = 0;
    int lastFinishedIndex = 0;
    screens = findWithNameDeep("SCREENS");
    screensBasePos = screens.transform.position;
    GameObject[] objs = PUBLIC.SortByIndex(ObjBase.GetChilds(screens));
    for (int i = 0; i < objs.Length; i++)
    {
      SceneMainItem item = objs[i].AddComponent<SceneMainItem>();
      RecordQuest quest = Task.GetQuest(i);
      // A slot inside the quest count that has no record gets a placeholder quest leading to
      // purchase or download. Slots past the count keep a null quest and are not counted toward
      // pages.
      if ((i < Task.GetQuestCount()) && (quest == null))
      {
        string page = SCENE_PURCHASE;
        if (!IAP.IsReady())
        {
          page = SCENE_DOWNLOAD;
        }
        quest = new RecordQuest();
        quest.scene_name = page;
      }
      item.Init(quest, i + 1, onTapScreen);
      if (quest != null)
      {
        added++;
        if (ACCOUNT.GetStars(quest.id) > 0)
        {
          lastFinishedIndex = i;
        }
      }
    }
    // For example 20 counted items at 9 per page gives ceil(2.22) = 3 pages.
    pagesCount = Mathf.CeilToInt((float)added / itemsOnPage);
    // Defaults to the item after the last quest with stars; an existing current quest takes
    // precedence. For example, index 8 finished gives screen 9, which is page 1.
    int currScreen = lastFinishedIndex + 1;
    if (SCENE.currQuest != null)
    {
      int index = Task.GetQuestIndex(SCENE.currQuest.id);
      if (index >= 0)
      {
        currScreen = index;
      }
    }
    // onArrow treats its argument as an offset from currPage, which starts at 0, so here the
    // offset equals the target page; no sound plays on entry.
    onArrow(Mathf.FloorToInt((float)currScreen / itemsOnPage), false);
  }

  /// <summary>
  /// Replaces the "button-n" object with a new bookmark prefab at the same position, rotation and
  /// parent, renaming it to the old name so later lookups by name still find it.
  /// </summary>
  void setBookMarkState(int n, bool state)
  {
    string btnName = "button-" + n.ToString();
    string bookmark = "bookmark-";
    if (state) bookmark += "on";
    else bookmark += "off";
    GameObject old = findWithNameDeep(btnName);
    GameObject bm = Instantiate(Resources.Load(bookmark), old.transform.position, old.transform.rotation) as GameObject;
    bm.transform.parent = old.transform.parent;
    ObjBase.Delete(old);
    bm.name = btnName;
    MenuClass.SetText(bm, "txt-num", n.ToString());
  }

  void onArrowLeft()
  {
    onArrow(-1);
  }

  void onArrowRight()
  {
    onArrow(1);
  }

  void onArrow(int dir)
  {
    onArrow(dir, true);
  }

  void onArrow(int dir, bool playSound)
  {
    // Clamps the target page to 0 through pagesCount-1; with no pages the Max turns -1 into 0.
    int iPage = Mathf.Max(0, Mathf.Min(pagesCount - 1, currPage + dir));
    if (currPage != iPage)
    {
      // Switches the bookmark of the page being left to off before moving.
      if (currPage >= 0) setBookMarkState(currPage + 1, false);
      currPage = iPage;
      if (playSound)
      {
        playAudio(pageMoveSound);
      }
      // Page k sits at the base position moved left by k*1024 units.
      iTween.MoveTo(screens, iTween.Hash("position", screensBasePos + Vector3.left * currPage * pageDX, "time", 0.5f, "easetype", "linear"));
    }
    // Runs even when the page did not change, so the first call from initScreens also lights the
    // bookmark for page 0.
    setBookMarkState(currPage + 1, true);
    if (currPage >= pagesCount - 1)
    {
      arrowRight.SetActive(false);
    }
    else
    {
      arrowRight.SetActive(true);
    }
    if (currPage == 0)
    {
      arrowLeft.SetActive(false);
    }
    else
    {
      arrowLeft.SetActive(true);
    }
  }

  protected override void onAndroidEscape()
  {
    // Opens at most one quit menu, and only after startTime has been set and while the scene is
    // not frozen; onMenuOff clears the reference when the menu is killed.
    if ((menuQuit == null) && (startTime >= 0) && (!frozen))
    {
      Debug.Log(name + " onAndroidEscape");
      menuQuit = PUBLIC.OpenMenu("MENU-QUIT", 0.5f).GetComponent<Menu>();
      menuQuit.SetOnKillAction(onMenuOff);
      menuQuit.gameObject.SetActive(true);
    }
  }

  void onMenuOff()
  {
    menuQuit = null;
  }
}
