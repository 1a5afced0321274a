// The jobs that need the game's servers, each played from the start against the server stand-in
// (stubs/Server) started by the test on a loopback port, and the rules and error paths under them.
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Net.Http;
using System.Security.Cryptography;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;
using Xunit;

// The server stand-in as a process of the test: its console is kept (requests, SMS codes).
public sealed class ServerStandIn : IDisposable
{
    readonly Process process;
    /// <summary>
    /// Every console line after the first, appended by the reader thread; all reads and writes lock
    /// on this list.
    /// </summary>
    readonly List<string> lines = new List<string>();
    /// <summary>
    /// How many SMS code lines NextCode has already returned, so each code is handed out once and
    /// in the order the server printed them.
    /// </summary>
    int codesTaken;
    /// <summary>
    /// Taken from the first console line, from its first "http" to the end; whatever precedes it is
    /// dropped.
    /// </summary>
    public readonly string Url;

    public ServerStandIn() : this(new string[0]) { }
    internal ServerStandIn(params string[] settings) // "NAME=value"
    {
        // Standard output is redirected so the first line can give the URL and the later lines can
        // be kept for Count and NextCode.
        var info = new ProcessStartInfo("dotnet") { RedirectStandardOutput = true };
        info.ArgumentList.Add(Path.Combine(AppContext.BaseDirectory, "Server.dll"));
        info.ArgumentList.Add("--port");
        // Port 0 leaves the choice of a free port to the system, which is why the URL has to be
        // read back from the console.
        info.ArgumentList.Add("0");
        // The defaults are set before the caller's settings are applied, so a setting such as
        // SERVER_UPDATE_DIR=dir replaces them.
        info.Environment["SERVER_UPDATE_DIR"] = Path.Combine(AppContext.BaseDirectory, "update");
        // The withdrawal test expects a withdrawal at this amount to go to review.
        info.Environment["SERVER_REVIEW_AMOUNT"] = "50000";
        info.Environment["SERVER_DATA_PATH"] = GameRun.NewDataFolder();
        // The name is the text before the first '=' and the value is everything after it, so
        // "A=b=c" sets A to "b=c".
        foreach (string s in settings) info.Environment[s.Split('=')[0]] = s.Substring(s.IndexOf('=') + 1);
        process = Process.Start(info);
        // Blocks until the server prints its first line; if output ends first, the empty string
        // has no "http", IndexOf gives -1 and the Substring below throws, failing the constructor.
        string first = process.StandardOutput.ReadLine() ?? "";
        Url = first.Substring(first.IndexOf("http"));
        // A background thread, so it cannot keep the test process alive; it reads until the stream
        // ends when the process exits.
        new Thread(() => { for (string l; (l = process.StandardOutput.ReadLine()) != null;) lock (lines) lines.Add(l); }) { IsBackground = true }.Start();
    }

    // Lines holding `what`, once there are `expected` of them (waiting up to 5 s for the console).
    public int Count(string what, int expected = 0)
    {
        // Polls every 50 ms; the check at i == 100 is the 101st, about 5 s after the first.
        for (int i = 0; ; i++, Thread.Sleep(50))
            lock (lines)
            {
                int n = lines.Count(l => l.Contains(what));
                // Returns as soon as the count reaches `expected` (at once for 0), otherwise the
                // count found after the full wait; asking for one more than the count expected
                // makes the wait run out, so the result shows that no further line came.
                if (n >= expected || i == 100) return n;
            }
    }

    // The next SMS code the server printed (the player reads it off the phone).
    public string NextCode()
    {
        // Up to 200 tries at 50 ms each, about 10 s, before giving up.
        for (int i = 0; i < 200; i++, Thread.Sleep(50))
            lock (lines)
            {
                var codes = lines.Where(l => l.StartsWith("SMS code for ")).ToList();
                // Codes are taken by position among all code lines, so a code printed for another
                // test of the class is returned before a later one; the code is the second part of
                // the line split at ": ".
                if (codes.Count > codesTaken) return codes[codesTaken++].Split(": ")[1];
            }
        throw new TimeoutException("no SMS code");
    }

