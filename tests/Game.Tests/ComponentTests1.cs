// C1-C7: the scene components on objects built here, started by a tap, a message or on start, run over frames.
using System;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>
/// Each test starts a fresh game, builds objects with O and Add, sets a component's fields before
/// it wakes, then drives it by Msg, Tap or waiting. It then checks alpha, position, scale,
/// rotation, the messages heard, or whether the object is gone. O builds the shared Heard listener
/// and the camera only for the first object of a game, so Fresh.Game must run before a test's first
/// O call. W and Tap also fail the test whenever the engine has caught an exception. Waits are
/// placed between the phases a component passes through, with tolerances that absorb frame steps.
/// </summary>
public class ComponentTests1
{
	// On ROOT: every message that goes down the bus.
	static Heard heard;

	// An object below ROOT (the bus reaches it) before an orthographic main camera, with a box collider (a
	// tap hits it) and a material; a top object stays inactive until Add has set its fields.
	static GameObject O(string name = "o", GameObject parent = null, float x = 0, float y = 0, float z = 0)
	{
		// A null ROOT marks the first object since Fresh.Game. The listener and camera are built
		// once per game here, and every later O call reuses them.
		if (ObjBase.ROOT == null)
		{
			heard = Heard.OnRoot();
			GameObject cam = new GameObject("cam");
			cam.tag = "MainCamera";
			// The camera sits 10 units in front of ROOT along -z, so objects at z = 0 are 10 away.
			// FadeRange's 0.5 scale, Ring3D's facing and Face's (3, 0, 10) direction are all
			// worked from this distance.
			cam.AddComponent<Camera>().orthographic = true;
			cam.transform.position = new Vector3(0, 0, -10);
		}
		GameObject go = new GameObject(name);
		// A top object stays inactive so Add can set fields first. A child is left active but
		// still waits on its inactive parent, which is why some tests activate the parent
		// themselves.
		if (parent == null) go.SetActive(false);
		go.transform.parent = (parent ?? ObjBase.ROOT).transform;
		go.transform.localPosition = new Vector3(x, y, z);
		// The collider lets GameHost.Tap hit the object, and the material gives GetAlpha something
		// to read.
		go.AddComponent<BoxCollider>();
		go.AddComponent<MeshRenderer>().sharedMaterial = new Material();
		return go;
	}

	/// <summary>
	/// The setter runs before SetActive(true), so the component wakes with the configured fields.
	/// When go is a child of an inactive object, activating go alone does not start it.
	/// </summary>
	static T Add<T>(GameObject go, Action<T> set = null) where T : Component
	{
		T c = go.AddComponent<T>();
		set?.Invoke(c);
		go.SetActive(true);
		return c;
	}

	static T Make<T>(Action<T> set = null) where T : Component => Add(O(), set);
	/// <summary>
	/// Advances the game by s seconds and fails on any exception the engine caught in that time.
	/// </summary>
	static void W(float s) { GameHost.Wait(s); Assert.Empty(Engine.Exceptions); }
	static void Msg(string m) => ObjBase.SendMessageUp(m);
	/// <summary>
	/// Every tap in this file targets the object named "o", which Make and a plain O() produce; the
	/// assert fails if nothing was hit.
	/// </summary>
	static void Tap() { Assert.True(GameHost.Tap("o")); Assert.Empty(Engine.Exceptions); }
	static void Gone() => Assert.Null(GameHost.FindActive("o"));
	static float A(Component c) => ObjBase.GetAlpha(c.gameObject);
	static Vector3 P(Component c) => c.transform.localPosition;
	static Vector3 S(Component c) => c.transform.localScale;
	static void Near(float want, float got, float eps = 0.05f) => Assert.InRange(got, want - eps, want + eps);
	/// <summary>
	/// Compares by distance and prints both vectors on failure.
	/// </summary>
	static void Near(Vector3 want, Vector3 got, float eps = 0.05f) => Assert.True((want - got).magnitude < eps, want + " != " + got);
	/// <summary>
	/// Matches by name prefix, so Count("p1(Clone)") counts every clone of the p1 template.
	/// </summary>
	static int Count(string prefix) => Engine.AllGameObjects.Count(g => g.name.StartsWith(prefix));

	static Animation Anim(GameObject go, bool auto)
	{
		Animation a = go.AddComponent<Animation>();
		a.playAutomatically = auto;
		// A clip of length 1 sets the C1 timings: once started, it plays for one second before
		// stopping.
		a.clip = new AnimationClip { name = "clip", length = 1 };
		return a;
	}

