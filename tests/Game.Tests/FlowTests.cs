/*
 * Plays the game through GameHost. Fresh.Game resets it, Go sends STARTLEVEL on the bus and waits,
 * and then taps, keys and waits stand for the player. Assertions read the loaded level, sprite
 * picture names and the shown texts as "name: text" strings, which Has and Timer search. Saved
 * progress is written through ACCOUNT before a screen loads so that the screen reads it.
 * Engine.Exceptions is checked where a flow must run without errors.
 */
using System;
using UnityEngine;
using UnityEngine.Events;
using Xunit;

// The game's flow through the host: main menu, quest pause card, results, review prompt, clear screen,
// menus and the rules of SCENE (next scene, pause count, cameras).
public class FlowTests
{
	/// <summary>
	/// An ad provider that always has an interstitial, counts each show and calls the completion at
	/// once, so a flow waiting on the ad goes on.
	/// </summary>
	class CountingAds : BANNER
	{
		public int shown;
		public override bool hasInterstitial() { return true; }
		public override void showInterstitial(UnityAction onComplete) { shown++; if (onComplete != null) onComplete(); }
	}

	/// <summary>
	/// Every result gets 70 s, which is why result screens show the best time as 1:10.
	/// </summary>
	static void Stars(int stars, params string[] quests)
	{
		foreach (string q in quests) ACCOUNT.AddResults(new RecordResult { scene_id = q, stars = stars, time = 70 });
	}

	// Through the game's bus: the current scene closes, then the level loads.
	static void Go(string scene, float seconds = 1.5f)
	{
		ObjBase.SendMessageUp("STARTLEVEL:" + scene);
		GameHost.Wait(seconds);
	}

	static string Pic(string parent, string name)
	{
		// Searches the named child at any depth under the active object and returns the picture
		// its sprite shows.
		return ObjBase.findWithNameDeep(GameHost.FindActive(parent), name).GetComponent<SpriteTextureMap2D>().getPictureName();
	}

	static bool Has(string text) { return GameHost.Texts().Contains(text); }

	static int Timer()
	{
		// The text reads "text-timer: m:ss". Substring(12) drops the 12-character prefix, and the
		// result is in seconds, so 1:15 gives 75.
		string[] t = GameHost.Texts().Find(s => s.StartsWith("text-timer: ")).Substring(12).Split(':');
		return int.Parse(t[0]) * 60 + int.Parse(t[1]);
	}

	// scene-A with its intro card closed and the timer running.
	static void PlayQuestA()
	{
		// The quest opens with an intro card; closing it and waiting 2 s leaves the timer running.
		Go("scene-A", 1f);
		GameHost.Tap("button-close");
		GameHost.Wait(2f);
	}

	static DateTime ReviewDate()
	{
		// Reads from the encrypted save file rather than memory, so it checks what was actually
		// written.
		return ((RecordAccount)XMLStoreClass.LoadFromEncrypted(typeof(RecordAccount), "account.xml")).reviewDate;
	}

	[Fact]
	public void F1_F7_PlayerWithStarsBootsIntoMainAfterRestart()
	{
		string save = Fresh.Game();
		Stars(2, "quest-A", "quest-B", "quest-C", "quest-1");   // tile 5, in the middle of the first page, is open
		Fresh.Game(save);
		// GameHost.Start boots as at launch. With stars saved, start leads to SceneMain, whose
		// first tile shows 2 of 3 stars.
		GameHost.Start();
		GameHost.Wait(2f);
		GameHost.Tap("button-start");
		GameHost.Wait(3f);
		Assert.Empty(Engine.Exceptions);
		Assert.IsType<SceneMain>(SCENE.currScene);
		Assert.Equal(new[] { "star-full.png", "star-full.png", "star-empty.png" }, new[] { Pic("screen-1", "star-1"), Pic("screen-1", "star-2"), Pic("screen-1", "star-3") });
		Assert.True(Has("txt-index: 2"));
	}

