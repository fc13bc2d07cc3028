// Jobs C8-C14: each scene component on objects built here (camera: 1 unit = 1 pixel), run over frames.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>
/// Each test calls Scene for a fresh game with a pixel-scaled camera and the list of heard
/// messages, then builds components with Make. It drives them with taps, bus messages, mouse paths
/// from Press and Release, or frame-by-frame steps, and asserts on positions, children, colliders
/// and that list. Make sets fields while the object is inactive, so components wake with the
/// configured values, and Make&lt;Transform&gt; yields plain parts to hang under them. Prefab
/// registers templates with Resources.scene so components can clone them by name, and clones are
/// checked by their "(Clone)" names.
/// </summary>
public class ComponentTests2
{
	// A fresh game with an orthographic main camera; returns the messages heard on the bus.
	static List<string> Scene()
	{
		Fresh.Game();
		Camera cam = new GameObject("cam").AddComponent<Camera>();
		// An orthographic half-height of half the screen height makes one world unit one pixel, so
		// positions in these tests read as pixels from the screen centre.
		cam.tag = "MainCamera"; cam.orthographic = true; cam.orthographicSize = Screen.height / 2;
		cam.transform.position = new Vector3(0, 0, -100);
		// The listener is itself built with Make at x = 5000, far outside the view, so its
		// 60-pixel box never catches a tap or drag. The returned list is live and fills as
		// messages arrive.
		return Make<Heard>("heard", null, 5000).messages;
	}

	// An object below ROOT (or parent) with a 60-px box and a renderer; its fields are set before it wakes.
	static T Make<T>(string name, Action<T> set = null, float x = 0, float y = 0, GameObject parent = null) where T : Component
	{
		// ROOT must exist before anything can be hung under it.
		ObjBase.initROOT();
		GameObject go = new GameObject(name);
		go.SetActive(false);
		go.transform.parent = (parent ?? ObjBase.ROOT).transform;
		go.transform.localPosition = new Vector3(x, y, 0);
		// A 60 × 60 box. Tappable objects in one test are kept further apart than that, such as
		// rigid at 0 and back at 200.
		go.AddComponent<BoxCollider>().size = new Vector3(60, 60, 10);
		go.AddComponent<MeshRenderer>().sharedMaterial = new Material();
		// Trying GetComponent first lets Make<Transform> return the transform every object already
		// has, giving a plain part with a collider and renderer.
		T c = go.GetComponent<T>() ?? go.AddComponent<T>();
		// set runs while the object is inactive, so nested Make calls there build children before
		// the parent component wakes.
		if (set != null) set(c);
		go.SetActive(true);
		return c;
	}

	// The scene's prefabs: templates outside the scene, handed to Resources.
	static GameObject Prefab(string name)
	{
		GameObject template = new GameObject(name, false);
		Resources.scene[name] = template;
		return template;
	}

	// The mouse held and moved through world points, one a frame; then released.
	static Vector2 mouse;
	static void Press(IEnumerable<Vector2> path)
	{
		// Each point is a world offset from the centre; with one unit per pixel, adding half the
		// screen turns it into a screen position. One frame is stepped per point, and the last
		// position is kept for Release.
		foreach (Vector2 p in path) { Input.SetMouse(mouse = new Vector2(Screen.width / 2 + p.x, Screen.height / 2 + p.y), true); Engine.Step(GameHost.FRAME); }
	}
	/// <summary>
	/// Lets go at the last pressed point, then waits 0.1 s for the release to be handled.
	/// </summary>
	static void Release() { Input.SetMouse(mouse, false); GameHost.Wait(0.1f); }
	/// <summary>
	/// Gives n + 1 points from the origin, so Line(6, 10, 0) ends 60 pixels right.
	/// </summary>
	static IEnumerable<Vector2> Line(int n, float dx, float dy) { return Enumerable.Range(0, n + 1).Select(i => new Vector2(dx * i, dy * i)); }
	/// <summary>
	/// Steps of 0.0873 radians, about 5 degrees, at radius r from the +x axis: Arc(18, 80) sweeps
	/// about 90 degrees and Arc(12, 80) about 60.
	/// </summary>
	static IEnumerable<Vector2> Arc(int n, float r) { return Enumerable.Range(0, n + 1).Select(i => new Vector2(r * Mathf.Cos(i * 0.0873f), r * Mathf.Sin(i * 0.0873f))); }
	/// <summary>
	/// Returns the first child's name, or null when there are no children, to show which state
	/// prefab is displayed.
	/// </summary>
	static string Child(Component c) { return c.transform.childCount > 0 ? c.transform.GetChild(0).name : null; }
	static int Count(string name) { return Engine.AllGameObjects.Count(g => g.name == name); }

