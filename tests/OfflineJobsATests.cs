// Offline jobs 2, 4-8, 10-12 (shared/JOBS.md), played from the start by typed commands as a player
// would, then the rules they rest on: the big-number strings of DateManger and the drag outcomes.
// On the main screen the coins show in Attribute/BlessingText, the gold coins in GetCoin/AssetsNumber.
using System;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using System.Threading.Tasks;
using Xunit;

public class OfflineJobsATests
{
    const string Boot = "wait 7; ";   // update check and the 5 s opening ad, then the main screen
    const string Merge = "click BuyBut; click BuyBut; drag Slot0 Slot1; wait 1; ";   // two level-1 cats -> level 2 in Slot1
    // Before quitting: UserFileData's thread writes the save file every 0.5 s of real time, and on the
    // next start the file wins over PlayerPrefs; 900 unpaced seconds take over a second here. (With
    // cats earning, the file always lags the last half second: restarts are compared without them.)
    const string Stay = "; wait 900; screen";

    static string[] Play(string data, string commands, string server = null) =>
        GameRun.Play(data, commands, server).Screens;


    static string Text(string screen, string name) => Regex.Match(screen, @"\b" + name + @" (?:sprite=\S+ )?""([^""]*)""").Groups[1].Value;
    static string Tip(string screen) => Regex.Match(screen, @"TipsPanel\n\s+Bg\n\s+Text ""(.*)""").Groups[1].Value;
    static int Coins(string screen) => int.Parse(Text(screen, "BlessingText"));
    static int Gold(string screen) => int.Parse(Text(screen, "AssetsNumber"));

    // The cat level of Slot0..Slot11 ("0" = empty), whatever their drawing order.
    static string Slots(string screen)
    {
        var levels = new string[12];
        foreach (Match m in Regex.Matches(screen, @"\bSlot(\d+)\n(?:.*\n)*?\s*LevelText ""(\d*)"""))
            levels[int.Parse(m.Groups[1].Value)] = m.Groups[2].Value == "" ? "0" : m.Groups[2].Value;
        return string.Join("_", levels);
    }

    [Fact]
    public void Job2_FirstStartGivesEmptySlotsStartCoinsSoundAndTheDaysFreeDraws()
    {
        string data = GameRun.NewDataFolder();
        string[] s = Play(data, Boot + "screen; click LuckDrawBut; screen; click FreeAdmissionLuckDraw; wait 4; click ContinueBut; click CloseBut; click AudioMag" + Stay);
        Assert.Equal("0_0_0_0_0_0_0_0_0_0_0_0", Slots(s[0]));
        Assert.Equal(500, Coins(s[0]));   // config 40001
        Assert.DoesNotMatch(@"AudioMag .*\n +Image\b", s[0]);   // the sound-off mark is hidden
        Assert.Equal("5次免费机会", Text(s[1], "Frequency"));   // config 40019
        s = Play(data, Boot + "screen; click LuckDrawBut; screen");   // the same day again: nothing is reset
        Assert.Matches(@"AudioMag .*\n +Image\b", s[0]);   // the sound stays off
        Assert.Equal("4次免费机会", Text(s[1], "Frequency"));
    }

    [Fact]
    public void Job4_MainScreenShowsCoinsIncomeGoldHighestCatAndNextPurchase()
    {
        string s = Play(GameRun.NewDataFolder(), Boot + Merge + "screen")[0];
        Assert.Equal(293, Coins(s));   // 500 - 100 - 107
        Assert.Equal("5/秒", Text(s, "Profit"));
        Assert.Equal(100, Gold(s));   // the level-2 unlock reward
        Assert.Equal("Lv.2", Text(s, "LevelNum"));
        Assert.Equal("狸花猫", Text(s, "Name"));
        Assert.Equal("花费114爱心", Text(s, "Price"));   // 100 * 1.07^2
        Assert.Equal("Lv.1", Text(s, "Level"));
    }

