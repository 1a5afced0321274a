// Offline jobs 13-17 and 20-28 (shared/JOBS.md), played from the start by typed commands with no
// server, then the rules they rest on. A screen print is split per `screen` command; Block cuts one
// object's subtree out of it.
using System;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using GameFrameWork;
using UnityEngine;
using Xunit;

/// <summary>
/// Each test plays commands from a first start: a fresh data folder unless one is passed, a wait
/// past startup, then clicks, drags and waits. Each `screen` command adds one printed object tree
/// to the result, and the assertions read those prints through Block and Shown. A test that passes
/// the same folder to a second Play is checking what a restart keeps.
/// </summary>
public class OfflineJobsBTests
{
    /// <summary>
    /// Every command string starts with this, so the first click lands on the main screen and not
    /// on a startup form.
    /// </summary>
    const string Boot = "wait 7; ";
    /// <summary>
    /// After the merge, the new-highest-cat form (ChangeMaxCatPanel) opens over the main screen.
    /// That is why most tests that use Merge click CloseBut or ChangeMaxCatPanel/Bg/CloseBut next,
    /// and why Job24 reads that form.
    /// </summary>
    const string Merge = "click BuyBut; click BuyBut; drag Slot0 Slot1; wait 1; ";   // two level-1 cats -> new highest level 2

    /// <summary>
    /// A null data folder gives a fresh first start. Passing the same folder again, as Job25, Job26
    /// and Job28 do, starts the game a second time on the same saved state.
    /// </summary>
    internal static string[] Play(string commands, string data = null) =>
        GameRun.Play(data ?? GameRun.NewDataFolder(), commands).Screens;

    // The subtree of the first object named `name` below the whole text (or below each name in turn).
    internal static string Block(string text, params string[] names)
    {
        // Each name searches only the subtree found for the name before it. Block(s, "TaskScroll",
        // "0") therefore finds the first line named 0 inside TaskScroll, not a 0 elsewhere on the
        // screen.
        foreach (string name in names)
        {
            // Once one name is missing, every later name sees null, so the whole call returns
            // null. The Assert.Null checks for closed forms rely on this.
            if (text == null) return null;
            string[] lines = text.Split('\n');
            // A line matches only if its name stands alone or is followed by a space, as in `Slot1
            // sprite=…` or `Text "…"`. So Slot1 never matches Slot10. The first matching line in
            // print order wins, whatever its depth.
            int i = Array.FindIndex(lines, l => l.TrimStart() == name || l.TrimStart().StartsWith(name + " "));
            if (i < 0) return null;
            // The depth is the count of leading whitespace characters. For the line `    Bg` it is
            // 4.
            int depth = lines[i].Length - lines[i].TrimStart().Length;
            // The block keeps the found line itself, then every following line indented deeper
            // than it. It stops at the first sibling, ancestor-level line or empty line, because
            // an empty line has depth 0.
            var sub = lines.Skip(i).TakeWhile((l, k) => k == 0 || l.Length - l.TrimStart().Length > depth);
            text = string.Join("\n", sub);
        }
        // The returned block includes the named line itself. With no names given, the text comes
        // back unchanged.
        return text;
    }

    // The text shown by the first Text object named `name` in `text`.
    internal static string Shown(string text, string name) =>
        Regex.Match(text ?? "", "^ *" + Regex.Escape(name) + " \"(.*)\"", RegexOptions.Multiline).Groups[1].Value;

    // The forms of uilayer_1 in their order: the last is drawn on top.
    static string[] Forms(string screen) =>
        Regex.Matches(Block(screen, "uilayer_1"), "^    (\\S+)$", RegexOptions.Multiline).Select(m => m.Groups[1].Value).ToArray();

    /// <summary>
    /// Narrowing to MainPanel, then GetCoin, reads the main screen's gold even when another open
    /// form holds an AssetsNumber. The result is a string, and it is "" if the object is absent, so
    /// tests compare it with ToString() values.
    /// </summary>
    static string Gold(string screen) => Shown(Block(screen, "MainPanel", "GetCoin"), "AssetsNumber");
    /// <summary>
    /// The coins are read the same way, from BlessingText under MainPanel/Attribute.
    /// </summary>
    static string Coins(string screen) => Shown(Block(screen, "MainPanel", "Attribute"), "BlessingText");

