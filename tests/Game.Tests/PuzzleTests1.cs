// V2-V8: each puzzle built as a quest scene holds it (under ROOT, the view point with its own main camera),
// brought to life as SceneQuest does (Init, CheckAvailable, focus by its camera) and played by taps and drags.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>
/// Puzzle tests that share the static fields below; View resets them, so every test must build its
/// scene through View before it reads finished or heard.
/// </summary>
public class PuzzleTests1
{
	/// <summary>
	/// Task ids reported through the completion callback that Live hands to Init; AssertSolved
	/// compares them with the expected single id or none.
	/// </summary>
	static List<TaskID> finished = new List<TaskID>();
	/// <summary>
	/// Message listener placed under ROOT by View; AssertSolved looks in it for the completion
	/// message set in Live.
	/// </summary>
	static Heard heard;

	/// <summary>
	/// Wraps Scenes.Add with y and z defaulting to 0, so most calls give only an x offset along a
	/// row.
	/// </summary>
	static GameObject Add(string name, GameObject parent, float x, float y = 0, float z = 0)
	{
		return Scenes.Add(name, parent.transform, new Vector3(x, y, z));
	}

	// The view point's object, inactive till Live: a collider and its own main camera.
	static GameObject View(string name = "vp")
	{
		// The game state is reset first, then the random seed is fixed, so any use of
		// UnityEngine.Random draws the same values on each run.
		Fresh.Game();
		UnityEngine.Random.InitState(1);
		finished.Clear();
		heard = Heard.OnRoot();
		GameObject go = Add(name, ObjBase.ROOT, 0);
		// Kept inactive so the view point component that Live adds is configured before the object
		// is enabled and its Awake runs.
		go.SetActive(false);
		go.AddComponent<BoxCollider>();
		// The camera sits 10 units back on z and looks along +z, so children placed at z 0 or
		// beyond are in view; the MainCamera tag lets Camera.main find it for Screen, Drag and
		// Turn.
		GameObject cam = Add("cam", go, 0, 0, -10);
		cam.tag = "MainCamera";
		cam.AddComponent<Camera>().fieldOfView = 60;
		return go;
	}

	/// <summary>
	/// Adds and configures the view point, runs set while the object is still inactive, then
	/// activates it and follows Init, a short wait, CheckAvailable with itself as the only view
	/// point, and SetFocus on its camera.
	/// </summary>
	static T Live<T>(GameObject go, Action<T> set) where T : ViewPoint
	{
		T vp = go.AddComponent<T>();
		vp.taskID = TaskID.R24_CODE_1;
		vp.onCompleteMessage = "PUZZLE-OPEN";
		set(vp);
		go.SetActive(true);
		// The second argument is the completion callback; every finished task id lands in
		// finished.
		vp.Init(null, id => finished.Add(id), null);
		// Advances the simulated clock a tenth of a second between activation and the availability
		// check.
		GameHost.Wait(0.1f);
		vp.CheckAvailable(new ViewPoint[] { vp });
		vp.SetFocus(vp.getCamera());
		return vp;
	}

	/// <summary>
	/// A false result from GameHost.Tap fails with the object's name as the message, so a missing
	/// or untappable object is reported by name.
	/// </summary>
	static void Taps(params string[] names)
	{
		foreach (string n in names) Assert.True(GameHost.Tap(n), n);
	}

	/// <summary>
	/// Waits 1.5 s for any completion to play out, then requires four things to agree: no engine
	/// exceptions, IsFinished, exactly one R24_CODE_1 callback (or none), and the completion
	/// message heard (or not).
	/// </summary>
	static void AssertSolved(ViewPoint vp, bool solved)
	{
		GameHost.Wait(1.5f);
		Assert.Empty(Engine.Exceptions);
		Assert.Equal(solved, vp.IsFinished());
		Assert.Equal(solved ? new[] { TaskID.R24_CODE_1 } : new TaskID[0], finished.ToArray());
		Assert.Equal(solved, heard.messages.Contains("PUZZLE-OPEN"));
	}