	// ---- C8 Physics ----
	[Fact]
	public void C8_ObjectFall_FallsThenEndsItsLife()
	{
		Scene();
		// After 0.5 s it has fallen more than 5 pixels, and by 1.5 s, past lifeTime 1, it is gone.
		ObjectFall f = Make<ObjectFall>("fall", o => o.lifeTime = 1f);
		GameHost.Wait(0.5f);
		Assert.True(f.transform.position.y < -5);
		GameHost.Wait(1f);
		Assert.Null(GameHost.FindActive("fall"));
		Assert.Empty(Engine.Exceptions);
	}

	[Fact]
	public void C8_ObjectFallSimple_FallsAndDiesOutsideTheScreen()
	{
		Scene();
		// killOutside removes it once it has left the screen, which here must happen within 3 s.
		ObjectFallSimple f = Make<ObjectFallSimple>("fs", o => o.killOutside = true);
		GameHost.Wait(0.5f);
		Assert.True(f.transform.position.y < -5);
		GameHost.Wait(2.5f);
		Assert.Null(GameHost.FindActive("fs"));
		Assert.Empty(Engine.Exceptions);
	}

	[Fact]
	public void C8_ObjectFallSimple_SleepsUntilTouched()
	{
		Scene();
		// With sleepOnStart it holds y 0 until tapped. 0.4 s after the tap it has dropped between
		// 5 and 60 pixels.
		ObjectFallSimple f = Make<ObjectFallSimple>("fs", o => o.sleepOnStart = true);
		GameHost.Wait(1f);
		Assert.Equal(0f, f.transform.position.y);
		Assert.True(GameHost.Tap("fs"));
		GameHost.Wait(0.4f);
		Assert.InRange(f.transform.position.y, -60f, -5f);
		Assert.Empty(Engine.Exceptions);
	}

	[Fact]
	public void C8_ObjectFallZ_SleepsUntilTappedThenSinksAndShrinks()
	{
		Scene();
		// Untouched, it stays at z 0. After a tap it passes z 1, away from the camera, and shrinks
		// below scale 1.
		ObjectFallZ f = Make<ObjectFallZ>("fz");
		GameHost.Wait(0.5f);
		Assert.Equal(0f, f.transform.position.z);
		Assert.True(GameHost.Tap("fz"));
		GameHost.Wait(1f);
		Assert.True(f.transform.position.z > 1 && f.transform.localScale.x < 1);
		Assert.Empty(Engine.Exceptions);
	}

	[Fact]
	public void C8_ObjectChains_HangsPrefabLinksWithTheCoreBelow()
	{
		// Both link templates carry a Rigidbody. The core child is made during set, so it exists
		// when the chain is built.
		Scene(); Prefab("chain1").AddComponent<Rigidbody>(); Prefab("chain2").AddComponent<Rigidbody>();
		ObjectChains c = Make<ObjectChains>("top", o => new GameObject("core").transform.parent = o.transform);
		HingeJoint[] links = c.GetComponentsInChildren<HingeJoint>();
		Transform core = c.transform.GetChild(0);
		// Three hinge joints are expected, with the last joined to the core's body, and the core
		// hanging at y -31, checked to three decimals.
		Assert.Equal(3, links.Length);
		Assert.Same(core.GetComponent<Rigidbody>(), links[2].connectedBody);
		Assert.Equal(-31f, core.position.y, 3);
	}

	[Fact]
	public void C8_ObjectRigid_TouchSpinsIt()
	{
		Scene();
		// Gravity is switched off during set, so only the spin from the tap changes.
		ObjectRigid r = Make<ObjectRigid>("rigid", o => o.GetComponent<Rigidbody>().useGravity = false);
		GameHost.Wait(0.2f);
		Assert.True(GameHost.Tap("rigid"));
		Assert.True(r.GetComponent<Rigidbody>().angularVelocity.z > 0);
		// A negative torqueForce must spin the other way. back sits 200 pixels right so its
		// 60-pixel box stays clear of rigid.
		ObjectRigid back = Make<ObjectRigid>("back", o => { o.GetComponent<Rigidbody>().useGravity = false; o.torqueForce = -10; }, 200);
		GameHost.Wait(0.2f);
		Assert.True(GameHost.Tap("back"));
		Assert.True(back.GetComponent<Rigidbody>().angularVelocity.z < 0);
		Assert.Empty(Engine.Exceptions);
	}

