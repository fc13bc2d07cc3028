/*
 * Boots a fresh game and follows the first launch through to the quest. It checks the loading text
 * and 0% counter, waits up to 60 frames for the start button, then taps it. A fade's alpha rises
 * and returns to zero, and the game arrives in scene-A with the common menu and no engine
 * exceptions.
 */
using UnityEngine;
using Xunit;

public class StartTests
{
	[Fact]
	public void F1_FreshPlayerBootsIntoFirstQuest()
	{
		Fresh.Game();
		GameHost.Start();
		Assert.Contains("txt: loading", GameHost.Texts());
		Assert.Contains("txt-percent: 0%", GameHost.Texts());
		// Set once any frame shows a percent text, because the counter may be gone before the loop
		// ends.
		bool percent = false;
		for (int frame = 0; frame < 60 && GameHost.FindActive("button-start") == null; frame++)
		{
			percent |= GameHost.Texts().Exists(t => t.StartsWith("txt-percent: ") && t.EndsWith("%"));
			Engine.Step(GameHost.FRAME);
		}
		Assert.True(percent);
		Assert.NotNull(GameHost.FindActive("button-start"));
		Assert.DoesNotContain("txt: loading", GameHost.Texts());
		GameHost.Wait(0.5f);
		Assert.True(GameHost.Tap("button-start"));
		Renderer darkness = GameHost.FindActive("DARKNESS").GetComponent<Renderer>();   // the fade to the quest rises
		Assert.InRange(darkness.material.color.a, 0.01f, 0.99f);
		GameHost.Wait(3f);
		Assert.Equal(0f, darkness.material.color.a);
		Assert.Empty(Engine.Exceptions);
		Assert.Null(GameHost.FindActive("START"));
		Assert.Equal("scene-A", SCENE.currScene.name);
		Assert.NotNull(GameHost.FindActive("MENU-COMMON"));
	}
}
