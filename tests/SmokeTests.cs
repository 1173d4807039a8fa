/*
 * Loads each scene in Scenes.names in turn and fails if any Host.log line starts with "Exception".
 */
using UnityEngine;
using Xunit;

public class SmokeTests : SceneTest
{
	[Fact]
	public void EveryScene_RunsThroughFrames()
	{
		foreach (string scene in Scenes.names)
		{
			Host.Clear();
			Scenes.Register();
			Load(scene, 120);
			Assert.DoesNotContain(Host.log, line => line.StartsWith("Exception"));
		}
	}
}