	[Fact]
	public void C1_ObjectAnimator_MessagePlaysClipOnceThenFinishes()
	{
		Fresh.Game();
		GameObject go = O();
		Animation an = Anim(go, false);
		// With a start message set, the clip is still idle at 0.2 s. After "go" it is playing at
		// 0.5 s and has ended by 1.2 s, past the 1 s clip, with "end" heard.
		Add<ObjectAnimator>(go, c => { c.messageToStart = "go"; c.onFinishMessage = "end"; });
		W(0.2f);
		Assert.False(an.isPlaying);
		Msg("go");
		W(0.5f);
		Assert.True(an.isPlaying);
		W(0.7f);
		Assert.False(an.isPlaying);
		Assert.Contains("end", heard.messages);
	}

	[Fact]
	public void C1_ObjectAnimator_LoopReplaysAfterItsDelay()
	{
		Fresh.Game();
		GameObject go = O();
		Animation an = Anim(go, true);
		// Clip 1 s plus delay 0.5 s: at 1.2 s the first pass has ended, "loop" was sent and the
		// clip is waiting. By 1.7 s, past 1.5, it plays again.
		Add<ObjectAnimator>(go, c => { c.isLoop = true; c.delayAnimation = 0.5f; c.onLoopMessage = "loop"; });
		W(1.2f);
		Assert.Contains("loop", heard.messages);
		Assert.False(an.isPlaying);
		W(0.5f);
		Assert.True(an.isPlaying);
	}

	[Fact]
	public void C1_ObjectAnimator_TapHoldsALoopForItsPause()
	{
		Fresh.Game();
		GameObject go = O();
		Animation an = Anim(go, true);
		// With onClickPause = 1, the tap at 0.2 s stops the looping clip, and it is playing again
		// one second later.
		Add<ObjectAnimator>(go, c => { c.isLoop = true; c.onClickPause = 1; });
		W(0.2f);
		Tap();
		Assert.False(an.isPlaying);
		W(1f);
		Assert.True(an.isPlaying);
	}

	[Fact]
	public void C1_ObjectAnimator_TapBeforeItsDelayHoldsALoopToo()
	{
		Fresh.Game();
		GameObject go = O();
		Animation an = Anim(go, true);
		// The tap comes at 0.2 s, inside the 0.5 s delay, and the pause still holds. The test
		// waits 1.2 s to clear both the delay and the pause.
		Add<ObjectAnimator>(go, c => { c.isLoop = true; c.delayAnimation = 0.5f; c.onClickPause = 1; });
		W(0.2f);
		Tap();
		Assert.False(an.isPlaying);
		W(1.2f);
		Assert.True(an.isPlaying);
	}

	[Fact]
	public void C1_ObjectAnimatorFade_TapFadesUpThenFinishes()
	{
		Fresh.Game();
		// The fade starts at alpha 0 and only a tap begins it. 0.5 s covers fadeTime and ends at
		// full alpha with "end" sent.
		var f = Make<ObjectAnimatorFade>(c => { c.fadeTime = 0.5f; c.onFinishMessage = "end"; });
		W(0.1f);
		Assert.Equal(0, A(f));
		Tap();
		W(0.5f);
		Assert.Equal(1, A(f));
		Assert.Contains("end", heard.messages);
	}

	[Fact]
	public void C1_ObjectAnimatorClass_StartMessageActsAsTap()
	{
		Fresh.Game();
		// No wait follows the message, so the tap message must be sent within SendMessageUp
		// itself.
		Make<ObjectAnimatorClass>(c => { c.messageToStart = "go"; c.onTapMessage = "tapped"; });
		Msg("go");
		Assert.Contains("tapped", heard.messages);
	}

	[Fact]
	public void C2_ObjectFade_FadesDownToMinThenUpToMax()
	{
		Fresh.Game();
		// Each "go" reverses the direction. The first fades to alphaMin 0.2 and sends "down"; the
		// second rises back to 1 and sends "up". Each takes under 0.6 s with a 0.5 s fade.
		var f = Make<ObjectFade>(c => { c.messageToStart = "go"; c.alphaMin = 0.2f; c.fadeTime = 0.5f; c.messageFadeFinish = "down"; c.messageRiseFinish = "up"; });
		Msg("go");
		W(0.6f);
		Near(0.2f, A(f), 0.001f);
		Assert.Contains("down", heard.messages);
		Msg("go");
		W(0.6f);
		Assert.Equal(1, A(f));
		Assert.Contains("up", heard.messages);
	}

	[Fact]
	public void C2_ObjectFadeiTween_MessageFadesOutAndFinishes()
	{
		Fresh.Game();
		// The 0.1 s wait lets the component wake before the message. 0.6 s then covers the 0.5 s
		// fade to alpha 0.
		var f = Make<ObjectFadeiTween>(c => { c.messageToStart = "go"; c.fadeTime = 0.5f; c.onFinishMessage = "end"; });
		W(0.1f);
		Msg("go");
		W(0.6f);
		Assert.Equal(0, A(f));
		Assert.Contains("end", heard.messages);
	}