	// ---- C9 Drag ----
	[Fact]
	public void C9_ObjectDrag_FollowsTheSlideThenSpringsBack()
	{
		List<string> bus = Scene();
		ObjectDrag d = Make<ObjectDrag>("drag", o => o.onBackMessage = "BACK");
		GameHost.Wait(0.2f);
		// Six 10-pixel steps drag 60 pixels right. The object trails to between 40 and 60, then
		// springs to the origin after release, and BACK is the only message heard.
		Press(Line(6, 10, 0));
		Assert.InRange(d.transform.position.x, 40f, 60f);
		Release(); GameHost.Wait(1f);
		Assert.Equal(Vector3.zero, d.transform.position);
		Assert.Equal(new[] { "BACK" }, bus);
	}

	[Fact]
	public void C9_ObjectDragAxis_SlidesAlongItsAxisAndGoesBack()
	{
		Scene();
		int released = 0;
		// The drag runs diagonally, but dragTo allows x only, so y stays 0. dragToSet is empty,
		// and the release callback must fire exactly once as the object returns within backTime
		// 0.3.
		ObjectDragAxis d = Make<ObjectDragAxis>("axis", o => { o.dragTo = new Vector3(100, 0, 0); o.dragToSet = new Vector3[0]; o.backTime = 0.3f; o.onReleaseAction = id => released++; });
		GameHost.Wait(0.2f);
		Press(Line(6, 10, 10));
		Assert.InRange(d.transform.localPosition.x, 40f, 60f);
		Assert.Equal(0f, d.transform.localPosition.y);
		Release(); GameHost.Wait(1f);
		Assert.Equal(Vector3.zero, d.transform.localPosition);
		Assert.Equal(1, released);
	}

	// ---- C10 Buttons and states ----
	[Fact]
	public void C10_ObjectButton_TapSwitchesItsStatePrefab()
	{
		Scene(); Prefab("b-off"); Prefab("b-on");
		// The first state prefab is cloned as the only child. Each tap toggles the pressed flag
		// and replaces the clone rather than adding a second one.
		ObjectButton b = Make<ObjectButton>("btn", o => o.stateNames = new[] { "b-off", "b-on" });
		GameHost.Wait(0.1f);
		Assert.Equal("b-off(Clone)", Child(b));
		GameHost.Tap("btn");
		Assert.True(b.isPressed());
		Assert.Equal("b-on(Clone)", Child(b));
		Assert.Equal(1, b.transform.childCount);
		GameHost.Tap("btn");
		Assert.False(b.isPressed());
	}

	[Fact]
	public void C10_ObjectButtonSprite_TapAndMessagesSetItsPicture()
	{
		List<string> bus = Scene();
		// SpriteTextureMap2D is added during set so the button finds it on waking. A tap shows
		// "on" and sends LAMP, and LAMP-OFF on the bus shows "off" at once.
		ObjectButtonSprite b = Make<ObjectButtonSprite>("bs", o => { o.gameObject.AddComponent<SpriteTextureMap2D>(); o.onTapMessage = "LAMP"; });
		GameHost.Wait(0.1f);
		GameHost.Tap("bs");
		Assert.True(b.isPressed());
		Assert.Equal("on", b.GetComponent<SpriteTextureMap2D>().getPictureName());
		Assert.Contains("LAMP", bus);
		ObjBase.SendMessageUp("LAMP-OFF");
		Assert.Equal("off", b.GetComponent<SpriteTextureMap2D>().getPictureName());
		Assert.Empty(Engine.Exceptions);
	}

	[Fact]
	public void C10_ObjectStates_MessageShowsAStateForItsDuration()
	{
		Scene(); Prefab("st-idle"); Prefab("st-hit");
		// HIT swaps st-idle for st-hit. After stateDuration 0.5 the idle clone is back and only
		// one child remains.
		ObjectStates s = Make<ObjectStates>("states", o => { o.baseStateName = "st-idle"; o.stateNames = new[] { "st-hit" }; o.stateSwitchMessages = new[] { "HIT" }; o.stateDuration = 0.5f; });
		GameHost.Wait(0.1f);
		ObjBase.SendMessageUp("HIT");
		Assert.Equal("st-hit(Clone)", Child(s));
		GameHost.Wait(0.6f);
		Assert.Equal("st-idle(Clone)", Child(s));
		Assert.Equal(1, s.transform.childCount);
	}

