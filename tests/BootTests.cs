using Xunit;

public class BootTests
{
    [Fact]
    public void OfflineBootCountsDownTheOpeningAdAndOpensTheMainScreen()
    {
        string data = GameRun.NewDataFolder();
        GameRun run = GameRun.Play(data, "wait 2; screen; wait 6; screen");
        string[] screens = run.Screens;
        Assert.Contains("OpenScreenPanel", screens[0]);
        Assert.DoesNotContain("OpenScreenPanel", screens[1]);
        Assert.Contains("BuyBut", screens[1]);
    }

    // Every host answers with an error page: the version list shows its failure, the time is not
    // parsed from the page, and the game goes on.
    [Fact]
    public void ErrorPagesFromTheUpdateAndTimeHostsAreFailuresAndTheBootGoesOn()
    {
        using var host = new LoopbackHost((method, path, body) => (503, "<html><body>Service Unavailable</body></html>"));
        GameRun run = GameRun.Play(GameRun.NewDataFolder(), "wait 0.5; screen; wait 3; screen", host.Url);
        Assert.Contains("State \"下载文件失败\"", run.Screens[0]);
        Assert.Contains("OpenScreenPanel", run.Screens[1]);
        Assert.DoesNotContain("Exception", run.Log);
    }
}
