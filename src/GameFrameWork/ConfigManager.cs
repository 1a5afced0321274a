/*
 * Loads a key-value table into a dictionary from a JSON TextAsset in Resources. The JSON is shaped
 * {"ConfigInfo":[{"Key":...,"Value":...}]} to match KeyValuesInfo and KeyValuesNode, and load or
 * parse failures are rethrown as JsonAnlysisException.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace GameFrameWork
{
    [Serializable]
    class KeyValuesInfo
    {
        public List<KeyValuesNode> ConfigInfo;
    }

    [Serializable]
    class KeyValuesNode
    {
        public string Key;
        public string Value;
    }

    public class ConfigManagerByJson : JsonLoadManager
    {
        /// <summary>
        /// Static, so each new instance replaces the dictionary that every instance's dataStr
        /// returns.
        /// </summary>
        static private Dictionary<string, string> _dataStr;
        public Dictionary<string, string> dataStr
        {
            get { return _dataStr; }
        }

        public ConfigManagerByJson(string jsonPath)
        {
            _dataStr = new Dictionary<string, string>();
            InitAndAnalysisJson(jsonPath);
        }

        public int GetDataCount()
        {
            if (_dataStr != null && _dataStr.Count >= 1)
            {
                return _dataStr.Count;
            }
            return 0;
        }

        void InitAndAnalysisJson(string jsonPath)
        {
            KeyValuesInfo dataInfo = null;
            // An empty path leaves the dictionary empty without raising an error.
            if (string.IsNullOrEmpty(jsonPath)) { return; }
            try
            {
                // For a missing resource, Resources.Load returns null, so .text throws inside the
                // try and is reported as JsonAnlysisException with the type and path.
                dataInfo = JsonUtility.FromJson<KeyValuesInfo>(Resources.Load<TextAsset>(jsonPath).text);
            }
            catch
            {
                //Json解析异常，与KeyValuesInfo、KeyValuesNode类结构不一致
                throw new JsonAnlysisException(this.GetType() + "/InitAndAnalysisJson()/Json Analysis Exception ! Parameter jsonPath=" + jsonPath);
            }
            foreach (KeyValuesNode dataInfoNodeInfo in dataInfo.ConfigInfo)
            {
                // Dictionary.Add throws on a repeated Key, and this loop lies outside the try, so
                // that error is not wrapped.
                _dataStr.Add(dataInfoNodeInfo.Key, dataInfoNodeInfo.Value);
            }
        }
    }

    public class JsonAnlysisException : Exception
    {
        public JsonAnlysisException() { }
        public JsonAnlysisException(string exceptionMessage) : base(exceptionMessage) { }
    }
}