	[Fact]
	public void C10_ObjectSlider_TapPlaysTheSlidesThereAndBack()
	{
		Scene(); Prefab("sl1"); Prefab("sl2"); Prefab("sl3");
		ObjectSlider s = Make<ObjectSlider>("slider", o => { o.slideName = "sl"; o.slideCount = 3; o.slideDelay = o.slideLastDelay = 0.3f; });
		GameHost.Wait(0.1f);
		GameHost.Tap("slider");
		List<string> seen = new List<string>();
		// Child(s) is sampled once per frame and recorded only when it changes, giving the order
		// in which slides were shown.
		for (int f = 0; f < 60; f++, Engine.Step(GameHost.FRAME)) if (seen.LastOrDefault() != Child(s)) seen.Add(Child(s));
		// One tap plays slides 1, 2 and 3, then back down to 1, with 0.3 s between slides.
		Assert.Equal(new[] { "sl1(Clone)", "sl2(Clone)", "sl3(Clone)", "sl2(Clone)", "sl1(Clone)" }, seen);
	}

	[Fact]
	public void C10_ObjectSlider_LoopStartedByMessageRunsUntilTapped()
	{
		List<string> bus = Scene(); Prefab("sl1"); Prefab("sl2");
		// With loop and a start message, PLAY starts the slides and sends PLAYING, the tap
		// message, at once. A later tap stops the loop on whichever slide is showing.
		ObjectSlider s = Make<ObjectSlider>("slider", o => { o.slideName = "sl"; o.slideCount = 2; o.slideDelay = o.slideLastDelay = 0.2f; o.loop = true; o.startMessage = "PLAY"; o.onTapMessage = "PLAYING"; });
		GameHost.Wait(0.1f);
		ObjBase.SendMessageUp("PLAY");
		Assert.Equal(new[] { "PLAY", "PLAYING" }, bus);
		List<string> seen = new List<string>();
		for (int f = 0; f < 40; f++, Engine.Step(GameHost.FRAME)) if (seen.LastOrDefault() != Child(s)) seen.Add(Child(s));
		// Only the first five changes are compared, since the loop keeps adding more.
		Assert.Equal(new[] { "sl1(Clone)", "sl2(Clone)", "sl1(Clone)", "sl2(Clone)", "sl1(Clone)" }, seen.Take(5));
		GameHost.Tap("slider");
		string shown = Child(s);
		GameHost.Wait(0.5f);
		Assert.Equal(shown, Child(s));
	}

	[Fact]
	public void C10_ObjectSliderSprite_TapShowsTheNextPicture()
	{
		Scene();
		// The child named first is made during set and holds the picture. It must show pic1 and
		// change picture on each tap, with a single SpriteTextureMap2D in the whole scene.
		ObjectSliderSprite s = Make<ObjectSliderSprite>("ssp", o => { o.slideName = "pic"; o.slideCount = 2; o.switchOnTap = true; Make<Transform>("first", null, 0, 0, o.gameObject); });
		GameHost.Wait(0.1f);
		Assert.Equal("pic1", s.transform.GetChild(0).GetComponent<SpriteTextureMap2D>().getPictureName());
		foreach (string pic in new[] { "pic2", "pic1", "pic2" })
		{
			GameHost.Tap("ssp");
			Assert.Equal(pic, s.transform.GetChild(0).GetComponent<SpriteTextureMap2D>().getPictureName());
		}
		Assert.Equal(1, Engine.AllGameObjects.Count(g => g.GetComponent<SpriteTextureMap2D>() != null));
		Assert.Empty(Engine.Exceptions);
	}

	[Fact]
	public void C10_ObjectSlideShow_TapRunsThroughTheSlides()
	{
		Scene(); Prefab("show0"); Prefab("show1"); Prefab("show2");
		// show0 is cloned on waking. After a tap and 1 s at 0.2 s per slide, the show0 and show1
		// clones are gone and one show2 clone remains.
		Make<ObjectSlideShow>("show", o => { o.slideNames = new[] { "show0", "show1", "show2" }; o.slideDelay = 0.2f; });
		GameHost.Wait(0.1f);
		Assert.NotNull(GameHost.FindActive("show0(Clone)"));
		GameHost.Tap("show"); GameHost.Wait(1f);
		Assert.Equal(new[] { 0, 0, 1 }, new[] { Count("show0(Clone)"), Count("show1(Clone)"), Count("show2(Clone)") });
	}