    /// <summary>
    /// Kill throws InvalidOperationException when the process has already exited; that case is
    /// ignored so Dispose still releases the handle.
    /// </summary>
    public void Dispose() { try { process.Kill(true); } catch (InvalidOperationException) { } process.Dispose(); }
}

public class ServerJobsTests : IClassFixture<ServerStandIn>
{
    readonly ServerStandIn server;
    public ServerJobsTests(ServerStandIn server) { this.server = server; }

    // Plays the start; "@sms" is typed as the next SMS code. srv null: the README's start, which
    // starts its own server.
    static GameRun Play(string data, string commands, ServerStandIn srv) =>
        GameRun.Play(data, commands, srv?.Url ?? GameRun.OwnServer, c => c.Contains("@sms") ? c.Replace("@sms", srv.NextCode()) : c);

    GameRun Play(string data, string commands) => Play(data, commands, server);

    static string[] Screens(GameRun run) => run.Screens;

    static string Bind(string mobile) =>
        "click GetCoin; click CashWithdrawal; click BindImmediately; type Phone " + mobile + "; click GetCode; wait 1; type Code @sms; click Bind; wait 0.5";

    /// <summary>
    /// Each line of PlayerPrefs.txt is tab-separated with the URI-escaped key in the second field
    /// and value in the third; a repeated key makes ToDictionary throw.
    /// </summary>
    static Dictionary<string, string> Saved(string data) =>
        File.ReadAllLines(Path.Combine(data, "PlayerPrefs.txt")).Select(l => l.Split('\t'))
            .ToDictionary(f => Uri.UnescapeDataString(f[1]), f => Uri.UnescapeDataString(f[2]));

    // A request of the game's protocol under the session and DES key that the game saved from init;
    // returns the decrypted answer.
    static string Api(ServerStandIn srv, string data, string name, string body)
    {
        var saved = Saved(data);
        using DES des = DES.Create();
        // DES takes an 8-byte key and IV, so the saved DesKey and DesIv must each be 8 ASCII
        // characters.
        des.Key = Encoding.ASCII.GetBytes(saved["DesKey"]);
        des.IV = Encoding.ASCII.GetBytes(saved["DesIv"]);
        // The body is pasted into the JSON unescaped, so callers must pass valid JSON such as
        // "{}".
        byte[] plain = Encoding.UTF8.GetBytes("{\"head\":{\"token\":\"" + saved["Token"] + "\"},\"body\":" + body + "}");
        // CBC with the default PKCS7 padding; the ciphertext is Base64-encoded and then
        // URI-escaped.
        string cipher = Uri.EscapeDataString(Convert.ToBase64String(des.EncryptCbc(plain, des.IV)));
        var request = new HttpRequestMessage(HttpMethod.Post, srv.Url + "/app/game/" + name)
        { Content = new StringContent("{\"session_id\":\"" + saved["SessionId"] + "\",\"data\":\"" + cipher + "\"}") };
        // The request goes to the loopback URL yet names the game's API host in its Host header.
        request.Headers.Host = "game-api.example";
        using var http = new HttpClient();
        // A synchronous send; the answer body is read as Base64 ciphertext under the same key and
        // IV.
        string answer = http.Send(request).Content.ReadAsStringAsync().Result;
        return Encoding.UTF8.GetString(des.DecryptCbc(Convert.FromBase64String(answer), des.IV));
    }

    // A player who has played a first session (its save uploaded), optionally bound a phone, and holds
    // gold coins on the server.
    string Account(int gold, string mobile = null)
    {
        string data = GameRun.NewDataFolder();
        // Eight seconds for the start, the bind if a phone is given, then twelve more so the first
        // session's save is uploaded.
        Play(data, "wait 8; " + (mobile != null ? Bind(mobile) + "; " : "") + "wait 12");
        // With gold 0 no exchange is sent; otherwise trans_type 2 credits `gold` coins and 40000
        // is the success code.
        if (gold > 0)
            Assert.Contains("\"responseCode\":\"40000\"", Api(server, data, "exchange", "{\"amount\":\"" + gold + "\",\"trans_type\":\"2\"}"));
        return data;
    }

