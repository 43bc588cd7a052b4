using Xunit;

public class StartTests
{
	[Fact]
	public void BootReachesTheStandaloneMainController()
	{
		GameStart.Boot();
		Assert.IsType<GCStandaloneMain>(G.GameCtrlMgr.GetCurGameCtrl());
	}
}