    [Fact]
    public void Job13_TasksAndAchievementsListProgressAndAreClaimed()
    {
        // `wait 3` lets the receipt form's close countdown run out before Close is clicked (Job23
        // shows the countdown starting at 3). Without it, the click would not close the form.
        string[] s = Play(Boot + Merge + "click CloseBut; click TaskBut; screen; click TaskScroll/Viewport/Content/0/GetRewardBut; screen; "
            + "wait 3; click Close; click AchievementBut; screen; click AchievementScroll/Viewport/Content/0/GetRewardBut; screen");
        string first = Block(s[0], "TaskScroll", "0");
        Assert.Equal("解锁一只更高级的猫咪", Shown(first, "Tittle"));
        Assert.Contains("slider=1.00", first);
        Assert.Equal("领取", Shown(first, "Text"));
        Assert.Equal("恭喜获得200金币", Shown(Block(s[1], "DoubleReceiptPanel"), "Tittle"));
        // After it is claimed, the task that was at row 0 is printed at row 3. Claimed tasks sort
        // after the unfinished ones, as InProcess checks.
        Assert.Equal("已领取", Shown(Block(s[1], "TaskScroll", "3"), "Text"));
        // The achievement list replaces the task list, so no TaskScroll remains in the print.
        Assert.Null(Block(s[2], "TaskScroll"));
        Assert.Equal("解锁2级猫咪", Shown(Block(s[2], "AchievementScroll", "0"), "Tittle"));
        Assert.Equal("领取", Shown(Block(s[2], "AchievementScroll", "0"), "Text"));
        Assert.Equal("未完成", Shown(Block(s[2], "AchievementScroll", "1"), "Text"));
        Assert.Equal("恭喜获得40金币", Shown(Block(s[3], "DoubleReceiptPanel"), "Tittle"));
        Assert.Equal("340", Gold(s[3]));   // 100 for the new cat + 200 + 40
    }

    [Fact]
    public void Job14_ShopListsTheCatsAndSellsTheUnlockedOnesForCoins()
    {
        const string Row = "ShopScroll/Viewport/Content/";
        // Each pair drags a later row's view onto one about seven rows earlier, with a second's
        // wait per drag. After five drags, row 29 is in the print.
        string drags = string.Concat(new[] { (7, 0), (14, 7), (20, 13), (26, 19), (29, 22) }.Select(d => "drag " + Row + d.Item1 + " " + Row + d.Item2 + "; wait 1; "));
        // Only the first buy succeeds. Row 0 (level 1) costs 100, so the coins go from 500 to 400
        // and its price rises to 107. Row 1 is the locked level 2.
        string[] s = Play(Boot + "click ShopBut; screen; click ShopScroll/Viewport/Content/0/BuyBut; click ShopScroll/Viewport/Content/1/BuyBut; screen; " + drags + "screen");
        string[] names = { "小橘猫", "狸花猫", "三花猫", "奶牛猫" };
        for (int i = 0; i < names.Length; i++) Assert.Equal(names[i], Shown(Block(s[0], "ShopScroll", i.ToString()), "Name"));
        // The Lock object appears only under rows whose cat level is not yet unlocked.
        Assert.DoesNotContain("Lock", Block(s[0], "ShopScroll", "0"));
        Assert.Contains("Lock", Block(s[0], "ShopScroll", "1"));
        Assert.Equal("花费100爱心", Shown(Block(s[0], "ShopScroll", "0"), "Price"));
        Assert.Equal("花费107爱心", Shown(Block(s[1], "ShopScroll", "0"), "Price"));
        Assert.Equal("1", Shown(Block(s[1], "Slot0"), "LevelText"));
        Assert.Equal("", Shown(Block(s[1], "Slot1"), "LevelText"));   // the locked level 2 was not bought
        Assert.Equal("400", Coins(s[1]));
        // The last shown row dragged onto the first shown one until the rows stop changing: the list's end
        string last = Block(s[2], "ShopScroll", "29");
        // The top row's price uses the same K/M/T shortening that the arithmetic tests check for
        // TransformationCoin("108000000000000", 2).
        Assert.Equal(("猫神", "Lv.30", "花费108.00T爱心"), (Shown(last, "Name"), Shown(last, "Level"), Shown(last, "Price")));
        Assert.Contains("Lock", last);
    }

    [Fact]
    public void Job15_PartTimeJobCountsDownCompletesAndIsClaimed()
    {
        // Job 0 takes 60 s. After 30 s it shows 0:30 left and a half-full slider. After 61 s it is
        // idle and claimable. Claiming gives 100 coins, taking 500 to 600; with no cats bought, no
        // income changes that.
        string[] s = Play(Boot + "click WorkingPartTime; screen; click WorkingPartTimeGrid/Viewport/Content/0/ToWork; wait 30; screen; "
            + "wait 31; screen; click WorkingPartTimeGrid/Viewport/Content/0/ToWork; screen");
        Assert.Equal("猫咪正在休息", Shown(Block(s[0], "WorkingPartTimePanel"), "WhatWork"));
        Assert.Equal("去打工", Shown(Block(s[0], "WorkingPartTimeGrid", "0"), "Text"));
        string working = Block(s[1], "WorkingPartTimePanel");
        Assert.Equal("洗盘子中", Shown(working, "WhatWork"));
        Assert.Equal("0:30", Shown(working, "CountDown"));
        Assert.Contains("slider=0.50", working);
        Assert.Equal("打工中", Shown(Block(working, "0"), "Text"));
        // Between the job's end and the claim, the countdown reads as idle while the row button
        // offers the claim.
        Assert.Equal("空闲中", Shown(Block(s[2], "WorkingPartTimePanel"), "CountDown"));
        Assert.Equal("领取", Shown(Block(s[2], "WorkingPartTimeGrid", "0"), "Text"));
        Assert.Equal("恭喜获得100爱心", Shown(Block(s[3], "LoveValueReward"), "Tittle"));
        Assert.Equal("去打工", Shown(Block(s[3], "WorkingPartTimeGrid", "0"), "Text"));
        Assert.Equal("600", Coins(s[3]));
    }

