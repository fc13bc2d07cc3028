/*
 * Exercises the game's text, atlas sprite, localization, sound, storage, quest and input
 * components, starting each test from a fresh game. Time moves through GameHost.Wait and
 * Engine.Step, and touches are faked with Input.SetMouse and EventSystem calls. Small helpers
 * build the scene pieces: text objects, quads with an atlas material, an orthographic main camera
 * of size 384, objects under ObjBase.ROOT, and lamps whose range turns positive when a message
 * arrives. Each test checks what the components changed, and many also check that
 * Engine.Exceptions stayed empty.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

public class TextDataTests
{
	// The letters an ObjectText shows, in order, each with its atlas frame.
	static string Letters(GameObject go)
	{
		// Substring(4) strips a four-character prefix from each letter object's name, leaving only
		// the shown letters; spaces get no object, which the "Hiyou" check relies on.
		SpriteTextureMap2D[] lets = go.GetComponentsInChildren<SpriteTextureMap2D>();
		// Every letter must resolve to an atlas frame, so a letter missing from the font fails
		// here instead of drawing blank.
		Assert.All(lets, l => Assert.NotNull(l.getMapItem()));
		return string.Concat(lets.Select(l => l.name.Substring(4)));
	}

	static ObjectText Text(string name, Transform parent = null)
	{
		GameObject go = new GameObject(name);
		if (parent != null) go.transform.parent = parent;
		return go.AddComponent<ObjectText>();
	}

	[Fact]
	public void T1_ObjectTextShowsLettersInLanguageAndMenuSetsPrice()
	{
		Fresh.Game();
		ObjectText t = Text("label");
		// setText takes the English form, then the Russian one, and redraw builds the letters for
		// the current language, which is English in a fresh game.
		t.setText("Hi you", "Привет");
		t.redraw();
		Assert.Equal("Hiyou", Letters(t.gameObject));
		// No redraw is called after the switch: the label is expected to rebuild itself in Russian
		// within 0.1 s.
		PUBLIC.language = Language.Russian;
		GameHost.Wait(0.1f);
		Assert.Equal("Привет", Letters(t.gameObject));

		GameObject menu = new GameObject("menu"), price = new GameObject("price");
		price.transform.parent = menu.transform;
		Text("txt", price.transform);
		GameObject coin = ResourceManager.createSprite("interface", "coin-ingame", "coin");
		coin.transform.parent = price.transform;
		// SetPrice finds the child named "price", switches its coin to the real-money picture, and
		// writes the amount 2 into its txt child.
		MenuClass.SetPrice(menu, "price", new Money { real = 2 });
		GameHost.Wait(0.1f);
		Assert.Equal("coin-real.png", coin.GetComponent<SpriteTextureMap2D>().getPictureName());
		Assert.Equal("2", Letters(price.transform.Find("txt").gameObject));

		GameObject go = new GameObject("own-font");
		// The object stays inactive while it is set up; the letters are expected once it is
		// activated, in Russian, which is still the language from earlier in the test.
		go.SetActive(false);
		ObjectTextMaterial own = go.AddComponent<ObjectTextMaterial>();
		own.FontMaterial = Resources.Load<Material>("materials/font");
		own.setWidth(60);
		own.setText("ab ab", "аб аб");
		go.SetActive(true);
		Assert.Equal("абаб", Letters(go));
		// At width 60, "аб аб" splits into two line objects under text-data.
		Assert.Equal(2, go.transform.Find("text-data").childCount);
		Assert.Empty(Engine.Exceptions);
	}

	[Fact]
	public void Rule_WrapsAtWidthAndAligns()
	{
		Fresh.Game();
		ObjectText t = Text("label");
		t.setWidth(300);
		// At size 100 and width 300, "aa aa aa" needs two lines; y values of -50 and -150 put the
		// line centres one size apart, with the first half a size below the top.
		t.init(100, FONT.FontType.WHITE, FONT.Align.LEFT, "aa aa aa");
		Transform abzac = t.transform.Find("text-data");
		Assert.Equal(2, abzac.childCount);
		Assert.Equal(new Vector3(0, -50, 0), abzac.GetChild(0).localPosition);
		Assert.Equal(new Vector3(0, -150, 0), abzac.GetChild(1).localPosition);

		// Right alignment puts letters at negative x, left of the origin; child 2, at y -150, sits
		// on the second line.
		GameObject right = FONT.getText(100, FONT.FontType.WHITE, FONT.Align.RIGHT, FONT.VAlign.TOP, "ab\nc");
		Assert.Equal(new Vector3(-82.5f, -50, 0), right.transform.GetChild(0).localPosition);
		Assert.Equal(new Vector3(-27.5f, -150, 0), right.transform.GetChild(2).localPosition);
		// Size 50 appears as a 0.5 scale on the root, so the letter's local y of 50 is in size-100
		// units, and bottom alignment lifts the letter above the origin.
		GameObject centre = FONT.getText(50, FONT.FontType.WHITE, FONT.Align.CENTER, FONT.VAlign.BOTTOM, "W");
		Assert.Equal(new Vector3(0, 50, 0), centre.transform.GetChild(0).localPosition);
		Assert.Equal(new Vector3(0.5f, 0.5f, 1), centre.transform.localScale);
	}

	static GameObject Quad(string name, string mat)
	{
		GameObject go = new GameObject(name);
		go.AddComponent<MeshRenderer>().sharedMaterial = ResourceManager.getMaterial(mat);
		return go;
	}

	[Fact]
	public void T2_AtlasSpritesNumbersAndAnimations()
	{
		Fresh.Game();
		OrthoCamera();
		// 305 splits into three digit sprites; x values of -40, 0 and 40 with a total size of 120
		// × 60 mean 40-unit digits centred on the number's origin.
		SpriteNumber2D num = ResourceManager.createSpriteNumber2D(305, "numWhite-");
		SpriteTextureMap2D[] digits = num.GetComponentsInChildren<SpriteTextureMap2D>();
		Assert.Equal(new[] { "numWhite-3.png", "numWhite-0.png", "numWhite-5.png" }, digits.Select(d => d.getPictureName()));
		Assert.Equal(new[] { -40f, 0f, 40f }, digits.Select(d => d.transform.position.x));
		Assert.Equal(new Vector2(120, 60), num.getSize());

		GameObject anim = Quad("anim", "interface");
		anim.AddComponent<SpriteTextureMap2D>();
		AnimatedSprite a = anim.AddComponent<AnimatedSprite>();
		// Two frames played once: at 0.15 s the second frame shows and play continues, and by 0.25
		// s it has stopped.
		a.frames = new[] { "num-1.png", "num-2.png" };
		a.Play();
		GameHost.Wait(0.15f);
		Assert.True(a.isPlaying());
		Assert.Equal("num-2.png", anim.GetComponent<SpriteTextureMap2D>().getPictureName());
		GameHost.Wait(0.1f);
		Assert.False(a.isPlaying());

		GameObject strip = Quad("strip", "menu-bg");
		Sprite2D s2 = strip.AddComponent<Sprite2D>();
		s2.TextureCoords = new Rect(0, 0, 64, 64);
		s2.Size = new Vector2(64, 64);
		AnimationCaders caders = strip.AddComponent<AnimationCaders>();
		// Three frames in one strip: after 0.2 s the rect has moved one step right to x 66, which
		// is the 64-px width plus 2.
		caders.cadersNumber = 3;
		GameHost.Wait(0.2f);
		Assert.Equal(new Rect(66, 0, 64, 64), s2.TextureCoords);
		GameObject sheet = Quad("sheet", "menu-bg");
		Sprite2D s3 = sheet.AddComponent<Sprite2D>();
		s3.TextureCoords = new Rect(0, 0, 64, 64);
		s3.Size = new Vector2(64, 64);
		AnimationCaders rows = sheet.AddComponent<AnimationCaders>();
		rows.texSize = new Vector2(384, 384);   // five 64-px frames with 16 px between fill a row
		// The frame step is 64 + 16 = 80; at 0.6 s the rect sits at (0, 80), the start of the
		// second row, which is frame 5 in a sheet of five frames per row.
		rows.cadersPadding = 16;
		rows.cadersNumber = 7;
		GameHost.Wait(0.6f);
		Assert.Equal(new Rect(0, 80, 64, 64), s3.TextureCoords);
		GameObject bg = Quad("bg", "menu-bg");
		bg.AddComponent<Sprite2D>();
		// Full-screen sizing gives 1024 × 768; the height matches the 768 units shown by a camera
		// of orthographic size 384.
		bg.AddComponent<Sprite2DFullScreen>();
		GameHost.Wait(0.1f);
		Assert.Equal(new Vector2(1024, 768), bg.GetComponent<Sprite2D>().Size);
		Assert.Empty(Engine.Exceptions);
	}

	[Fact]
	public void Rule_AtlasFrameLookup()
	{
		Fresh.Game();
		TextureMapPlist atlas = ResourceManager.getAtlas("interface");
		// Repeated calls return the same cached atlas instance.
		Assert.Same(atlas, ResourceManager.getAtlas("interface"));
		Assert.Equal(32, atlas.getItemList().Length);
		TextureMapItem item = atlas.getItem("num-7.png");
		// The 40 × 60 number frames lie side by side, so "num-7" starts at 7 × 40 = 280.
		Assert.Equal(new Rect(280, 0, 40, 60), item.textureRect);
		Assert.Null(atlas.getItem("none.png"));

		SpriteTextureMap2D spr = Quad("spr", "interface").AddComponent<SpriteTextureMap2D>();
		spr.setPictureName("coin-real.png");
		Assert.Equal(new Vector2(48, 48), spr.getSize());
		// Vertex 2 at (24, 24) is half the 48-px size, so the quad is centred on its object.
		Assert.Equal(new Vector3(24, 24, 0), spr.GetComponent<MeshFilter>().sharedMesh.vertices[2]);
		spr.setPictureName("none.png");
		// An unknown picture gives zero size, and an unknown atlas name still returns an atlas
		// whose lookups return null rather than throw.
		Assert.Equal(Vector2.zero, spr.getSize());
		Assert.Null(ResourceManager.getAtlas("missing").getItem("x.png"));
	}

	static Camera OrthoCamera()
	{
		GameObject cam = new GameObject("cam");
		// The MainCamera tag lets lookups of the main camera find it; size 384 gives a view 768
		// units tall.
		cam.tag = "MainCamera";
		Camera c = cam.AddComponent<Camera>();
		c.orthographic = true;
		c.orthographicSize = 384;
		return c;
	}

	[Fact]
	public void T3_GuiSpriteOnSideTappedAndDrawn()
	{
		Fresh.Game();
		OrthoCamera().gameObject.AddComponent<TouchObject>();
		Texture tex = Resources.Load<Texture2D>("textures/interface");
		SpriteGuiOnSide gui = new GameObject("gui").AddComponent<SpriteGuiOnSide>();
		gui.TextureAtlas = tex;
		gui.PictureName = "coin-real.png";
		gui.alignX = SpriteGuiOnSide.AlignX.RIGHT;
		gui.alignY = SpriteGuiOnSide.AlignY.TOP;
		int tapped = 0;
		gui.onTapActionExtern = id => tapped = id;
		ObjectGUITest test = new GameObject("test").AddComponent<ObjectGUITest>();
		test.tex = tex;
		test.picName = "coin-ingame.png";
		SpriteTextureGUIManager.Init();
		GameHost.Wait(0.1f);
		// The expected x of 1000 is 1024 − 24, half of the coin's 48 px in from the right edge.
		Assert.Equal(new Rect(1000, -24, 48, 48), gui.GetRectPosition());
		// A press and release over the top-right corner count as a tap, and the callback receives
		// the gui object's instance ID.
		Input.SetMouse(new Vector2(1010, 760), true);
		GameHost.Wait(0.1f);
		Input.SetMouse(new Vector2(1010, 760), false);
		GameHost.Wait(0.1f);
		Assert.Equal(gui.gameObject.GetInstanceID(), tapped);
		Assert.Empty(Engine.Exceptions);
	}

	[Fact]
	public void T4_TextsAndPicturesFollowLanguage()
	{
		Fresh.Game();
		PUBLIC.language = Language.Russian;
		UnityEngine.UI.Text label = new GameObject("label").AddComponent<UnityEngine.UI.Text>();
		label.text = "cost";
		// TextLocalized uses the label's existing text "cost" as a key; the label switches to the
		// Russian form, and back to "cost" in English.
		label.gameObject.AddComponent<TextLocalized>();
		SpriteTextureMap2D pic = Quad("pic", "interface").AddComponent<SpriteTextureMap2D>();
		pic.setPictureName("coin-real.png");
		// ObjectLocalized is expected to switch the picture to its "-ru" variant.
		pic.gameObject.AddComponent<ObjectLocalized>();
		GameHost.Wait(0.1f);
		Assert.Equal("цена", label.text);
		Assert.Equal("coin-real-ru.png", pic.getPictureName());
		PUBLIC.language = Language.English;
		GameHost.Wait(0.1f);
		Assert.Equal("cost", label.text);
		Assert.Empty(Engine.Exceptions);
	}

	[Fact]
	public void Rule_LanguageFallbackAndXmlOverride()
	{
		string save = Fresh.Game();
		// A 0-localizations.xml in the save folder overrides built-in entries: "cost" reads from
		// the file in both languages, "time" still comes from the built-in table, and an unknown
		// key comes back unchanged.
		System.IO.File.WriteAllText(System.IO.Path.Combine(save, "0-localizations.xml"), "<ArrayOfStringLocalized><StringLocalized>"
			+ "<key>cost</key><en>price</en><ru>стоимость</ru></StringLocalized></ArrayOfStringLocalized>");
		Assert.Equal("price", RecordLocalization.getStringLoc("cost").getString());
		PUBLIC.language = Language.Russian;
		Assert.Equal("стоимость", RecordLocalization.getStringLoc("cost").getString());
		Assert.Equal("время", RecordLocalization.getStringLoc("time").getString());
		Assert.Equal("no-such-key", RecordLocalization.getStringLoc("no-such-key").getString());

		// After a second fresh game the language is English again, and "loading" is expected from
		// the built-in table.
		Fresh.Game();
		Assert.Equal("loading", RecordLocalization.getStringLoc("loading").getString());
		PUBLIC.language = Language.Russian;
		Assert.Equal("загрузка", RecordLocalization.getStringLoc("loading").getString());
	}

	static T UnderRoot<T>(string name) where T : Component
	{
		// initROOT runs first so ObjBase.ROOT exists before parenting; the message tests put their
		// listeners under this root and send through ObjBase.SendMessageUp.
		ObjBase.initROOT();
		GameObject go = new GameObject(name);
		go.transform.parent = ObjBase.ROOT.transform;
		return go.AddComponent<T>();
	}

	[Fact]
	public void T5_AmbienceCrossFadesSoundsPlayOnceLightBlinks()
	{
		Fresh.Game();
		// 600 samples at 1 Hz make 600-second clips, so neither one ends by itself during the
		// test.
		AudioClip a = AudioClip.Create("amb-a", 600, 1, 1, false), b = AudioClip.Create("amb-b", 600, 1, 1, false);
		SoundManager.init();
		AudioSource music = SoundManager.MANAGER.GetComponent<AudioSource>();
		SoundManager.MANAGER.startSound(a);
		GameHost.Wait(0.1f);
		Assert.True(music.isPlaying && music.clip == a && music.volume == 1f);
		// Starting b while a plays cross-fades: at 0.5 s a is still playing at under 0.6 volume,
		// and by 1.2 s b has taken over.
		SoundManager.MANAGER.startSound(b);
		GameHost.Wait(0.5f);
		Assert.True(music.clip == a && music.volume < 0.6f);
		GameHost.Wait(0.7f);
		Assert.True(music.isPlaying && music.clip == b);
		// Mute fades out and clears the clip within 1.2 s; Unmute brings back the last requested
		// clip, b.
		SoundManager.MANAGER.Mute();
		GameHost.Wait(1.2f);
		Assert.Null(music.clip);
		SoundManager.MANAGER.Unmute();
		GameHost.Wait(0.1f);
		Assert.Equal(b, music.clip);

		ObjBase one = new GameObject("one").AddComponent<ObjBase>(), two = new GameObject("two").AddComponent<ObjBase>();
		// When the same clip is asked for twice at once, only the first object plays it; 0.3 s
		// later a second request is allowed.
		one.playAudio(a);
		two.playAudio(a);
		Assert.False(two.GetComponent<AudioSource>().isPlaying);
		GameHost.Wait(0.3f);
		two.playAudio(a);
		Assert.True(two.GetComponent<AudioSource>().isPlaying);

		ObjectSoundPlayer player = UnderRoot<ObjectSoundPlayer>("rain");
		// Two samples at 1 Hz make a 2-second clip, looped, with a pauseMin of 1.
		player.audioAction = AudioClip.Create("rain", 2, 1, 1, false);
		player.messageToStart = "RAIN";
		player.messageToStop = "RAIN-OFF";
		player.loop = true;
		player.pauseMin = 1;
		LightBlink blink = UnderRoot<LightBlink>("lamp");
		blink.gameObject.AddComponent<Light>();
		blink.messageToStart = "FLASH";
		// A range above 500 shows the lamp in mid-flash, and the rain source is playing.
		ObjBase.SendMessageUp("RAIN");
		ObjBase.SendMessageUp("FLASH");
		GameHost.Wait(0.3f);
		Assert.True(player.GetComponent<AudioSource>().isPlaying);
		Assert.True(blink.GetComponent<Light>().range > 500);
		// Three seconds after RAIN-OFF the loop has stopped and the flash has ended with range 0.
		ObjBase.SendMessageUp("RAIN-OFF");
		GameHost.Wait(3f);
		Assert.False(player.GetComponent<AudioSource>().isPlaying);
		Assert.Equal(0, blink.GetComponent<Light>().range);
		// After a restart the source reaches full volume within 2.5 s, and a second stop takes
		// effect within 1.5 s.
		ObjBase.SendMessageUp("RAIN");
		GameHost.Wait(2.5f);
		Assert.Equal(1f, player.GetComponent<AudioSource>().volume);
		ObjBase.SendMessageUp("RAIN-OFF");
		GameHost.Wait(1.5f);
		Assert.False(player.GetComponent<AudioSource>().isPlaying);
		Assert.Empty(Engine.Exceptions);
	}

	[Fact]
	public void T6_StoresFilesClonesDumpsTextsParsesJson()
	{
		string save = Fresh.Game();
		StringLocalized s = new StringLocalized { key = "k", en = "plain", ru = "ру" };
		// Plain XML leaves the text readable in the save folder, and Clone returns a different
		// object with equal fields.
		XMLStoreClass.SaveToXml(s, "plain.xml");
		Assert.Contains("<en>plain</en>", System.IO.File.ReadAllText(System.IO.Path.Combine(save, "plain.xml")));
		Assert.Equal("ру", ((StringLocalized)XMLStoreClass.LoadFromXml(typeof(StringLocalized), "plain.xml")).ru);
		StringLocalized copy = XMLStoreClass.Clone(s);
		Assert.True(copy != s && copy.en == "plain");

		// SaveTexts writes one quest file and one task file per language into the save folder; the
		// quest file lists an "id:" line followed by the Russian "title:" line.
		new GameObject("dump").AddComponent<SaveTexts>();
		GameHost.Wait(0.1f);
		string quests = System.IO.File.ReadAllText(System.IO.Path.Combine(save, "text-quests-ru.txt"));
		Assert.Contains("id: " + Task.GetQuest(0).id + "\ntitle: " + Task.GetQuest(0).text_title.ru, quests);
		Assert.StartsWith("Task Texts:", System.IO.File.ReadAllText(System.IO.Path.Combine(save, "text-tasks-en.txt")));
		Assert.True(System.IO.File.Exists(System.IO.Path.Combine(save, "text-quests-en.txt")) && System.IO.File.Exists(System.IO.Path.Combine(save, "text-tasks-ru.txt")));

		UTNotifications.JSONNode json = UTNotifications.JSON.Parse("{\"ads\":[{\"id\":\"a\",\"delay\":30}]}");
		// The nested lookup goes by key, then index, then key, and AsInt turns the delay into 30.
		Assert.Equal(30, json["ads"][0]["delay"].AsInt);
		Assert.Empty(Engine.Exceptions);
	}

	[Fact]
	public void Rule_EncryptedRoundTrip()
	{
		string save = Fresh.Game();
		XMLStoreClass.SaveToEncrypted(new StringLocalized { key = "k", en = "secret", ru = "тайна" }, "enc");
		// The encrypted file must not contain the plain text, must bring back both strings
		// including the Cyrillic one, and must give null for a missing file.
		Assert.DoesNotContain("secret", System.IO.File.ReadAllText(System.IO.Path.Combine(save, "enc")));
		StringLocalized back = (StringLocalized)XMLStoreClass.LoadFromEncrypted(typeof(StringLocalized), "enc");
		Assert.Equal("secret", back.en);
		Assert.Equal("тайна", back.ru);
		Assert.Null(XMLStoreClass.LoadFromEncrypted(typeof(StringLocalized), "missing"));
	}

	[Fact]
	public void T7_QuestLookupsAndAvailabilityByStars()
	{
		Fresh.Game();
		RecordQuest first = Task.GetQuest(0), second = Task.GetQuest(1);
		Assert.Same(first, Task.GetQuestByScene(first.scene_name));
		Assert.Equal(1, Task.GetQuestIndex(second.id));
		Assert.Same(second, Task.GetNextQuest(first.id));
		// GetNextQuest of the last quest returns null.
		Assert.Null(Task.GetNextQuest(Task.GetQuest(Task.GetQuestCount() - 1).id));
		Assert.True(Task.IsAvailableQuest(first.id));
		Assert.False(Task.IsAvailableQuest(second.id));
		// A 2-star result for the first quest opens the second quest but not the third, and
		// GetLastOpenQuestIndex is still expected to be 0.
		ACCOUNT.AddResults(new RecordResult { scene_id = first.id, stars = 2, time = 60 });
		Assert.True(Task.IsAvailableQuest(second.id));
		Assert.False(Task.IsAvailableQuest(Task.GetQuest(2).id));
		Assert.Equal(0, Task.GetLastOpenQuestIndex());
	}

	[Fact]
	public void Rule_CutAndRestoreQuests()
	{
		Fresh.Game();
		// Only non-null entries are counted, both here and after each cut.
		int count = Task.GetQuestList().Count(q => q != null);
		// Two rounds check that a cut after a restore behaves like the first one, with quest 1
		// becoming the last quest each time.
		for (int round = 0; round < 2; round++)
		{
			Task.CutQuests(2);
			Assert.Equal(2, Task.GetQuestList().Count(q => q != null));
			Assert.Null(Task.GetNextQuest(Task.GetQuest(1).id));
			Task.RestoreQuests();
			Assert.Equal(count, Task.GetQuestList().Count(q => q != null));
		}
	}

	[Fact]
	public void T8_OldPanelFillsCombinesOnDropAndPacks()
	{
		Fresh.Game();
		Camera cam = OrthoCamera();
		cam.transform.position = new Vector3(0, 0, -10);
		GameObject panel = new GameObject("panel");
		// Slots are built from 3 down to 1 and placed at x 300, 200 and 100; each gets an 80-unit
		// collider and a picture child for the panel to fill.
		for (int i = 3; i >= 1; i--)
		{
			GameObject slot = new GameObject("slot-" + i);
			slot.transform.parent = panel.transform;
			slot.transform.position = new Vector3(i * 100, 0, 0);
			slot.AddComponent<BoxCollider>().size = new Vector3(80, 80, 1);
			GameObject pic = Quad("pic", "interface");
			pic.transform.parent = slot.transform;
			pic.transform.localPosition = Vector3.zero;
			pic.AddComponent<SpriteTextureMap2D>();
		}
		ItemsPanel items = panel.AddComponent<ItemsPanel>();
		ItemID dropped = ItemID.NONE;
		// Init fills the hook and the bucket of water, and Add appends the newspaper; the callback
		// records an item id only if the panel reports a drop.
		items.Init(new[] { ItemID.HOOK, ItemID.BUCKET_WATER }, (id, pos) => dropped = id);
		items.Add(ItemID.NEWSPAPER);
		Assert.True(items.HasItem(ItemID.NEWSPAPER) && !items.HasItem(ItemID.NONE));
		// The hook, first in the list, shows in slot-1, the slot at x 100.
		Assert.Equal("1-hook.png", panel.transform.Find("slot-1/pic").GetComponent<SpriteTextureMap2D>().getPictureName());

		// With a 1024-wide screen and the camera on the origin, screen x 612 maps to world x 100,
		// which is slot-1; holding for 0.2 s starts the drag.
		Input.SetMouse(new Vector2(612, 384), true);
		GameHost.Wait(0.2f);
		Assert.True(items.IsDrag());
		// Moving to screen x 712, world x 200 on the bucket's slot, and releasing there merges the
		// two items into BUCKET_WATER_HOOK in slot-1 without firing the drop callback.
		Input.SetMouse(new Vector2(712, 384), true);
		GameHost.Wait(0.1f);
		Input.SetMouse(new Vector2(712, 384), false);
		GameHost.Wait(0.2f);
		Assert.False(items.HasItem(ItemID.HOOK));
		Assert.True(items.HasItem(ItemID.BUCKET_WATER_HOOK));
		Assert.Equal("1-bucket-water-hook.png", panel.transform.Find("slot-1/pic").GetComponent<SpriteTextureMap2D>().getPictureName());
		Assert.Equal(ItemID.NONE, dropped);
		Assert.Empty(Engine.Exceptions);
	}

	static Light Lamp(string message)
	{
		LightBlink blink = UnderRoot<LightBlink>("lamp-" + message);
		blink.messageToStart = message;
		Light light = blink.gameObject.AddComponent<Light>();
		// Range starts at 0, so any positive range proves the message arrived.
		light.range = 0;
		return light;
	}

	[Fact]
	public void I2_TagTapAndSwipe()
	{
		Fresh.Game();
		OrthoCamera().transform.position = new Vector3(0, 0, -10);
		GameHost.Wait(0.1f);
		TouchObjectTag door = UnderRoot<TouchObjectTag>("door");
		door.tag = "door";
		door.gameObject.AddComponent<BoxCollider>().size = new Vector3(50, 50, 1);
		Animation anim = door.gameObject.AddComponent<Animation>();
		anim.AddClip(new AnimationClip { length = 5 }, "open");
		// Making "open" the default clip lets the "door-RUN" message start it.
		anim.clip = anim.GetClip("open");
		Light onDoor = Lamp("door"), onSwipe = Lamp("ARROW-RIGHT");
		TouchSlideControl swipe = UnderRoot<TouchSlideControl>("swipe");
		swipe.transform.position = new Vector3(0, -200, 0);
		swipe.gameObject.AddComponent<BoxCollider>().size = new Vector3(1000, 100, 1);
		GameHost.Wait(0.1f);
		// A tap on the door sends its tag as a message, which lights the "door" lamp.
		Assert.True(GameHost.Tap("door"));
		Assert.True(onDoor.range > 0);
		ObjBase.SendMessageUp("door-RUN");
		Assert.True(anim.isPlaying);

		// The drag runs from screen x 800 to 400 in 40-px steps, one step per frame, at screen y
		// 184, which is world y -200 where the swipe strip lies; the test expects ARROW-RIGHT from
		// it.
		for (int x = 800; x >= 400; x -= 40)
		{
			Input.SetMouse(new Vector2(x, 184), true);
			Engine.Step(GameHost.FRAME);
		}
		Input.SetMouse(new Vector2(400, 184), false);
		GameHost.Wait(0.1f);
		Assert.True(onSwipe.range > 0);
		Assert.Empty(Engine.Exceptions);
	}

	[Fact]
	public void I3_UiPressClickMessagesAndDragFliesBack()
	{
		Fresh.Game();
		OrthoCamera().gameObject.AddComponent<TouchObject>();
		// One lamp for each ObjectMessager message.
		Light onTouch = Lamp("PRESSED"), onTap = Lamp("CLICKED"), onRelease = Lamp("RELEASED");
		Canvas canvas = UnderRoot<Canvas>("canvas");
		GameObject button = new GameObject("button"), slot = new GameObject("slot"), icon = new GameObject("icon");
		button.transform.parent = slot.transform.parent = canvas.transform;
		icon.transform.parent = slot.transform;
		ObjectMessager messager = button.AddComponent<ObjectMessager>();
		messager.onTouchMessage = "PRESSED";
		messager.onTapMessage = "CLICKED";
		messager.onReleaseMessage = "RELEASED";
		GameHost.Wait(0.2f);
		// A tap sends all three messages; after PRESSED is reset, a second tap lights it again.
		Assert.True(GameHost.Tap("button"));
		Assert.True(onTouch.range > 0 && onTap.range > 0 && onRelease.range > 0);
		onTouch.range = 0;
		Assert.True(GameHost.Tap("button"));
		Assert.True(onTouch.range > 0);
		// While the mouse is held down, pointer enter and exit on the button set and then clear
		// IsTouched.
		Input.SetMouse(new Vector2(10, 10), true);
		GameHost.Wait(0.1f);
		UnityEngine.EventSystems.EventSystem.PointerEnter(button);
		Assert.True(messager.IsTouched());
		UnityEngine.EventSystems.EventSystem.PointerExit(button);
		Assert.False(messager.IsTouched());
		Input.SetMouse(new Vector2(10, 10), false);

		icon.transform.position = new Vector3(100, 100, 0);
		icon.AddComponent<UnityEngine.UI.Image>();
		SpriteGuiDrag drag = icon.AddComponent<SpriteGuiDrag>();
		int back = 0, releases = 0;
		drag.onBackCompleteAction = id => back = id;
		drag.onReleaseAction = id => releases++;
		// A press on the icon followed by a move 0.1 s later starts a drag: the icon follows the
		// pointer to (600, 400) and is moved up to the canvas.
		Input.SetMouse(new Vector2(100, 100), true);
		UnityEngine.EventSystems.EventSystem.PointerDown(icon);
		GameHost.Wait(0.1f);
		Input.SetMouse(new Vector2(600, 400), true);
		GameHost.Wait(0.1f);
		Assert.True(drag.IsDrag());
		Assert.Equal(new Vector3(600, 400, 0), icon.transform.position);
		Assert.Same(canvas.transform, icon.transform.parent);
		// On release the icon flies back to (100, 100) under slot within 0.5 s and reports its
		// instance ID.
		Input.SetMouse(new Vector2(600, 400), false);
		UnityEngine.EventSystems.EventSystem.PointerUp(icon);
		GameHost.Wait(0.5f);
		Assert.Equal(icon.GetInstanceID(), back);
		Assert.Equal(new Vector3(100, 100, 0), icon.transform.position);
		Assert.Same(slot.transform, icon.transform.parent);
		Input.SetMouse(new Vector2(100, 100), true);
		UnityEngine.EventSystems.EventSystem.PointerDown(icon);
		GameHost.Wait(0.1f);
		Input.SetMouse(new Vector2(100, 100), false);
		GameHost.Wait(0.1f);                               // the touch point is lost: Update releases
		UnityEngine.EventSystems.EventSystem.PointerUp(icon);
		// One release comes from the first drag, so a total of 2 shows the second press released
		// once and the late PointerUp added none.
		Assert.Equal(2, releases);
		Assert.Empty(Engine.Exceptions);
	}
}