	[Fact]
	public void C2_ObjectFadeiTween_RoundTripLoops()
	{
		Fresh.Game();
		// Each leg lasts fadeTime, so samples at 0.5, 1.0 and 1.5 s fall at leg ends: 0, then 1,
		// then 0. The 0.15 tolerance absorbs frame steps.
		var f = Make<ObjectFadeiTween>(c => { c.startOnAwake = true; c.oneWay = false; c.loop = true; c.fadeTime = 0.5f; });
		W(0.5f);
		Near(0, A(f), 0.15f);
		W(0.5f);
		Near(1, A(f), 0.15f);
		W(0.5f);
		Near(0, A(f), 0.15f);
	}

	[Fact]
	public void C2_ObjectPulse_BlinksOffAndOn()
	{
		Fresh.Game();
		// With default timings the object is expected fully hidden at 1.4 s and fully shown one
		// second later.
		var p = Make<ObjectPulse>(c => c.startOnAwake = true);
		W(1.4f);
		Assert.Equal(0, A(p));
		W(1f);
		Assert.Equal(1, A(p));
	}

	[Fact]
	public void C2_ObjectLampFade_MessageRaisesLightAndBack()
	{
		Fresh.Game();
		GameObject go = O();
		Light l = go.AddComponent<Light>();
		// frontAndBack takes the light to intensity 3 and range 20 and back. Near 1.1 s it is
		// close to both targets, and by 2.2 s intensity is back at 1.
		Add<ObjectLampFade>(go, c => { c.messageToStart = "go"; c.intensityTo = 3; c.rangeTo = 20; c.frontAndBack = true; });
		W(0.1f);
		Msg("go");
		W(1f);
		Near(3, l.intensity, 0.1f);
		Near(20, l.range, 0.5f);
		W(1.1f);
		Assert.Equal(1, l.intensity);
	}

	[Fact]
	public void C2_ObjectFadeRange_ScalesByCameraDistance()
	{
		Fresh.Game();
		// A range from 0 to 20 with the camera 10 away is half way, so the expected x scale is
		// 0.5.
		var f = Make<ObjectFadeRange>(c => { c.rangeFrom = 0; c.rangeTo = 20; });
		W(0.1f);
		Near(0.5f, S(f).x);
	}

	[Fact]
	public void C3_ObjectMove_MovesOnceAlongItsLineKeepingDepth()
	{
		Fresh.Game();
		// z = 2 lets the test check that depth is kept. With startPhase 0 and no loop, the object
		// passes (0, 0) at 0.5 s. By 1.1 s it has stopped at moveFrom (0, -1) and sent "end".
		var m = Add<ObjectMove>(O(z: 2), c => { c.loop = false; c.startPhase = 0; c.moveFrom = new Vector2(0, -1); c.moveTo = new Vector2(0, 1); c.onFinishMessage = "end"; });
		W(0.5f);
		Near(new Vector3(0, 0, 2), P(m), 0.1f);
		W(0.6f);
		Assert.Equal(new Vector3(0, -1, 2), P(m));
		Assert.Contains("end", heard.messages);
	}

	[Fact]
	public void C3_ObjectMove_LoopWrapsToItsStart()
	{
		Fresh.Game();
		// Default settings loop, and after 1.5 s the object is back near its start at the origin.
		var m = Make<ObjectMove>(c => c.startPhase = 0);
		W(1.5f);
		Near(Vector3.zero, P(m), 0.1f);
	}

	[Fact]
	public void C3_ObjectMoveTo_MovesOnMessageHoldsWhenFrozenThenReturns()
	{
		Fresh.Game();
		// With moveVector (2, 0, 0) it reaches x ≈ 1 by 0.5 s, and freeze holds it there for a
		// second. After unfreeze it settles back at the origin and sends "end".
		var m = Make<ObjectMoveTo>(c => { c.messageToStart = "go"; c.moveVector = new Vector3(2, 0, 0); c.onCompleteMessage = "end"; });
		W(0.1f);
		Msg("go");
		W(0.5f);
		Near(1, P(m).x, 0.1f);
		m.freeze();
		W(1f);
		Near(1, P(m).x, 0.1f);
		m.unfreeze();
		W(0.6f);
		Assert.Equal(Vector3.zero, P(m));
		Assert.Contains("end", heard.messages);

		// Motion is checked in local coordinates. The parent sits at x = 20 and must be activated
		// by hand because O leaves a parentless object inactive, yet the child's local x still
		// reaches 1.
		GameObject parent = O("parent", x: 20);
		parent.SetActive(true);
		var under = Add<ObjectMoveTo>(O("under", parent), c => { c.messageToStart = "go2"; c.moveVector = new Vector3(2, 0, 0); });
		W(0.1f);
		Msg("go2");
		W(0.5f);
		Near(1, P(under).x, 0.1f);
	}