    [Fact]
    public void Job16_ProfileShowsGoldCoinsAndOpensInviteWithdrawalAndSettings()
    {
        // The profile's GetCoin opens the invite form, and SetUp and CashWithdrawal then open
        // their forms too. So s[1] holds all three forms, and closing the profile removes it in
        // s[2].
        string[] s = Play(Boot + Merge + "click CloseBut; click MainPanel/GetCoin; screen; click UserInterface/Bg/GetCoin; click SetUp; click CashWithdrawal; screen; click UserInterface/CloseBut; screen");
        string profile = Block(s[0], "UserInterface");
        // The 100 is the gold from the level-2 unlock done by Merge.
        Assert.Equal("100", Shown(profile, "CurrentGoldCoins"));
        Assert.Equal("当前金币", Shown(profile, "CurrentGoldCoinsTittle"));
        Assert.Equal("ID:", Shown(profile, "UserId"));   // no server, no user ID yet
        foreach (string form in new[] { "InviteToGetGoldCoins", "SettingPanel", "CashWithdrawalPanel" }) Assert.NotNull(Block(s[1], form));
        Assert.Null(Block(s[2], "UserInterface"));
    }

    [Fact]
    public void Job17_InviteCodeFormOpensTakesInputAndCloses()
    {
        // `type InputField ABC123` fills the first InputField. The print shows its contents as
        // `[input "…"]`.
        string[] s = Play(Boot + "click MainPanel/GetCoin; click UserInterface/Bg/GetCoin; type InputField ABC123; screen; click InviteToGetGoldCoins/CloseBut; screen");
        string form = Block(s[0], "InviteToGetGoldCoins");
        Assert.Equal("填写邀请码", Shown(form, "Tittle"));
        Assert.Contains("[input \"ABC123\"]", form);
        Assert.Null(Block(s[1], "InviteToGetGoldCoins"));
        // Closing the invite form leaves the profile it was opened from on screen.
        Assert.NotNull(Block(s[1], "UserInterface"));
    }

    [Fact]
    public void Job20_SettingsShowPagesVersionAndClose()
    {
        string[] s = Play(Boot + "click MainPanel/GetCoin; click SetUp; screen; click CommonProblem; screen; click UserAgreement; screen; click PrivacyPolicy; screen; "
            + "click NewPanel/CloseBut; screen; click SettingPanel/CloseBut; screen");
        // The version text is compared with its inner spaces exactly as shown.
        Assert.Equal("当前版本           1.0", Shown(Block(s[0], "SettingPanel", "CurrentVersion"), "Text"));
        Assert.Null(Block(s[0], "NewPanel"));
        string[] pages = { "CommonProblem", "UserAgreement", "PrivacyPolicy" }, titles = { "常见问题", "用户协议", "隐私政策" };
        for (int i = 0; i < 3; i++)
        {
            string page = Block(s[i + 1], "NewPanel");
            Assert.Equal(titles[i], Shown(page, "Tittle"));
            // Each NewPanel print must contain exactly one of the three page objects, the one that
            // was clicked.
            Assert.Equal(new[] { pages[i] }, pages.Where(p => Block(page, p) != null));   // that page alone
        }
        Assert.Null(Block(s[4], "NewPanel"));
        // Closing NewPanel returns to the settings form, and a second close removes that too.
        Assert.NotNull(Block(s[4], "SettingPanel"));
        Assert.Null(Block(s[5], "SettingPanel"));
    }

    [Fact]
    public void Job21_HowToPlayOpensAndCloses()
    {
        string[] s = Play(Boot + "click HowToPlay; screen; click HowToPlayPanel/CloseBut; screen");
        // The how-to-play form is recognised by its background sprite.
        Assert.Contains("Image sprite=wanfabg", Block(s[0], "HowToPlayPanel"));
        Assert.Null(Block(s[1], "HowToPlayPanel"));
    }

    [Fact]
    public void Job22_TipsByRawTextAndByTextIdMoveAndCloseThemselves()
    {
        // 300 gold coins and no bound phone: buying the speed-up tells so in raw text; the video
        // speed-up ends with text 70047.
        string[] s = Play(Boot + Merge + "click CloseBut; click TaskBut; click TaskScroll/Viewport/Content/0/GetRewardBut; wait 3; click Close; click ReturnBut; "
            + "click AccelerateBut; click BuyAccelerate; screen; wait 3; screen; click VideoAccelerate; screen; wait 3; screen; "
            + "click AcceleratePanel/Bg/CloseBut; click LuckDrawBut; click CoinLuckDraw; screen");
        // 300 gold here is 100 for the new cat plus 200 for the first task.
        Assert.Equal("请先绑定手机号", Shown(Block(s[0], "TipsPanel"), "Text"));
        // After 3 s the raw-text tip has closed itself.
        Assert.Null(Block(s[1], "TipsPanel"));
        Assert.Equal("加速中，收益翻倍", Shown(Block(s[2], "TipsPanel"), "Text"));
        Assert.Null(Block(s[3], "TipsPanel"));
        Assert.Equal("请先绑定手机号", Shown(Block(s[4], "TipsPanel"), "Text"));   // the tip loaded before the lucky draw lies above it
        // Forms lists only the names on lines indented by exactly four spaces with nothing after
        // the name, so children of uilayer_1 that carry attributes are skipped. The last two must
        // be LuckDraw, then TipsPanel.
        Assert.Equal(new[] { "LuckDraw", "TipsPanel" }, Forms(s[4]).TakeLast(2));
    }