	[Fact]
	public void M1_PagesOfTilesWithStarsLocksAndFullVersion()
	{
		// Tiles sit on pages of screen-N objects. An unplayed tile hides its stars, and locked and
		// full-only tiles show labels. The first bookmark is on, and there is no left arrow on the
		// first page.
		Fresh.Game();
		Stars(3, "quest-A");
		Go("main");
		Assert.Equal("star-full.png", Pic("screen-1", "star-3"));
		Assert.False(ObjBase.findWithNameDeep(GameHost.FindActive("screen-2"), "star-1").activeSelf);
		Assert.True(Has("txt-index: 2") && Has("txt-full: LOCKED") && Has("txt-full: FULL\nVERSION\nONLY"));
		Assert.Null(GameHost.FindActive("arrow-left"));
		Assert.Equal("bookmark-on.png", GameHost.FindActive("button-1").GetComponent<SpriteTextureMap2D>().getPictureName());
		Assert.Equal("1", GameHost.FindActive("button-1").GetComponentInChildren<ObjectText>().Text);

		// One right step moves SCREENS by -1024 and moves the lit bookmark. After three steps, the
		// last page has no right arrow.
		GameHost.Tap("arrow-right");
		GameHost.Wait(1f);
		Assert.Equal(-1024f, GameHost.FindActive("SCREENS").transform.position.x, 1);
		Assert.Equal("bookmark-off.png", GameHost.FindActive("button-1").GetComponent<SpriteTextureMap2D>().getPictureName());
		Assert.Equal("bookmark-on.png", GameHost.FindActive("button-2").GetComponent<SpriteTextureMap2D>().getPictureName());
		Assert.NotNull(GameHost.FindActive("arrow-left"));
		GameHost.Tap("arrow-right");
		GameHost.Tap("arrow-right");
		GameHost.Wait(1f);
		Assert.Null(GameHost.FindActive("arrow-right"));
		Assert.Empty(Engine.Exceptions);
	}

	[Fact]
	public void M2_TileTapLoadsFreeQuestIgnoresLockedAndSendsPaidToPurchase()
	{
		Fresh.Game();
		// Tile 9 goes to purchase, or to download when IAP is not ready. Tile 7 stays on main.
		// Tile 2 loads scene-B and makes quest-B current.
		Stars(1, "quest-A", "quest-B", "quest-C", "quest-1", "quest-2", "quest-5");
		Go("main");
		GameHost.Tap("screen-9");
		GameHost.Wait(2f);
		Assert.Equal(IAP.IsReady() ? "purchase" : "download", Application.loadedLevelName);

		Go("main");
		GameHost.Tap("screen-7");
		GameHost.Wait(1f);
		Assert.Equal("main", Application.loadedLevelName);
		GameHost.Tap("screen-2");
		GameHost.Wait(2f);
		Assert.Equal("scene-B", Application.loadedLevelName);
		Assert.Equal("quest-B", SCENE.currQuest.id);
	}

	[Fact]
	public void M3_BuyButtonGoesToPurchaseAndHidesOnceFull()
	{
		Fresh.Game();
		Go("main");
		GameHost.Tap("button-buy");
		GameHost.Wait(2f);
		Assert.Equal("purchase", Application.loadedLevelName);
		// After SetFull, reloading main no longer shows the buy button.
		ACCOUNT.SetFull(0);
		Go("main");
		Assert.Null(GameHost.FindActive("button-buy"));
	}

	[Fact]
	public void M4_EscapeOnMainAsksToQuitCloseReturnsYesQuits()
	{
		Fresh.Game();
		Go("main");
		// Escape opens the quit question. Close dismisses it without quitting, and yes requests
		// the quit at once, with no wait.
		GameHost.Key(KeyCode.Escape);
		GameHost.Wait(1f);
		Assert.True(Has("txt-title: QUIT THE GAME?"));
		GameHost.Tap("button-close");
		GameHost.Wait(1f);
		Assert.Null(GameHost.FindActive("MENU-QUIT"));
		Assert.False(Engine.QuitRequested);
		GameHost.Key(KeyCode.Escape);
		GameHost.Wait(1f);
		GameHost.Tap("button-yes");
		Assert.True(Engine.QuitRequested);
		Assert.Empty(Engine.Exceptions);
	}

	[Fact]
	public void M5_InterstitialEveryThirdVisitPastTheFreeLevels()
	{
		Fresh.Game();
		// Both provider slots point at the counter, so whichever one BANNER uses is counted. Of
		// six visits to main, every third shows an interstitial, which gives 2.
		Stars(1, "quest-A", "quest-B", "quest-C", "quest-1", "quest-2", "quest-3", "quest-4", "quest-5", "quest-6");
		ObjBase.initROOT();
		CountingAds ads = ObjBase.ROOT.AddComponent<CountingAds>();
		BANNER.provider = BANNER.providerInterstitial = ads;
		for (int visit = 0; visit < 6; visit++) Go("main", 0.5f);
		Assert.Equal(2, ads.shown);
	}

