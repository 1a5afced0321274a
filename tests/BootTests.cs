using Xunit;

public class BootTests
{
    [Fact]
    public void OfflineBootCountsDownTheOpeningAdAndOpensTheMainScreen()
    {
        string data = GameRun.NewDataFolder();
        GameRun run = GameRun.Play(data, "wait 2; screen; wait 6; screen");
        string[] screens = run.Screen.Split("GameRoot");
        Assert.Contains("OpenScreenPanel", screens[1]);
        Assert.DoesNotContain("OpenScreenPanel", screens[2]);
        Assert.Contains("BuyBut", screens[2]);
    }
}
