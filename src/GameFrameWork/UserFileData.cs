/*
 * Stores player values twice: in PlayerPrefs, and in an in-memory dictionary mirrored to
 * userdata.dat under persistentDataPath. Getters read the dictionary first and fall back to
 * PlayerPrefs, while setters write both and raise a flag under saveLock. A worker thread, started
 * by the constructor, polls that flag every 500 ms until the application quits. It serializes a copy as "key#value" lines
 * framed by start and end marker lines, writes the text to a temp file, and replaces the main file
 * only when the temp file's MD5 matches. SetMess sends the same serialized text onward.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Threading;
using UnityEngine;

namespace GameFrameWork
{
    public class UserFileData
    {
        /// <summary>
        /// Holds every key loaded from or written to the save file, including the start marker
        /// entry; setters and the worker thread's copy access it under saveLock.
        /// </summary>
        private Dictionary<string, string> _AllFileData;

        private object saveLock = new object();

        const string splitStr = "#";
        const string endLine = "\r\n";

        private string filePath;
        private string filePathTmp;

        const string fileName = "userdata.dat";
        const string fileNameTmp = "userdataTmp.dat";

        /// <summary>
        /// Set by each setter and cleared by the worker thread when it takes its copy, so several
        /// sets within one 500 ms tick produce a single write.
        /// </summary>
        private bool threadSaveFlag = false;
        private bool threadExitFlag = false;
        private Thread saveThread;

        /// <summary>
        /// Loaded text counts as valid only if it contains both "AAAAAAA#startData" and
        /// "zzzzzzz#endData"; otherwise the loaded data is discarded.
        /// </summary>
        const string dataStartKey = "AAAAAAA";
        const string dataEndKey = "zzzzzzz";
        const string dataStartKeyVal = "startData";
        const string dataEndKeyVal = "endData";


        private static UserFileData _Instance;

        /// <summary>
        /// GetIntForKey appends a hit or miss marker plus the key to this on every call, so it only
        /// ever grows.
        /// </summary>
        public String getIntLog;
        public static UserFileData GetInstance()
        {
            if (_Instance == null)
            {
                _Instance = new UserFileData();
            }
            return _Instance;
        }

        /// <summary>
        /// The file is loaded synchronously before the save thread starts, so the thread's first
        /// copy sees the fully loaded dictionary.
        /// </summary>
        private UserFileData()
        {
            _AllFileData = new Dictionary<string, string>();
            filePath = GetInternalPath() + "/" + fileName;
            filePathTmp = GetInternalPath() + "/" + fileNameTmp;

            LoadFileData();

            saveThread = new Thread(ThreadSaveRun);
            saveThread.Start();
            Application.quitting += OnQuitting;
        }

        /// <summary>
        /// 获取内部存储的路径
        /// </summary>
        /// <returns></returns>
        public static string GetInternalPath()
        {
            return Application.persistentDataPath;
        }

        /// <summary>
        /// 本地读取 data
        /// </summary>
        private void LoadFileData()
        {
            string dataStr = loadFileToString(filePath);

            // A missing file leaves only the start marker entry, so the next serialization still
            // produces a framed file.
            if (dataStr == null)
            {
                _AllFileData.Clear();
                _AllFileData.Add(dataStartKey, dataStartKeyVal);
                return;
            }

            parseKeyAndValue(dataStr);
        }

        private string loadFileToString(string tmpPath)
        {
            if (!File.Exists(tmpPath))
            {
                return null;
            }

            // OpenOrCreate cannot create a file here because existence was checked above; the
            // whole file is read into one buffer and decoded as UTF-8.
            FileStream fs = new FileStream(tmpPath, FileMode.OpenOrCreate);
            byte[] buf = new byte[fs.Length];
            fs.Read(buf, 0, buf.Length);
            fs.Close();
            fs.Dispose();

            string dataStr = new System.Text.UTF8Encoding().GetString(buf);

            return dataStr;
        }

        /// <summary>
        /// 序列化出Key和value
        /// </summary>
        /// <param name="dataStr"></param>
        private void parseKeyAndValue(String dataStr)
        {
            String startStr = dataStartKey + splitStr + dataStartKeyVal;
            String endStr = dataEndKey + splitStr + dataEndKeyVal;
            // Both marker lines must be present; otherwise everything is reset to the start marker
            // entry, as if no file existed.
            if (dataStr.Contains(startStr) && dataStr.Contains(endStr))
            {
                // Removing "\r\n" plus the end line before splitting drops the end marker, while
                // the start line is kept and parsed as an ordinary entry. Example:
                // "AAAAAAA#startData\r\ncoins#5\r\nzzzzzzz#endData" yields AAAAAAA=startData and
                // coins=5.
                String clearKeyAndValue = endLine + endStr;
                String[] parseKeyValues = dataStr.Replace(clearKeyAndValue, "").Split(new string[] { endLine }, StringSplitOptions.RemoveEmptyEntries);
                foreach (var line in parseKeyValues)
                {
                    // Split at the first separator only, so a line "a#b#c" stores key a with
                    // value b#c; a line without a value is skipped.
                    string[] keyAValue = line.Split(new string[] { splitStr }, 2, StringSplitOptions.RemoveEmptyEntries);
                    if (keyAValue.Length > 1 && (!string.IsNullOrEmpty(keyAValue[0])) && (!string.IsNullOrEmpty(keyAValue[1])))
                    {
                        _AllFileData.Add(keyAValue[0], keyAValue[1]);
                    }
                    else
                    {
                        Debug.Log("parseKeyAndValue key or value null");
                    }
                }

            }
            else
            {
                _AllFileData.Clear();
                _AllFileData.Add(dataStartKey, dataStartKeyVal);
            }
        }

        /// <summary>
        /// 由于账号体系的变更，在换号的时候要自动清除所有PlayerPrefs，并删除本地文件数据
        /// </summary>
        public void DeleteAllDate()
        {
            // Clears every PlayerPrefs key, not only the ones written here, then, under saveLock,
            // deletes both files and leaves only the start marker entry; File.Delete does nothing
            // for a file that is not there. The raised flag makes the next save write that empty
            // data over anything a pass already under way writes from its older copy.
            PlayerPrefs.DeleteAll();
            lock (saveLock)
            {
                File.Delete(filePath);
                File.Delete(filePathTmp);
                _AllFileData.Clear();
                _AllFileData.Add(dataStartKey, dataStartKeyVal);
                threadSaveFlag = true;
            }
        }

        #region GET

        /// <summary>
        /// 获取Int值
        /// </summary>
        /// <param name="key"></param>
        /// <returns></returns>
        public int GetIntForKey(string key)
        {

            // File data wins over PlayerPrefs; a key missing from both returns PlayerPrefs'
            // default of 0.
            if (_AllFileData.ContainsKey(key))
            {
                getIntLog += "成功" + key;
                return int.Parse(_AllFileData[key]);
            }
            getIntLog +=  "失败" + key;
            return PlayerPrefs.GetInt(key);
        }

        /// <summary>
        /// 获取String值
        /// </summary>
        /// <param name="key"></param>
        /// <returns></returns>
        public string GetStringForKey(string key)
        {
            // A key missing from both stores returns PlayerPrefs' empty-string default.
            if (_AllFileData.ContainsKey(key))
            {
                return _AllFileData[key];
            }
            return PlayerPrefs.GetString(key);
        }

        /// <summary>
        /// 获取Float值
        /// </summary>
        /// <param name="key"></param>
        /// <returns></returns>
        public float GetFloatForKey(string key)
        {
            // A key missing from both stores returns PlayerPrefs' default of 0.
            if (_AllFileData.ContainsKey(key))
            {
                return float.Parse(_AllFileData[key]);
            }

            Debug.Log("GetFloatForKey useBackUpKeyVal");
            return PlayerPrefs.GetFloat(key);
        }

        /// <summary>
        /// 获取Bool值
        /// </summary>
        /// <param name="key"></param>
        /// <returns></returns>
        public bool GetBoolForKey(string key)
        {
            // The file holds "True" or "False" from bool.ToString, while PlayerPrefs holds 1 or 0
            // from SetBoolForKey, so the fallback treats any non-zero int as true.
            if (_AllFileData.ContainsKey(key))
            {
                return bool.Parse(_AllFileData[key]);
            }
            else if (PlayerPrefs.GetInt(key, 0) != 0)
            {
                return true;
            }
            return false;
        }

        #endregion

        #region PUT

        /// <summary>
        /// 存储Int值
        /// </summary>
        /// <param name="key"></param>
        /// <param name="vaule"></param>
        public void SetIntForKey(string key, int vaule = 0)
        {
            // PlayerPrefs is written at once on the calling thread. The file copy follows on the
            // worker thread's next pass, because the flag is raised inside the same lock as the
            // dictionary write.
            PlayerPrefs.SetInt(key, vaule);
            lock (saveLock)
            {
                _AllFileData[key] = vaule.ToString();
                threadSaveFlag = true;
            }
        }

        /// <summary>
        /// 存储 String值
        /// </summary>
        /// <param name="key"></param>
        /// <param name="vaule"></param>
        public void SetStringForKey(string key, string vaule = "")
        {
            // Null or empty values are ignored entirely, so neither store changes and an existing
            // string cannot be cleared this way.
            if (string.IsNullOrEmpty(vaule))
            {
                return;
            }
            PlayerPrefs.SetString(key, vaule);
            lock (saveLock)
            {
                _AllFileData[key] = vaule;
                threadSaveFlag = true;
            }
        }

        /// <summary>
        /// 存储浮点值
        /// </summary>
        /// <param name="key"></param>
        /// <param name="vaule"></param>
        public void SetFloatForKey(string key, float vaule = 0)
        {
            PlayerPrefs.SetFloat(key, vaule);
            lock (saveLock)
            {
                _AllFileData[key] = vaule.ToString();
                threadSaveFlag = true;
            }
        }

        /// <summary>
        /// 存储bool值
        /// </summary>
        /// <param name="key"></param>
        /// <param name="vaule"></param>
        public void SetBoolForKey(string key, bool vaule = false)
        {
            PlayerPrefs.SetInt(key, vaule ? 1 : 0);
            lock (saveLock)
            {
                _AllFileData[key] = vaule.ToString();
                threadSaveFlag = true;
            }
        }
        #endregion

        /// <summary>
        /// 序列化Key和Value值
        /// </summary>
        /// <returns></returns>
        private string SerializeToString(Dictionary<String, String> saveKeyAndVal)
        {
            // An empty dictionary yields null, which the worker thread treats as nothing to save.
            // The callers in this class pass a copy, so the marker entries added here never reach
            // _AllFileData.
            if (saveKeyAndVal.Count == 0) { return null; }
            saveKeyAndVal[dataStartKey] = dataStartKeyVal;
            saveKeyAndVal.Add(dataEndKey, dataEndKeyVal);

            StringBuilder keyValue = new StringBuilder(512);
            int valIdex = 0;
            int valCount = saveKeyAndVal.Count;
            foreach (var obj in saveKeyAndVal)
            {
                valIdex++;
                keyValue.Append(obj.Key);
                keyValue.Append(splitStr);
                keyValue.Append(obj.Value);
                // The separator goes only between entries, so the text ends with the end marker
                // and no trailing "\r\n", which is the exact form parseKeyAndValue strips.
                if (valIdex < valCount)
                {
                    keyValue.Append(endLine);
                }
            }
            return keyValue.ToString();
        }

        /// <summary>
        /// 创建两个数据的MD5值
        /// </summary>
        /// <param name="input"></param>
        /// <returns></returns>
        private string createMD5Hash(string input)
        {  // Use input string to calculate MD5 hash  
            // Produces 32 uppercase hex characters from the ASCII bytes of the input; the result
            // is only compared for equality.
            System.Security.Cryptography.MD5 md5 = System.Security.Cryptography.MD5.Create();
            byte[] inputBytes = System.Text.Encoding.ASCII.GetBytes(input);
            byte[] hashBytes = md5.ComputeHash(inputBytes);

            // Convert the byte array to hexadecimal string  
            StringBuilder sb = new StringBuilder();
            for (int i = 0; i < hashBytes.Length; i++)
            {
                sb.Append(hashBytes[i].ToString("X2"));
            }
            return sb.ToString();
        }

        /// <summary>
        /// 检查本地保存的数据和上传到服务器的数据是否一致
        /// </summary>
        /// <param name="orData"></param>
        /// <returns></returns>
        private bool compareDataMD5(string orData)
        {
            // Reads back what was just written to the temp file and returns true only when it
            // hashes the same as the text meant to be saved; a missing temp file or null input
            // gives false.
            string saveData = loadFileToString(filePathTmp);
            if (saveData == null || orData == null)
            {
                return false;
            }
            string saveDataMD5 = createMD5Hash(saveData);
            string orDataMD5 = createMD5Hash(orData);

            if (saveDataMD5 == orDataMD5)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// 保存数据到本地
        /// </summary>
        /// <param name="originData"></param>
        public void SaveFileData(string originData, bool isOthe = false)
        {
            // FileMode.Create truncates any leftover temp file before the new text is written.
            FileStream fs = new FileStream(filePathTmp, FileMode.Create);
            byte[] buf = new System.Text.UTF8Encoding().GetBytes(originData);
            fs.Write(buf, 0, buf.Length);
            fs.Close();
            fs.Dispose();
            // The main file is overwritten only after the temp copy checks out, and the temp file
            // is then removed. On a mismatch the main file keeps its previous contents and the
            // temp file stays.
            if (compareDataMD5(originData))
            {
                File.Copy(filePathTmp, filePath, true);
                File.Delete(filePathTmp);
            }
            // With isOthe true, the dictionary is rebuilt from the main file under saveLock: the
            // passed text if it was saved, or the previous contents if the check failed.
            if (isOthe)
            {
                lock (saveLock)
                {
                    _AllFileData.Clear();
                    LoadFileData();
                }
            }
        }

        /// <summary>
        /// 设置数据给服务器
        /// </summary>
        public void SetMess()
        {
            Dictionary<string, string> dataInfo = null;
            // Serializes a snapshot so the markers added by SerializeToString stay out of
            // _AllFileData. The text is handed to ServerMag.Instance.Setetring only while
            // GameScripte.instance.IsStartGam is true.
            dataInfo = new Dictionary<string, string>(_AllFileData);

            String levelMes = SerializeToString(dataInfo);
            if (GameScripte.instance.IsStartGam)
            {
                ServerMag.Instance.Setetring(levelMes);
            }
        }

        private void ThreadSaveRun()
        { //检查保存，如果数据和上次保存不一样的话
            while (!threadExitFlag)
            {
                Dictionary<string, string> dataInfo = null;
                // Only the copy is made inside the lock; serializing and writing happen outside
                // it, so setters on other threads are not held up by disk work.
                lock (saveLock)
                {
                    if (threadSaveFlag)
                    {
                        threadSaveFlag = false;
                        //拷贝数据
                        dataInfo = new Dictionary<string, string>(_AllFileData);
                    }
                }
                if (dataInfo != null)
                {
                    String levelMes = SerializeToString(dataInfo);
                    if (!string.IsNullOrEmpty(levelMes))
                    {
                        try
                        {
                            SaveFileData(levelMes);
                        }
                        catch (Exception e)
                        {
                            // 一次写失败不结束线程，下次保存再写
                            Debug.LogError(e);
                        }
                    }
                }
                // Polls every 500 ms, so a value set just after a pass reaches disk on the next
                // one.
                System.Threading.Thread.Sleep(500);
            }
        }

        /// <summary>
        /// 退出时结束保存线程，写下它还没保存的数据；之后再取实例会重新读文件并起新线程
        /// </summary>
        private void OnQuitting()
        {
            Application.quitting -= OnQuitting;
            threadExitFlag = true;
            saveThread.Join();
            if (threadSaveFlag)
            {
                SaveFileData(SerializeToString(new Dictionary<string, string>(_AllFileData)));
            }
            _Instance = null;
        }
    }
}