	// ---- C11 Visibility ----
	[Fact]
	public void C11_ObjectBlocker_MessagesSwitchItsColliders()
	{
		Scene();
		// The part child adds a second collider. GetComponentsInChildren lists the blocker's own
		// collider first, so cs[1] is the part's.
		ObjectBlocker b = Make<ObjectBlocker>("blocker", o => { o.blockOnAwake = true; o.messageToUnblock = "OPEN"; o.messageToBlock = "SHUT"; Make<Transform>("part", null, 0, 0, o.gameObject); });
		GameHost.Wait(0.1f);
		Collider[] cs = b.GetComponentsInChildren<Collider>();
		Assert.Equal(new[] { false, false }, cs.Select(c => c.enabled));
		ObjBase.SendMessageUp("OPEN");
		Assert.Equal(new[] { true, true }, cs.Select(c => c.enabled));
		ObjBase.SendMessageUp("SHUT");
		Assert.False(cs[1].enabled);
	}

	[Fact]
	public void C11_ObjectHider_HidesAndShowsOnMessages()
	{
		Scene();
		// hideOnAwake turns both renderer and collider off. SHOW turns them back on, and FLIP
		// switches the renderer off again.
		ObjectHider h = Make<ObjectHider>("hider", o => { o.hideOnAwake = true; o.messageToUnhide = "SHOW"; o.messageToSwitch = "FLIP"; });
		GameHost.Wait(0.1f);
		Renderer r = h.GetComponent<Renderer>();
		Assert.False(r.enabled || h.GetComponent<Collider>().enabled);
		ObjBase.SendMessageUp("SHOW");
		Assert.True(r.enabled && h.GetComponent<Collider>().enabled);
		ObjBase.SendMessageUp("FLIP");
		Assert.False(r.enabled);
	}

	[Fact]
	public void C11_ObjectFreeze_MessagesStopAndRestartWhatHangsBelow()
	{
		Scene();
		ObjectFreeze fz = Make<ObjectFreeze>("freezer", o => { o.messageToFreeze = "STOP"; o.messageToUnFreeze = "GO"; });
		// The faller hangs under the freezer, and STOP is sent before any frame passes, so it
		// stays put until GO.
		ObjectFallSimple f = Make<ObjectFallSimple>("faller", null, 0, 0, fz.gameObject);
		ObjBase.SendMessageUp("STOP");
		GameHost.Wait(0.5f);
		Assert.Equal(0f, f.transform.position.y);
		ObjBase.SendMessageUp("GO");
		GameHost.Wait(0.5f);
		Assert.True(f.transform.position.y < 0);
	}

	[Fact]
	public void C11_ObjectConnectTo_MessageHangsItUnderTheNamedObject()
	{
		Scene();
		// hook is a plain object outside ROOT, found by name when HOOK arrives. No wait is needed
		// before the check.
		GameObject hook = new GameObject("hook");
		ObjectConnectTo c = Make<ObjectConnectTo>("ring", o => { o.messageToConnect = "HOOK"; o.connectToName = "hook"; });
		ObjBase.SendMessageUp("HOOK");
		Assert.Same(hook.transform, c.transform.parent);
	}

	// ---- C12 Messages ----
	[Fact]
	public void C12_ObjectMessageGenerator_ThrowsMessagesUntilTapped()
	{
		List<string> bus = Scene();
		// Delays of 0.2 to 0.3 s fit three to five messages into a second, and the range allows
		// for frame rounding. After the tap the count stays fixed for another second, and only
		// TICK is ever heard.
		Make<ObjectMessageGenerator>("gen", o => { o.startOnAwake = true; o.minDelay = 0.2f; o.maxDelay = 0.3f; o.messageToThrow = "TICK"; });
		GameHost.Wait(1f);
		Assert.InRange(bus.Count, 3, 6);
		GameHost.Tap("gen");
		int n = bus.Count;
		GameHost.Wait(1f);
		Assert.Equal(n, bus.Count);
		Assert.All(bus, m => Assert.Equal("TICK", m));
	}