	[Fact]
	public void C3_ObjectMoveRing3D_CirclesTheViewPointFacingIt()
	{
		Fresh.Game();
		// Starting at (2, 0, 0) with moveTime 4, one second is a quarter circle about the origin,
		// ending near (0, 0, 2). Forward must point back toward the origin.
		var r = Add<ObjectMoveRing3D>(O(x: 2), c => c.moveTime = 4);
		W(1f);
		Near(new Vector3(0, 0, 2), P(r), 0.15f);
		Near(-P(r).normalized, r.transform.forward, 0.01f);

		// With viewPoint (1, 0, 0) and a start at (3, 1, 0), the radius is 2 and y is kept, so a
		// quarter turn lands at (1, 1, 2).
		var high = Add<ObjectMoveRing3D>(O("high", x: 3, y: 1), c => { c.moveTime = 4; c.viewPoint = new Vector3(1, 0, 0); });
		W(1f);
		Near(new Vector3(1, 1, 2), P(high), 0.15f);
	}

	[Fact]
	public void C3_ObjectOscillator_SwingsDampedThenStops()
	{
		Fresh.Game();
		// One damped swing along x only (maxDY 0, dir 1): x is about 0.75 at 0.25 s. By 1.05 s it
		// rests at the origin with "end" sent.
		var o = Make<ObjectOscillator>(c => { c.messageToStart = "go"; c.oscillNum = 1; c.maxDX = 1; c.maxDY = 0; c.dir = 1; c.messageOnFinish = "end"; });
		Msg("go");
		W(0.25f);
		Near(0.75f, P(o).x, 0.1f);
		W(0.8f);
		Assert.Equal(Vector3.zero, P(o));
		Assert.Contains("end", heard.messages);
	}

	[Fact]
	public void C3_ObjectOscillator3D_GoesBackAndForth()
	{
		Fresh.Game();
		// Linear motion with actionTime 0.5 and dir 1 puts z near -1 after 0.5 s and near +1 after
		// another 0.5 s.
		var o = Make<ObjectOscillator3D>(c => { c.startOnAwake = true; c.dir = 1; c.linear = true; c.actionTime = 0.5f; });
		W(0.5f);
		Near(new Vector3(0, 0, -1), P(o), 0.2f);
		W(0.5f);
		Near(new Vector3(0, 0, 1), P(o), 0.2f);
	}

	[Fact]
	public void C3_ObjectOutFly_RisesFadesAndIsGone()
	{
		Fresh.Game();
		// At 0.3 s, partway through the 0.5 s flight to height 2, it has risen above 0.5 and begun
		// to fade. By 0.7 s it is gone.
		var f = Make<ObjectOutFly>(c => { c.height = 2; c.flyTime = 0.5f; });
		W(0.3f);
		Assert.True(P(f).y > 0.5f && A(f) < 1);
		W(0.4f);
		Gone();
	}

	[Fact]
	public void C3_ObjectJump_LoopsItsJump()
	{
		Fresh.Game();
		// With jumpHeight 2 the peak at 0.5 s is y ≈ 2. Before 1.1 s one jump has completed and
		// "loop" was sent.
		var j = Make<ObjectJump>(c => { c.messageToStart = "go"; c.jumpHeight = 2; c.loop = true; c.onLoopMessage = "loop"; });
		Msg("go");
		W(0.5f);
		Near(2, P(j).y);
		W(0.6f);
		Assert.Contains("loop", heard.messages);
	}

	[Fact]
	public void C3_ObjectJump2D_JumpsGrowsAndLands()
	{
		Fresh.Game();
		// At the 0.5 s peak it sits at jumpVector (2, 2, 0) with scale 2 on every axis. By 1.1 s
		// it has landed at the origin with scale 1.
		var j = Make<ObjectJump2D>(c => { c.messageToStart = "go"; c.jumpVector = new Vector3(2, 2, 0); c.scaleTo = 2; });
		Msg("go");
		W(0.5f);
		Near(new Vector3(2, 2, 0), P(j));
		Near(2 * Vector3.one, S(j));
		W(0.6f);
		Assert.Equal(Vector3.zero, P(j));
		Assert.Equal(Vector3.one, S(j));
	}

