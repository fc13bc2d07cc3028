/*
 * Tests whole quest scenes and single components. Scene tests load a scene through Quest, close
 * its intro card, and drive it by taps, drags, item application and bus messages, checking panel
 * items, availability, stars and coins. Component tests build a camera, a Probe or a ViewPoint by
 * hand with Under and advance the engine with GameHost.Wait. The save string returned by
 * Fresh.Game lets a test reload the account and check what persisted.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;

public class QuestTests
{
	/// <summary>
	/// Counts the taps and slides TouchObject hands it, so tests can tell which one a gesture
	/// became.
	/// </summary>
	class Probe : TouchObject
	{
		public int taps, slides;
		protected override void onTapAction() { taps++; }
		protected override void onSlideAction(Vector2 delta) { slides++; }
	}

	/// <summary>
	/// Returns an inactive object, so fields can be set before the component wakes; the position is
	/// set after parenting, in world space.
	/// </summary>
	static T Under<T>(string name, Transform parent, Vector3 position) where T : Component
	{
		GameObject go = new GameObject(name);
		go.SetActive(false);
		go.transform.parent = parent;
		go.transform.position = position;
		return go.AddComponent<T>();
	}

	static ViewPoint VP(string name) { return GameObject.Find(name).GetComponent<ViewPoint>(); }

	// A quest scene loaded as the game loads it, its intro card closed.
	static void Quest(string scene, string save = null)
	{
		Fresh.Game(save);
		Application.LoadLevel(scene);
		// Waits for the intro card, closes it, and waits for the close to finish.
		GameHost.Wait(2f);
		GameHost.Tap("button-close");
		GameHost.Wait(1f);
	}

	// scene-A with these items in its panel, as item-0, item-1, ...
	static ItemsPanelGUI PanelOfSceneA(params ItemID[] items)
	{
		Quest("scene-A");
		ItemsPanelGUI panel = InterfaceGame.Instance.itemsPanel;
		foreach (ItemID item in items) panel.Add(item);
		GameHost.Wait(0.1f);
		return panel;
	}

	// quest-A's tasks done the quick way: the key by taps, the rest by their messages and the key applied.
	static void FinishQuestA()
	{
		// The first tap focuses the key's view and the second takes the key, as Q1 shows.
		GameHost.Tap("vp-key");
		GameHost.Wait(1f);
		GameHost.Tap("vp-key");
		ObjBase.SendMessageDown("LETTER_READ");
		// Applies the key directly instead of dragging it from the panel.
		VP("vp-lock").ApplyItem(ItemID.KEY3);
		GameHost.Wait(2f);
		ObjBase.SendMessageDown("CODE_OK");
		GameHost.Wait(2.5f);
	}

	[Fact]
	public void Q1_PlayerFinishesQuestAByTapsAndItems()
	{
		// The save string is kept to reload the account at the end.
		string save = Fresh.Game();
		GameHost.Start();
		GameHost.Wait(2f);
		GameHost.Wait(0.5f);
		GameHost.Tap("button-start");
		GameHost.Wait(3f);
		Assert.Contains("text-timer: ", GameHost.Texts());
		GameHost.Tap("button-close");
		GameHost.Wait(2f);
		Assert.Contains("text-timer: 0:01", GameHost.Texts());

		GameHost.Tap("vp-key");
		GameHost.Wait(1f);
		// The first tap is expected to move the main camera onto the view point's first child.
		Assert.Equal(GameObject.Find("vp-key").transform.GetChild(0).position, Camera.main.transform.position);
		GameHost.Tap("vp-key");
		GameHost.Wait(2f);
		// The second tap is expected to hide the key on the table and put it in the panel as
		// item-0.
		Assert.False(GameObject.Find("skin-table").transform.GetChild(0).gameObject.activeSelf);
		Assert.NotNull(GameHost.FindActive("item-0"));
		GameHost.Tap("button-back");
		GameHost.Wait(1f);
		GameHost.Tap("vp-letter");
		GameHost.Wait(1f);
		GameHost.Tap("letter");
		GameHost.Wait(2f);
		GameHost.Tap("button-back");
		GameHost.Wait(1f);
		// Dropping the key item on the lock must use it up and finish the lock.
		Assert.True(GameHost.Drag("item-0", "vp-lock"));
		GameHost.Wait(2f);
		Assert.Null(GameHost.FindActive("item-0"));
		Assert.True(VP("vp-lock").IsFinished());
		GameHost.Tap("vp-code");
		GameHost.Wait(1f);
		GameHost.Tap("code-button");
		GameHost.Wait(3f);

		// Three stars are expected to give 3 coins, and both must survive the reload below.
		Assert.Equal(3, SCENE.currResult.stars);
		Assert.Equal(3, ACCOUNT.GetMoney().ingame);
		GameHost.Wait(3f);
		Assert.Equal("results", Application.loadedLevelName);
		Assert.Empty(Engine.Exceptions);
		Fresh.Game(save);
		Assert.Equal(3, ACCOUNT.GetStars("quest-A"));
		Assert.Equal(3, ACCOUNT.GetMoney().ingame);
	}

	[Fact]
	public void Q2_ItemsCombineByDropAndShowTheirDescriptionOnTap()
	{
		ItemsPanelGUI panel = PanelOfSceneA(ItemID.VASE_1, ItemID.TABLETS, ItemID.NEWSPAPER);
		// Dropping VASE_1 on TABLETS must replace both with VASE_2.
		GameHost.Drag("item-0", "item-1");
		GameHost.Wait(1f);
		Assert.True(panel.HasItem(ItemID.VASE_2));
		Assert.False(panel.HasItem(ItemID.VASE_1));
		Assert.False(panel.HasItem(ItemID.TABLETS));
		GameHost.Tap("item-2");
		Assert.Contains("text-message: Newspaper", GameHost.Texts());
		Assert.Empty(Engine.Exceptions);
	}

	[Fact]
	public void Q2_SlotWhosePictureIsFoundAtSetStillDragsAndCombines()
	{
		Quest("scene-A");
		ItemsPanelGUI panel = InterfaceGame.Instance.itemsPanel;
		// With the prototype's picture cleared, the slots must still drag and combine.
		panel.itemProto.pic = null;
		panel.Add(ItemID.VASE_1);
		panel.Add(ItemID.TABLETS);
		GameHost.Wait(0.1f);
		GameHost.Drag("item-0", "item-1");
		GameHost.Wait(1f);
		Assert.True(panel.HasItem(ItemID.VASE_2));
	}

	[Fact]
	public void Q3_HelpPointerBetweenRecipePartsHidesWhenHelpModeEnds()
	{
		ItemsPanelGUI panel = PanelOfSceneA(ItemID.VASE_1, ItemID.TABLETS);
		// Help mode is expected to show the pointer between the two recipe parts within 1.5 s and
		// hide it at once when switched off.
		panel.HelpMode(true);
		GameHost.Wait(1.5f);
		Assert.True(panel.helpPointer.gameObject.activeSelf);
		panel.HelpMode(false);
		Assert.False(panel.helpPointer.gameObject.activeSelf);
	}

	[Fact]
	public void Recipes_OnlyTheTwoPartsOfARecipeCombineInEitherOrder()
	{
		ItemsPanelGUI panel = PanelOfSceneA(ItemID.VASE_1, ItemID.TABLETS, ItemID.NEWSPAPER);
		GameHost.Drag("item-2", "item-1");     // no recipe: both stay
		GameHost.Wait(1f);
		Assert.True(panel.HasItem(ItemID.NEWSPAPER) && panel.HasItem(ItemID.TABLETS));
		GameHost.Drag("item-1", "item-0");     // TABLETS onto VASE_1
		GameHost.Wait(1f);
		Assert.True(panel.HasItem(ItemID.VASE_2));
		Assert.False(panel.HasItem(ItemID.TABLETS));
	}

	[Fact]
	public void Q3_HelpButtonOffersHelpAndPointsAtAViewPoint()
	{
		Quest("scene-A");
		GameHost.Tap("button-help");
		GameHost.Wait(1f);
		// The help button opens MENU-HELP; accepting it closes the menu, removes the button and
		// shows a pointer and a hint.
		Assert.NotNull(GameHost.FindActive("MENU-HELP"));
		GameHost.Tap("button-start");
		GameHost.Wait(2f);
		Assert.Null(GameHost.FindActive("MENU-HELP"));
		Assert.Null(GameHost.FindActive("button-help"));
		Assert.NotNull(GameHost.FindActive("HELP-POINTER(Clone)"));
		Assert.Contains("text-message: Approach the table and pick up the key", GameHost.Texts());
		Assert.Empty(Engine.Exceptions);
	}

	[Fact]
	public void V1_ViewPointFinishesWithItsMessageItemAndHiddenView()
	{
		Fresh.Game();
		ObjBase.initROOT();
		Heard heard = Under<Heard>("heard", ObjBase.ROOT.transform, Vector3.zero);
		heard.gameObject.SetActive(true);
		ViewPoint vp = Under<ViewPoint>("vp", ObjBase.ROOT.transform, Vector3.zero);
		vp.taskID = TaskID.LADDER_GET;          // gives LADDER, hides the view on completion
		vp.startAutomatically = true;
		vp.onCompleteMessage = "LADDER_DONE";
		vp.gameObject.AddComponent<BoxCollider>();
		vp.gameObject.SetActive(true);
		List<TaskID> finished = new List<TaskID>();
		// finished.Add is passed as the completion callback.
		vp.Init(null, finished.Add, null);
		GameHost.Wait(0.1f);
		vp.CheckAvailable(new[] { vp });
		// startAutomatically is expected to activate the view point as soon as it is available,
		// and to complete it within 1.5 s.
		Assert.True(vp.IsActivated());
		GameHost.Wait(1.5f);
		Assert.Equal(new[] { TaskID.LADDER_GET }, finished);
		Assert.Equal(ItemID.LADDER, vp.WithdrawItem());
		Assert.Contains("LADDER_DONE", heard.messages);
		Assert.False(vp.gameObject.activeSelf);
	}

	[Fact]
	public void I1_TouchGivesTapMessageAndSoundUnlessFrozen()
	{
		Fresh.Game();
		ObjBase.initROOT();
		Heard heard = Under<Heard>("heard", ObjBase.ROOT.transform, Vector3.zero);
		heard.gameObject.SetActive(true);
		Camera cam = Under<Camera>("cam", null, new Vector3(0, 0, -10));
		cam.gameObject.tag = "MainCamera";
		cam.gameObject.SetActive(true);
		Probe probe = Under<Probe>("probe", ObjBase.ROOT.transform, Vector3.zero);
		// A 2×2 collider at the origin lies under the screen centre of the camera 10 units back.
		probe.gameObject.AddComponent<BoxCollider>().size = new Vector3(2, 2, 1);
		probe.onTapMessage = "PROBE_TAP";
		probe.audioAction = new AudioClip("click", 1f);
		probe.gameObject.SetActive(true);
		GameHost.Wait(0.1f);
		GameHost.Tap("probe");
		Assert.Equal(1, probe.taps);
		Assert.Contains("PROBE_TAP", heard.messages);
		Assert.True(probe.GetComponent<AudioSource>().isPlaying);
		// Once frozen, the probe must no longer count taps.
		probe.freeze();
		GameHost.Tap("probe");
		Assert.Equal(1, probe.taps);
	}

	[Fact]
	public void I1_TapIdListRemoveAtTimeKeepsLaterTapsAndTakesAnEmptyList()
	{
		IdDataList ids = new IdDataList();
		// Must accept an empty list; then the entry at 0.5 is dropped and the entry at 2 is kept.
		ids.RemoveAtTime(1f);
		ids.Add(1, 0.5f);
		ids.Add(2, 2f);
		ids.RemoveAtTime(1f);
		Assert.Equal(1, ids.Count());
		Assert.Equal(2, ids.GetList()[0].id);
	}

	[Fact]
	public void TapVersusSlide_ShortMoveTapsLongMoveSlidesLongHoldDoesNotTap()
	{
		Fresh.Game();
		Camera cam = Under<Camera>("cam", null, new Vector3(0, 0, -10));
		cam.gameObject.tag = "MainCamera";
		cam.gameObject.SetActive(true);
		Probe probe = Under<Probe>("probe", null, Vector3.zero);
		probe.gameObject.AddComponent<BoxCollider>().size = new Vector3(4, 4, 1);
		probe.gameObject.SetActive(true);
		GameHost.Wait(0.1f);
		Vector2 at = cam.WorldToScreenPoint(Vector3.zero);
		// Presses, holds for hold seconds, moves move px right for one frame, and releases.
		System.Action<float, float> press = (move, hold) =>
		{
			Input.SetMouse(at, true);
			GameHost.Wait(hold);
			Input.SetMouse(at + new Vector2(move, 0), true);
			Engine.Step(GameHost.FRAME);
			Input.SetMouse(at + new Vector2(move, 0), false);
			GameHost.Wait(0.2f);
		};
		press(20, 0.1f);                       // 20 px at 160 dpi: under 0.2 inch
		Assert.Equal(1, probe.taps);
		// The short move also counts as a slide alongside the tap.
		Assert.Equal(1, probe.slides);
		press(40, 0.1f);                       // over 0.2 inch: a slide, no tap
		Assert.Equal(1, probe.taps);
		Assert.Equal(2, probe.slides);
		press(0, 0.6f);                        // held past 0.5 s
		Assert.Equal(1, probe.taps);
	}

	[Fact]
	public void Availability_ViewPointWaitsForItsRequiredTasks()
	{
		Quest("scene-A");
		// vp-letter is available from the start, and vp-code only once both LETTER_READ and the
		// key are done.
		Assert.True(VP("vp-letter").IsAvailable());
		Assert.False(VP("vp-code").IsAvailable());
		ObjBase.SendMessageDown("LETTER_READ");
		GameHost.Wait(2f);
		Assert.False(VP("vp-code").IsAvailable());      // RA_PUT_KEY still open
		VP("vp-lock").ApplyItem(ItemID.NONE);           // needs the key
		GameHost.Wait(2f);
		Assert.False(VP("vp-lock").IsActivated());
		VP("vp-lock").ApplyItem(ItemID.KEY3);
		GameHost.Wait(2f);
		Assert.True(VP("vp-code").IsAvailable());
		Assert.False(VP("vp-box").IsAvailable());
	}

	[Fact]
	public void Repeatable_TaskRestartsAfterFinishingAndFinishesAgain()
	{
		Fresh.Game();
		Application.LoadLevel("scene-A");
		// A repeatable view point is added under VIEWPOINTS after the scene loads but before its
		// intro card closes.
		ViewPoint vp = Under<ViewPoint>("vp-catalogue", GameObject.Find("VIEWPOINTS").transform, new Vector3(0, 5, 3));
		vp.taskID = TaskID.R3_CATALOGUE;       // repeatable
		vp.messageToComplete = "CATALOGUE";
		vp.onCompleteMessage = "CATALOGUE_DONE";
		vp.gameObject.AddComponent<BoxCollider>();
		vp.gameObject.SetActive(true);
		Heard heard = Under<Heard>("heard", GameObject.Find("VIEWPOINTS").transform, Vector3.zero);
		heard.gameObject.SetActive(true);
		GameHost.Wait(2f);
		GameHost.Tap("button-close");
		GameHost.Wait(1f);
		// Each completion must leave the view point inactive again, and the message must be heard
		// twice.
		for (int i = 0; i < 2; i++)
		{
			ObjBase.SendMessageDown("CATALOGUE");
			GameHost.Wait(2f);
			Assert.False(vp.IsActivated());
		}
		Assert.Equal(2, heard.messages.FindAll(m => m == "CATALOGUE_DONE").Count);
		Assert.Empty(Engine.Exceptions);
	}

	[Fact]
	public void Stars_ByTimeAgainstGoldAndSilverBestKept()
	{
		string save = Fresh.Game();
		Quest("scene-A", save);
		GameHost.Wait(62f);                    // past gold (60 s), within silver (90 s)
		FinishQuestA();
		Assert.Equal(2, SCENE.currResult.stars);
		Assert.Equal(2, ACCOUNT.GetMoney().ingame);    // two stars more than before: 2 x (3 / 3)
		// The second run reloads the same save, so the best result of 2 stars is kept.
		Quest("scene-A", save);
		// 92 s is past silver, which gives 1 star.
		GameHost.Wait(92f);
		FinishQuestA();
		Assert.Equal(1, SCENE.currResult.stars);
		Assert.Equal(2, ACCOUNT.GetStars("quest-A"));
		Assert.Equal(3, ACCOUNT.GetMoney().ingame);    // no better: 1 coin
	}

	[Fact]
	public void HelpCost_PaidFromCoinsElseCoinShop()
	{
		Quest("scene-1");                      // help costs 3, reminder at 65 s
		GameHost.Wait(66f);
		Assert.NotNull(GameHost.FindActive("MENU-HELP"));
		Assert.Contains("txt-cost-prefix: for", GameHost.Texts());
		GameHost.Tap("button-start");
		GameHost.Wait(1f);
		// With no coins, accepting help is expected to open the coin shop; closing it returns to
		// the help menu.
		Assert.NotNull(GameHost.FindActive("MENU-IAP"));
		GameHost.Tap("button-close");
		GameHost.Wait(1f);
		Assert.NotNull(GameHost.FindActive("MENU-HELP"));
		// 5 coins are added, and help costing 3 leaves 2.
		ACCOUNT.AddMoney(new Money { ingame = 5 });
		GameHost.Tap("button-start");
		GameHost.Wait(1f);
		Assert.Equal(2, ACCOUNT.GetMoney().ingame);
		Assert.Null(GameHost.FindActive("button-help"));
		Assert.Empty(Engine.Exceptions);
	}
}
