/*
 * Loads JSON records, each holding a Key, a string, an int and a float, into a static dictionary
 * keyed by Key. The JSON comes either from a Resources TextAsset or from a file under
 * persistentDataPath and must match JsonDataInfo's two lists. Both lists are merged into one
 * table, and parse failures become JsonAnlysisException.
 */
using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;

namespace GameFrameWork
{

    public class JsonUniversal
    {
        [Serializable]
        public class JsonDataInfo
        {
            public List<JsonDataNode> JsonData1;
            public List<JsonDataNode> JsonData2;

        }

        [Serializable]
        public class JsonDataNode
        {
            public string Key;
            public string Value1;
            public int Value2;
            public float Value3;
        }
        /// <summary>
        /// Static, so every new JsonUniversal replaces the table that JsonKeyAndVal returns on all
        /// instances.
        /// </summary>
        private static Dictionary<string, JsonDataNode> _dataStr;

        public Dictionary<string, JsonDataNode> JsonKeyAndVal
        {
            get { return _dataStr; }
        }

        public JsonUniversal(int loadTpye, string jsonPath)
        {
            _dataStr = new Dictionary<string, JsonDataNode>();
            LoadJson(loadTpye, jsonPath);
        }

        void LoadJson(int loadTpye, string jsonPath)
        {
            JsonDataInfo dataInfo = null;
            if (string.IsNullOrEmpty(jsonPath))
            {
                return;
            }

            try
            {
                // loadTpye 0 treats jsonPath as a Resources path, and 1 reads persistentDataPath +
                // "/" + jsonPath + ".Json", so "level" opens "level.Json" in that folder.
                switch (loadTpye)
                {
                    case 0:
                        dataInfo = JsonUtility.FromJson<JsonDataInfo>(Resources.Load<TextAsset>(jsonPath).text);
                        break;
                    case 1:
                        // A missing file fails to open and is reported like a bad one; the whole
                        // file is decoded as UTF-8.
                        FileStream fs = new FileStream(Application.persistentDataPath+"/"+jsonPath+ ".Json", FileMode.Open);
                        byte[] buf = new byte[fs.Length];
                        fs.Read(buf, 0, buf.Length);
                        fs.Close();
                        fs.Dispose();

                        string dataStr = new System.Text.UTF8Encoding().GetString(buf);
                        dataInfo = JsonUtility.FromJson<JsonDataInfo>(dataStr);
                        break;
                }
            }
            catch
            {
                //Json解析异常，与JsonDataInfo、JsonDataNode类结构不一致
                throw new JsonAnlysisException(this.GetType() + "/LoadJson()/Json Analysis Exception ! Parameter jsonPath=" + jsonPath);
            }
            // Entries from JsonData1 go in first, then those from JsonData2. A Key that appears
            // twice, within one list or across both, makes Add throw outside the try.
            foreach (JsonDataNode dataInfoNodeInfo in dataInfo.JsonData1)
            {
                _dataStr.Add(dataInfoNodeInfo.Key, dataInfoNodeInfo);
            }

            foreach (JsonDataNode dataInfoNodeInfo in dataInfo.JsonData2)
            {
                _dataStr.Add(dataInfoNodeInfo.Key, dataInfoNodeInfo);
            }
        }
    }
}