    [Fact]
    public void Job5_BuyBut_SpendsCoinsPlacesTheCatAndTellsWhenCoinsOrSlotsRunOut()
    {
        string buy4 = string.Concat(Enumerable.Repeat("click BuyBut; ", 4));
        string[] s = Play(GameRun.NewDataFolder(), Boot + "click BuyBut; screen; " + buy4 + "screen; wait 200; " + buy4 + buy4 + "screen; click BuyBut; screen");
        Assert.Equal("1_0_0_0_0_0_0_0_0_0_0_0", Slots(s[0]));
        Assert.Equal(400, Coins(s[0]));
        Assert.Equal("花费107爱心", Text(s[0], "Price"));
        Assert.Equal("1_1_1_1_0_0_0_0_0_0_0_0", Slots(s[1]));   // the fifth (131) is more than the 57 left
        Assert.Equal(57, Coins(s[1]));
        Assert.Equal("爱心不足", Tip(s[1]));   // tip 70011
        Assert.Equal("1_1_1_1_1_1_1_1_1_1_1_1", Slots(s[2]));
        int coins = Coins(s[2]);
        Assert.Equal("没有空位了", Tip(s[3]));   // tip 70032
        Assert.Equal(coins, Coins(s[3]));
    }

    [Fact]
    public void Job6_DragMovesSwapsMergesSellsAndDiscardsCats()
    {
        string[] s = Play(GameRun.NewDataFolder(), Boot + Merge + "screen; click ChangeMaxCatPanel/Bg/CloseBut; "
            + "click BuyBut; drag Slot0 Slot5; drag Slot5 Slot1; screen; drag Slot1 BuyBut; screen; "
            + "wait 40; " + Merge + "screen; drag Slot5 BuyBut; screen");
        Assert.Equal("0_2_0_0_0_0_0_0_0_0_0_0", Slots(s[0]));
        Assert.Equal("解锁新猫咪奖励100金币", Text(s[0], "RewardText"));   // the new-cat form
        Assert.Equal(100, Gold(s[0]));
        Assert.Equal("0_1_0_0_0_2_0_0_0_0_0_0", Slots(s[1]));   // moved to Slot5, then swapped with Slot1
        Assert.Equal("0_0_0_0_0_2_0_0_0_0_0_0", Slots(s[2]));   // a lower cat is discarded for nothing
        Assert.Equal(Coins(s[1]), Coins(s[2]));
        Assert.Equal("0_2_0_0_0_2_0_0_0_0_0_0", Slots(s[3]));
        Assert.DoesNotContain("ChangeMaxCatPanel", s[3]);   // level 2 is no longer new
        Assert.Equal("0_2_0_0_0_0_0_0_0_0_0_0", Slots(s[4]));   // one of two highest cats sold for its price
        Assert.InRange(Coins(s[4]) - Coins(s[3]), 260, 260 + 50);   // its price; a 5-s pay (25 a cat) may fall in the drag's frames
    }

    [Fact]
    public void Job7_IncomeIsAddedEveryIntervalWithProfitPopUpsOnTheSlots()
    {
        string[] s = Play(GameRun.NewDataFolder(), Boot + "click BuyBut; screen; " + string.Concat(Enumerable.Repeat("wait 0.5; screen; ", 24)));
        int[] coins = s.Select(Coins).ToArray();
        Assert.Equal(400, coins[0]);
        var steps = coins.Zip(coins.Skip(1), (a, b) => b - a).Where(d => d != 0).ToArray();
        Assert.Equal(new[] { 10, 10 }, steps);   // 2 per second, paid every 5 s (config 40002), in 12 s
        Assert.Contains(s, x => x.Contains("Profit \"+2\""));
    }