    [Fact]
    public void Job23_RewardFormsCountDownThreeSecondsAndVideoDoubles()
    {
        // Love value (coins) from a part-time job; no cats, so no income moves the coins.
        string[] s = Play(Boot + "click WorkingPartTime; click WorkingPartTimeGrid/Viewport/Content/0/ToWork; wait 61; click WorkingPartTimeGrid/Viewport/Content/0/ToWork; "
            + "screen; click LoveValueReward/Bg/Close; wait 1; screen; click VideoDoubling; screen; "
            + "click WorkingPartTimePanel/CloseBut; " + Merge + "click ChangeMaxCatPanel/Bg/CloseBut; click TaskBut; click TaskScroll/Viewport/Content/0/GetRewardBut; screen; wait 3; screen; click DoubleReceiptPanel/Bg/Close; screen; "
            + "click AchievementBut; click AchievementScroll/Viewport/Content/0/GetRewardBut; click VideoDoubling; screen");
        // The part-time job paid 100 coins (500 to 600) through the love-value form. That form
        // shows a video button and a close countdown starting at 3.
        string love = Block(s[0], "LoveValueReward");
        Assert.Contains("VideoDoubling sprite=rewardanniu", love);
        Assert.Equal("3", Shown(Block(love, "Close"), "Text"));
        Assert.Equal("600", Coins(s[0]));
        // Close was clicked 1 s into the countdown and refused, so the form is still there showing
        // 2.
        Assert.Equal("2", Shown(Block(s[1], "LoveValueReward", "Close"), "Text"));   // not closed before the countdown ends
        Assert.Null(Block(s[2], "LoveValueReward"));
        // The video closes the form and pays the 100 again: 600 + 100 = 700.
        Assert.Equal("700", Coins(s[2]));
        string receipt = Block(s[3], "DoubleReceiptPanel");
        Assert.Equal("恭喜获得200金币", Shown(receipt, "Tittle"));
        // The exchange line shows the gold total after the claim: 100 for the new cat plus 200.
        Assert.Equal("300≈0.030元", Shown(receipt, "Exchange"));
        // Once the 3 s have passed, the Close button has no Text child left, meaning the countdown
        // is over.
        Assert.Null(Block(s[4], "DoubleReceiptPanel", "Close", "Text"));
        Assert.Null(Block(s[5], "DoubleReceiptPanel"));
        // Closing without the video keeps the gold at 300, with no doubling.
        Assert.Equal("300", Gold(s[5]));
        Assert.Null(Block(s[6], "DoubleReceiptPanel"));
        Assert.Equal("380", Gold(s[6]));   // 40 for the achievement, 40 more by video
    }

    [Fact]
    public void Job24_NewHighestCatFormRewardsShareOnceAndVideoOnce()
    {
        string[] s = Play(Boot + Merge + "screen; click ShareBut; screen; wait 3; click DoubleReceiptPanel/Bg/Close; click ShareBut; screen; click VideoBut; click VideoBut; screen; click CloseBut; screen");
        string form = Block(s[0], "ChangeMaxCatPanel");
        Assert.Equal("狸花猫", Shown(form, "CatName"));
        Assert.Contains("CatSprite sprite=02", form);
        Assert.Equal("解锁新猫咪奖励100金币", Shown(form, "RewardText"));
        Assert.Equal("100", Gold(s[0]));
        // The share reward is taken from the digits of the receipt title.
        int shared = int.Parse(Regex.Match(Shown(Block(s[1], "DoubleReceiptPanel"), "Tittle"), @"\d+").Value);
        Assert.InRange(shared, 50, 200);   // config 40038..40039
        Assert.Equal((100 + shared).ToString(), Gold(s[1]));
        Assert.Null(Block(s[2], "DoubleReceiptPanel"));   // the second share pays nothing
        Assert.Equal((100 + shared).ToString(), Gold(s[2]));
        // Two VideoBut clicks add 100 in all. After the first, the button shows the ShareCanot
        // sprite.
        Assert.Equal((200 + shared).ToString(), Gold(s[3]));   // one video reward only
        Assert.Contains("VideoBut sprite=ShareCanot", s[3]);
        Assert.Null(Block(s[4], "ChangeMaxCatPanel"));
    }

    [Fact]
    public void Job25_SoundButtonTurnsMusicAndEffectsOffAndOnAndIsSaved()
    {
        string data = GameRun.NewDataFolder();
        string[] s = Play(Boot + "screen; click AudioMag; screen", data);
        // While sound is on, AudioMag has no Image child. The click shows the sound-off mark,
        // sprite dagong.
        Assert.Null(Block(s[0], "AudioMag", "Image"));
        Assert.Contains("Image sprite=dagong", Block(s[1], "AudioMag"));
        // PlayerPrefs.txt holds one line per key: type letter, key and value, separated by tabs.
        // SoundMag 0 stands for sound off.
        Assert.Contains("i\tSoundMag\t0", File.ReadAllText(Path.Combine(data, "PlayerPrefs.txt")));
        s = Play(Boot + "screen; click AudioMag; screen", data);   // a restart keeps it off
        // On the restart the off mark is shown from the start, and a click turns sound on again
        // with SoundMag 1.
        Assert.NotNull(Block(s[0], "AudioMag", "Image"));
        Assert.Null(Block(s[1], "AudioMag", "Image"));
        Assert.Contains("i\tSoundMag\t1", File.ReadAllText(Path.Combine(data, "PlayerPrefs.txt")));
    }