	[Fact]
	public void C12_ObjectMessageGenerator_StartAndStopMessages()
	{
		List<string> bus = Scene();
		// RUN toggles the generator: the first starts the ticks and the second stops them. So a
		// second after the second RUN, the last message heard is still RUN.
		Make<ObjectMessageGenerator>("gen", o => { o.messageToStart = "RUN"; o.minDelay = 0.2f; o.maxDelay = 0.3f; o.messageToThrow = "TICK"; });
		GameHost.Wait(0.5f);
		Assert.Empty(bus);
		ObjBase.SendMessageUp("RUN"); GameHost.Wait(1f);
		ObjBase.SendMessageUp("RUN"); GameHost.Wait(1f);
		Assert.InRange(bus.Count(m => m == "TICK"), 3, 6);
		Assert.Equal("RUN", bus.Last());
	}

	[Fact]
	public void C12_ObjectMessageSender_EachTapSendsTheNextMessage()
	{
		List<string> bus = Scene();
		ObjectMessageSender s = Make<ObjectMessageSender>("sender", o => o.onTapMessageSet = new[] { "ONE", "TWO" });
		GameHost.Wait(0.1f);
		// Three taps send the two messages in order, one each, and the collider is off once the
		// set is used up.
		for (int i = 0; i < 3; i++) Assert.True(GameHost.Tap("sender"));
		Assert.Equal(new[] { "ONE", "TWO" }, bus);
		Assert.False(s.GetComponent<Collider>().enabled);
	}

	[Fact]
	public void C12_ObjectOnCollideMessage_SendsOnCollisionsButIgnoredOnes()
	{
		List<string> bus = Scene();
		// The collision is delivered by SendMessage rather than by physics. ignoredNames set after
		// waking still takes effect on the next collision.
		ObjectOnCollideMessage m = Make<ObjectOnCollideMessage>("bumper", o => o.onCollisionMessage = "BUMP");
		Collider rock = new GameObject("rock").AddComponent<BoxCollider>();
		m.gameObject.SendMessage("OnCollisionEnter", new Collision(rock));
		Assert.Equal(new[] { "BUMP" }, bus);
		m.ignoredNames = new[] { "rock" };
		m.gameObject.SendMessage("OnCollisionEnter", new Collision(rock));
		Assert.Single(bus);
	}

	// ---- C13 Rotors ----
	[Fact]
	public void C13_ObjectRotor_DragAroundTurnsItAndItsLinkAndReportsTheTurn()
	{
		List<string> bus = Scene();
		GameObject gear = new GameObject("gear");
		// The collider is widened to 250 pixels so the 80-pixel arc stays on the rotor. The linked
		// gear must copy the rotor's angle, and passing 45 degrees sends TURNED exactly once.
		ObjectRotor r = Make<ObjectRotor>("rotor", o => { o.linkedNames = new[] { "gear" }; o.checkRotationAngle = 45; o.checkRotationMessage = "TURNED"; o.GetComponent<BoxCollider>().size = new Vector3(250, 250, 10); });
		GameHost.Wait(1f);
		Press(Arc(18, 80)); Release();
		Assert.InRange(r.transform.eulerAngles.z, 70f, 95f);
		Assert.Equal(r.transform.eulerAngles.z, gear.transform.eulerAngles.z, 2);
		Assert.Equal(new[] { "TURNED" }, bus);
	}

	[Fact]
	public void C13_ObjectRotorChild_DragOnAPartTurnsTheRotor()
	{
		Scene();
		// With the rotor's own collider off, the drag can start only on the handle, placed at (80,
		// 0) where the arc begins. About 60 degrees of arc must turn the rotor 40 to 65 degrees.
		ObjectRotor r = Make<ObjectRotor>("rotor", o => { o.GetComponent<Collider>().enabled = false; Make<Transform>("handle", null, 80, 0, o.gameObject); });
		GameHost.Wait(0.2f);
		Press(Arc(12, 80)); Release();
		Assert.InRange(r.transform.eulerAngles.z, 40f, 65f);
	}

	[Fact]
	public void C13_ObjectRotorTap_TapsTurnItByStepsAndTheFourthReportsZero()
	{
		List<string> bus = Scene();
		// With randomStartRotation off, the rotor starts at 0 and each tap turns it 90 degrees;
		// the 0.4 s wait clears delayTap 0.3. DeltaAngle handles the wrap at 360, and only the
		// fourth tap, back at 0, sends ZERO.
		ObjectRotorTap t = Make<ObjectRotorTap>("rtap", o => { o.randomStartRotation = false; o.delayTap = 0.3f; o.onZeroMessage = "ZERO"; });
		GameHost.Wait(0.5f);
		for (int i = 1; i <= 4; i++)
		{
			Assert.Empty(bus);
			GameHost.Tap("rtap"); GameHost.Wait(0.4f);
			Assert.InRange(Mathf.Abs(Mathf.DeltaAngle(t.transform.eulerAngles.z, 90 * i)), 0f, 1f);
		}
		Assert.Equal(new[] { "ZERO" }, bus);
	}