	// A code lock: DIGITS show what the KEYS typed; enter checks it.
	static T CodeLock<T>(string code) where T : ViewPointCode
	{
		// Four digit displays sit at x 1 to 4 under DIGITS; twelve keys sit one unit apart at x -6
		// to 5 under KEYS, each with a 0.8 collider so neighbouring keys don't overlap.
		GameObject go = View();
		GameObject digits = Add("DIGITS", go, 0, 2), keys = Add("KEYS", go, 0, -2);
		for (int i = 1; i <= 4; i++) Add("digit-" + i, digits, i).AddComponent<SpriteTextureMap2D>();
		string[] names = { "key-0", "key-1", "key-2", "key-3", "key-4", "key-5", "key-6", "key-7", "key-8", "key-9", "key-del", "key-enter" };
		for (int i = 0; i < names.Length; i++) Add(names[i], keys, i - 6).AddComponent<BoxCollider>().size = new Vector3(0.8f, 0.8f, 0.8f);
		// audioWrong is a 0.1 s mono clip (4410 samples at 44100 Hz); its name is what the
		// wrong-code test reads back from the AudioSource.
		return Live<T>(go, vp => { vp.code = code; vp.audioWrong = AudioClip.Create("wrong", 4410, 1, 44100, false); });
	}

	/// <summary>
	/// Strips each digit picture name down to its core and joins them with spaces; for example,
	/// pictures code-1.png to code-4.png give "1 2 3 4".
	/// </summary>
	static string Shown(ViewPointCode vp)
	{
		string s = "";
		foreach (GameObject d in ObjBase.GetChilds(vp.gameObject, "DIGITS")) s += d.GetComponent<SpriteTextureMap2D>().getPictureName().Replace("code-", "").Replace(".png", "") + " ";
		return s.Trim();
	}

	[Fact]
	public void V2_CodeLockOpensOnItsCode()
	{
		ViewPointCode vp = CodeLock<ViewPointCode>("1234");
		// key-5 followed by key-del must drop the 5, leaving the four right digits on the display.
		Taps("key-1", "key-5", "key-del", "key-2", "key-3", "key-4");
		Assert.Equal("1 2 3 4", Shown(vp));
		// A second enter after the right code must leave the display unchanged, and AssertSolved
		// then requires the task to be reported only once.
		Taps("key-enter", "key-enter");
		Assert.Equal("1 2 3 4", Shown(vp));
		AssertSolved(vp, true);
	}

	[Fact]
	public void V2_WrongCodeClearsTheDisplay()
	{
		ViewPointCode vp = CodeLock<ViewPointCode>("1234");
		Taps("key-4", "key-3", "key-2", "key-1", "key-enter");
		// After a wrong code, each slot is expected to show the underscore picture, and the wrong
		// clip is expected on the AudioSource.
		Assert.Equal("underscore underscore underscore underscore", Shown(vp));
		Assert.Equal("wrong", vp.GetComponent<AudioSource>().clip.name);
		AssertSolved(vp, false);
	}

