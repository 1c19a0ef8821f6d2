using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class StartTests
{
	[Fact]
	public void BootSceneLoadsIntro()
	{
		Host.Start();
		Assert.Equal("intro", Engine.activeScene);
	}
}