	[Fact]
	public void F5_PauseCardStopsTheQuestTimerAndCloseResumesIt()
	{
		Fresh.Game();
		PlayQuestA();
		GameHost.Wait(2f);
		// While the pause card is open, 10 s pass without the timer moving. After close and 2 s it
		// must show 1 to 3 s more, allowing for whole-second display.
		InterfaceGame.Instance.OnPause();
		GameHost.Wait(1f);
		int paused = Timer();
		GameHost.Wait(10f);
		Assert.Equal(paused, Timer());
		GameHost.Tap("button-close");
		GameHost.Wait(2f);
		Assert.InRange(Timer(), paused + 1, paused + 3);
	}

	[Fact]
	public void F6_EscapeInQuestPausesAndOnPurchaseGoesToMain()
	{
		Fresh.Game();
		PlayQuestA();
		// In a quest, Escape opens the pause card (MENU-COMMON) with no wait; on the purchase
		// screen it returns to main.
		GameHost.Key(KeyCode.Escape);
		Assert.NotNull(GameHost.FindActive("MENU-COMMON"));

		Fresh.Game();
		Go("purchase");
		GameHost.Key(KeyCode.Escape);
		GameHost.Wait(2f);
		Assert.Equal("main", Application.loadedLevelName);
	}

	[Fact]
	public void PauseCountHoldsWhileANestedMenuShows()
	{
		Fresh.Game();
		PlayQuestA();
		// Closing the nested menu must not resume the quest. The timer stays still while
		// MENU-RECEIVED is open and only runs again, about 5 s in 5 s, after that menu closes too.
		Menu under = PUBLIC.OpenMenu("MENU-RECEIVED", ObjBase.ROOT.transform).GetComponent<Menu>();
		PUBLIC.OpenMenu("MENU-REVIEW", ObjBase.ROOT.transform).GetComponent<Menu>().Close();
		GameHost.Wait(1f);
		int paused = Timer();
		GameHost.Wait(5f);
		Assert.Equal(paused, Timer());
		under.Close();
		GameHost.Wait(5f);
		Assert.InRange(Timer(), paused + 4, paused + 6);
	}

	[Fact]
	public void MenuWithAnAtlasBackgroundCapturesTheViewAgainWhenReopened()
	{
		Fresh.Game();
		PlayQuestA();
		// A menu built by hand with the bg, bg-screen and camera children. The test expects a
		// captured screenshot after activation, and again after the menu is hidden and then
		// unhidden by AddOnKillUnhide when MENU-REVIEW closes.
		Resources.scene["screenshot-logo"] = new Texture2D(8, 8);
		GameObject go = new GameObject("MENU-SHOT");
		go.SetActive(false);
		foreach (string part in new[] { "CONTENT", "bg", "bg-screen", "camera" }) new GameObject(part).transform.parent = go.transform;
		GameObject bg = go.transform.Find("bg").gameObject, screen = go.transform.Find("bg-screen").gameObject;
		bg.AddComponent<MeshRenderer>().sharedMaterial = new Material();
		bg.AddComponent<SpriteTextureMap2D>();
		screen.AddComponent<MeshRenderer>().sharedMaterial = new Material { mainTexture = new RenderTexture(64, 48, 0) };
		go.transform.Find("camera").gameObject.AddComponent<Camera>();
		Menu shot = go.AddComponent<Menu>();
		shot.hideable = true;
		shot.Activate();
		GameHost.Wait(1f);
		Assert.NotNull(Menu.GetScreenShot());
		shot.Close();
		GameHost.Wait(1f);
		Menu over = PUBLIC.OpenMenu("MENU-REVIEW", ObjBase.ROOT.transform).GetComponent<Menu>();
		over.AddOnKillUnhide(go);
		GameHost.Wait(1f);
		over.Close();
		GameHost.Wait(1f);
		Assert.True(go.activeSelf);
		Assert.NotNull(Menu.GetScreenShot());
		Assert.Empty(Engine.Exceptions);
	}