    [Fact]
    public void Job26_FirstLoginTutorialLeadsThroughBuyMergeAndSellOnce()
    {
        string data = GameRun.NewDataFolder();
        // The screens come before any buy, after two buys, after the merge and form close, after a
        // third buy, and after dragging the new level-1 cat to BuyBut.
        string[] s = Play(Boot + "screen; click BuyBut; click BuyBut; screen; drag Slot0 Slot1; wait 1; click CloseBut; screen; click BuyBut; screen; drag Slot0 BuyBut; screen", data);
        string[] tips = { "点击这里购买猫咪", "把两只相同的猫咪拖到一起合成", "点击这里购买猫咪", "把低级猫咪拖到这里回收" };
        for (int i = 0; i < tips.Length; i++)
        {
            Assert.Equal(tips[i], Shown(s[i], "NoviceTips"));
            Assert.NotNull(Block(s[i], "NoviceMask"));
            Assert.NotNull(Block(s[i], "Hand"));
        }
        foreach (string part in new[] { "NoviceTips", "NoviceMask", "Hand" }) Assert.Null(Block(s[4], part));
        // Same data folder, so a second start skips the tutorial.
        Assert.Null(Block(Play(Boot + "screen", data)[0], "NoviceTips"));   // not again on the next start
    }

    [Fact]
    public void Job27_FireworksAndTheMergeEffectAppear()
    {
        string[] s = Play(Boot + "click BuyBut; click BuyBut; drag Slot0 Slot1; wait 0.5; screen; wait 2; screen; "
            + string.Concat(Enumerable.Repeat("wait 1; screen; ", 30)));
        // The merge effect is under Slot0 half a second after the merge and gone 2 s later.
        Assert.NotNull(Block(s[0], "Slot0", "feijian_ef"));
        Assert.Null(Block(s[1], "Slot0", "feijian_ef"));   // AutoDestroy takes it away
        // Screens with no YanhuaPos count as no fireworks. Any of fx_yanhua02 to 05 within the
        // next 30 s passes.
        Assert.Contains(s.Skip(2), x => Regex.IsMatch(Block(x, "YanhuaPos") ?? "", "fx_yanhua0[2-5]"));
    }

    [Fact]
    public void Job28_CatsAndCoinsAreKeptInFileAndPlayerPrefsAcrossARestart()
    {
        string data = GameRun.NewDataFolder();
        // Two level-1 cats cost 100 + 107, leaving 293. Ten minutes of their income follow.
        Play(Boot + "click BuyBut; click BuyBut; wait 600", data);   // long enough for the save thread's pass
        string file = File.ReadAllText(Path.Combine(data, "userdata.dat"));
        // The save file and PlayerPrefs both hold the slot list, in their own formats: `key#value`
        // lines in the file, tab-separated lines in PlayerPrefs.
        Assert.Contains("CatDate#1_1_0_0_0_0_0_0_0_0_0_0", file);
        Assert.Contains("s\tCatDate\t1_1_0_0_0_0_0_0_0_0_0_0", File.ReadAllText(Path.Combine(data, "PlayerPrefs.txt")));
        string after = Play(Boot + "screen", data)[0];
        Assert.Equal("1", Shown(Block(after, "Slot0"), "LevelText"));
        Assert.Equal("1", Shown(Block(after, "Slot1"), "LevelText"));
        string coins = Regex.Match(file, @"CoinNum#(\d+)").Groups[1].Value;
        Assert.True(int.Parse(coins) > 500);   // 293 left after buying, then ten minutes of income
        // The restored coins equal the file's CoinNum, so the restart read the file.
        Assert.Equal(coins, Coins(after));
    }

    // ---- rules the jobs rest on ----

    [Fact]
    public void ClaimedAndUnfinishedTasksPayNothingWhenClicked()
    {
        // The first claim moves the task to row 3 as claimed. The next clicks hit that claimed row
        // and the new row 0, which is unfinished.
        string[] s = Play(Boot + Merge + "click CloseBut; click TaskBut; click TaskScroll/Viewport/Content/0/GetRewardBut; wait 3; click Close; "
            + "click TaskScroll/Viewport/Content/3/GetRewardBut; click TaskScroll/Viewport/Content/0/GetRewardBut; screen");
        Assert.Equal("已领取", Shown(Block(s[0], "TaskScroll", "3"), "Text"));
        Assert.Equal("未完成", Shown(Block(s[0], "TaskScroll", "0"), "Text"));
        Assert.Null(Block(s[0], "DoubleReceiptPanel"));
        // Gold is still 100 + 200, so neither later click paid.
        Assert.Equal("300", Gold(s[0]));
    }

