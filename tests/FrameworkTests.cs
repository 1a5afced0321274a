// The framework pieces beside the game (jobs 30-42), called in-process as their callers would, and
// the share demo through the start's second scene.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Security.Cryptography;
using System.Text;
using System.Threading.Tasks;
using CSVDemo;
using GameFrameWork;
using GameProject;
using SDKTools;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// The "engine" collection is defined in Engine.cs with parallelization off, so these tests never
/// overlap with the other engine tests over the shared scene and singletons.
/// </summary>
[Collection("engine")]
public class FrameworkTests
{
    // Test data read through Resources.Load lies in tests/Data, reached from src/Resources.
    const string Data = "../../tests/Data/";

    /// <summary>
    /// The bounds are inclusive on both sides: Near(50, x, 2) accepts any x from 48 to 52.
    /// </summary>
    static void Near(float expected, float actual, float within = 0.05f) => Assert.InRange(actual, expected - within, expected + within);

    [Fact]
    public void Tweens_MoveTheirValuesOverTheFramesAndCallBackOnceAtTheEnd()
    {
        Player.Reset();
        GameObject go = new GameObject("Tweened"), follower = new GameObject("Follower"), target = new GameObject("Target");
        target.transform.position = new Vector3(30, 40, 0);
        int done = 0;
        float value = -1;
        // TweenScale gets no callback, so the five callbacks that follow are the ones counted in
        // done.
        TweenScale.Begin(go, Vector3.one * 3, 1f);
        TweenPosition.Begin(go, new Vector3(100, 0, 0), 1f, () => done++);
        TweenAlpha.Begin(go, 0f, 1f, () => done++);
        TweenRotation.Begin(go, new Vector3(0, 0, 90), 1f, () => done++);
        TweenFloat.Begin(go, 0, 10, 1f, v => value = v, () => done++);
        TweenTransformPosition.Begin(follower, target.transform, 1f, () => done++);
        // Half of each one-second tween: scale goes 1→3, so about 2; x goes 0→100, so about 50;
        // alpha goes 1→0, so about 0.5; z rotation goes 0→90, so about 45; the float goes 0→10, so
        // about 5.
        Player.Wait(0.5f);
        Near(2, go.transform.localScale.x);
        Near(50, go.transform.localPosition.x, 2);
        Near(0.5f, go.GetComponent<CanvasGroup>().alpha);
        Near(45, go.transform.localRotation.eulerAngles.z, 2);
        Near(5, value, 0.2f);
        Assert.Equal(0, done);
        // Together with the first wait this is 1.1 s, past every tween's end, so each one must
        // have finished and called back.
        Player.Wait(0.6f);
        // Assert.Equal goes through Vector3.Equals, which compares each component exactly rather
        // than within == tolerance, so the tween must land exactly on its end value.
        Assert.Equal(new Vector3(3, 3, 3), go.transform.localScale);
        Assert.Equal(new Vector3(100, 0, 0), go.transform.localPosition);
        Assert.Equal(0f, go.GetComponent<CanvasGroup>().alpha);
        // Rotation is read back through eulerAngles, which does not come out exact, so it gets a
        // small tolerance instead of an exact check.
        Near(90, go.transform.localRotation.eulerAngles.z, 0.01f);
        Assert.Equal(10f, value);
        // The follower ends at the target's world position, (30, 40).
        Near(30, follower.transform.position.x, 0.01f);
        Near(40, follower.transform.position.y, 0.01f);
        Assert.Equal(5, done);
        Assert.False(BaseTween.IsPlaying(go) || BaseTween.IsPlaying(follower));
    }

    [Fact]
    public void Tweens_StopHoldsTheValueAndQuickPlayJumpsToTheEndWithItsCallback()
    {
        Player.Reset();
        GameObject stopped = new GameObject("Stopped"), quick = new GameObject("Quick"), follower = new GameObject("Follower"), target = new GameObject("Target");
        bool finished = false;
        int followed = 0;
        TweenScale.Begin(stopped, Vector3.one * 3, 1f);
        // The rotation is not waited out, so its callback can only come from QuickPlayAllAnim
        // below.
        TweenRotation.Begin(quick, new Vector3(0, 0, 90), 1f, () => finished = true);
        TweenTransformPosition.Begin(follower, target.transform, 1f, () => followed++);
        // The target is destroyed before any frame has run.
        GameObject.Destroy(target);
        Player.Wait(0.5f);
        Assert.Equal(1, followed);   // its target gone, the follow ends once
        Assert.False(BaseTween.IsPlaying(follower));
        TweenScale.Stop(stopped);
        TweenRotation.QuickPlayAllAnim(quick);
        Assert.True(finished);
        Near(90, quick.transform.localRotation.eulerAngles.z, 0.01f);
        // Stop is expected to leave the scale where it was, and the extra second of frames must
        // not move it.
        float held = stopped.transform.localScale.x;
        Player.Wait(1f);
        Assert.Equal(held, stopped.transform.localScale.x);
        Assert.False(BaseTween.IsPlaying(stopped));
    }