	[Fact]
	public void Q4_PauseCardShowsTheQuestAndNextGoesOn()
	{
		Fresh.Game();
		PlayQuestA();
		InterfaceGame.Instance.OnPause();
		GameHost.Wait(1f);
		// The pause card shows the quest's title and gold and cooper times but no run result or
		// award. Next goes on to quest-B.
		Assert.True(Has("txt-title: Unusual Mail") && Has("txt-time-gold: 1:00") && Has("txt-time-cooper: 5:00"));
		Assert.Null(GameHost.FindActive("THIS-RESULT") ?? GameHost.FindActive("AWARD"));
		GameHost.Tap("button-next");
		GameHost.Wait(2f);
		Assert.Equal("scene-B", SCENE.currScene.name);
		Assert.Equal("quest-B", SCENE.currQuest.id);
	}

	[Fact]
	public void ResultCardDrawsThisRunsAndTheBestStarsApart()
	{
		Fresh.Game();
		Stars(1, "quest-A");
		ObjBase.initROOT();
		GameObject card = PUBLIC.OpenMenu("MENU-COMMON", ObjBase.ROOT.transform);
		// This run (3 stars, 50 s) is set against the saved best (1 star, 70 s). Each panel draws
		// its own stars and time, and an award shows even when the RecordAward is empty.
		card.GetComponent<MenuStars>().Init("quest-A", new RecordResult { scene_id = "quest-A", stars = 3, time = 50 }, new RecordAward());
		GameHost.Wait(0.5f);
		Assert.Equal("star-full.png", Pic("THIS-RESULT", "star-3"));
		Assert.Equal("star-empty.png", Pic("BEST-RESULT", "star-2"));
		Assert.True(Has("txt-time: 0:50") && Has("txt-time: 1:10"));
		Assert.NotNull(GameHost.FindActive("AWARD"));
	}

	[Fact]
	public void Q5_ResultsShowTimeStarsAwardAndNextGoesToTheNextQuest()
	{
		Fresh.Game();
		// The results scene reads currQuest, currResult and currAward set before the load. It
		// shows 75 s as 01:15 with two-digit minutes, unlike PUBLIC.GetTime's 1:15.
		SCENE.currQuest = Task.GetQuest("quest-A");
		SCENE.currResult = new RecordResult { scene_id = "quest-A", stars = 2, time = 75 };
		SCENE.currAward = new RecordAward { money = new Money { ingame = 3 } };
		Stars(2, "quest-A");
		Go("results");
		Assert.True(Has("txt-time: 01:15") && Has("txt-time-best: / 01:10") && Has("txt-award: 3"));
		Assert.Contains(GameHost.Texts(), t => t.StartsWith("txt-info: It seems that"));
		Assert.Equal("star-empty.png", Pic("results", "star-3"));
		Assert.Equal("star-full.png", Pic("results", "star-2"));
		GameHost.Tap("button-next");
		GameHost.Wait(2f);
		Assert.Equal("scene-B", Application.loadedLevelName);
		Assert.Equal("quest-B", SCENE.currQuest.id);
		Assert.Empty(Engine.Exceptions);
	}

	[Fact]
	public void LeavingResultsShowsADueInterstitialFirst()
	{
		Fresh.Game();
		ObjBase.initROOT();
		CountingAds ads = ObjBase.ROOT.AddComponent<CountingAds>();
		BANNER.provider = BANNER.providerInterstitial = ads;
		// A zero delay makes the interstitial due, so exit shows it once before main loads.
		BANNER.minInterstitialDelay = 0;
		Go("results");
		GameHost.Tap("button-exit");
		GameHost.Wait(2f);
		Assert.Equal(1, ads.shown);
		Assert.Equal("main", Application.loadedLevelName);
	}

	[Fact]
	public void Q6_ReviewPromptOnLeavingResultsLaterWaitsHalfAnHour()
	{
		Fresh.Game();
		// ResetReviewTime(0) makes the prompt due now. "Later" saves a date about 30 minutes
		// ahead, and the 29..30 range allows for time spent in the test.
		ACCOUNT.ResetReviewTime(0);
		SCENE.currQuest = Task.GetQuest("quest-A");
		Go("results");
		GameHost.Tap("button-exit");
		GameHost.Wait(1f);
		Assert.NotNull(GameHost.FindActive("MENU-REVIEW"));
		GameHost.Tap("button-later");
		GameHost.Wait(2f);
		Assert.Equal("main", Application.loadedLevelName);
		Assert.InRange((ReviewDate() - DateTime.Now).TotalMinutes, 29, 30);
	}