    [Fact]
    public void ShopTellsWhenCoinsAreShortAndPlacesNoCat()
    {
        string buy = "click ShopScroll/Viewport/Content/0/BuyBut; ";
        // 500 - 100 - 107 - 114 - 122 leaves 57, less than the fifth price of 131.
        string[] s = Play(Boot + "click ShopBut; " + buy + buy + buy + buy + "screen; " + buy + "screen");   // 100+107+114+122, then 131 > what is left
        Assert.Null(Block(s[0], "TipsPanel"));
        Assert.Equal("1", Shown(Block(s[1], "Slot3"), "LevelText"));
        // The refused buy placed no cat in the next slot, Slot4.
        Assert.Equal("", Shown(Block(s[1], "Slot4"), "LevelText"));
        Assert.Equal("爱心不足", Shown(Block(s[1], "TipsPanel"), "Text"));
    }

    [Fact]
    public void OnlyOnePartTimeJobRunsAndAGoldCoinJobPaysThroughTheReceiptForm()
    {
        string job = "click WorkingPartTimeGrid/Viewport/Content/";
        // Job 1 is started first, so the click on job 0 is refused. After 181 s, job 1's button
        // claims its pay.
        string[] s = Play(Boot + "click WorkingPartTime; " + job + "1/ToWork; " + job + "0/ToWork; screen; wait 181; " + job + "1/ToWork; screen");
        Assert.Equal("已经有猫咪在打工了", Shown(Block(s[0], "TipsPanel"), "Text"));
        Assert.Equal("发传单中", Shown(Block(s[0], "WorkingPartTimePanel"), "WhatWork"));
        Assert.Equal("去打工", Shown(Block(s[0], "WorkingPartTimeGrid", "0"), "Text"));
        // This job pays 50 gold, and it arrives through the same receipt form as task rewards.
        Assert.Equal("恭喜获得50金币", Shown(Block(s[1], "DoubleReceiptPanel"), "Tittle"));
        Assert.Equal("50", Gold(s[1]));
    }

    // The save file wins over PlayerPrefs, unless it lacks its start and end lines.
    [Theory]
    [InlineData("AAAAAAA#startData\r\nCatDate#3_0_0_0_0_0_0_0_0_0_0_0\r\nzzzzzzz#endData", "3", "")]
    [InlineData("CatDate#3_0_0_0_0_0_0_0_0_0_0_0", "1", "1")]
    public void SaveFileIsReadBeforePlayerPrefsWhenFramed(string file, string slot0, string slot1)
    {
        string data = GameRun.NewDataFolder();
        // This leaves two level-1 cats in PlayerPrefs. The save file written by that run is then
        // replaced by the test's own text.
        Play(Boot + "click BuyBut; click BuyBut", data);
        File.WriteAllText(Path.Combine(data, "userdata.dat"), file);
        string after = Play(Boot + "screen", data)[0];
        // Framed file: Slot0 is 3 and Slot1 is empty, both from the file. Unframed file: both
        // slots are 1, from PlayerPrefs.
        Assert.Equal(slot0, Shown(Block(after, "Slot0"), "LevelText"));
        Assert.Equal(slot1, Shown(Block(after, "Slot1"), "LevelText"));
    }

    // Calls no typed command reaches (the game never shows NoviceTutorialPanel) and the rules
    // behind the lists, in the engine stand-in's one scene.
    [Collection("engine")]
    public class InProcess
    {
        [Fact]
        public void TaskStatesSortClaimableThenUnfinishedThenClaimed()
        {
            // Each InProcess test begins with Player.Reset, because the engine collection shares
            // one scene.
            Player.Reset();
            // A TimeMag must exist before ThisTimeDay can give the day suffix that the daily keys
            // carry.
            new GameObject("Time").AddComponent<TimeMag>();
            string day = TimeMag.GetInstance.ThisTimeDay();
            UserFileData u = UserFileData.GetInstance();
            string[] keys = { "SignInThisDay" + day, "LuckyDrawTimes" + day, "SynthesisCatTimes" + day, "upgradeCatTimes" + day, "UnLockLevelOfCat_2", "UnLockLevelOfCat_3" };
            // Sign-in done once, 2 lucky draws, 12 merges, no upgrades, and levels 2 and 3
            // unlocked. Keys 0 and 4 are then marked as claimed.
            int[] counts = { 1, 2, 12, 0, 1, 1 };
            try
            {
                for (int i = 0; i < keys.Length; i++) u.SetIntForKey(keys[i], counts[i]);
                u.SetBoolForKey(keys[0] + "Get", true);
                u.SetBoolForKey(keys[4] + "Get", true);
                Assert.True(DateManger.Getinstance().IsHaveFinishTask(1, out var tasks, out var none));
                Assert.Empty(none);
                // The order is claimable first, then the unfinished ones from most progress (2/3)
                // to least (0), then claimed last.
                Assert.Equal(new[] { "60003", "60002", "60004", "60001" }, tasks.Select(t => t.ID));
                var U = Teskdetial.FinishType.Unlocked;   // the code's name for unfinished
                Assert.Equal(new[] { Teskdetial.FinishType.Uncollected, U, U, Teskdetial.FinishType.HaveReceived }, tasks.Select(t => t.State));
                Assert.Equal(new[] { 1f, 2 / 3f, 0f, 1f }, tasks.Select(t => t.SpeedOfProgress));   // 12 of 10 shows as full
                Assert.True(DateManger.Getinstance().IsHaveFinishTask(2, out none, out var achievements));
                // Among achievements, the unlocked but unclaimed level comes first and the claimed
                // one comes last.
                Assert.Equal(new[] { "80003", "80004" }, achievements.Take(2).Select(t => t.ID));
                Assert.Equal(Teskdetial.FinishType.Uncollected, achievements[0].State);
                Assert.Equal(("80002", Teskdetial.FinishType.HaveReceived), (achievements[^1].ID, achievements[^1].State));
                u.SetBoolForKey(keys[2] + "Get", true);
                // Marking the one claimable task as claimed leaves no task to collect, so the call
                // returns false.
                Assert.False(DateManger.Getinstance().IsHaveFinishTask(1, out tasks, out none));   // nothing left to claim
            }
            finally
            {
                // The counts go back to 0 and the claims to false even when an assertion failed,
                // so later tests in the shared data start clean.
                foreach (string k in keys) { u.SetIntForKey(k, 0); u.SetBoolForKey(k + "Get", false); }
            }
        }