	[Fact]
	public void C3_ObjectHorovod_ChildrenCircleAndHoldWhenFrozen()
	{
		Fresh.Game();
		// The four children are made before Add, so they exist when the component wakes, and they
		// sit on the unit circle. With rotationTime 4 one second is a quarter turn, taking a from
		// (1, 0) to (0, 1), and freeze must keep it there.
		GameObject go = O(), a = O("a", go, 1, 0);
		O("b", go, -1, 0); O("c", go, 0, 1); O("d", go, 0, -1);
		var h = Add<ObjectHorovod>(go, c => c.rotationTime = 4);
		W(1f);
		Near(new Vector3(0, 1, 0), P(a.transform), 0.15f);
		h.freeze();
		W(1f);
		Near(new Vector3(0, 1, 0), P(a.transform), 0.15f);
	}

	[Fact]
	public void C3_ObjectCloud_ParticlesDriftInside()
	{
		Fresh.Game();
		// The puff template is registered by name. Pinning the minimum and maximum rotation to 90
		// makes each particle's z angle exactly 90.
		Resources.scene["puff"] = new GameObject("puff", false);
		var cl = Make<ObjectCloud>(c => { c.particleName = "puff"; c.particlesNumber = 3; c.size = new Vector2(40, 40); c.particleOscillationWidth = 20; c.particleMinRotation = c.particleMaxRotation = 90; });
		W(0.1f);
		// Three particles must appear as children of the cloud, and the first one's position must
		// change within 0.5 s.
		Assert.Equal(3, cl.transform.childCount);
		Near(90, cl.transform.GetChild(0).localEulerAngles.z, 0.01f);
		Vector3 p = cl.transform.GetChild(0).localPosition;
		W(0.5f);
		Assert.NotEqual(p, cl.transform.GetChild(0).localPosition);
	}

	[Fact]
	public void C4_ObjectRotate_MessageTurnsByItsAmount()
	{
		Fresh.Game();
		// 0.25 of a turn is 90 degrees, reached within 0.6 s for a 0.5 s rotation.
		var r = Make<ObjectRotate>(c => { c.messageToStart = "go"; c.rotationNumber = 0.25f; c.rotationTime = 0.5f; });
		Msg("go");
		W(0.6f);
		Near(90, r.transform.localEulerAngles.z, 0.5f);
	}

	[Fact]
	public void C4_ObjectRotation3D_SpinsAboutItsAxis()
	{
		Fresh.Game();
		// rotationTime 4 means 90 degrees a second. The start rotation is read after waking, so
		// only the next second's turn is measured.
		var r = Make<ObjectRotation3D>(c => c.rotationTime = 4);
		W(0.1f);
		Quaternion q = r.transform.rotation;
		W(1f);
		Near(90, Quaternion.Angle(q, r.transform.rotation), 0.5f);
	}

	[Fact]
	public void C4_ObjectShaker_ShakesThenRestsAtStart()
	{
		Fresh.Game();
		// After "go" the object is about 33 degrees off identity at 0.25 s and back at identity by
		// 1.05 s.
		var s = Make<ObjectShaker>(c => { c.messageToStart = "go"; c.dir = 1; });
		Msg("go");
		W(0.25f);
		Near(33, Quaternion.Angle(Quaternion.identity, s.transform.rotation), 2);
		W(0.8f);
		Near(0, Quaternion.Angle(Quaternion.identity, s.transform.rotation), 0.01f);
	}

	[Fact]
	public void C4_ObjectCompensator_UndoesItsParentsTurn()
	{
		Fresh.Game();
		GameObject go = O();
		// The parent is turned 90 degrees about z before the child wakes, and after 3 s the
		// child's world angle is expected near 43. go must be activated by hand, since Add
		// activated only the child.
		go.transform.rotation = Quaternion.AngleAxis(90, Vector3.forward);
		var c = Add<ObjectCompensator>(O("c", go));
		go.SetActive(true);
		W(3f);
		Near(43, Quaternion.Angle(Quaternion.identity, c.transform.rotation), 1);
	}

	[Fact]
	public void C4_ObjectFollowRotation_TurnsWithItsLeader()
	{
		Fresh.Game();
		GameObject lead = O("lead");
		lead.SetActive(true);
		// The follower turns by rate times the leader's change: 30 × 2 = 60.
		var f = Make<ObjectFollowRotation>(c => { c.leaderNames = new[] { "lead" }; c.rate = 2; });
		W(0.1f);
		lead.transform.Rotate(Vector3.forward, 30);
		W(0.1f);
		Near(60, f.transform.localEulerAngles.z, 0.5f);

		// With rate 1.5, a leader turn of -60 gives 60 - 90 = -30, which reads as 330.
		f.rate = 1.5f;
		lead.transform.Rotate(Vector3.forward, -60);
		W(0.1f);
		Near(330, f.transform.localEulerAngles.z, 0.5f);
		// Thirteen 30-degree turns add 390, so 330 + 390 × 1.5 = 915, which wraps to 195.
		for (int i = 0; i < 13; i++) { lead.transform.Rotate(Vector3.forward, 30); W(0.05f); }
		Near(195, f.transform.localEulerAngles.z, 0.5f);
	}