    [Fact]
    public void ReadmeStartUpdatesRunsTheLuaScriptAndGoesOnToTheGame()
    {
        string data = GameRun.NewDataFolder();
        // A null server makes GameRun start its own, as the README's start does.
        GameRun run = Play(data, "wait 8; screen", null);
        Assert.Contains("GET image.update-host.example/smallGame/resources/luascripts.unity.assetbundle -> 200", run.Log);
        Assert.Contains("LUA: hello from the update", run.Log);
        Assert.Contains("BuyBut", Screens(run)[0]);
    }

    [Fact]
    public void ChangedFilesAndANewerVersionDownloadTheAppPackage()
    {
        string dir = GameRun.NewDataFolder(), data = GameRun.NewDataFolder(), res = "https://image.update-host.example/smallGame/resources/";
        // Builds DllVersion.csv: a header and three rows, where the app row's MD5 column carries
        // the version; Table("b1", "1.01") gives the row "10034,app_0002.apk,1.01,1,...".
        string Table(string bundleMd5, string version) => "ID,File,MD5,SizeKB,Url\n10001,luascripts.unity.assetbundle," + bundleMd5 + ",1," + res
            + "luascripts.unity.assetbundle\n10002,notes.txt,n1,1," + res + "notes.txt\n10034,app_0002.apk," + version + ",1,https://downloads.example/update/app_0002.apk\n";
        // The bundle and the app package are copied from the build output, so the first start is
        // served the real update files.
        foreach (string f in new[] { "luascripts.unity.assetbundle", "app_0002.apk" }) File.Copy(Path.Combine(AppContext.BaseDirectory, "update", f), Path.Combine(dir, f));
        File.WriteAllText(Path.Combine(dir, "notes.txt"), "notes");
        File.WriteAllText(Path.Combine(dir, "DllVersion.csv"), Table("b1", "1.01"));
        using var srv = new ServerStandIn("SERVER_UPDATE_DIR=" + dir);
        // The first start fetches every listed file.
        Assert.Contains("LUA: hello from the update", Play(data, "wait 3", srv).Log);

        // The next version: a changed script bundle, an unchanged file, the version row naming 1.02.
        using (var zip = new ZipArchive(File.Create(Path.Combine(dir, "luascripts.unity.assetbundle")), ZipArchiveMode.Create))
        using (var w = new StreamWriter(zip.CreateEntry("hello.lua").Open())) w.Write("print('version two')");
        // "b2" differs from the recorded "b1" while notes.txt keeps "n1", and the app row now
        // names 1.02.
        File.WriteAllText(Path.Combine(dir, "DllVersion.csv"), Table("b2", "1.02"));
        GameRun run = Play(data, "wait 3; screen", srv);
        Assert.Equal(2, srv.Count("luascripts.unity.assetbundle -> 200", 2));
        // notes.txt is fetched only once because its MD5 is unchanged.
        Assert.Equal(1, srv.Count("notes.txt -> 200", 1));
        Assert.Equal(File.ReadAllBytes(Path.Combine(dir, "luascripts.unity.assetbundle")), File.ReadAllBytes(Path.Combine(data, "luascripts.unity.assetbundle")));
        // The downloaded app package is stored as cat.apk.
        Assert.Equal(File.ReadAllBytes(Path.Combine(dir, "app_0002.apk")), File.ReadAllBytes(Path.Combine(data, "cat.apk")));
        Assert.Contains("not running on Android", run.Log);
        Assert.Contains("State \"正在下载最新版本\"", Screens(run)[0]);
        // The new version is recorded once the package is downloaded.
        Assert.Equal("1.02", Saved(data)["APK_Version"]);
    }