    // A quarter of the time: the asset's curve gives a quarter (Line), its square (EasyIn) or the
    // smooth step (EasyInOut).
    [Theory]
    [InlineData("Line", 0.25f)]
    [InlineData("EasyIn", 0.0625f)]
    [InlineData("EasyInOut", 0.15625f)]
    public void Tweens_FollowTheCurveAssetTheyName(string curve, float atQuarterTime)
    {
        Player.Reset();
        float value = -1;
        // Two seconds of duration and a 0.5 s wait give t = 0.25: Line gives 0.25, EasyIn gives t²
        // = 0.0625, and the smooth step 3t² − 2t³ gives 0.1875 − 0.03125 = 0.15625.
        TweenFloat.Begin(new GameObject("Curve"), 0, 1, 2f, curve, TweenLoopType.Once, v => value = v, null);
        Player.Wait(0.5f);
        Near(atQuarterTime, value, 0.01f);
    }

    [Fact]
    public void Tweens_LoopStartsOverAndPingPongTurnsAtBothEnds()
    {
        Player.Reset();
        GameObject loop = new GameObject("Loop"), pingPong = new GameObject("PingPong");
        float l = -1, p = -1;
        bool finished = false;
        TweenFloat.Begin(loop, 0, 1, 1f, "Line", TweenLoopType.Loop, v => l = v, () => finished = true);
        TweenFloat.Begin(pingPong, 0, 1, 1f, "Line", TweenLoopType.PingPong, v => p = v, () => finished = true);
        // At 1.2 s the Loop tween has wrapped back to 0 and reached 0.2; the PingPong tween hit 1
        // at 1 s and has come back down to 0.8.
        Player.Wait(1.2f);
        Near(0.2f, l);
        Near(0.8f, p);
        // At 2.4 s the loop is 0.4 into its third pass; the ping-pong came down to 0 at 2 s and is
        // 0.4 on its way back up.
        Player.Wait(1.2f);
        Near(0.4f, l);
        Near(0.4f, p);
        // Neither looping mode ever ends, so neither end callback may have fired.
        Assert.False(finished);
        Assert.True(BaseTween.IsPlaying(loop) && BaseTween.IsPlaying(pingPong));
    }

    [Fact]
    public void SaveRead_ReadsTablesAndAppendsOrOverwritesRowsUnderStreamingAssetsData()
    {
        // The shipped "config" table is expected to hold a row whose first field is 40001 and
        // which has three columns.
        List<string[]> config = SaveRead.ReadCSV("config");
        Assert.Contains(config, row => row[0] == "40001" && row.Length == 3);
        string file = Application.streamingAssetsPath + "/Data/scores.csv";
        // With false the file is overwritten; the two-argument call on the next line appends,
        // which leaves a then b.
        SaveRead.WriteCSV("scores", false, new List<string[]> { new[] { "a", "1" } });
        SaveRead.WriteCSV("scores", new List<string[]> { new[] { "b", "2" } });
        List<string[]> rows = SaveRead.ReadCSVWithFile(file);
        Assert.Equal(new[] { "a", "1" }, rows[0]);
        Assert.Equal(new[] { "b", "2" }, rows[1]);
        // Overwriting again replaces both earlier rows, so c becomes the first row.
        SaveRead.WriteCSV("scores", false, new List<string[]> { new[] { "c", "3" } });
        Assert.Equal(new[] { "c", "3" }, SaveRead.ReadCSVWithFile(file)[0]);
        // An empty file must read as an empty list, not as one empty row and not as an error.
        File.WriteAllText(file, "");
        Assert.Empty(SaveRead.ReadCSVWithFile(file));
    }

