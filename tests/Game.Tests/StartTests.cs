using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class StartTests
{
	[Fact]
	public void BootSceneLoadsIntro()
	{
		Play.NewGame();
		Assert.Equal("intro", Engine.activeScene);
	}
}