    [Fact]
    public void FailedDownloadsAreNotRecordedAndANewerVersionIsFetchedWhenTheFilesAreCurrent()
    {
        string dir = GameRun.NewDataFolder(), data = GameRun.NewDataFolder();
        // The app row with the version filled in through string.Format.
        string app = "10034,app_0002.apk,{0},1,https://downloads.example/update/app_0002.apk\n";
        using var srv = new ServerStandIn("SERVER_UPDATE_DIR=" + dir);
        // A listed file and the app package that the host lacks.
        File.WriteAllText(Path.Combine(dir, "DllVersion.csv"), "10002,notes.txt,n1,1,https://image.update-host.example/smallGame/resources/notes.txt\n" + string.Format(app, "1.01"));
        string screen = Screens(Play(data, "wait 0.5; screen", srv))[0];
        Assert.Contains("State \"资源文件下载失败\"", screen);
        // The failed download leaves no row for notes.txt in the game's local copy of the table.
        Assert.DoesNotContain("notes.txt", File.ReadAllText(Path.Combine(data, "localFile", "DllVersion.csv")));
        File.WriteAllText(Path.Combine(dir, "DllVersion.csv"), string.Format(app, "1.02"));
        // Now only the app row, naming 1.02, is listed.
        Play(data, "wait 1", srv);
        // Exactly one failed fetch of the app package.
        Assert.Equal(1, srv.Count("app_0002.apk -> 404", 1));
        // The failed package download leaves the recorded version at 1.01.
        Assert.Equal("1.01", Saved(data)["APK_Version"]);
    }

    [Fact]
    public void LoginTokenLoginAndCloudSaveRestoredOnTheNextStart()
    {
        string data = GameRun.NewDataFolder();
        // A first session with a free draw, ending with a long wait for the uploads.
        string log = Play(data, "wait 8; click BuyBut; click LuckDrawBut; click FreeAdmissionLuckDraw; wait 4; click ContinueBut; wait 12", null).Log;
        Assert.Contains("GET www.hko.gov.hk/cgi-bin/gts/time5a.pr -> 200", log);
        Assert.Contains("/init -> 40000", log);
        Assert.Contains("/login -> 40000", log);
        Assert.Contains("/addConfig -> 40000", log);
        var saved = Saved(data);

        // The next start, its own server again: the game's save, cats and gold coins are lost, the
        // key still holds and the saved token logs in; the cloud save and the server's total return.
        File.Delete(Path.Combine(data, "userdata.dat"));
        string prefs = Path.Combine(data, "PlayerPrefs.txt");
        // Drops the CatDate and ExchangeGoldCoins entries; the tabs around each name keep other
        // keys containing these words.
        File.WriteAllLines(prefs, File.ReadAllLines(prefs).Where(l => !l.Contains("\tCatDate\t") && !l.Contains("\tExchangeGoldCoins\t")));
        GameRun next = Play(data, "wait 8; screen; click GetCoin; screen", null);
        Assert.Contains("/checkToken -> 40000", next.Log);
        Assert.DoesNotContain("/login ->", next.Log);
        Assert.DoesNotContain("/init ->", next.Log);
        // The restored cat, which came only from the cloud save.
        Assert.Contains("DragImg sprite=01", next.Screens[0]);
        Assert.Contains("UserId \"ID:" + saved["UserId"] + "\"", next.Screens[1]);
        Assert.Contains("CurrentGoldCoins \"" + saved["ExchangeGoldCoins"] + "\"", next.Screens[1]);
    }

    [Fact]
    public void SpeedUpBoughtWithGoldCoinsOnceAPhoneIsBound()
    {
        // One thousand coins and no bound phone, so the first purchase must be refused.
        string data = Account(1000);
        string[] screens = Screens(Play(data, "wait 8; click AccelerateBut; click BuyAccelerate; wait 0.3; screen; click AcceleratePanel/Bg/CloseBut; "
            + Bind("13900139001") + "; click AccelerateBut; click BuyAccelerate; wait 0.3; screen; wait 2; screen"));
        Assert.Contains("\"请先绑定手机号\"", screens[0]);
        Assert.Contains("AssetsNumber \"1000\"", screens[0]);
        Assert.Contains("\"加速中，收益翻倍\"", screens[1]);
        // 1000 - 800: the speed-up costs 200 coins.
        Assert.Contains("AssetsNumber \"800\"", screens[1]);
        Assert.Contains("AccelerateBut sprite=Jisuzhong", screens[2]);
    }