    [Fact]
    public void CSVDataManager_SavesATableFromResourcesAndLoadsItBackOrNullWhenNeverSaved()
    {
        CSVDataManager manager = CSVDataManager.GetInstance();
        // The table comes from the Resources asset CsvConfig/text, the same one read on the next
        // lines for comparison.
        CSVTable table = manager.LoadFromRes("", "text");
        manager.Save(table);
        string shipped = Resources.Load<TextAsset>("CsvConfig/text").text;
        // Save writes the table to persistentDataPath/<name>.csv, and the file must match the
        // shipped text exactly.
        Assert.Equal(shipped, File.ReadAllText(Application.persistentDataPath + "/text.csv"));
        CSVTable back = manager.Load("text");
        Assert.Equal(table.Rows.Count, back.Rows.Count);
        Assert.Equal(shipped, back.GetContent());
        // Loading a name that was never saved gives null rather than an exception.
        Assert.Null(manager.Load("neverSaved"));
    }

    [Fact]
    public void ConfigManagerByJson_ReadsTheFormTableAndRefusesBadFilesAndRepeatedKeys()
    {
        ConfigManagerByJson forms = new ConfigManagerByJson("UIFormsConfigInfo");
        Assert.Equal("UIPrefabs/MainPanel", forms.dataStr["MainPanel"]);
        Assert.True(forms.GetDataCount() > 1);
        // A missing resource and a file that is CSV rather than JSON both raise
        // JsonAnlysisException; a repeated key raises ArgumentException instead.
        Assert.Throws<JsonAnlysisException>(() => new ConfigManagerByJson("NoSuchTable"));
        Assert.Throws<JsonAnlysisException>(() => new ConfigManagerByJson("CsvConfig/config"));
        Assert.Throws<ArgumentException>(() => new ConfigManagerByJson(Data + "RepeatedKeyConfig"));
    }

    [Fact]
    public void JsonUniversal_LoadsBothListsFromResourcesOrPersistentData()
    {
        // With mode 0 the table is read from Resources; mode 1 below reads
        // persistentDataPath/<name>.Json. The keys are compared as a sequence, so their order is
        // checked too.
        JsonUniversal fromRes = new JsonUniversal(0, Data + "JsonUniversalData");
        Assert.Equal(new[] { "gun", "bomb" }, fromRes.JsonKeyAndVal.Keys);
        Assert.Equal(("手枪", 12, 1.5f), (fromRes.JsonKeyAndVal["gun"].Value1, fromRes.JsonKeyAndVal["gun"].Value2, fromRes.JsonKeyAndVal["gun"].Value3));
        File.WriteAllText(Application.persistentDataPath + "/levels.Json", "{\"JsonData1\":[{\"Key\":\"lv1\",\"Value2\":100}],\"JsonData2\":[{\"Key\":\"lv2\",\"Value3\":0.5}]}");
        JsonUniversal fromFile = new JsonUniversal(1, "levels");
        Assert.Equal(100, fromFile.JsonKeyAndVal["lv1"].Value2);
        Assert.Equal(0.5f, fromFile.JsonKeyAndVal["lv2"].Value3);
    }

    [Fact]
    public void JsonUniversal_RefusesABadOrMissingFileAndAKeyRepeatedAcrossTheLists()
    {
        File.WriteAllText(Application.persistentDataPath + "/broken.Json", "{\"JsonData1\":[");
        Assert.Throws<JsonAnlysisException>(() => new JsonUniversal(1, "broken"));
        Assert.Throws<JsonAnlysisException>(() => new JsonUniversal(1, "missing"));
        // The failed read of a missing file must not leave a file of that name behind.
        Assert.False(File.Exists(Application.persistentDataPath + "/missing.Json"));
        File.WriteAllText(Application.persistentDataPath + "/twice.Json", "{\"JsonData1\":[{\"Key\":\"a\"}],\"JsonData2\":[{\"Key\":\"a\"}]}");
        // JsonData1 and JsonData2 feed one key space, so a key that appears once in each list
        // counts as repeated.
        Assert.Throws<ArgumentException>(() => new JsonUniversal(1, "twice"));
    }

    [Fact]
    public void UnityEngineExtend_CreatesChildrenAndFindsThemAtAnyDepth()
    {
        Player.Reset();
        GameObject root = new GameObject("Root");
        // The child is named after the prefab, without a clone suffix, and is parented directly
        // under root.
        GameObject form = root.CreateLocalChildLoad("UIPrefabs/InviteToGetGoldCoins");
        Assert.Equal("InviteToGetGoldCoins", form.name);
        Assert.Same(root.transform, form.transform.parent);
        // GetText and GetButton find these objects inside the loaded form, one level or more below
        // root.
        Assert.Equal("兑换", root.GetText("Text").text);
        Assert.NotNull(root.GetButton("CloseBut"));
        Assert.Equal("Nothing", root.CreateLocalChildLoad("Prefabs/Nothing").name);
        root.ClearAllChild();
        // The child count is checked only after a frame has run, because destroyed objects leave
        // the hierarchy at the end of the frame.
        Player.Step();
        Assert.Equal(0, root.transform.childCount);
    }

