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
}