	// A code drawn without repeats: an oracle and a text show it, the pictures stand in its order.
	[Fact]
	public void V2_CodePicDrawsItsCodeAndShowsIt()
	{
		// The code "-1" is expected to make ViewPointCodePic draw its own code; text joins the
		// digits, so for example {3,0,7,5} gives "3075".
		ViewPointCodePic vp = CodeLock<ViewPointCodePic>("-1");
		int[] code = vp.GetCode();
		string text = string.Concat(code);
		Assert.Equal(4, code.Distinct().Count());
		// The pictures, oracle and helpers are built after the view point is live, because their
		// scripts read its code.
		GameObject pics = Add("PICS", ObjBase.ROOT, 0, 0, 20), skin = Add("oracle-skin", ObjBase.ROOT, 0, 5);
		for (int i = 0; i < 10; i++) Add("pic-" + i, pics, i);
		Add("frame", skin, 0).AddComponent<MeshRenderer>().sharedMaterial = Resources.Load<Material>("materials/menu-bg");
		GameObject oracle = Add("oracle", ObjBase.ROOT, 0), digit = Add("digit", ObjBase.ROOT, 0), sorter = Add("sorter", ObjBase.ROOT, 0);
		// Kept inactive while their fields are set, then activated together.
		foreach (GameObject go in new[] { oracle, digit, sorter }) go.SetActive(false);
		Add("answer", oracle, 0).AddComponent<ObjectText>();
		ViewPointOracle o = oracle.AddComponent<ViewPointOracle>();
		o.answerContainer = "vp"; o.objTextName = "answer"; o.skinName = "oracle-skin"; o.textContainer = "frame"; o.hideAnswerContainer = true;
		digit.AddComponent<ObjectText>();
		ObjectTextCode tc = digit.AddComponent<ObjectTextCode>();
		// digitIndex is zero-based here: index 2 is expected to show text[2], the third digit.
		tc.viewPointCodeName = "vp"; tc.digitIndex = 2;
		ViewModifier_SortByCodePic sort = sorter.AddComponent<ViewModifier_SortByCodePic>();
		sort.parentObjectName = "PICS"; sort.codeObjectName = "vp";
		foreach (GameObject go in new[] { oracle, digit, sorter }) go.SetActive(true);
		GameHost.Wait(0.2f);
		List<string> texts = GameHost.Texts();
		Assert.Contains("answer: " + text, texts);
		Assert.Contains("digit: " + text[2], texts);
		// hideAnswerContainer is expected to switch off the renderer of the frame named in
		// textContainer.
		Assert.False(GameObject.Find("frame").GetComponent<Renderer>().enabled);
		// Each pic-n starts at x n; the sorter must move the picture for code[i] to x i, so code
		// {3,0,7,5} puts pic-3 at 0 and pic-0 at 1.
		for (int i = 0; i < 4; i++) Assert.Equal((float)i, GameObject.Find("pic-" + code[i]).transform.localPosition.x);
		// Types the drawn code digit by digit, then enter.
		Taps(code.Select(d => "key-" + d).Concat(new[] { "key-enter" }).ToArray());
		AssertSolved(vp, true);
	}

	// Dots joined by lines in the answer's order (1-based); tapping them in that order unlinks the lines.
	static ViewPointLinesUnlink Lines()
	{
		// The line prototype sits far back at z 30; the four dots sit at x -3, -1, 1 and 3.
		GameObject go = View(), puzzle = Add("LINES", ObjBase.ROOT, 0), line = Add("line", ObjBase.ROOT, 0, 0, 30);
		Material mat = Resources.Load<Material>("materials/menu-bg");
		line.AddComponent<MeshRenderer>().sharedMaterial = mat;
		for (int i = 1; i <= 4; i++) Add("dot-" + i, puzzle, i * 2 - 5).AddComponent<MeshRenderer>().sharedMaterial = mat;
		return Live<ViewPointLinesUnlink>(go, vp => { vp.puzzleName = "LINES"; vp.puzzleAnswer = new[] { 2, 4, 1, 3 }; vp.lineProto = line; });
	}

	static float Alpha(string name)
	{
		return ObjBase.GetAlpha(GameObject.Find(name));
	}

	[Fact]
	public void V3_LinesUnlinkInTheAnswersOrder()
	{
		ViewPointLinesUnlink vp = Lines();
		Taps("dot-2", "dot-4");
		// After the first two answer dots, the first line is expected at alpha 0 and the second
		// still at full alpha.
		Assert.Equal(0f, Alpha("line-1"));
		Assert.Equal(1f, Alpha("line-2"));
		Taps("dot-1", "dot-3");
		AssertSolved(vp, true);
	}

	[Fact]
	public void V3_WrongDotRedrawsTheLines()
	{
		ViewPointLinesUnlink vp = Lines();
		// Tapping dot-3 when dot-1 is due must bring line-1 back, and the remaining answer taps
		// alone must then not solve it.
		Taps("dot-2", "dot-4", "dot-3");
		Assert.Equal(1f, Alpha("line-1"));
		Taps("dot-1", "dot-3");
		AssertSolved(vp, false);
	}