    [Fact]
    public void PaidDrawCostsAHundredGoldCoinsAndAddsTheReward()
    {
        string data = Account(100, "13900139002");
        string[] screens = Screens(Play(data, "wait 8; click LuckDrawBut; click CoinLuckDraw; wait 5; screen; click ContinueBut; wait 0.3; screen"));
        Assert.Contains("AssetsNumber \"0\"", screens[0]);   // exactly the price is paid
        Assert.Contains("Frequency \"5次免费机会\"", screens[0]);   // and no free draw is used up
        // The reward shown by the draw, read from the screen.
        int reward = int.Parse(Regex.Match(screens[0], "RewardNum \"(\\d+)\"").Groups[1].Value);
        Assert.InRange(reward, 50, 299);
        // 0 + reward: the balance after the draw equals the reward.
        Assert.Contains("AssetsNumber \"" + reward + "\"", screens[1]);
    }

    [Fact]
    public void ProfileShowsTheCashValueByTheStoredRatio()
    {
        // 25000 coins give a value that needs three decimals at the ratio below.
        string data = Account(25000);
        string screen = Screens(Play(data, "wait 8; click GetCoin; screen"))[0];
        Assert.Equal("10000", Saved(data)["Ratio"]);
        Assert.Contains("CurrentGoldCoins \"25000\"", screen);
        // 25000 / 10000 = 2.5, shown with three decimals.
        Assert.Contains("AmountOfMoney \"2.500元\"", screen);
    }

    [Fact]
    public void WithdrawalChoosesFromTheTableAndWithdrawsThroughTheServer()
    {
        string data = Account(60000);
        string[] screens = Screens(Play(data, "wait 8; click GetCoin; click CashWithdrawal; screen; click ChoseGam/1; screen; "
            + "type Phone 13900139003; click GetCode; wait 1; type Code @sms; click Bind; wait 0.5; "
            + "click ChoseGam/3; wait 0.3; screen; click ChoseGam/1; click CashPushButton; wait 0.3; screen; click ChoseGam/1; screen; click ChoseGam/2; click CashPushButton; wait 0.3; screen"));
        Assert.Contains("Coin \"兑换:10000金币\"", screens[0]);
        Assert.Contains("Rmb \"100元\"", screens[0]);
        Assert.Contains("BindCellPhonePanel", screens[1]); // no bound phone: the choice asks for one
        Assert.DoesNotContain("BindImmediately", screens[2]);
        // ChoseGam/3 asks for 100000.
        Assert.Contains("\"金币不足\"", screens[2]); // 100000 asked of 60000
        Assert.Contains("\"提现成功\"", screens[3]);
        // ChoseGam/1 takes 10000 of 60000, leaving 50000.
        Assert.Contains("Num \"50000\"", screens[3]);
        Assert.DoesNotContain("CashPushButton", screens[4]); // a withdrawn amount is not chosen again
        Assert.Contains("\"审核中\"", screens[5]); // at the server's review amount
        Assert.Contains("Num \"0\"", screens[5]);
        // The server's own total agrees that the balance is spent.
        Assert.Contains("\"total_amount\":\"0\"", Api(server, data, "checkToken", "{}"));
    }

    [Fact]
    public void BindPhoneChecksTheNumberSendsACodeAndBindsWithIt()
    {
        string data = GameRun.NewDataFolder();
        // The first number has ten digits and is refused before any code is sent.
        string[] screens = Screens(Play(data, "wait 8; click GetCoin; click CashWithdrawal; click BindImmediately; type Phone 1390013900; click GetCode; wait 0.3; screen; "
            + "type Phone 13900139004; click GetCode; wait 0.5; screen; click GetCode; wait 0.5; screen; type Code 12345; click Bind; wait 0.5; screen; "
            + "type Code @sms; click Bind; click BuyBut; wait 0.5; screen")); // a cat bought: its upload leaves while the bind waits
        Assert.Contains("\"请输入正确的手机号\"", screens[0]);
        Assert.Contains("\"发送成功\"", screens[1]);
        // A second GetCode while the code is still valid.
        Assert.Contains("\"验证码已存在\"", screens[2]);
        // A code the server did not send.
        Assert.Contains("\"验证码错误\"", screens[3]);
        Assert.Contains("\"绑定成功\"", screens[4]);
        Assert.DoesNotContain("BindCellPhonePanel", screens[4]);
        Assert.DoesNotContain("BindImmediately", screens[4]);
    }

