/*
 * Each test builds a fresh game and a skin of named children in a row with Skin, then Puzzle adds
 * the view point under ROOT with a child camera, configures it while inactive, and activates,
 * checks and focuses it. Input goes through GameHost taps and the local Drag, which moves the
 * mouse one frame per point. Finished then checks the completion flag, the task callback and the
 * heard message together, so all three must agree.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

// V9-V15: each puzzle on the objects its script looks up, under ROOT (the message bus), seen by the view
// point's own camera; Init/CheckAvailable/SetFocus as SceneQuest joins them.
public class PuzzleTests2
{

	/// <summary>
	/// xUnit creates a new instance for each test, so these start empty; V14 clears done itself
	/// because it builds the puzzle twice in one test.
	/// </summary>
	List<TaskID> done = new List<TaskID>();
	Heard heard;

	static GameObject Add(string name, GameObject parent, float x, float y = 0, float z = 0)
	{
		// A null parent means ROOT, so ROOT must already exist, which Skin ensures through
		// initROOT.
		return Scenes.Add(name, parent != null ? parent.transform : ObjBase.ROOT.transform, new Vector3(x, y, z));
	}

	GameObject Skin(string name, params string[] children)
	{
		Fresh.Game();
		Random.InitState(7);
		ObjBase.initROOT();
		heard = Add("ear", null, 0).AddComponent<Heard>();
		GameObject skin = Add(name, null, 0);
		// Children are centred on the skin at x = 2i - n + 1, for example -2, 0 and 2 for three
		// children.
		for (int i = 0; i < children.Length; i++) Add(children[i], skin, 2 * i - children.Length + 1);
		return skin;
	}

	T Puzzle<T>(string skin, System.Action<T> set, bool available = true) where T : ViewPoint
	{
		// The view point sits at y -3, and its camera at local (0, 3, -10), which puts the camera
		// level with the skin.
		GameObject go = Add("vp", null, 0, -3);
		go.SetActive(false);
		go.AddComponent<BoxCollider>();
		Add("view", go, 0, 3, -10).AddComponent<Camera>().fieldOfView = 60;
		// Child 0 is the camera just added; the tag lets Camera.main find it for SetFocus here and
		// for At.
		go.transform.GetChild(0).gameObject.tag = "MainCamera";
		T vp = go.AddComponent<T>();
		vp.taskID = TaskID.MAILBOX_OPEN;
		vp.skinName = skin;
		vp.onCompleteMessage = "solved";
		set(vp);
		go.SetActive(true);
		vp.Init(null, id => done.Add(id), null);
		Engine.Step(GameHost.FRAME);
		// With available false, CheckAvailable is skipped; V14 expects the view point then to
		// ignore taps.
		if (available) vp.CheckAvailable(new ViewPoint[] { vp });
		vp.SetFocus(Camera.main);
		Engine.Step(GameHost.FRAME);
		return vp;
	}

	/// <summary>
	/// yes false expects no task id in done and no "solved" message.
	/// </summary>
	void Finished(ViewPoint vp, bool yes = true)
	{
		GameHost.Wait(1.5f);
		Assert.Empty(Engine.Exceptions);
		Assert.Equal(yes, vp.IsComplete());
		Assert.Equal(yes ? new[] { vp.taskID } : new TaskID[0], done.ToArray());
		Assert.Equal(yes, heard.messages.Contains("solved"));
	}

	[Fact]
	public void V9_SwitchersTurnedStraightSolve()
	{
		Skin("board", "s1", "s2", "s3");
		ViewPointSwitchers vp = Puzzle<ViewPointSwitchers>("board", p => p.switchersNames = new[] { "s1", "s2", "s3" });
		foreach (string s in new[] { "s1", "s2", "s3" })
		{
			Assert.False(vp.IsComplete());
			// Taps up to 8 times until the rounded z angle is a multiple of 180; the cap keeps a
			// stuck switch from looping forever and leaves Finished to fail.
			for (int n = 0; n < 8 && Mathf.Round(GameHost.FindActive(s).transform.localRotation.eulerAngles.z) % 180 != 0; n++) GameHost.Tap(s);
		}
		Finished(vp);
	}

	// Turned round and round, a switch back at its base angle may read just under 360.
	[Fact]
	public void V9_SwitchTurnedRoundManyTimesStillStraight()
	{
		Skin("board", "s1", "s2");
		// 36 taps of 40° make 1440°, four whole turns. Up to 9 more taps per switch, 360° in all,
		// reach a multiple of 360, and rounding turns a reading such as 359.9996 into 360.
		ViewPointSwitchers vp = Puzzle<ViewPointSwitchers>("board", p => { p.switchersNames = new[] { "s1", "s2" }; p.angleStep = 40; p.switch180 = false; });
		for (int n = 0; n < 36; n++) GameHost.Tap("s1");
		foreach (string s in new[] { "s1", "s2" })
			for (int n = 0; n < 9 && Mathf.Round(GameHost.FindActive(s).transform.localRotation.eulerAngles.z) % 360 != 0; n++) GameHost.Tap(s);
		Finished(vp);
	}

	[Fact]
	public void V10_SwitchersInOrderShowCodeWrongOrderResets()
	{
		Skin("panel", "k0", "k1", "k2");
		ObjectText code = Add("code", null, 0, 3).AddComponent<ObjectText>();
		// queueIndexes {2,0,1} sets the order k2, k0, k1. Each right tap reveals the next
		// character of strCode, so k2 shows "3--"; the out-of-order k1 resets the text to "---".
		ViewPointSwitchersQueue vp = Puzzle<ViewPointSwitchersQueue>("panel", p => { p.strName = "code"; p.strCode = "312"; p.queueIndexes = new[] { 2, 0, 1 }; });
		Assert.Equal("---", code.Text);
		GameHost.Tap("k2");
		Assert.Equal("3--", code.Text);
		GameHost.Tap("k1");
		Assert.Equal("---", code.Text);
		Assert.False(vp.IsComplete());
		foreach (string k in new[] { "k2", "k0", "k1" }) GameHost.Tap(k);
		Assert.Equal("312", code.Text);
		Finished(vp);
	}

	static Vector2 At(string name) { return Camera.main.WorldToScreenPoint(GameHost.FindActive(name).transform.position); }

	// Holds the mouse down along the points (the first is the press), then releases; stops early when done says so.
	static void Drag(IEnumerable<Vector2> path, System.Func<bool> stop = null)
	{
		// If the path is empty, the release happens at (0, 0).
		Vector2 last = Vector2.zero;
		foreach (Vector2 p in path)
		{
			Input.SetMouse(last = p, true);
			Engine.Step(GameHost.FRAME);
			if (stop != null && stop()) break;
		}
		Input.SetMouse(last, false);
		// Two frames after the release let the up event be handled before the caller checks.
		Engine.Step(GameHost.FRAME);
		Engine.Step(GameHost.FRAME);
	}

	/// <summary>
	/// Yields n + 1 points, from from to from + n·step.
	/// </summary>
	static IEnumerable<Vector2> Line(Vector2 from, Vector2 step, int n) { for (int i = 0; i <= n; i++) yield return from + step * i; }

	[Fact]
	public void V11_ColourMixByHandlesWrongColourStaysOpen()
	{
		GameObject skin = Skin("mixer", "h0", "h1");
		Color[] want = { Color.red, Color.yellow };
		Renderer[] ind = new Renderer[2];
		// The indicators sit above the handles at x 0 and 3, each with its own material so their
		// colours are read separately.
		for (int i = 0; i < 2; i++) (ind[i] = Add("i" + i, skin, 3 * i, 3).AddComponent<MeshRenderer>()).sharedMaterial = new Material();
		ViewPointRGB vp = Puzzle<ViewPointRGB>("mixer", p => { p.handleNames = new[] { "h0", "h1" }; p.indicatorNames = new[] { "i0", "i1" }; p.colors = want; p.handleShift = new Vector3(0, 2, 0); });
		for (int i = 0; i < 2; i++)
		{
			Assert.False(vp.IsComplete()); // the other handle still gives a wrong colour
			// A copy of i for the right lambda to capture.
			int k = i;
			Vector2 h = At("h" + i);
			// A colour is right when no channel differs from the target by 0.1 or more.
			System.Func<bool> right = () => { Color c = ind[k].material.color; return Mathf.Max(Mathf.Abs(c.r - want[k].r), Mathf.Abs(c.g - want[k].g), Mathf.Abs(c.b - want[k].b)) < 0.1f; };
			// First pulls the handle 150 px down (50 steps of 3 px), then drags it up 1 px per
			// frame for up to 300 px, stopping once its indicator is right.
			Drag(Line(h, new Vector2(0, -3), 50));
			Drag(Line(At("h" + i), new Vector2(0, 1), 300), right);
			Assert.True(right());
		}
		Finished(vp);
	}

	[Fact]
	public void V12_ClockSetByTurningMinuteHandThenPendulum()
	{
		Skin("clock", "arrow-min", "arrow-hour", "pendulum");
		ViewPointWatches vp = Puzzle<ViewPointWatches>("clock", p => { p.taskClip = new AnimationClip { name = "swing", length = 1 }; p.audioAction = AudioClip.Create("tick", 4410, 1, 44100, false); });
		// Tapped before the time is set, the pendulum plays its tick but must not complete the
		// puzzle.
		GameHost.Tap("pendulum");
		Assert.Equal("tick", vp.GetComponent<AudioSource>().clip.name);
		Assert.False(vp.IsComplete());
		Vector2 c = At("arrow-min");
		List<Vector2> circle = new List<Vector2>();
		// 182 points from 0° to 1086° in 6° steps: a little over three clockwise turns at radius
		// 100 px, starting straight above the centre.
		for (int a = 0; a <= 1086; a += 6) circle.Add(c + 100 * new Vector2(Mathf.Sin(a * Mathf.PI / 180), Mathf.Cos(a * Mathf.PI / 180)));
		Drag(circle);
		Assert.InRange(GameObject.Find("arrow-hour").transform.localRotation.eulerAngles.z, 90f, 91f);
		// Once the hands are set, a second pendulum tap is expected to complete it.
		GameHost.Tap("pendulum");
		Finished(vp);
	}

	[Fact]
	public void V12_WatchesShowTimeOnMessageTapShowsAlarm()
	{
		GameObject clock = Skin("watch", "dots", "digit-1", "digit-2", "digit-3", "digit-4");
		// Only the digits get a SpriteTextureMap2D; the dots object is left out of the shown list.
		foreach (Transform d in clock.transform) if (d.name != "dots") d.gameObject.AddComponent<SpriteTextureMap2D>();
		clock.AddComponent<BoxCollider>();
		ObjectWatches w = clock.AddComponent<ObjectWatches>();
		// With startOnAwake off, the digits stay hidden until the "power" message arrives.
		w.startOnAwake = false; w.messageToStart = "power"; w.alarmHours = 7;
		Add("cam", null, 0, 0, -10).AddComponent<Camera>().tag = "MainCamera";
		GameHost.Wait(0.2f);
		Assert.Null(GameHost.FindActive("digit-1"));
		// Builds the expected picture list from the system clock; for example, 09:41 gives
		// code-0.png,code-9.png,code-4.png,code-1.png.
		System.Func<string> now = () => string.Concat(System.DateTime.Now.ToString("HHmm").Select(c => "code-" + c + ".png,")).TrimEnd(',');
		string before = now();
		ObjBase.SendMessageUp("power");
		GameHost.Wait(0.2f);
		System.Func<string> shown = () => string.Join(",", clock.GetComponentsInChildren<SpriteTextureMap2D>().Select(d => d.getPictureName()));
		// The time taken before and after the message is accepted in case the minute changes in
		// between.
		Assert.Contains(shown(), new[] { before, now() });
		GameHost.Tap("watch");
		// A tap is expected to switch the display to the alarm time, which the expected pictures
		// read as 0730.
		Assert.Equal("code-0.png,code-7.png,code-3.png,code-0.png", shown());
		Assert.Empty(Engine.Exceptions);
	}

	[Fact]
	public void V13_CleanerRubbedCleanWithSounds()
	{
		GameObject skin = Skin("glass", "dirt0", "dirt1");
		foreach (Transform d in skin.transform) d.gameObject.AddComponent<MeshRenderer>().sharedMaterial = new Material();
		AudioClip[] rubs = { AudioClip.Create("rub1", 44100, 1, 44100, false), AudioClip.Create("rub2", 44100, 1, 44100, false) };
		ViewPointCleaner vp = Puzzle<ViewPointCleaner>("glass", p => p.actionSounds = rubs);
		foreach (string d in new[] { "dirt0", "dirt1" })
		{
			Assert.False(vp.IsComplete());
			Vector2 p = At(d);
			// Rubs back and forth 30 px either side of the dirt; it must end fully transparent,
			// with one of the rub clips on its AudioSource.
			Drag(new[] { p, p + new Vector2(30, 0), p - new Vector2(30, 0), p + new Vector2(30, 0) });
			GameObject dirt = GameObject.Find(d);
			Assert.Equal(0f, dirt.GetComponent<Renderer>().material.color.a);
			Assert.Contains(dirt.GetComponent<AudioSource>().clip, rubs);
		}
		Finished(vp);
	}

	[Fact]
	public void V14_PlatformTurnsByArrowOnlyWhenAvailable()
	{
		// Runs twice in one test: first without CheckAvailable, then with it.
		foreach (bool available in new[] { false, true })
		{
			done.Clear();
			Skin("stage", "arrow-left", "arrow-right", "platform");
			ViewPointButtonRotate vp = Puzzle<ViewPointButtonRotate>("stage", p => p.rotorName = "platform", available);
			GameHost.Tap("arrow-left");
			Finished(vp, available);
			// A left-arrow tap is expected to turn the platform 90° on y, within 1°, only when it
			// is available.
			Assert.Equal(available ? 90f : 0f, GameObject.Find("platform").transform.eulerAngles.y, 1);
		}
	}

	[Fact]
	public void V15_ReactorCompletesOnItsMessage()
	{
		Skin("lamp");
		// set runs after Puzzle assigns MAILBOX_OPEN, so TaskID.NONE wins, and Finished then
		// expects NONE in done.
		ViewPointReactor vp = Puzzle<ViewPointReactor>("lamp", p => { p.taskID = TaskID.NONE; p.messageToReact = "boom"; p.hideSkinOnComplete = true; });
		// A message other than messageToReact must be ignored.
		ObjBase.SendMessageUp("bang");
		GameHost.Wait(0.5f);
		Assert.False(vp.IsComplete());
		ObjBase.SendMessageUp("boom");
		Finished(vp);
		Assert.Null(GameHost.FindActive("lamp"));
	}

	[Fact]
	public void V15_StopAnimationSlowsAndStopsIt()
	{
		AnimationClip spin = new AnimationClip { name = "spin", length = 1, wrapMode = WrapMode.Loop };
		Animation fan = Skin("fan").AddComponent<Animation>();
		fan.clip = spin;
		ViewPointStopAnimation vp = Puzzle<ViewPointStopAnimation>("fan", p => { p.taskClip = spin; p.startAutomatically = true; });
		Assert.True(fan.isPlaying);
		GameHost.Wait(0.5f);
		// With startAutomatically, the looping clip is expected to be at about half speed after
		// 0.5 s and stopped after 1.1 s.
		Assert.Equal(0.5f, fan["spin"].speed, 1);
		GameHost.Wait(0.6f);
		Finished(vp);
		Assert.False(fan.isPlaying);
	}

	[Fact]
	public void V15_CheckAnimationSolvedOnlyInPhase()
	{
		GameObject skin = Skin("gears", "a", "b");
		AnimationClip turn = new AnimationClip { name = "turn", length = 2, wrapMode = WrapMode.Loop };
		foreach (Transform g in skin.transform) { Animation an = g.gameObject.AddComponent<Animation>(); an.playAutomatically = false; an.clip = turn; an.Play(); }
		ViewPointCheckAnimation vp = Puzzle<ViewPointCheckAnimation>("gears", p => { p.itemsNames = new[] { "a", "b" }; p.animationPhases = new[] { 0.25f, 0.75f }; });
		// Both gears start together and stay in step for 3 s, so they are not at the required
		// phases.
		GameHost.Wait(3f);
		Assert.False(vp.IsComplete());
		Animation a = GameObject.Find("a").GetComponent<Animation>(), b = GameObject.Find("b").GetComponent<Animation>();
		// Animation.Stop rewinds b; running a to about 0.98 s before b plays again leaves them
		// roughly half the 2-s clip apart, the gap between phases 0.25 and 0.75.
		b.Stop();
		while (a["turn"].time < 0.98f) Engine.Step(GameHost.FRAME);
		b.Play();
		GameHost.Wait(2f);
		Finished(vp);
	}

	[Fact]
	public void V15_RotorCheckSolvedWhenRotorsBackAtStart()
	{
		Skin("rotors", "r1", "r2");
		ViewPointRotorCheck vp = Puzzle<ViewPointRotorCheck>("rotors", p => p.objectNames = new[] { "r1", "r2" });
		Transform r1 = GameObject.Find("r1").transform;
		r1.Rotate(Vector3.forward, 90);
		GameHost.Wait(1f);
		Assert.False(vp.IsComplete());
		// The rotor is left 2° from its start, which is expected to count as back.
		r1.Rotate(Vector3.forward, -88);
		Finished(vp);
	}
}