	// Tiles of types 1 2 1 2 turned face down; two of one type turned up go away (a tile counts once).
	static ViewPointOpenSame Tiles()
	{
		// The tiles sit at x -3, -1, 1 and 3; types 1,2,1,2 pair tile-1 with tile-3 and tile-2
		// with tile-4, and N 2 is the size of a match.
		GameObject go = View(), puzzle = Add("TILES", ObjBase.ROOT, 0);
		for (int i = 1; i <= 4; i++) Add("tile-" + i, puzzle, i * 2 - 5);
		ViewPointOpenSame vp = Live<ViewPointOpenSame>(go, v => { v.puzzleName = "TILES"; v.itemTypes = new[] { 1, 2, 1, 2 }; v.N = 2; });
		// Lets the start-up play out before the first tap.
		GameHost.Wait(0.5f);
		return vp;
	}

	[Fact]
	public void V4_OpenSamePairsGoAway()
	{
		ViewPointOpenSame vp = Tiles();
		// tile-1 is tapped twice but counts once, so tile-3 completes the pair.
		Taps("tile-1", "tile-1", "tile-3");
		GameHost.Wait(2f);
		Assert.Null(GameHost.FindActive("tile-1"));
		Assert.Null(GameHost.FindActive("tile-3"));
		Taps("tile-2", "tile-4");
		GameHost.Wait(2f);
		AssertSolved(vp, true);
	}

	[Fact]
	public void V4_DifferentTilesTurnBack()
	{
		ViewPointOpenSame vp = Tiles();
		// The starting rotations are kept for the angle checks below.
		Quaternion start = GameObject.Find("tile-2").transform.rotation, start1 = GameObject.Find("tile-1").transform.rotation;
		Taps("tile-1");
		GameHost.Wait(0.6f);
		Taps("tile-1"); // a turned tile tapped again stays turned, also once its turn is judged and after the view is left and focused again
		GameHost.Wait(1.5f);
		Taps("tile-1");
		// Leaves the view and then focuses it again before the next taps.
		vp.SetFocus(null);
		vp.SetFocus(vp.getCamera());
		// tile-1 (type 1) and then tile-2 (type 2) don't match: both are expected turned over
		// (more than 170°) after 0.5 s and back within 1° two seconds later.
		Taps("tile-1", "tile-2");
		GameHost.Wait(0.5f);
		Assert.True(Quaternion.Angle(start, GameObject.Find("tile-2").transform.rotation) > 170f);
		Assert.True(Quaternion.Angle(start1, GameObject.Find("tile-1").transform.rotation) > 170f);
		GameHost.Wait(2f);
		Assert.True(Quaternion.Angle(start, GameObject.Find("tile-2").transform.rotation) < 1f);
		Assert.True(Quaternion.Angle(start1, GameObject.Find("tile-1").transform.rotation) < 1f);
		Assert.NotNull(GameHost.FindActive("tile-1"));
		AssertSolved(vp, false);
	}

	static Vector2 Screen(GameObject go)
	{
		return Camera.main.WorldToScreenPoint(go.transform.position);
	}

	// Press and hold, move in steps, release.
	static void Drag(Vector2 from, Vector2 to, int steps = 6)
	{
		// Presses at from and waits so the press registers, then takes steps + 1 frames from from
		// to to inclusive, and releases at to.
		Input.SetMouse(from, true);
		GameHost.Wait(0.1f);
		for (int i = 0; i <= steps; i++)
		{
			Input.SetMouse(Vector2.Lerp(from, to, i / (float)steps), true);
			Engine.Step(GameHost.FRAME);
		}
		Input.SetMouse(to, false);
		GameHost.Wait(0.1f);
	}