	[Fact]
	public void C13_ObjectPipeline_TurningEveryPipeHomeCompletesIt()
	{
		List<string> bus = Scene();
		// The two pipe children are made during set, and their angles are read after waking.
		Make<ObjectPipeline>("pipes", o => { o.onCompleteMessage = "FLOW"; Make<Transform>("pipe1", null, -100, 0, o.gameObject); Make<Transform>("pipe2", null, 100, 0, o.gameObject); });
		GameHost.Wait(1f);
		// Taps needed per pipe are (360 - z) / 90 rounded, modulo 4: z = 270 needs one, z = 90
		// three, and z = 0 none. FLOW must not appear before the last tap.
		foreach (string name in new[] { "pipe1", "pipe2" })
			for (int n = Mathf.RoundToInt((360 - GameHost.FindActive(name).transform.eulerAngles.z) / 90) % 4; n > 0; n--)
			{
				Assert.Empty(bus);
				GameHost.Tap(name); GameHost.Wait(0.5f);
			}
		GameHost.Wait(0.5f);
		Assert.Equal(new[] { "FLOW" }, bus);
		// Once the pipeline is complete, the pipes' colliders are off.
		Assert.False(GameHost.FindActive("pipe1").GetComponent<Collider>().enabled);
	}

	[Fact]
	public void C13_ObjectMoveObject_ArrowMovesTheMapAlongTheNodeLine()
	{
		Scene();
		GameObject map = new GameObject("map");
		Make<ObjectMoveObject>("mover", o =>
		{
			o.objMoveName = "map"; o.arrowNames = new[] { "arrow" }; o.linesNames = new[] { "1-2" }; o.moveSpeed = 200;
			GameObject nodes = Make<Transform>("nodes", null, 0, 0, o.gameObject).gameObject;
			Make<Transform>("n1", null, 0, 0, nodes); Make<Transform>("n2", null, 100, 0, nodes);
			Make<Transform>("arrow", null, 150, 100, o.gameObject);
		});
		GameHost.Wait(0.1f);
		GameHost.Tap("arrow");
		// The arrow's collider is off while the map moves and on again afterwards. At speed 200
		// the 100-pixel move ends within the second, leaving the map at -100, opposite the node
		// offset.
		Assert.False(GameHost.FindActive("arrow").GetComponent<Collider>().enabled);
		GameHost.Wait(1f);
		Assert.Equal(-100f, map.transform.position.x, 1);
		Assert.True(GameHost.FindActive("arrow").GetComponent<Collider>().enabled);
	}

	[Fact]
	public void C13_ObjectPart_PartsBroughtTogetherSendTheirMessageOnce()
	{
		List<string> bus = Scene();
		// Only part1 sets okDXY and okMessage. part2 starts 100 pixels away; once moved to 5,
		// inside the 10 × 10 tolerance, FIT is heard exactly once.
		Make<ObjectPart>("part1", o => { o.okDXY = new Vector2(10, 10); o.okMessage = "FIT"; });
		ObjectPart p2 = Make<ObjectPart>("part2", null, 100, 0);
		GameHost.Wait(0.2f);
		Assert.Empty(bus);
		p2.transform.position = new Vector3(5, 0, 0);
		GameHost.Wait(0.2f);
		Assert.Equal(new[] { "FIT" }, bus);
	}

	// ---- C14 Particles ----
	[Fact]
	public void C14_ObjectSmoke_PuffsRiseUntilSwitchedOff()
	{
		Scene(); Prefab("puff").AddComponent<MeshRenderer>().sharedMaterial = new Material();
		// A puff every 0.3 s gives two or three in a second, and windDirection 90 with force 50
		// lifts them above y 1. SMOKE stops generation, and 1.5 s is longer than cloudLifeTime
		// 0.8, so every puff is gone.
		Make<ObjectSmoke>("smoke", o => { o.sampleName = "puff"; o.generateTime = 0.3f; o.cloudLifeTime = 0.8f; o.stateSwitchMessage = "SMOKE"; o.windForce = 50; o.windDirection = 90; });
		GameHost.Wait(1f);
		Assert.InRange(Count("puff(Clone)"), 2, 3);
		Assert.Contains(Engine.AllGameObjects, g => g.name == "puff(Clone)" && g.transform.position.y > 1);
		ObjBase.SendMessageUp("SMOKE");
		GameHost.Wait(1.5f);
		Assert.Equal(0, Count("puff(Clone)"));
		Assert.Empty(Engine.Exceptions);
	}

