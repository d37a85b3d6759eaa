using Xunit;

public class StartTests
{
    [Fact]
    public void OpensTheGameSceneThroughTheLoadingScreen()
    {
        var output = new System.IO.StringWriter();
        new Host(output).Start();
        Assert.Contains("LoadingScene: bar 0%", output.ToString());
        Assert.Contains("LoadingScene: bar 100%", output.ToString());
        Assert.EndsWith("GameScene: open\n", output.ToString().Replace("\r", ""));
    }
}