	// A picture of three pieces in a row, facing the camera, mixed at start; a piece dropped on another swaps with it.
	static ViewPointPuzzle Picture(out GameObject[] pieces)
	{
		GameObject go = View(), skin = Add("picture", ObjBase.ROOT, 0), puzzle = Add("PUZZLE", skin, 0);
		// PUZZLE is rotated so its pieces face the camera; the pieces sit at local x -2, 0 and 2,
		// and piece-i belongs at 2i-2.
		puzzle.transform.rotation = Quaternion.LookRotation(Vector3.up, Vector3.forward);
		pieces = new GameObject[3];
		for (int i = 0; i < 3; i++) pieces[i] = Add("piece-" + i, puzzle, 2 * i - 2);
		return Live<ViewPointPuzzle>(go, vp => vp.skinName = "picture");
	}

	[Fact]
	public void V5_SlidingPictureAssembledByDrags()
	{
		GameObject[] pieces;
		ViewPointPuzzle vp = Picture(out pieces);
		// The shuffle at start must move piece-0 off its home.
		Assert.NotEqual(-2f, pieces[0].transform.localPosition.x);
		for (int i = 0; i < 3; i++)
		{
			// Dropping piece i on whatever occupies its home swaps them, so pieces 0 to i stay
			// home afterwards; for example, with pieces at x 0, -2 and 2, piece-0 swaps with
			// piece-1 and both land home.
			GameObject home = Array.Find(pieces, p => p.transform.localPosition.x == 2 * i - 2);
			if (home != pieces[i]) Drag(Screen(pieces[i]), Screen(home));
			GameHost.Wait(0.5f);
			Assert.Equal(2f * i - 2, pieces[i].transform.localPosition.x);
		}
		AssertSolved(vp, true);
	}

	[Fact]
	public void V5_PieceDroppedAsideSlidesBack()
	{
		GameObject[] pieces;
		ViewPointPuzzle vp = Picture(out pieces);
		Vector3 was = pieces[0].transform.localPosition;
		// A drop 200 px above the piece lands on no other piece: the piece has moved when released
		// and must be back 0.6 s later.
		Drag(Screen(pieces[0]), Screen(pieces[0]) + new Vector2(0, 200));
		Assert.NotEqual(was, pieces[0].transform.localPosition);
		GameHost.Wait(0.6f);
		Assert.Equal(was, pieces[0].transform.localPosition);
		AssertSolved(vp, false);
	}

	// Four tiles turned at random by quarter turns; each tap turns one a quarter on.
	[Fact]
	public void V6_RotorTilesTurnedStraightByTaps()
	{
		GameObject go = View(), skin = Add("ROTORS", ObjBase.ROOT, 0);
		for (int i = 1; i <= 4; i++) Add("tile-" + i, skin, i * 2 - 5);
		ViewPointPuzzleRotors vp = Live<ViewPointPuzzleRotors>(go, v => { v.skinName = "ROTORS"; v.useMeshCollider = false; v.rotationTime = 0.3f; });
		GameHost.Wait(0.4f);
		// Taps are counted across all tiles and capped at 20; four tiles needing one to three
		// quarter turns each give 4 to 12 taps.
		int taps = 0;
		foreach (ObjectRotorTap tile in skin.GetComponentsInChildren<ObjectRotorTap>())
		{
			Assert.True(tile.isRotated());
			for (; tile.isRotated() && taps < 20; taps++)
			{
				// No tile may be left off while the puzzle reports complete.
				Assert.False(vp.IsComplete());
				Taps(tile.name);
				GameHost.Wait(0.3f);
			}
		}
		Assert.InRange(taps, 4, 12);
		AssertSolved(vp, true);
	}