	[Fact]
	public void C14_ObjectSmokeSample_DriftsWithTheWindFadesAndDies()
	{
		Scene();
		// windForce 100 carries the cloud past x 10 by 0.85 s while its alpha is only part faded.
		// By 1.15 s, past lifeTime 1, it is gone.
		ObjectSmokeSample s = Make<ObjectSmokeSample>("cloud", o => { o.windForce = 100; o.lifeTime = 1f; });
		GameHost.Wait(0.85f);
		Assert.True(s.transform.position.x > 10);
		Assert.InRange(s.GetComponent<Renderer>().material.color.a, 0.05f, 0.95f);
		GameHost.Wait(0.3f);
		Assert.Null(GameHost.FindActive("cloud"));
	}

	[Fact]
	public void C14_ObjectSmokeSample_LivesFromWhenItWakes()
	{
		Scene();
		GameObject go = Make<Transform>("cloud").gameObject;
		go.SetActive(false);
		// The component is added while the object is inactive. The 1.5 s spent inactive must not
		// count toward lifeTime 1, so the cloud is still there 0.5 s after waking.
		go.AddComponent<ObjectSmokeSample>().lifeTime = 1f;
		GameHost.Wait(1.5f);
		go.SetActive(true);
		GameHost.Wait(0.5f);
		Assert.NotNull(GameHost.FindActive("cloud"));
	}

	[Fact]
	public void C14_ObjectSmoke3D_EmitsGrowingSamplesUntilStopped()
	{
		Scene();
		// The prototype sits at y 1000, far outside the view and away from taps.
		GameObject proto = Make<Transform>("proto", null, 0, 1000).gameObject;
		// A sample every 0.3 s puts two or three children under the emitter by 0.8 s, the first
		// already past 0.5 on its way to scale 2. After CALM and 1.5 s, more than sampleLifeTime
		// 1, none remain.
		ObjectSmoke3D s = Make<ObjectSmoke3D>("smoke3d", o => { o.sampleProto = proto; o.sampleDelay = 0.3f; o.sampleLifeTime = 1f; o.sampleScaleTo = 2; o.messageToStop = "CALM"; });
		GameHost.Wait(0.8f);
		Assert.InRange(s.transform.childCount, 2, 3);
		Assert.True(s.transform.GetChild(0).localScale.x > 0.5f);
		ObjBase.SendMessageUp("CALM");
		GameHost.Wait(1.5f);
		Assert.Equal(0, s.transform.childCount);
		Assert.Empty(Engine.Exceptions);
	}

	[Fact]
	public void C14_ObjectRain_MessageFadesTheRainInAndOutThenEnds()
	{
		List<string> bus = Scene();
		ObjectRain r = Make<ObjectRain>("rain", o =>
		{
			// The Animation with a 1 s clip and the drop child are set up before waking. The drop
			// stays at alpha 0 until RAIN.
			o.gameObject.AddComponent<Animation>().clip = new AnimationClip { name = "fall", length = 1 };
			o.messageToStart = "RAIN"; o.rainTime = 1f; o.onFinishMessage = "DRY";
			Make<SpriteTextureMap2D>("drop", null, 0, 0, o.gameObject);
		});
		SpriteTextureMap2D drop = r.GetComponentInChildren<SpriteTextureMap2D>();
		GameHost.Wait(0.1f);
		Assert.Equal(0f, drop.getAlpha());
		ObjBase.SendMessageUp("RAIN");
		List<float> alpha = new List<float>();
		// Alpha is sampled each frame for 28 frames. It must stay within 0 to 1 and reach exactly
		// 1 at some frame.
		for (int f = 0; f < 28; f++, Engine.Step(GameHost.FRAME)) alpha.Add(drop.getAlpha());
		Assert.All(alpha, a => Assert.InRange(a, 0f, 1f));
		Assert.Contains(1f, alpha);
		GameHost.Wait(0.3f);
		// After another 0.3 s the rain has ended: DRY follows RAIN on the bus and the object is
		// gone.
		Assert.Equal(new[] { "RAIN", "DRY" }, bus);
		Assert.Null(GameHost.FindActive("rain"));
	}
}
