/*
 * Covers buying, ad rewards and ad settings around the purchase screen. OpenPurchase makes the
 * first quest past the free ones current and loads that screen, while Paid lets StoreStandIn
 * accept payments for one block. Store outcomes reach the game as IAP_ messages on the bus, which
 * a Heard on ROOT records. Ad settings are fetched through WWW, saved encrypted in the save folder
 * and read again after a restart with the same folder.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.Purchasing;
using Xunit;

public class PurchaseTests
{
	/// <summary>
	/// Name of the ad settings file, both in the save folder and in a reply folder served for
	/// BANNER.XmlUrl.
	/// </summary>
	const string ADS_FILE = "com.example.rooms.ads";

	// The purchase screen as a player reaches it from a quest past the free ones.
	static RecordQuest OpenPurchase()
	{
		// Indexes start at 0, so index MaxFreeLevels is the first quest past the free ones.
		RecordQuest quest = Task.GetQuestList()[ACCOUNT.MaxFreeLevels()];
		SCENE.currQuest = quest;
		Application.LoadLevel(SCENE.SCENE_PURCHASE);
		GameHost.Wait(1f);
		return quest;
	}

	static void Paid(bool paid, Action run)
	{
		// Finally resets the flag even when an assertion inside throws, so later steps run unpaid.
		StoreStandIn.paid = paid;
		try { run(); } finally { StoreStandIn.paid = false; }
	}

	[Fact]
	public void P1_BuyFullVersion_UnpaidStaysPaidUnlocksAndOpensQuest()
	{
		Fresh.Game();
		RecordQuest quest = OpenPurchase();
		Assert.Contains("text-cost: 0.99 $", GameHost.Texts());
		Assert.True(BANNER.IsVisible());

		// Unpaid, buy and restore leave the account lite and stay on purchase. Paid, buy makes the
		// account full, hides the banner and loads the quest's scene.
		GameHost.Tap("button-buy");
		GameHost.Wait(2f);
		Assert.False(ACCOUNT.IsFull());
		Assert.Equal(SCENE.SCENE_PURCHASE, SCENE.currScene.name);
		GameObject.Find(SCENE.SCENE_PURCHASE).GetComponent<ScenePurchase>().OnRestore();
		GameHost.Wait(2f);
		Assert.False(ACCOUNT.IsFull());
		Paid(true, () => { GameHost.Tap("button-buy"); GameHost.Wait(3f); });
		Assert.True(ACCOUNT.IsFull());
		Assert.False(BANNER.IsVisible());
		Assert.Equal(quest.scene_name, SCENE.currScene.name);
		Assert.Empty(Engine.Exceptions);
	}

	[Fact]
	public void PurchaseMessages_FailedUnlessPaidCompleteWhenPaid()
	{
		Fresh.Game();
		Heard bus = Heard.OnRoot();
		// Unpaid, both calls fail. Paid, an unknown product still fails, while restore and the
		// coin product succeed and add 100 in-game coins without making the account full.
		IAP.Purchase("ru.daldaza.rooms.full");
		IAP.RestorePurchase("ru.daldaza.rooms.full");
		Paid(true, () => { IAP.Purchase("no.such.product"); IAP.RestorePurchase("ru.daldaza.rooms.full"); IAP.Purchase("ru.daldaza.rooms.1"); });
		Assert.Equal(new[] { "IAP_PURCHASE_FAILED", "IAP_RESTORE_FAILED", "IAP_PURCHASE_FAILED", "IAP_RESTORE_COMPLETE", "IAP_PURCHASE_COMPLETE" }, bus.messages.Where(m => m.StartsWith("IAP_")));
		Assert.Equal(100, ACCOUNT.GetMoney().ingame);
		Assert.False(ACCOUNT.IsFull());   // only the purchase screen makes the account full
	}

	[Fact]
	public void P2_WatchAdUnlocksOneMoreFreeLevel()
	{
		Fresh.Game();
		OpenPurchase();
		int free = ACCOUNT.MaxFreeLevels();
		// The ads button plays the house ad; closing it still rewards, so MaxFreeLevels rises by
		// one.
		GameHost.Tap("button-ads");
		Assert.NotNull(GameHost.FindActive("BannerMyShow(Clone)"));
		GameHost.Tap("ads-close");
		GameHost.Wait(2f);
		Assert.Equal(free + 1, ACCOUNT.MaxFreeLevels());
		Assert.Null(GameHost.FindActive("BannerMyShow(Clone)"));
		Assert.Empty(Engine.Exceptions);
	}

	[Fact]
	public void P3_CoinShopAndObjectIAP()
	{
		Fresh.Game();
		Application.LoadLevel(Task.GetQuestList()[0].scene_name);   // SceneQuest opens it when help costs more coins
		GameHost.Wait(1f);
		MenuIAP menu = PUBLIC.OpenMenu("MENU-IAP", 5f).GetComponent<MenuIAP>();
		GameHost.Wait(1f);
		// The shop offers 300 coins for 0.99 $. Unpaid, the button changes nothing and the menu
		// stays; paid, it adds 300 and closes the menu.
		menu.Init(120);
		List<string> texts = GameHost.Texts();
		Assert.Contains("txt-coins: 300", texts);
		Assert.Contains("txt-cost: 0.99 $", texts);

		GameHost.Tap("BUTTON-IAP2");
		GameHost.Wait(2f);
		Assert.Equal(0, ACCOUNT.GetMoney().ingame);
		Assert.NotNull(GameHost.FindActive("MENU-IAP"));
		Paid(true, () => { GameHost.Tap("BUTTON-IAP2"); GameHost.Wait(2f); });
		Assert.Equal(300, ACCOUNT.GetMoney().ingame);
		Assert.Null(GameHost.FindActive("MENU-IAP"));

		ObjectIAP buy = ObjBase.ROOT.AddComponent<ObjectIAP>();
		string bought = null;
		bool failed = false;
		// The ObjectIAP callback receives the product id, and money goes from 300 to 1300. Restore
		// with nothing paid calls the failure callback.
		Paid(true, () => { buy.Purchase("ru.daldaza.rooms.3", id => bought = id, null); GameHost.Wait(2f); });
		Assert.Equal("ru.daldaza.rooms.3", bought);
		Assert.Equal(1300, ACCOUNT.GetMoney().ingame);
		buy.RestorePurchase(null, () => failed = true);
		GameHost.Wait(2f);
		Assert.True(failed);
		Assert.Empty(Engine.Exceptions);
	}

	[Fact]
	public void P4_AdsSettingsFetchedSavedEncryptedAndReused()
	{
		// The first run fetches the settings, which name the providers. The saved file is
		// encrypted, since the plain id is not in its text, but it decrypts to that id.
		string save = Fresh.Game();
		OpenPurchase();
		Assert.True(BANNER.IsVisible());
		Assert.Equal("BannerUnityAds", BANNER.GetProviderName_RewardedVideo());
		Assert.Equal("BannerAdmobAndroid", BANNER.GetProviderName_Interstitial());
		bool shown = false;
		BANNER.ShowInterstitial(() => shown = true);
		Assert.True(shown);
		Assert.DoesNotContain("standin", File.ReadAllText(Path.Combine(save, ADS_FILE)));
		Assert.Equal("standin-admob-banner", ((RecordAds)XMLStoreClass.LoadFromEncrypted(typeof(RecordAds), ADS_FILE)).ads[0].id_Android_banner);

		Fresh.Game(save);
		// With no reply for the URL, the restarted game uses the stored copy and still shows the
		// banner.
		WWW.Map(BANNER.XmlUrl, null);
		OpenPurchase();
		Assert.True(BANNER.IsVisible());
		Assert.Equal("standin-admob-banner", ((RecordAds)XMLStoreClass.LoadFromEncrypted(typeof(RecordAds), ADS_FILE)).ads[0].id_Android_banner);

		// a reply that is no settings file leaves the stored copy in use
		string reply = Directory.CreateDirectory(Path.Combine(save, "reply")).FullName;
		File.WriteAllText(Path.Combine(reply, ADS_FILE), "<html>not found</html>");
		Fresh.Game(save);
		WWW.Map(BANNER.XmlUrl, reply);
		OpenPurchase();
		Assert.Equal("standin-admob-banner", ((RecordAds)XMLStoreClass.LoadFromEncrypted(typeof(RecordAds), ADS_FILE)).ads[0].id_Android_banner);
		Assert.Empty(Engine.Exceptions);
	}

	[Fact]
	public void P4_AdRequestsLeaveAHiddenOrClosedBannerHidden()
	{
		Fresh.Game();
		OpenPurchase();
		// A banner that is hidden or closed must stay hidden after new ad requests.
		BANNER.HideBanner();
		BANNER.RequestInterstitial();
		Assert.False(BANNER.IsVisible());
		BANNER.Close();
		BANNER.RequestRewardedVideo();
		Assert.False(BANNER.IsVisible());
		Assert.Empty(Engine.Exceptions);
	}

	[Fact]
	public void P5_HouseAdPlaysGoesToStoreAndSavesState()
	{
		string save = Fresh.Game();
		OpenPurchase();
		// The house ad shows its image. Go-to rewards 1, opens the store link and uses the ad up,
		// and that state is saved, so after a restart it is still not ready.
		Assert.True(BANNER.providerMyAds.hasRewardedVideo());
		int reward = -2;
		BANNER.ShowRewardedVideo(r => reward = r);
		GameObject show = GameHost.FindActive("BannerMyShow(Clone)");
		Assert.NotNull(show.GetComponentInChildren<UnityEngine.UI.RawImage>().texture);
		GameHost.Tap("ads-goto");
		Assert.Equal(1, reward);
		Assert.Contains("market://details?id=ru.daldaza.house", Application.openedUrls);
		Assert.False(BANNER.providerMyAds.hasRewardedVideo());

		Fresh.Game(save);
		OpenPurchase();
		Assert.False(BANNER.providerMyAds.hasRewardedVideo());
		Assert.Empty(Engine.Exceptions);
	}

	// States saved as if the house ad had been shown some time ago, clicked or not (delay_mins is 60).
	static bool HouseAdReadyAfter(double hoursAgo, bool clicked)
	{
		// The date is stored as a UTC file time, hoursAgo in the past.
		Fresh.Game();
		List<RecordAdsState> states = new List<RecordAdsState> {
			new RecordAdsState { ads_id = "house-1", clicked = clicked, date = DateTime.UtcNow.AddHours(-hoursAgo).ToFileTime() } };
		XMLStoreClass.SaveToEncrypted(states, "ads_states");
		OpenPurchase();
		return BANNER.providerMyAds.hasRewardedVideo();
	}

	[Fact]
	public void HouseAdsDelay_ClosedWaitsItsMinutesClickedADay()
	{
		// With 60 minutes delay: 0.5 h unclicked is too soon and 1.1 h is ready; clicked, 1.1 h is
		// too soon and 25 h, past a day, is ready.
		Assert.False(HouseAdReadyAfter(0.5, false));
		Assert.True(HouseAdReadyAfter(1.1, false));
		Assert.False(HouseAdReadyAfter(1.1, true));
		Assert.True(HouseAdReadyAfter(25, true));
	}

	[Fact]
	public void RewardedVideo_HouseAdsFirstThenUnityAds()
	{
		Fresh.Game();
		OpenPurchase();
		// The first rewarded video is the house ad. Once it is closed it is used up, so the next
		// video comes from the other provider and rewards 1 without BannerMyShow.
		BANNER.ShowRewardedVideo(null);
		Assert.NotNull(GameHost.FindActive("BannerMyShow(Clone)"));
		GameHost.Tap("ads-close");
		Assert.True(BANNER.HasRewardedVideo());
		int reward = -2;
		BANNER.ShowRewardedVideo(r => reward = r);
		Assert.Equal(1, reward);
		Assert.Null(GameHost.FindActive("BannerMyShow(Clone)"));
		Assert.Empty(Engine.Exceptions);
	}

	[Fact]
	public void FreeLevelGate_PurchaseOrDownloadPastTheFreeQuests()
	{
		Fresh.Game();
		List<RecordQuest> quests = new List<RecordQuest>(Task.GetQuestList());
		int free = ACCOUNT.MaxFreeLevels();
		// Free quest free-2 leads to quest free-1, and the last free quest leads to purchase.
		// SetFreeLevel(free + 1) then opens quest free.
		SCENE.currQuest = quests[free - 2];
		Assert.Equal(quests[free - 1].scene_name, SCENE.GetNextSceneName());
		SCENE.currQuest = quests[free - 1];
		Assert.Equal(SCENE.SCENE_PURCHASE, SCENE.GetNextSceneName());
		ACCOUNT.SetFreeLevel(free + 1);
		Assert.Equal(quests[free].scene_name, SCENE.GetNextSceneName());
	}
}