	[Fact]
	public void ReviewAnswersSetTheTimer()
	{
		Fresh.Game();
		Go("results");
		// Yes and no both push the review date to DateTime.MaxValue, while close delays it by 60
		// minutes. Across the three answers, the store URL is opened exactly once.
		foreach (string button in new[] { "button-yes", "button-no", "button-close" })
		{
			PUBLIC.OpenMenu("MENU-REVIEW", ObjBase.ROOT.transform);
			GameHost.Wait(1f);
			GameHost.Tap(button);
			GameHost.Wait(1f);
			Assert.Null(GameHost.FindActive("MENU-REVIEW"));
			if (button == "button-close") Assert.InRange((ReviewDate() - DateTime.Now).TotalMinutes, 59, 60);
			else Assert.Equal(DateTime.MaxValue, ReviewDate());
		}
		Assert.Equal(new[] { ACCOUNT.GetStoreURL() }, Application.openedUrls);
	}

	[Fact]
	public void F4_NextSceneNameBranches()
	{
		// With no current quest the next scene is main. A free quest leads to the next quest's
		// scene, and the last free one leads to purchase or download until SetFull. The last quest
		// leads to gameover.
		Fresh.Game();
		Assert.Equal("main", SCENE.GetNextSceneName());
		SCENE.currQuest = Task.GetQuest("quest-A");
		Assert.Equal("scene-B", SCENE.GetNextSceneName());
		SCENE.currQuest = Task.GetQuest(ACCOUNT.MaxFreeLevels() - 1);
		Assert.Equal(IAP.IsReady() ? "purchase" : "download", SCENE.GetNextSceneName());
		ACCOUNT.SetFull(0);
		Assert.Equal(Task.GetQuest(ACCOUNT.MaxFreeLevels()).scene_name, SCENE.GetNextSceneName());
		SCENE.currQuest = Task.GetQuest(Task.GetQuestCount() - 1);
		Assert.Equal("gameover", SCENE.GetNextSceneName());
	}

	[Fact]
	public void Q7_ClearScreenClosesToMain()
	{
		Fresh.Game();
		Go("gameover");
		GameHost.Tap("button-close");
		GameHost.Wait(2f);
		Assert.Equal("main", Application.loadedLevelName);
	}

	[Fact]
	public void Q7_TaskBriefingShowsTheTaskAndReplays()
	{
		Fresh.Game();
		SCENE.currQuest = Task.GetQuest("quest-B");
		GameObject task = new GameObject("task");
		// Builds by hand the camera, texts and replay button that SceneTask uses. The briefing is
		// wrapped at 30 characters, and replay loads the current quest's scene.
		Scenes.Add("camera", task.transform, new Vector3(0, 0, -10)).AddComponent<Camera>().tag = "MainCamera";
		foreach (string name in new[] { "txt-title", "txt-info" }) Scenes.Add(name, task.transform, Vector3.zero).AddComponent<ObjectText>();
		Scenes.Add("button-replay", task.transform, Vector3.zero).AddComponent<BoxCollider>();
		task.AddComponent<SceneTask>();
		GameHost.Wait(0.5f);
		Assert.True(Has("txt-title: Gate") && Has("txt-info: " + PUBLIC.formatString(SCENE.currQuest.text_task.en, 30)));
		GameHost.Tap("button-replay");
		GameHost.Wait(2f);
		Assert.Equal("scene-B", Application.loadedLevelName);
	}

	[Fact]
	public void Q8_CoinsReceivedCardShowsTheCoinsAndCloses()
	{
		Fresh.Game();
		Go("results");
		// SetIngame(25) sets the coin count on the card, and close removes the menu.
		PUBLIC.OpenMenu("MENU-RECEIVED", ObjBase.ROOT.transform).GetComponent<MenuReceived>().SetIngame(25);
		GameHost.Wait(1f);
		Assert.True(Has("txt-coins: 25"));
		GameHost.Tap("button-close");
		GameHost.Wait(1f);
		Assert.Null(GameHost.FindActive("MENU-RECEIVED"));
	}

	[Fact]
	public void RemoveCamerasLeavesTheScenesCamera()
	{
		Fresh.Game();
		Go("scene-A");
		// A second camera tagged MainCamera. RemoveCameras destroys it and leaves the scene's own
		// camera as both Camera.main and Camera.current.
		GameObject stray = new GameObject("stray");
		stray.tag = "MainCamera";
		stray.AddComponent<Camera>();
		SCENE.currScene.RemoveCameras();
		GameHost.Wait(0.1f);
		Assert.True(stray == null);
		Assert.Same(SCENE.currScene.GetComponentInChildren<Camera>(), Camera.main);
		Assert.Same(Camera.main, Camera.current);
	}
}
