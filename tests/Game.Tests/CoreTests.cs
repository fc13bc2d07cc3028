/*
 * Most tests start from Fresh.Game, which resets the engine and the game's static fields and
 * returns a save folder. F7 passes that folder back to restart against the saved files. Bus tests
 * place Heard components inside and outside ROOT's tree and compare what each one recorded.
 */
using System.Linq;
using UnityEngine;
using Xunit;

// The rules of the game's core classes: ROOT's message routing, ACCOUNT's saved progress, PUBLIC's
// helpers and Randomizer.
public class CoreTests
{
	/// <summary>
	/// A null parent leaves the object at the top of the hierarchy, outside ROOT, so it should hear
	/// nothing.
	/// </summary>
	static Heard AddHeard(string name, Transform parent)
	{
		GameObject go = new GameObject(name);
		go.transform.parent = parent;
		return go.AddComponent<Heard>();
	}

	[Fact]
	public void F2_MessageSentUpReachesEveryCatchMessageBelowRoot()
	{
		Fresh.Game();
		ObjBase.initROOT();
		Heard child = AddHeard("child", ObjBase.ROOT.transform);
		Heard deep = AddHeard("deep", child.transform);
		Heard outside = AddHeard("outside", null);

		// The send from the deep object must also reach its parent, so messages climb to ROOT and
		// come back down to every CatchMessage below it, in send order.
		deep.SendMessage("DOOR_OPEN");
		ObjBase.SendMessageUp("LIGHT_ON");

		Assert.Equal(new[] { "DOOR_OPEN", "LIGHT_ON" }, child.messages);
		Assert.Equal(new[] { "DOOR_OPEN", "LIGHT_ON" }, deep.messages);
		Assert.Empty(outside.messages);
	}

	[Fact]
	public void F3_StartLevelClosesTheCurrentSceneThenLoadsTheNext()
	{
		Fresh.Game();
		Application.LoadLevel("scene-A");
		GameHost.Wait(1f);
		SCENE sceneA = SCENE.currScene;
		Assert.Equal("scene-A", sceneA.name);

		// The load waits for the old scene to close. Right after the send, scene-A is still
		// loaded; after 2 s its SCENE is destroyed, which Unity's == reports as null.
		ObjBase.SendMessageUp("STARTLEVEL:scene-B");
		Assert.Equal("scene-A", Application.loadedLevelName);
		GameHost.Wait(2f);

		Assert.Empty(Engine.Exceptions);
		Assert.True(sceneA == null);
		Assert.Equal("scene-B", Application.loadedLevelName);
		Assert.Equal("scene-B", SCENE.currScene.name);
	}

	[Fact]
	public void StartLevelWithoutSceneLoadsAtOnce()
	{
		Fresh.Game();
		// With no scene to close, 0.1 s is enough for the load.
		ObjBase.SendMessageUp("STARTLEVEL:scene-C");
		GameHost.Wait(0.1f);
		Assert.Equal("scene-C", SCENE.currScene.name);
	}

	[Fact]
	public void F7_AccountProgressSurvivesRestart()
	{
		string save = Fresh.Game();
		Assert.False(ACCOUNT.IsFull());
		// Expected after restart: ingame 50 - 20 = 30, and real stays 0 even though 5 was taken
		// from none.
		ACCOUNT.AddMoney(new Money { ingame = 50 });
		ACCOUNT.DecMoney(new Money { ingame = 20, real = 5 });
		// quest-A keeps 2 stars and 80 s: the 1-star run at 50 s does not count, and of the 2-star
		// runs 80 s is kept over 100 s. Total stars are 2 + 3 = 5.
		ACCOUNT.AddResults(new RecordResult { scene_id = "quest-A", stars = 2, time = 100 });
		ACCOUNT.AddResults(new RecordResult { scene_id = "quest-A", stars = 1, time = 50 });
		ACCOUNT.AddResults(new RecordResult { scene_id = "quest-A", stars = 2, time = 80 });
		ACCOUNT.AddResults(new RecordResult { scene_id = "quest-B", stars = 3, time = 60 });
		ACCOUNT.SetFull(1);

		Fresh.Game(save);
		Assert.Equal(30, ACCOUNT.GetMoney().ingame);
		Assert.Equal(0, ACCOUNT.GetMoney().real);
		Assert.Equal(2, ACCOUNT.GetStars("quest-A"));
		Assert.Equal(80f, ACCOUNT.GetTime("quest-A"));
		Assert.Equal(5, ACCOUNT.GetStars());
		Assert.True(ACCOUNT.IsFull());
		Assert.Equal(9, ACCOUNT.MaxFreeLevelsTotal());
	}

	[Fact]
	public void MoneyMoreCountsInGameCoinsBesideEqualRealOnes()
	{
		// The real coins tie, so the in-game coins decide.
		Assert.True(new Money { real = 2, ingame = 5 }.More(new Money { real = 2, ingame = 4 }));
		Assert.False(new Money { real = 2, ingame = 4 }.More(new Money { real = 2, ingame = 5 }));
	}

	[Fact]
	public void UnreadableAccountFileGivesANewLiteAccount()
	{
		string save = Fresh.Game();
		System.IO.File.WriteAllText(System.IO.Path.Combine(save, "account.xml"), "not an account");
		Fresh.Game(save);
		Assert.False(ACCOUNT.IsFull());
		Assert.Equal(0, ACCOUNT.GetStars());
		Assert.Equal(0, ACCOUNT.GetMoney().ingame);
	}

	[Fact]
	public void SortByIndexOrdersByTheNumberInTheName()
	{
		// Ordering is by the number, not the text: key-2 comes before key-10, and plain (getIndex
		// -1) comes first. The digits may sit mid-name, as wheel12-top gives 12.
		GameObject[] objs = { new GameObject("key-10"), new GameObject("key-2"), new GameObject("plain"), new GameObject("key-1") };
		Assert.Equal(new[] { "plain", "key-1", "key-2", "key-10" }, PUBLIC.SortByIndex(objs).Select(o => o.name));
		Assert.Equal(12, PUBLIC.getIndex("wheel12-top"));
		Assert.Equal(-1, PUBLIC.getIndex("plain"));
	}

	[Fact]
	public void GetTimeAndFormatString()
	{
		// 75.4 s shows 1:15 with the fraction dropped, and a negative time shows 0:00.
		// formatString breaks at spaces to keep lines within 8 characters ('one two' is 7), gives
		// an over-long word its own line, and keeps the given newline.
		Assert.Equal("1:15", PUBLIC.GetTime(75.4f));
		Assert.Equal("0:00", PUBLIC.GetTime(-3f));
		Assert.Equal("one two\nthree\nextraordinary\nfour", PUBLIC.formatString("one two three extraordinary\nfour", 8));
	}

	[Fact]
	public void RandomizerDrawsEveryNumberOnceARound()
	{
		// Seeded so the draw repeats. The range 2..7 excludes 7, so five draws give 2 to 6 once
		// each, and the next round must not start with the number that ended the last one.
		Random.InitState(7);
		Randomizer r = new Randomizer(2, 7);
		int[] round = Enumerable.Range(0, 5).Select(_ => r.GetRandom()).ToArray();
		Assert.Equal(new[] { 2, 3, 4, 5, 6 }, round.OrderBy(n => n));
		Assert.NotEqual(round[4], r.GetRandom());
		Assert.Equal(3, new Randomizer(3, 3).GetRandom());
	}
}
