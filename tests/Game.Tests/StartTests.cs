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
		GameHost.Wait(3f);
		Assert.Empty(Engine.Exceptions);
		Assert.Null(GameHost.FindActive("START"));
		Assert.Equal("scene-A", SCENE.currScene.name);
		Assert.NotNull(GameHost.FindActive("MENU-COMMON"));
	}
}