    [Fact]
    public void SpriteHelpInstance_FindsTheGunSpritesByNameAndIndex()
    {
        Player.Reset();
        Assert.Equal("tixianjinbi", SpriteHelpInstance.Instance.GetGunSprite("tixianjinbi").name);
        Assert.Null(SpriteHelpInstance.Instance.GetGunSprite("nosuchgun"));
        SpriteHelp help = SpriteHelpInstance.Instance.GunSpriteHelp;
        // Sprites are also picked by position in the helper's list: index 2 is expected to give
        // "bofang" on the Image, and index 7 "rewardjinbi" on the SpriteRenderer.
        help.SetImageSprite(2);
        Assert.Equal("bofang", help.mImage.sprite.name);
        help.SetSpriteRenderer(7);
        Assert.Equal("rewardjinbi", help.mSpriteRenderer.sprite.name);
    }

    [Fact]
    public void ApplicationLog_WritesLogsAndErrorsButNoWarningsToItsFile()
    {
        Player.Reset();
        ApplicationLog log = ApplicationLog.Instacne;
        Debug.Log("framework log line");
        Debug.LogWarning("framework warning line");
        Debug.LogError("framework error line");
        // The file is read only after the logger's object has been destroyed and a frame has run,
        // so whatever the logger does on destruction has already happened.
        UnityEngine.Object.Destroy(log.gameObject);
        Player.Step();
        Assert.Equal(Application.persistentDataPath + "/Log/LogFile.txt", ApplicationLog.LogFilePath);
        string text = File.ReadAllText(ApplicationLog.LogFilePath);
        // Each entry starts with its kind, a colon and two spaces; warnings are expected not to be
        // written at all.
        Assert.Contains("Log:  framework log line", text);
        Assert.Contains("Error:  framework error line", text);
        Assert.DoesNotContain("framework warning line", text);
    }

    [Fact]
    public void CharaterTweenMove_BringsTheControllerToTheTargetInTheGivenTime()
    {
        Player.Reset();
        CharacterController controller = new GameObject("Hero").AddComponent<CharacterController>();
        // The controller starts at the origin: at 0.25 s of a 0.5 s move x is about halfway, 5,
        // and at 0.75 s the move is over and it sits exactly at (10, 0, 5).
        CharaterTweenMove.Begin(controller, new Vector3(10, 0, 5), 0.5f);
        Player.Wait(0.25f);
        Near(5, controller.transform.position.x, 0.5f);
        Player.Wait(0.5f);
        Near(10, controller.transform.position.x, 0.01f);
        Near(5, controller.transform.position.z, 0.01f);
    }