	[Fact]
	public void C4_ObjectFace_TurnsToTheScreen()
	{
		Fresh.Game();
		// At x = 3 with the camera at (0, 0, -10), forward should follow the camera-to-object
		// line, (3, 0, 10) normalized.
		var f = Add<ObjectFace>(O(x: 3));
		W(0.1f);
		Near(new Vector3(3, 0, 10).normalized, f.transform.forward, 0.01f);
	}

	[Fact]
	public void C5_ObjectScale_PulsesOnceThenFinishes()
	{
		Fresh.Game();
		// The scale peaks at scaleTo 2 at 0.5 s and returns to one by 1.1 s, with "end" sent.
		var s = Make<ObjectScale>(c => { c.startMessage = "go"; c.scaleTo = 2; c.onFinishMessage = "end"; });
		Msg("go");
		W(0.5f);
		Near(2, S(s).x);
		W(0.6f);
		Assert.Equal(Vector3.one, S(s));
		Assert.Contains("end", heard.messages);
	}

	[Fact]
	public void C5_ObjectScaleXY_PulsesEachAxis()
	{
		Fresh.Game();
		// Each axis peaks at its own factor, x at 2 and y at 3, while z stays at 1.
		var s = Make<ObjectScaleXY>(c => { c.startMessage = "go"; c.scaleX = 2; c.scaleY = 3; });
		Msg("go");
		W(0.5f);
		Near(new Vector3(2, 3, 1), S(s));
		W(0.6f);
		Assert.Equal(Vector3.one, S(s));
	}

	[Fact]
	public void C5_ObjectScaleUpDown_MessageGrowsTapShrinks()
	{
		Fresh.Game();
		// Starting from scaleMin, "up" grows the object to scaleMax (2, 2) with z untouched, and a
		// tap then shrinks it back to one.
		var s = Make<ObjectScaleUpDown>(c => { c.scaleMin = Vector2.one; c.scaleMax = 2 * Vector2.one; c.startFromMin = true; c.messageScaleUp = "up"; });
		Msg("up");
		W(1.1f);
		Assert.Equal(new Vector3(2, 2, 1), S(s));
		Tap();
		W(1f);
		Assert.Equal(Vector3.one, S(s));
	}

	[Fact]
	public void C5_ObjectTarget_GrowsOnEveryTouchAndShrinksBack()
	{
		Fresh.Game();
		// Each tap grows it past 1.2 at once. It is back to 1 within 0.6 s, and a second tap grows
		// it again.
		var t = Make<ObjectTarget>();
		W(0.1f);
		Tap();
		Assert.True(S(t).x > 1.2f);
		W(0.6f);
		Assert.Equal(1, S(t).x);
		Tap();
		Assert.True(S(t).x > 1.2f);
	}

	[Fact]
	public void C6_ObjectOnSide_GoesToTheScreenCorner()
	{
		Fresh.Game();
		// The view is 10 high (half-height 5), and at 1024 × 768 it is 40/3 wide, so the top-left
		// corner is (-20/3, 5).
		var s = Make<ObjectOnSide>(c => { c.alignX = ObjectOnSide.AlignX.LEFT; c.alignY = ObjectOnSide.AlignY.TOP; });
		W(0.1f);
		Near(new Vector3(-20 / 3f, 5, 0), P(s));
	}

	[Fact]
	public void C6_ObjectOnSide3D_GoesToTheEdgeLessItsShift()
	{
		Fresh.Game();
		// 102.4 pixels is 102.4 × (40/3) / 1024 = 4/3 units. The right edge at 20/3 less the shift
		// gives 16/3, and the bottom is -5.
		var s = Make<ObjectOnSide3D>(c => { c.alignX = ObjectOnSide.AlignX.RIGHT; c.alignY = ObjectOnSide.AlignY.BOTTOM; c.shiftPixels = new Vector2(102.4f, 0); });
		W(0.1f);
		Near(new Vector3(16 / 3f, -5, 0), P(s));
	}

	[Fact]
	public void C6_ObjectOnSideScreen_GoesToTheEdgeLessItsShift()
	{
		Fresh.Game();
		// 76.8 pixels is 76.8 × 10 / 768 = 1 unit, so the top edge at 5 becomes 4.
		var s = Make<ObjectOnSideScreen>(c => { c.alignX = ObjectOnSide.AlignX.LEFT; c.alignY = ObjectOnSide.AlignY.TOP; c.shiftPixels = new Vector2(0, 76.8f); });
		W(0.1f);
		Near(new Vector3(-20 / 3f, 4, 0), P(s));
	}

