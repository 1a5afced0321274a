/*
 * Writes the app's own log output to a text file that is recreated on each run. The `Instacne`
 * getter lazily creates one persistent host object, and its `Awake` then hooks Unity's log event,
 * creates the log folder, deletes the previous file and opens a UTF-8 writer. Each message is
 * timestamped and written immediately, and errors and exceptions also get their stack trace.
 * Warnings are dropped, and each distinct exception message is remembered. Writing and closing
 * share a lock, so `OnDestroy` cannot close the writer in the middle of a write.
 */
using UnityEngine;
using System;
using System.IO;
using System.Collections.Generic;
using System.Text;
using System.Diagnostics;

public class ApplicationLog : MonoBehaviour
{
    private static ApplicationLog instance;
    public static ApplicationLog Instacne
    {
        get
        {
            if (instance == null)
            {
                // Adding the component runs `Awake` at once, so the log file is open when the
                // first access returns.
                instance = new GameObject("ApplicationLog").AddComponent<ApplicationLog>();
                DontDestroyOnLoad(instance.gameObject);
            }
            return instance;
        }
    }

    private static string FileSavePath
    {
        get
        {
            string logFileFolder = "";
            // Mobile builds use `persistentDataPath`, the Windows player uses its data folder, and
            // the editor strips "Assets" to log beside the project: "C:/Proj/Assets" becomes
            // "C:/Proj/" + "Log".
            if (Application.platform == RuntimePlatform.Android || Application.platform == RuntimePlatform.IPhonePlayer)
            {
                logFileFolder = Application.persistentDataPath + "/Log";
            }
            else if (Application.platform == RuntimePlatform.WindowsPlayer)
            {
                logFileFolder = Application.dataPath + "/Log";
            }
            else if (Application.platform == RuntimePlatform.WindowsEditor || Application.platform == RuntimePlatform.OSXEditor)
            {
                logFileFolder = Application.dataPath.Replace("Assets", "") + "Log";
            }
            else
            {
                logFileFolder = Application.persistentDataPath + "/Log";
            }

            return logFileFolder;
        }        
    }

    public static string LogFilePath
    {
        get
        {
            return FileSavePath + "/LogFile.txt";
        }
    }

    private object lockObj = new object();
    private StreamWriter mStreamWrite;
    private List<string> ExceptionGroup = new List<string>();

    void Awake()
    {
        InitBugly();
        if (!Directory.Exists(FileSavePath))
        {
            Directory.CreateDirectory(FileSavePath);
        }
        // The writer opens in append mode, so deleting the old file first is what makes each
        // session start with an empty log.
        if (File.Exists(LogFilePath))
        {
            File.Delete(LogFilePath);
        }
        mStreamWrite = new StreamWriter(LogFilePath, true, Encoding.UTF8);
    }

    void InitBugly()
    {
        // The handler is never unsubscribed, but once `OnDestroy` nulls the writer, the check in
        // `MyLogCallback` turns later messages into no-ops.
        Application.logMessageReceived += MyLogCallback;
    }

    void OnDestroy()
    {
        lock (lockObj)
        {
            mStreamWrite.Close();
            mStreamWrite.Dispose();
            mStreamWrite = null;
        }
    }

    void MyLogCallback(string condition, string stackTrace, LogType type)
    {
        if (!Application.isPlaying || mStreamWrite == null)
        {
            return;
        }

        lock (lockObj)
        {
            string debugStr = "";
            switch (type)
            {
                case LogType.Warning:
                    return;
                case LogType.Error:
                case LogType.Exception:
                    // Errors and exceptions put their stack trace on the following lines, while
                    // plain logs and asserts take a single line.
                    debugStr = string.Format("[{2}]{1}:  {0}    \n{3}", condition, type.ToString(), DateTime.Now.ToString("MM_dd HH:mm:ss"), stackTrace);
                    break;
                default:
                    debugStr = string.Format("[{2}]{1}:  {0}   ", condition, type.ToString(), DateTime.Now.ToString("MM_dd HH:mm:ss"));
                    break;
            }

            if (type == LogType.Warning)
            {
                return;
            }

            mStreamWrite.WriteLine(debugStr);
            // Flushing after every line keeps the file complete up to the last message, even if
            // the process ends before `OnDestroy`.
            mStreamWrite.Flush();

            // Repeated exceptions with identical text are recorded only once.
            if (type == LogType.Exception && !ExceptionGroup.Contains(condition))
            {
                ExceptionGroup.Add(condition);
            }
        }
    }
    /// <summary>
    /// 方法行错误定位
    /// </summary>
    /// <returns></returns>
    private string GetFileLine()
    {
        StackTrace st = new StackTrace(true);
        string strHeadFileName = "";

        if (st != null)
        {
            // Builds one line per frame that `GetFrame` returns, as "index  path(line)", and skips
            // indices for which it returns null.
            for (int index = -10; index < 100; index++)
            {
                StackFrame frame = st.GetFrame(index);
                if (frame != null)
                {
                    string strFileName = string.Format("{2}  {0}({1})", frame.GetFileName(), frame.GetFileLineNumber(), index);
                    strFileName = GetScriptFileName(strFileName);
                    strHeadFileName = strHeadFileName + strFileName + "\n";
                }
            }
        }
        return strHeadFileName;
    }

    private string GetScriptFileName(string strFileLine)
    {
        if (strFileLine == null || strFileLine == "")
        {
            return "";
        }
        // Backslashes become slashes so Windows paths match. "3  D:/P/Assets/Scripts/A.cs(12)"
        // becomes "Scripts/A.cs(12)". With no "/Scripts/", `IndexOf` gives -1 and the whole string
        // is kept.
        strFileLine = strFileLine.Replace("\\", "/");
        int nLength = strFileLine.IndexOf("/Scripts/");
        return strFileLine.Substring(nLength + 1, strFileLine.Length - nLength - 1);
    }
}