    [Fact]
    public void NoDrawingRayCast_DrawsNothingAndTakesClicks()
    {
        Player.Reset();
        NoDrawingRayCast target = new GameObject("Slot").AddComponent<NoDrawingRayCast>();
        target.SetAllDirty();
        List<UIVertex> vertices = new List<UIVertex> { new UIVertex() };
        // OnFillVBO is non-public, so it is called through reflection; it must empty the list it
        // is given, which leaves the graphic with no vertices to draw.
        typeof(NoDrawingRayCast).GetMethod("OnFillVBO", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(target, new object[] { vertices });
        Assert.Empty(vertices);
        // Drawing nothing must not stop the graphic from being hit by raycasts.
        Assert.True(target.raycastTarget);
    }

    /// <summary>
    /// Lazy has a private parameterless constructor and Open a public one; GetInstance accepts only
    /// the first kind.
    /// </summary>
    class Lazy : FrameSingleton<Lazy> { Lazy() { } }
    class Open : FrameSingleton<Open> { public Open() { } }

    [Fact]
    public void FrameSingletonAndBaseUIFormNew_MakeOneInstanceAndShowTheForm()
    {
        Assert.Same(Lazy.GetInstance(), Lazy.GetInstance());
        // A public constructor makes GetInstance throw a plain Exception with exactly this
        // message.
        Assert.Equal("Non-public ctor() not found!", Assert.Throws<Exception>(() => Open.GetInstance()).Message);
        Player.Reset();
        GameObject form = new GameObject("Form");
        form.SetActive(false);
        // Display is expected to activate an object that was inactive.
        form.AddComponent<BaseUIFormNew>().Display();
        Assert.True(form.activeInHierarchy);
    }

    [Fact]
    public void DESEncrypt_RoundTripsUnderTheStoredKeyAndFailsUnderAnother()
    {
        // DES takes an 8-byte key and IV, so both stored strings are eight ASCII characters.
        UserFileData.GetInstance().SetStringForKey(ConfgName.DESKEY, "k3yF0rT5");
        UserFileData.GetInstance().SetStringForKey(ConfgName.DESIV, "1vF0rT5!");
        const string text = "{\"phone\":\"13800000000\",\"name\":\"猫\"}";
        string sent = DESEncrypt.Encrypt_(text);
        // Encrypt_ returns URL-escaped text, so it is unescaped before Decrypt_.
        Assert.Equal(text, DESEncrypt.Decrypt_(Uri.UnescapeDataString(sent)));
        // UrlEncode writes uppercase hex escapes, turns a space into +, and escapes non-ASCII text
        // byte by byte from its UTF-8 form, so 猫 becomes three escapes.
        Assert.Equal("a%2Bb%2Fc%3D+%E7%8C%AB", DESEncrypt.UrlEncode("a+b/c= 猫", Encoding.UTF8));
        UserFileData.GetInstance().SetStringForKey(ConfgName.DESKEY, "0therK3y");
        // After the stored key changes, the same ciphertext must fail with CryptographicException
        // rather than decrypt into wrong text.
        Assert.Throws<CryptographicException>(() => DESEncrypt.Decrypt_(Uri.UnescapeDataString(sent)));
    }

    [Fact]
    public void SdkMag_GivesNoAndroidClassOffAndroid()
    {
        // The private static method is called through reflection with no target; off Android it
        // gives null.
        Assert.Null(typeof(SdkMag).GetMethod("getAndroidJavaClass", BindingFlags.Static | BindingFlags.NonPublic).Invoke(null, null));
    }

    [Fact]
    public void ReadJsondata_PostsToTheGivenAddressAndReturnsTheAnswerOrHAndTheErrorBody()
    {
        Player.Reset();
        var host = new LoopbackHost((method, path, body) => path == "/fail" ? (500, "refused " + method + " " + body) : (200, "got " + method + " " + body));
        string url = host.Url + "/";
        ReadJsondata reader = new GameObject("Reader").AddComponent<ReadJsondata>();
        Assert.Equal("got POST {\"id\":1}", reader.GetResponseData("{\"id\":1}", url + "data"));
        // On an HTTP error the result is "H" followed by the error body.
        Assert.Equal("Hrefused POST x=1", reader.GetResponseData("x=1", url + "fail"));
        // The host records paths without their query string, in the order the requests arrived.
        Assert.Equal(new[] { "/data", "/fail" }, host.Paths);
        host.Dispose();
        // Once the host is stopped no connection is made, and the result still starts with "H".
        Assert.StartsWith("H", reader.GetResponseData("x=1", url + "data")); // no answer at all: still "H"
    }

    [Fact]
    public void SocialDemo_ShowsItsButtonsAndTheShareSdkAnswersOnTheSecondStart()
    {
        // The extra argument "share" makes the start open its second scene, the social demo,
        // instead of the game.
        GameRun run = GameRun.Play(GameRun.NewDataFolder(), "screen; click qq登录; wait 0.1; screen; click 微信分享; wait 0.1; screen; key Escape; click back", null, "share");
        // Each screen text begins with "SocialDemo\n", so screens[0] is whatever came before the
        // first screen and screens[1] to screens[3] are the three screen commands in order.
        string[] screens = run.Screen.Split("SocialDemo\n");
        Assert.Contains("GUI label \"result\"", screens[1]);
        Assert.Contains("GUI button \"qq登录\"", screens[1]);
        Assert.Contains("GUI button \"打开分享面板\"", screens[1]);
        Assert.Contains("GUI label \"fail=   message:no sign-in service here\"", screens[2]);
        Assert.Contains("GUI label \"success\"", screens[3]);
        Assert.Contains("UMSocial: share to WEIXIN", run.Log);
        // Escape and the back button between them try to load the Entry and UmengDemo scenes,
        // which this build lacks, and the log records both.
        Assert.Contains("Scene 'Entry' is not part of this build", run.Log);
        Assert.Contains("Scene 'UmengDemo' is not part of this build", run.Log);
    }
}