	[Fact]
	public void C6_ObjectFitToScreen_ScalesToTheScreen()
	{
		Fresh.Game();
		var f = Make<ObjectFitToScreen>();
		W(0.1f);
		// The expected scale is view size over pixel count on each axis: 40/3 over 1024 for x and
		// 10 over 768 for y, with z left at 1.
		Near(new Vector3(40 / 3f / 1024, 10 / 768f, 1), S(f), 1e-4f);
	}

	[Fact]
	public void C7_ObjectExplosion_CollisionSetsItOff()
	{
		Fresh.Game();
		GameObject go = O();
		O("a", go, 1, 0);
		// A collision with no collider sets off ObjectExplosionChilds. Its child must be removed
		// and its own collider disabled.
		Add<ObjectExplosionChilds>(go);
		W(0.1f);
		go.SendMessage("OnCollisionEnter", new Collision(null));
		W(0.1f);
		Assert.Equal(0, go.transform.childCount);
		Assert.False(go.GetComponent<Collider>().enabled);
	}

	[Fact]
	public void C7_ObjectExplosionChilds_MessageThrowsItsChildrenApart()
	{
		Fresh.Game();
		GameObject go = O(), a = O("a", go, 1, 0);
		// After "go", child a is moved under ROOT and pushed beyond its start at x = 1, with
		// "boom" sent.
		Add<ObjectExplosionChilds>(go, c => { c.startMessage = "go"; c.onExplodeMessage = "boom"; });
		W(0.1f);
		Msg("go");
		W(0.3f);
		Assert.Equal(ObjBase.ROOT.transform, a.transform.parent);
		Assert.True(a.transform.position.x > 1);
		Assert.Contains("boom", heard.messages);
	}

	[Fact]
	public void C7_ObjectExplosion3D_MessageBurstsIntoPiecesAndVanishes()
	{
		Fresh.Game();
		// Only the p1 and fx templates exist. Piece name p with three pieces must yield three p1
		// clones, and explosion name fx one fx clone, while the object itself goes.
		Resources.scene["p1"] = new GameObject("p1", false);
		Resources.scene["fx"] = new GameObject("fx", false);
		Make<ObjectExplosion3D>(c => { c.startMessage = "go"; c.pieceName = "p"; c.pieceNumber = 3; c.explosionName = "fx"; c.onExplodeMessage = "boom"; });
		W(0.1f);
		Msg("go");
		W(0.1f);
		Gone();
		Assert.Contains("boom", heard.messages);
		Assert.Equal(3, Count("p1(Clone)"));
		Assert.Equal(1, Count("fx(Clone)"));
	}

	[Fact]
	public void C7_ObjectExplosion3D_CollisionSetsItOffOnlyOnTheGround()
	{
		Fresh.Game();
		// pieceNumber 0 keeps this test free of piece templates. A collision with an untagged
		// object must leave the object in place; only after g is tagged GROUND does a collision
		// remove it.
		var e = Make<ObjectExplosion3D>(c => c.pieceNumber = 0);
		GameObject g = O("g");
		W(0.1f);
		e.SendMessage("OnCollisionEnter", new Collision(g.GetComponent<Collider>()));
		W(0.1f);
		Assert.NotNull(GameHost.FindActive("o"));
		g.tag = "GROUND";
		e.SendMessage("OnCollisionEnter", new Collision(g.GetComponent<Collider>()));
		W(0.1f);
		Gone();
	}

	[Fact]
	public void C7_ObjectExplosionSprite_TapScattersAtlasPieces()
	{
		Fresh.Game();
		// The atlas text asset is registered under the same name as the texture below. After the
		// tap removes the object, three pieces named with the "o piece" prefix are expected, along
		// with "boom".
		Resources.scene["atlas"] = new TextAsset("<plist><dict><key>frames</key><dict><key>p1.png</key><dict><key>spriteSize</key><string>{8,8}</string><key>spriteOffset</key><string>{0,0}</string></dict></dict></dict></plist>");
		GameObject go = O();
		go.GetComponent<Renderer>().sharedMaterial.mainTexture = new Texture2D(8, 8) { name = "atlas" };
		Add<ObjectExplosionSprite>(go, c => { c.pieceName = "p"; c.pieceNumber = 3; c.onExplodeMessage = "boom"; });
		W(0.1f);
		Tap();
		Gone();
		Assert.Contains("boom", heard.messages);
		Assert.Equal(3, Count("o piece"));
	}