    // Offline earnings need network time: with no time host TimeMag keeps the local clock and never
    // counts time away, so the time host of the server stand-in answers here. TimeMag's clock goes on
    // with the frames, so the first session is paced (unpaced it would run ahead of the wall clock).
    [Fact]
    public async Task Job8_OfflineEarningsAfterAMinuteAwayAreCollectedOrDoubledByVideo()
    {
        using var server = new ServerStandIn();
        string close = GameRun.NewDataFolder(), video = GameRun.NewDataFolder();
        const string tutorial = Boot + Merge + "click BuyBut; drag Slot0 BuyBut; wait 6";   // the tutorial done, income saved
        await Task.WhenAll(Task.Run(() => GameRun.Play(close, tutorial, server.Url, c => c, paced: true)), Task.Run(() => GameRun.Play(video, tutorial, server.Url, c => c, paced: true)));
        await Task.Delay(TimeSpan.FromSeconds(70));   // away well over 60 s, whatever the clocks drift
        var runs = await Task.WhenAll(Task.Run(() => Play(close, Boot + "screen; click OfflineRevenuePanel/Bg/CloseBut; screen", server.Url)),
            Task.Run(() => Play(video, Boot + "screen; click OfflineRevenuePanel/Bg/VideoGetTwo; screen", server.Url)));
        for (int i = 0; i < 2; i++)
        {
            string[] s = runs[i];
            int earned = int.Parse(Regex.Match(s[0], @"RewardGet ""(\d+)爱心""").Groups[1].Value);
            Assert.InRange(earned, 61 * 5, 7200 * 5);   // 5 per second away, at most 120 min (config 40011)
            Assert.Equal(0, earned % 5);
            Assert.DoesNotContain("OfflineRevenuePanel", s[1]);
            Assert.Equal(Coins(s[0]) + earned * (i + 1), Coins(s[1]));
        }
    }

    [Fact]
    public void Job10_GiftBoxAppearsAtRandomVanishesAndAClickGivesGoldCoins()
    {
        string watch = string.Concat(Enumerable.Repeat("wait 1; screen; ", 110));
        string tap = string.Concat(Enumerable.Repeat("wait 1; click GiftBox; ", 95));   // it comes back within 90 s
        GameRun run = GameRun.Play(GameRun.NewDataFolder(), "wait 6; " + watch + tap + "screen");
        string[] s = run.Screens;
        int first = Array.FindIndex(s, x => x.Contains("GiftBox sprite"));
        Assert.InRange(first + 1, 30, 91);   // config 40003-40004 s after the main screen opened
        Assert.Equal(15, s.Skip(first).TakeWhile(x => x.Contains("GiftBox sprite")).Count());   // config 40006
        int taps = 95 - Regex.Matches(run.Screen, "GiftBox\n").Count;   // a tap while it is hidden is refused
        string last = s[^1];
        int reward = int.Parse(Regex.Match(last, @"恭喜获得(\d+)金币").Groups[1].Value);
        Assert.InRange(reward, 20, 99);   // config 40036-40037
        Assert.InRange(Gold(last) - reward, 0, 99 * (taps - 1));
    }

    [Fact]
    public void Job11_FreeDrawsShowAndAddTheirRewardUntilTheDaysDrawsAreUsed()
    {
        string more = string.Concat(Enumerable.Repeat("click FreeAdmissionLuckDraw; wait 4; click ContinueBut; ", 4));
        GameRun run = GameRun.Play(GameRun.NewDataFolder(), Boot + "click LuckDrawBut; click FreeAdmissionLuckDraw; wait 4; screen; click ContinueBut; screen; "
            + more + "click FreeAdmissionLuckDraw; screen");
        string[] s = run.Screens;
        int reward = int.Parse(Text(s[0], "RewardNum"));
        Assert.InRange(reward, 10, 100);   // luckmoneyraffle 50001-50002
        Assert.Equal(2, Regex.Matches(run.Log, "reward ad finished").Count);   // the draws after the first 3 (config 40020) of 5 come with a video
        Assert.Equal("4次免费机会", Text(s[0], "Frequency"));
        Assert.Equal(0, Gold(s[0]));
        Assert.Equal(reward, Gold(s[1]));
        Assert.Equal("今日免费次数已用完", Tip(s[2]));   // tip 70054
        Assert.Equal("0次免费机会", Text(s[2], "Frequency"));
        Assert.DoesNotContain("TittleNum", s[2]);
    }

