using UnityEngine;
using Xunit;

public class ReaderTests
{
	[Fact]
	public void CheckPointsOfATrackFormAClosedLoop()
	{
		EngineHost.Reset();
		CheckPoint[] points = new CheckPointReader().Load("config/checkpoints/Track1");
		Assert.True(points.Length > 3);
		Assert.Equal(0, new CheckPointReader().LoadFinalCheckPointFromResource("config/checkpoints/Track1"));
	}
}
