/*
 * Checks for resource updates at startup. A coroutine downloads a remote version CSV, compares
 * each numbered row's column 2 with a locally kept CSV, and queues rows that are new or differ.
 * LoadDll downloads each queued file into the persistent data folder and records its row locally
 * as soon as the file is written. The row with id "10034" is not a file: its columns 2 and 4 set
 * server_version and url, which decide between starting an app package download and running the
 * Lua bootstrap in ShowOPenScreenAD. Display must run first, since it sets waitFrame and
 * localDllBase.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using GameFrameWork;
using XLua;
using System.IO;
using CSVDemo;

public class CheckUpdateMag : BaseUIForm
{

    public Slider SliderSpeed;
    public Text StateText;
    LuaEnv _luaEnv;

    /// <summary>
    /// Installed app version kept in PlayerPrefs. It returns "1.01" until a value has been saved.
    /// </summary>
    public static string LocalVersion
    {
        get
        {
            return PlayerPrefs.GetString(APK_VERSION, "1.01");
        }
    }


    private void Awake()
    {
        // Instance is assigned before anything else, so other code can reach this form from Awake
        // on.
        CheckUpdateMag.Instance = this;
        // On the first launch the flag is 0, so the saved version is seeded with "1.01" and the
        // flag is set to 1. Later launches leave a version written elsewhere untouched.
        if (PlayerPrefs.GetInt(IS_FIRST_IN, 0) == 0)
        {
            PlayerPrefs.SetString(APK_VERSION, "1.01");
            PlayerPrefs.SetInt(IS_FIRST_IN, 1);
        }

        CurrentUIType.UIForms_Type = UIFormType.Fixed;
        CurrentUIType.UIForms_ShowMode = UIFormShowMode.Normal;
        CurrentUIType.UI_IsCanBack = true;
        StateText = GameTool.GetTheChildComponent<Text>(gameObject, "State");
        // There is one Lua environment per form: ShowOPenScreenAD runs scripts in it and OnDestroy
        // disposes it.
        _luaEnv = new LuaEnv();
        SetUI();

    }




    private bool IsNeedInstall
    {
        get
        {
            // This is plain string inequality, so any difference counts, including a server
            // version lower than the local one. A null server_version also yields true.
            if (LocalVersion != server_version)
            {
                return true;
            }
            return false;
        }
    }


    private void SetUI()
    {
        SliderSpeed = GameTool.GetTheChildComponent<Slider>(gameObject, "SpeedSlider");
        StateText = GameTool.GetTheChildComponent<Text>(gameObject, "State");

    }



    public override void Display()
    {
        base.Display();
        // waitFrame and localDllBase are set here, before the coroutine starts, because
        // CheckDllVersion, LoadDll and IsUnderDllBase all read them.
        waitFrame = new WaitForEndOfFrame();
        localDllBase = Application.persistentDataPath + "/";
        StartCoroutine(CheckDllVersion());

    }

    private string dllVersionName = "DllVersion.csv";
    public string OnLineVersionName = "OnLineVersionName.csv";
    private string dllFileName = "Assembly-CSharp.dll";
    private string UrlRoot = "https://image.update-host.example/smallGame/resources/DllVersion.csv";//下载远程文件的地址
    private string DllVersionNum = "1.0";





    /// <summary>
    /// 检查版本
    /// </summary>
    /// <returns></returns>
    IEnumerator CheckDllVersion()
    {
        yield return waitFrame;

        // When the folder is missing it is created along with an empty local CSV file, so the
        // existence check below then passes.
        localDllVersionPath = localDllBase + "localFile/" + dllVersionName;
        if (!Directory.Exists(localDllBase + "localFile"))
        {
            Directory.CreateDirectory(localDllBase + "localFile");
            File.Create(localDllVersionPath).Close();
        }

        if (File.Exists(localDllVersionPath))
        {

            LocalCsv = SaveRead.ReadCSVWithFile(localDllVersionPath);
        }
        yield return waitFrame;


        // Fetches the remote version list; the loop below polls isDone once per frame until the
        // request finishes.
        WWW www = new WWW(UrlRoot + "?");//获得远程csv文件
        WaitForDownLoad = new List<string[]>();

        while (true)
        {
            if (www.isDone)
            {
                print("下载成功");
                break;
            }
            yield return waitFrame;
        }
        // A failed request skips all file comparison and goes straight to the Lua bootstrap and
        // the next screen.
        if (!string.IsNullOrEmpty(www.error))
        {
            StateText.text = "下载文件失败";
            yield return waitFrame;
            StartCoroutine(ShowOPenScreenAD());
            yield break;
        }

        try
        {
            // The downloaded bytes are written to disk and read back through the same CSV reader
            // used for the local file.
            path = Application.persistentDataPath + "/" + OnLineVersionName;
            File.WriteAllBytes(path, www.bytes);
        }
        catch (System.Exception e)
        {
            Debug.Log("****diaoanzhuoshibai****");
        }
        OnlineCsv = SaveRead.ReadCSVWithFile(path);

        // Builds the download queue. The "10034" row is skipped, and rows with empty or
        // non-numeric ids are ignored. A numeric row is queued when no local row has its id or
        // when its column 2 differs. Example: online row 5 with "abc" in column 2 and local row 5
        // with "abd" is queued, while matching values are not.
        foreach (var item in OnlineCsv)
        {
            string Id = item[0];
            if (Id != "10034")
            {
                // With no local list at all, the whole online list is taken unfiltered and the
                // loop stops.
                if (LocalCsv == null)
                {
                    WaitForDownLoad = OnlineCsv;
                    break;
                }
                else
                {
                    if (!string.IsNullOrEmpty(Id))
                    {
                        int num;
                        if (int.TryParse(Id, out num))
                        {
                            string infoMD5 = item[2];
                            string[] locaData = FindLocalRow(Id);
                            if (locaData != null)
                            {
                                if (!infoMD5.Equals(locaData[2]))
                                {
                                    WaitForDownLoad.Add(item);
                                }
                            }
                            else
                            {
                                WaitForDownLoad.Add(item);
                            }
                        }
                    }
                }
            }
        }
        // Getversion returns column 2 and column 4 of the "10034" row, or null if that row is
        // absent.
        server_version = Getversion("10034", 2);
        url = Getversion("10034", 4);

        if (WaitForDownLoad.Count == 0)
        {
            SliderSpeed.value = 1;
            StateText.text = "已是最新版本";
            yield return waitFrame;
            // With nothing to download, the app package is fetched only when a server version
            // exists and differs from the local one; otherwise the Lua bootstrap runs.
            StartCoroutine(IsNeedInstall && server_version != null ? TimeMag.GetInstance.DownLoadApp(url, "/cat.apk") : ShowOPenScreenAD());

        }
        else
        {
            StartCoroutine(LoadDll(WaitForDownLoad));
        }

    }
    /// <summary>
    /// Only paths strictly inside localDllBase pass. Example: with base "/data/", a name of
    /// "../x.dll" resolves to "/x.dll" and fails the prefix test. An empty name resolves to the
    /// base itself and fails the length test.
    /// </summary>
    private bool IsUnderDllBase(string filePath)
    {
        string basePath = Path.GetFullPath(localDllBase);
        // A trailing separator is ensured so that a sibling folder such as "/data2/" cannot pass a
        // prefix match against "/data".
        if (!basePath.EndsWith(Path.DirectorySeparatorChar.ToString()) && !basePath.EndsWith(Path.AltDirectorySeparatorChar.ToString()))
        {
            basePath += Path.DirectorySeparatorChar;
        }
        string target = Path.GetFullPath(filePath);
        return target.Length > basePath.Length && target.StartsWith(basePath, System.StringComparison.Ordinal);
    }
    /// <summary>
    /// Returns the first local row whose column 0 equals the id, or null when none matches.
    /// </summary>
    private string[] FindLocalRow(string id)
    {
        string[] locaData = null;
        foreach (var item in LocalCsv)
        {
            if (item[0] == id)
            {
                locaData = item;
                break;
            }
        }
        return locaData;
    }
    /// <summary>
    /// Downloads queued rows one at a time, writing each file under localDllBase at the relative
    /// path in column 1. It then starts either the app package download or the Lua bootstrap.
    /// </summary>
    IEnumerator LoadDll(List<string[]> WaitForDownLoad)
    {
        // SizeUpdateDate totals column 3 of every numeric-id row. int.Parse throws if that column
        // is not an integer.
        int SizeUpdateDate = 0;
        float SpeedUpateDate = 0;
        yield return waitFrame;
        int num;
        foreach (var item in WaitForDownLoad)
        {
            if (int.TryParse(item[0], out num))
            {
                SizeUpdateDate += (int.Parse(item[3]));

            }
        }
        StateText.text = "资源更新中";
        foreach (var item in WaitForDownLoad)
        {
            string url = null;
            // Column 4 holds the file URL; rows shorter than five columns are treated as having
            // none.
            if (item.Length > 4)
            {
                url = item[4];
            }
            if (int.TryParse(item[0], out num) && !string.IsNullOrEmpty(url))
            {
                string localDllPath = localDllBase + item[1];
                // A row whose target escapes the base folder is skipped without being recorded, so
                // it is queued again on the next check.
                if (!IsUnderDllBase(localDllPath))
                {
                    print("加载" + item[1] + "失败");
                    continue;
                }
                WWW www = new WWW(url + "?");
                yield return www;
                if (!string.IsNullOrEmpty(www.error))
                {
                    StateText.text = "资源文件下载失败";
                    print("加载" + item[1] + "失败");
                    // Ends the update here. Rows already recorded by ReplaceSave keep their local
                    // entries, so only the remaining ones are queued next time.
                    yield break;
                }
                while (true)
                {
                    if (www.isDone)
                    {
                        yield return waitFrame;
                        // Progress adds whole kilobytes downloaded (integer division by 1024)
                        // against the column-3 total. Example: sizes 300 and 200 give 500; a first
                        // file of 307200 bytes adds 300, so the slider shows 0.6.
                        SliderSpeed.value = ((SpeedUpateDate += (www.bytesDownloaded / 1024))) / SizeUpdateDate;
                        break;
                    }
                    yield return waitFrame;
                }

                if (!string.IsNullOrEmpty(www.error))
                {
                    yield break;
                }
                if (System.IO.File.Exists(localDllPath))
                {
                    File.Delete(localDllPath);
                }
                if (!Directory.Exists(localDllBase))
                {
                    Directory.CreateDirectory(localDllBase);
                }
                File.WriteAllBytes(localDllPath, www.bytes);
                // The row is saved right after its file is written, which keeps the local CSV in
                // step with the files on disk.
                ReplaceSave(item);
            }
            else
            {
                // Rows without a URL are recorded without downloading, so their column 2 stops
                // triggering a queue entry.
                if (string.IsNullOrEmpty(url))
                {
                    ReplaceSave(item);
                }
            }
        }

        SliderSpeed.value = 1;
        TimeMag.GetInstance.isCheckUpdate = true;
        StateText.text = "资源更新完成";
        // Here url is the field read from the "10034" row, not the per-row local variable from the
        // loop.
        if (IsNeedInstall)
        {
            StartCoroutine(TimeMag.GetInstance.DownLoadApp(url, "/cat.apk"));
        }
        else
        {
            StartCoroutine(ShowOPenScreenAD());
        }

    }
    /// <summary>
    /// 更新文本
    /// </summary>
    /// <param name="Item"></param>
    private void ReplaceSave(string[] Item)
    {
        // Replaces the row with the same id or appends it, then rewrites the whole local CSV with
        // comma-joined fields. A field containing a comma would therefore read back as two
        // columns.
        if (LocalCsv == null)
        {
            LocalCsv = new List<string[]>();

        }
        bool isreplace = false;

        for (int i = 0; i < LocalCsv.Count; i++)
        {
            if (LocalCsv[i][0] == Item[0])
            {
                LocalCsv[i] = Item;
                isreplace = true;
                break;
            }
        }
        if (!isreplace)
        {
            LocalCsv.Add(Item);
            isreplace = true;
        }




        StreamWriter writer = new StreamWriter(localDllVersionPath, false, System.Text.Encoding.Default);
        foreach (string[] item in LocalCsv)
        {
            writer.WriteLine(string.Join(",", item));
        }
        writer.Flush();
        writer.Close();
    }
    IEnumerator ShowOPenScreenAD()
    {
        // Each asset in the bundle is loaded as a TextAsset and executed as Lua in _luaEnv, in the
        // order GetAllAssetNames returns them. Without the bundle file this step is skipped.
        string path = Application.persistentDataPath + "/luascripts.unity.assetbundle";
        if (File.Exists(path))
        {
            AssetBundle ab = AssetBundle.LoadFromFile(path);
            string[] Assets = ab.GetAllAssetNames();
            for (int i = 0; i < Assets.Length; i++)
            {
                TextAsset text = ab.LoadAsset(Assets[i]) as TextAsset;
                _luaEnv.DoString(text.text);
            }
        }
        // After a one-second pause the update form closes and the opening screen is shown on layer
        // "uilayer_1".
        yield return new WaitForSeconds(1);
        UIManager.GetInstance().CloseUIForms("CheckUpdate");
        UIManager.GetInstance().ShowUIForms("OpenScreenPanel", "uilayer_1");
        TimeMag.GetInstance.UpdateLateGetUtc();
    }

    void OnDestroy()
    {
        _luaEnv.Dispose();
    }

    private WaitForEndOfFrame waitFrame;

    private AndroidJavaClass javaClass;
    private string localDllBase;

    private float mProgress = 0f;

    private string remoteDllVerson = null;
    List<string[]> LocalCsv;
    List<string[]> OnlineCsv;
    List<string[]> WaitForDownLoad;

    string path;

    /// <summary>
    /// Scans every online row and keeps the last match, so a duplicated id returns its final
    /// occurrence. An index beyond the row length throws.
    /// </summary>
    private string Getversion(string Id, int indexe)
    {
        string msg = null;
        foreach (var item in OnlineCsv)
        {
            if (item[0] == Id)
            {
                msg = item[indexe];
            }
        }
        return msg;
    }

    private string localDllVersionPath;
    #region 公共数据
    public static CheckUpdateMag Instance;
    const string IS_FIRST_IN = "IsFirstIn";
    const string APK_VERSION = "APK_Version";

    public string server_version;
    public string url;


    #endregion
}