        // Quitting ends the save thread once it has written what was left; the next start reads
        // the file back, a value holding the separator whole and one holding a line break no harm.
        [Fact]
        public void QuitWritesTheSaveFileAndTheNextStartReadsItBack()
        {
            Player.Reset();
            UserFileData u = UserFileData.GetInstance();
            // The value contains the `#` that the save file uses between key and value. It must
            // come back whole.
            u.SetStringForKey("LoginName", "小猫#1");
            u.SetStringForKey("GameName", "猫咪\r\n合成");
            // A lone `quit` command is fed to the player, and its output is discarded.
            Player.Run(new StringReader("quit"), TextWriter.Null, false);
            UserFileData next = UserFileData.GetInstance();
            // After quitting, GetInstance gives a new object, which has read the file written at
            // quit.
            Assert.NotSame(u, next);
            Assert.Equal("小猫#1", next.GetStringForKey("LoginName"));
        }

        [Fact]
        public void SoundPlaysByAudioTableIdAndBothSwitchesStopAndRestart()
        {
            Player.Reset();
            SoundManager sound = SoundManager.Instance;
            sound.PlayMusic(110001);
            // The music plays on the manager's only AudioSource, looping.
            AudioSource music = sound.GetComponents<AudioSource>().Single();
            Assert.Equal(("bgm", true, true), (music.clip.name, music.loop, music.isPlaying));
            AudioSource effect = sound.PlayAudioOnce(110007);
            Assert.Equal(("goumai", true), (effect.clip.name, effect.isPlaying));
            // For an ID missing from the audio table, PlayAudioOnce returns null instead of a
            // source.
            Assert.Null(sound.PlayAudioOnce(119999));   // not in the table
            sound.SetMusicActive(false);
            sound.SetSoundActive(false);
            Assert.False(music.isPlaying);
            Assert.False(effect.isPlaying);
            // While effects are off, PlayAudioOnce returns null.
            Assert.Null(sound.PlayAudioOnce(110002));
            sound.SetMusicActive(true);
            sound.SetSoundActive(true);
            // Turning music back on restarts the same source. Effects play again by ID.
            Assert.True(music.isPlaying);
            Assert.Equal("click", sound.PlayAudioOnce(110002).clip.name);
        }

        [Fact]
        public void SoundCallbackWaitsForItsOwnSoundAndMayPlayAnother()
        {
            Player.Reset();
            SoundManager sound = SoundManager.Instance;
            var errors = new System.Collections.Generic.List<string>();
            // Warnings, errors, asserts and exceptions are collected; plain logs are not.
            void Log(string text, string stack, LogType type) { if (type != LogType.Log) errors.Add(text); }
            Application.logMessageReceived += Log;
            int ended = 0;
            // Each end plays the next effect with the same callback, until three ends have been
            // counted: the first sound and two chained ones.
            void Next() { if (++ended < 3) sound.PlayAudioOnce(110003, Next); }   // another sound, then the same again
            sound.PlayAudioOnce(110002);
            sound.PlayAudioOnce(110002, Next, 1, true);
            // One frame is not enough for any sound to end.
            Player.Step();
            Assert.Equal(0, ended);   // the replaced click does not end the new one
            // Within 0.6 s the whole chain has finished, without logging any error or warning.
            Player.Wait(0.6f);
            Application.logMessageReceived -= Log;
            Assert.Equal(3, ended);
            Assert.Empty(errors);
        }