    [Fact]
    public void Job12_CheckInShowsSevenDaysAndTodaysRewardIsClaimedOnce()
    {
        string data = GameRun.NewDataFolder();
        string[] s = Play(data, Boot + "click CheckIn; screen; click CheckInPanel/Bg/Day1; screen; click CheckInPanel/Bg/Day1; click CheckInPanel/Bg/Day2; screen" + Stay);
        Assert.Equal(Enumerable.Range(1, 7).Select(d => "第" + d + "天"), Regex.Matches(s[0], @"Day ""(.*)""").Select(m => m.Groups[1].Value));
        Assert.Equal(new[] { "领取", "未完成", "未完成", "未完成", "未完成", "未完成", "未完成" }, Regex.Matches(s[0], @"State ""(.*)""").Select(m => m.Groups[1].Value));
        Assert.Contains("Tittle \"恭喜获得100爱心\"", s[1]);   // signin day 1
        Assert.Equal(Coins(s[0]) + 100, Coins(s[1]));
        Assert.Equal("已领取", Text(s[1], "State"));
        int coins = Coins(s[2]);
        Assert.Equal(Coins(s[1]), coins);
        s = Play(data, Boot + "click CheckIn; click CheckInPanel/Bg/Day2; screen");   // later the same day
        Assert.Equal("已领取", Text(s[0], "State"));
        Assert.Equal("未完成", Regex.Matches(s[0], @"State ""(.*)""")[1].Groups[1].Value);
        Assert.Equal(coins, Coins(s[0]));
    }

    [Fact]
    public void DragRefusals_LoneHighestCatIsKeptAndDropsOffSlotsOrOnItselfChangeNothing()
    {
        string[] s = Play(GameRun.NewDataFolder(), Boot + "click BuyBut; drag Slot0 BuyBut; screen; drag Slot0 ShopBut; drag Slot0 Slot0; screen");
        Assert.Equal("1_0_0_0_0_0_0_0_0_0_0_0", Slots(s[0]));
        Assert.Equal("至少要有两只最高等级的猫咪才能回收", Tip(s[0]));   // tip 70046
        Assert.Equal(400, Coins(s[0]));
        Assert.Equal("1_0_0_0_0_0_0_0_0_0_0_0", Slots(s[1]));
        Assert.DoesNotContain("ShopPanel", s[1]);
    }
}

// DateManger's big-number strings, called in-process.
[Collection("engine")]
public class OfflineJobsAArithmeticTests
{
    static DateManger D => DateManger.Getinstance();

    [Theory]
    [InlineData("5", "7", "12")]
    [InlineData("999", "1", "1000")]     // carry past the longer number
    [InlineData("1", "999", "1000")]
    [InlineData("", "123", "123")]       // no income yet adds nothing
    [InlineData("12a", "500", "500")]    // not a number: the coins are kept
    public void AddString_AddsDigitStrings(string add, string coins, string sum) => Assert.Equal(sum, D.AddString(add, coins));

    [Theory]
    [InlineData("100", "500", true, "400")]
    [InlineData("500", "500", true, "0")]
    [InlineData("99", "100", true, "1")]       // leading zeros dropped
    [InlineData("160", "150", false, "0")]     // same length, price larger
    [InlineData("1000", "999", false, "0")]    // price longer
    [InlineData("1x", "500", false, "")]       // not a number
    public void SubtractionString_TakesThePriceFromTheCoinsOnlyWhenTheyReach(string price, string coins, bool ok, string left)
    {
        Assert.Equal(ok, D.SubtractionString(price, coins, out string rest));
        Assert.Equal(left, rest);
    }

    [Theory]
    [InlineData("100", "1.070", "107")]        // price rise, decimals cut
    [InlineData("100", "1.145", "114")]
    [InlineData("5", "0", "0")]
    [InlineData("123456789", "987654321", "121932631112635269")]
    [InlineData("0.01", "0.1", "0")]           // fewer digits than decimals
    public void Multipy_MultipliesAndCutsDecimals(string a, string b, string product) => Assert.Equal(product, D.multipy(a, b));

    [Theory]
    [InlineData("999", 2, "999")]
    [InlineData("1000", 2, "1.00K")]
    [InlineData("12345", 2, "12.34K")]         // cut, not rounded
    [InlineData("1234567", 1, "1.2M")]
    [InlineData("108000000000000", 2, "108.00T")]   // the top cat's price
    [InlineData(" 42 ", 2, "42")]
    public void TransformationCoin_ShowsThousandsWithUnits(string num, int digits, string shown) => Assert.Equal(shown, D.TransformationCoin(num, digits));
}