	[Theory]
	[InlineData(typeof(SFXExplosion1))]
	[InlineData(typeof(SFXExplosion2))]
	[InlineData(typeof(SFXExplosion3))]
	[InlineData(typeof(SFXExplosionBank))]
	public void C7_SFXExplosion_BurstsOnStartThenKillsItself(Type type)
	{
		Fresh.Game();
		// The children are named small, cloud and large, and the fields are set before activation
		// so they apply at start. With explosionTime 1, small has grown past 0.5 by 0.4 s, and the
		// whole object is gone by 1.2 s.
		GameObject go = O(), small = O("small", go);
		O("cloud", go); O("large", go);
		SFXExplosion e = (SFXExplosion)go.AddComponent(type);
		e.explodeOnStart = true;
		e.explosionTime = 1;
		go.SetActive(true);
		W(0.4f);
		Assert.True(S(small.transform).x > 0.5f);
		W(0.8f);
		Gone();
	}

	[Fact]
	public void C7_ObjectBuildingSingle_ExplodesAndCounts()
	{
		Fresh.Game();
		Resources.scene["p1"] = new GameObject("p1", false);
		float got = 0;
		// setCountAction registers a callback. Explode must report 1 to it and spawn two p1 clones
		// before the building goes.
		var b = Make<ObjectBuildingSingle>(c => { c.pieceName = "p"; c.pieceNumber = 2; c.setCountAction(f => got = f); });
		W(0.1f);
		b.Explode();
		W(0.1f);
		Assert.Equal(1, got);
		Assert.Equal(2, Count("p1(Clone)"));
		Gone();
	}

	[Fact]
	public void C7_ObjectBuildingLarge_BlocksGoOneByOneThenItIsDown()
	{
		Fresh.Game();
		GameObject go = O();
		O("a", go, 0, 0); O("b", go, 0, 1);
		// Block a is at y 0 and block b at y 1. TimeExplode(0, 1) removes them one by one: after
		// 0.6 s only a is gone, and after 1.2 s "down" was sent and the building is gone.
		var b = Add<ObjectBuildingLarge>(go, c => { c.pieceNumber = 0; c.onDestroyMessage = "down"; });
		W(0.1f);
		b.TimeExplode(0, 1);
		W(0.6f);
		Assert.Null(GameHost.FindActive("a"));
		Assert.NotNull(GameHost.FindActive("b"));
		W(0.6f);
		Assert.Contains("down", heard.messages);
		Gone();

		// The children are made out of height order. The lowest, low at y 0, must get no groundTag
		// while mid gets one, whatever their child order.
		GameObject tower = O("tower");
		GameObject mid = O("mid", tower, 0, 1), top = O("top", tower, 0, 2), low = O("low", tower, 0, 0);
		Add<ObjectBuildingLarge>(tower, c => c.pieceNumber = 0);
		W(0.1f);
		Assert.Null(low.GetComponent<ObjectExplosion3D>().groundTag);
		Assert.NotNull(mid.GetComponent<ObjectExplosion3D>().groundTag);
	}

	[Fact]
	public void C7_ObjectImpulse_TapPushesAwayThenRemoves()
	{
		Fresh.Game();
		GameObject go = O();
		Rigidbody r = go.AddComponent<Rigidbody>();
		r.useGravity = false;
		// Gravity is off, so all velocity comes from the push. The tap must drive the object along
		// +z, away from the camera, and lifeTime 0.5 then removes it.
		Add<ObjectImpulse>(go, c => { c.force = 100; c.lifeTime = 0.5f; });
		W(0.1f);
		Tap();
		Assert.True(r.velocity.z > 0);
		W(0.5f);
		Gone();
	}

	[Fact]
	public void C7_ObjectDestroyOnMessage_MessageRemovesIt()
	{
		Fresh.Game();
		GameObject go = O();
		Mesh[] meshes = { new Mesh(), new Mesh(), new Mesh() };
		// Each child holds its own mesh. After "kill" the object is gone and every mesh compares
		// equal to null, which is Unity's test for a destroyed object.
		for (int i = 0; i < meshes.Length; i++) O("child", go).AddComponent<MeshFilter>().mesh = meshes[i];
		Add<ObjectDestroyOnMessage>(go, c => c.messageToDestroy = "kill");
		W(0.1f);
		Assert.NotNull(GameHost.FindActive("o"));
		Msg("kill");
		W(0.1f);
		Gone();
		Assert.All(meshes, m => Assert.True(m == null));
	}

	[Fact]
	public void C7_ObjectDestroyOnTouch_AnyTouchRemovesIt()
	{
		Fresh.Game();
		// A TouchObject sits on a separate object, t. The tap still targets o, which must be gone
		// at once with no wait.
		Add<TouchObject>(O("t"));
		Make<ObjectDestroyOnTouch>();
		W(0.1f);
		Tap();
		Gone();
	}
}