	// Two dials at random angles, turned by horizontal drags; needles follow them.
	[Fact]
	public void V7_DialsDraggedToZero()
	{
		GameObject go = View(), skin = Add("DIALS", ObjBase.ROOT, 0);
		Add("dial-1", skin, -2); Add("dial-2", skin, 2); Add("needle-1", skin, -2, 2); Add("needle-2", skin, 2, 2);
		ViewPointRotateTo vp = Live<ViewPointRotateTo>(go, v =>
		{
			v.skinName = "DIALS"; v.touchAxis = new Vector2(1, 0);
			v.rotorItemNames = new[] { "dial-1", "dial-2" }; v.linkedItemNames = new[] { "needle-1", "needle-2" };
		});
		ObjectRotor3D[] dials = skin.GetComponentsInChildren<ObjectRotor3D>();
		Assert.Equal(2, dials.Length);
		foreach (ObjectRotor3D dial in dials)
		{
			Assert.False(vp.IsComplete());
			Assert.True(Mathf.Abs(dial.GetCurrAngle()) >= 3f);
			// The drag length assumes a screen width turns a dial 180°; for example, 45° on an
			// 800-px-wide screen is a 200-px drag to the left. Each needle must then match its
			// dial's rotation.
			Drag(Screen(dial.gameObject), Screen(dial.gameObject) + new Vector2(-dial.GetCurrAngle() * UnityEngine.Screen.width / 180f, 0));
			Assert.Equal(dial.transform.rotation, GameObject.Find(dial.name.Replace("dial", "needle")).transform.rotation);
		}
		// Exactly zero is expected, not merely near it.
		Assert.Equal(0f, dials[0].GetCurrAngle());
		AssertSolved(vp, true);
	}

	// A crank turned round its axis by the finger: clockwise winds the gate's animation and the glow up.
	static ViewPointRotor Crank()
	{
		GameObject go = View(), skin = Add("crank-skin", ObjBase.ROOT, 0), glow = Add("glow", ObjBase.ROOT, 0, 3, 5);
		Add("crank", skin, 0);
		Add("gate", ObjBase.ROOT, 0, 0, 5);
		glow.AddComponent<MeshRenderer>().sharedMaterial = Resources.Load<Material>("materials/menu-bg");
		return Live<ViewPointRotor>(go, v =>
		{
			v.skinName = "crank-skin"; v.rotorItemName = "crank"; v.rotorFadeName = "glow"; v.rotorAnimateName = "gate";
			// The 2-s clip lets the gate's time be read as a share of the wind; messageToBlock is
			// the message the jam test sends.
			v.rotorAnimateClip = new AnimationClip { name = "gate-open", length = 2f }; v.messageToBlock = "CRANK-JAM";
		});
	}

	/// <summary>
	/// Circles the crank's screen centre at radius 150 px in 20° steps, 18 per turn. Positive turns
	/// go clockwise on screen; 1.2 turns gives i 0 to 21, ending at 420°.
	/// </summary>
	static void Turn(float turns)
	{
		Vector2 c = Screen(GameObject.Find("crank"));
		for (int i = 0; i <= Mathf.Abs(turns) * 18; i++)
		{
			float a = -Mathf.Sign(turns) * i * 20f * Mathf.PI / 180f;
			Input.SetMouse(c + 150f * new Vector2(Mathf.Cos(a), Mathf.Sin(a)), true);
			Engine.Step(GameHost.FRAME);
		}
		// Releases at the centre, away from the circle.
		Input.SetMouse(c, false);
		GameHost.Wait(0.1f);
	}

	[Fact]
	public void V8_CrankWoundTwiceRound()
	{
		ViewPointRotor vp = Crank();
		Turn(1f);
		// One turn is expected to give glow alpha 0.5 and gate time 1 of 2 s. The next 1.2 turns
		// bring the total past two and must leave the glow full.
		Assert.Equal(0.5f, Alpha("glow"), 3);
		Assert.Equal(1f, GameObject.Find("gate").GetComponent<Animation>()["gate-open"].time, 2);
		Turn(1.2f);
		Assert.Equal(1f, Alpha("glow"));
		AssertSolved(vp, true);
	}

	[Fact]
	public void V8_CrankTurnedBackOrJammedDoesNothing()
	{
		ViewPointRotor vp = Crank();
		// An anticlockwise turn must leave the glow dark; after CRANK-JAM, even 2.5 clockwise
		// turns must leave it dark.
		Turn(-1f);
		Assert.Equal(0f, Alpha("glow"));
		ObjBase.SendMessageDown("CRANK-JAM");
		Turn(2.5f);
		Assert.Equal(0f, Alpha("glow"));
		AssertSolved(vp, false);
	}
}