        // A list of 200 x 200 cells, as the shop's ShopScroll under its panel.
        static UIWarpContent WarpList(UIWarpContent.Arrangement arrangement, int perLine, int lines)
        {
            // The list sits in a ScrollRect under a Panel, with the path Viewport to Content. Its
            // item prefab is a bare RectTransform.
            GameObject scroll = new GameObject("List", typeof(RectTransform), typeof(UnityEngine.UI.ScrollRect));
            scroll.transform.SetParent(new GameObject("Panel").transform, false);
            GameObject viewport = new GameObject("Viewport", typeof(RectTransform)), content = new GameObject("Content", typeof(RectTransform));
            viewport.transform.SetParent(scroll.transform, false);
            content.transform.SetParent(viewport.transform, false);
            UIWarpContent list = scroll.AddComponent<UIWarpContent>();
            (list.scrollRect, list.content, list.goItemPrefab) = (scroll.GetComponent<UnityEngine.UI.ScrollRect>(), (RectTransform)content.transform, new GameObject("Item", typeof(RectTransform)));
            (list.arrangement, list.maxPerLine, list.viewCount) = (arrangement, perLine, lines);
            return list;
        }

        /// <summary>
        /// Child views are printed as name@x,y and sorted as strings, so the comparison ignores
        /// sibling order.
        /// </summary>
        static string Views(UIWarpContent list) => string.Join(" ", Enumerable.Range(0, list.content.childCount).Select(i => list.content.GetChild(i))
            .Select(t => t.name + "@" + t.localPosition.x + "," + t.localPosition.y).OrderBy(v => v));

        [Fact]
        public void Job14_ListViewsFillTheirOwnCellsAndOneViewPerShownRowAfterADeleteOrARefresh()
        {
            Player.Reset();
            UIWarpContent across = WarpList(UIWarpContent.Arrangement.Horizontal, 2, 2), down = WarpList(UIWarpContent.Arrangement.Vertical, 2, 2);
            across.Init(3);
            down.Init(3);
            // Horizontal with 2 per line fills a column first: 0 and 1 stack down at x=100, and 2
            // starts the next column at x=300. Centres sit 100 from each edge of a 200 cell.
            // Vertical fills a row first.
            Assert.Equal("0@100,-100 1@100,-300 2@300,-100", Views(across));
            Assert.Equal("0@100,-100 1@300,-100 2@100,-300", Views(down));
            UIWarpContent rows = WarpList(UIWarpContent.Arrangement.Vertical, 1, 3);
            rows.Init(6);
            // With 6 rows and 3 shown, deleting row 1 still leaves exactly three views, at rows 0
            // to 2.
            rows.DelItem(1);
            Assert.Equal("0@100,-100 1@100,-300 2@100,-500", Views(rows));
            rows.Init(5);
            Player.Step();
            // After Init(5) and one frame, there are still three views, not duplicates.
            Assert.Equal("0@100,-100 1@100,-300 2@100,-500", Views(rows));
        }

        [Fact]
        public void TutorialMaskLetsClicksThroughOnlyOnItsTarget()
        {
            Player.Reset();
            UIManager.GetInstance().ShowUIForms("HowToPlayPanel", "uilayer_1");
            UIManager.GetInstance().ShowUIForms("NoviceTutorialPanel", "uilayer_1");
            // The target is given a 200 by 100 size, so its half-extents are 100 by 50.
            GameObject target = GameObject.Find("HowToPlayPanel").transform.Find("CloseBut").gameObject;
            target.GetComponent<RectTransform>().sizeDelta = new Vector2(200, 100);
            Transform panel = NoviceTutorialPanelMag.Instance.transform;
            EventPenetrate mask = panel.Find("Bg").GetComponent<EventPenetrate>();
            // 300 to the right is outside the target's 100 half-width.
            Vector2 on = target.transform.position, off = on + new Vector2(300, 0);
            // While the mask has no target, it blocks clicks everywhere.
            Assert.True(mask.IsRaycastLocationValid(on, null));   // no target yet: the mask takes every click
            NoviceTutorialPanelMag.Instance.CreateRectangleMask(target, "70074");
            Assert.True(panel.Find("Bg").gameObject.activeSelf);
            // The tutorial text comes from text ID 70074, and the hand is placed on the target.
            Assert.Equal("点击这里购买猫咪", panel.Find("detailed").GetComponent<UnityEngine.UI.Text>().text);
            Assert.Equal(target.transform.position, panel.Find("Hand").position);
            Assert.False(mask.IsRaycastLocationValid(on, null));
            // `false` here means the mask lets the click through. (99, 49) from the centre is
            // still inside the 100 by 50 half-extents.
            Assert.False(mask.IsRaycastLocationValid(on + new Vector2(99, 49), null));
            Assert.True(mask.IsRaycastLocationValid(off, null));
            // CloseThis hides the whole tutorial panel.
            NoviceTutorialPanelMag.Instance.CloseThis();   // no hand move started yet
            Assert.False(panel.gameObject.activeSelf);
            NoviceTutorialPanelMag.Instance.CreateRectangleMask(target, Vector2.zero, new Vector2(100, 0), "70074");
            // The second mask's hand move replaces the first. CloseThis then has to stop it, so
            // the hand stays put through the half-second wait.
            NoviceTutorialPanelMag.Instance.CreateRectangleMask(target, Vector2.zero, new Vector2(0, 100), "70074");
            NoviceTutorialPanelMag.Instance.CloseThis();
            Vector3 hand = panel.Find("Hand").position;
            Player.Wait(0.5f);
            Assert.Equal(hand, panel.Find("Hand").position);   // no earlier hand move goes on
        }
    }
}