    [Fact]
    public void LoginRefusedIsTriedFiveTimes()
    {
        using var srv = new ServerStandIn("SERVER_KEY_LIFETIME=0"); // every call after init: 40001 key expired
        Play(GameRun.NewDataFolder(), "wait 8", srv);
        // Asking for six makes Count wait the full 5 s; a result of 5 shows no sixth attempt was
        // made.
        Assert.Equal(5, srv.Count("/login -> 40001", 6));
    }

    [Fact]
    public void InitAnsweredWithAnErrorLeavesTheLoginFreeAndAnErrorLoginStoresNoUser()
    {
        // A server whose time host answers and whose game API answers each call with HTTP 500.
        using var host = new LoopbackHost((method, path, body) =>
            path.EndsWith("time5a.pr") ? (200, "0=" + DateTimeOffset.UtcNow.ToUnixTimeMilliseconds()) : (500, "error"));
        GameRun.Play(GameRun.NewDataFolder(), "wait 8", host.Url);
        List<string> paths = host.Paths;
        // The recorded paths are read under a lock on the list.
        lock (paths)
        {
            Assert.Contains("/app/game/init", paths);
            Assert.Contains("/app/game/login", paths);          // init failed, yet the login goes out
            Assert.DoesNotContain("/app/game/queryConfig", paths); // the failed login is no success
        }
    }

    [Fact]
    public void ExpiredSmsCodeDoesNotBind()
    {
        // Codes expire at once, so the typed code is already stale when Bind is clicked.
        using var srv = new ServerStandIn("SERVER_CODE_LIFETIME=0");
        string data = GameRun.NewDataFolder();
        string screen = Screens(Play(data, "wait 8; click GetCoin; click CashWithdrawal; click BindImmediately; type Phone 13900139005; click GetCode; wait 1; "
            + "type Code @sms; click Bind; wait 0.5; screen", srv))[0];
        Assert.Contains("\"验证码已过期\"", screen);
        // The bind entry is still offered.
        Assert.Contains("BindImmediately", screen);
    }

    [Fact]
    public void KeyNearItsEndLeadsToANewInitWhoseKeyCarriesRequests()
    {
        using var srv = new ServerStandIn();
        string data = GameRun.NewDataFolder();
        Play(data, "wait 5", srv);
        var before = Saved(data);
        // Now plus 300 s.
        string soon = (DateTimeOffset.UtcNow.ToUnixTimeSeconds() + 300).ToString(); // within the 600 s the game keeps in hand
        // In each file that exists, the digits after key_expires followed by '#' or a tab are
        // replaced and the prefix is kept by ${1}, so "key_expires\t123" becomes "key_expires\t" +
        // soon.
        foreach (string f in new[] { "PlayerPrefs.txt", "userdata.dat" }.Select(f => Path.Combine(data, f)).Where(File.Exists))
            File.WriteAllText(f, Regex.Replace(File.ReadAllText(f), "(key_expires[#\\t])\\d+", "${1}" + soon));
        Play(data, "wait 5", srv);
        // The second start ran init again because of the near expiry.
        Assert.Equal(2, srv.Count("/init -> 40000", 2));
        Assert.NotEqual(before["SessionId"], Saved(data)["SessionId"]);
        // Api reads the new key and session saved by the second init.
        string answer = Api(srv, data, "checkToken", "{\"uid\":" + before["UserId"] + "}"); // DES both ways with the new key
        Assert.Contains("\"responseCode\":\"40000\"", answer);
        Assert.Contains("\"uid\":\"" + before["UserId"] + "\"", answer);
    }

    [Fact]
    public void DownloadButtonOfTheOpeningAdFetchesTheAppPackage()
    {
        string data = GameRun.NewDataFolder();
        // The opening ad's download button is clicked after 2.5 s.
        GameRun run = Play(data, "wait 2.5; click DownloadBut; wait 1");
        Assert.True(server.Count("GET downloads.example/update/app_0002.apk -> 200", 1) > 0);
        // Saved as app_update.apk, byte for byte the served package.
        Assert.Equal(File.ReadAllBytes(Path.Combine(AppContext.BaseDirectory, "update", "app_0002.apk")), File.ReadAllBytes(Path.Combine(data, "app_update.apk")));
        Assert.Contains("not running on Android", run.Log);
    }
}
