/*
 * Reads and writes CSVTable data as .csv files under persistentDataPath, and loads read-only
 * tables from Resources under CsvConfig. Load and Save go through the file system, while
 * LoadFromRes reads a TextAsset. Text becomes a table through CSVTable.CreateTable and turns back
 * into text through GetContent.
 */
using System.IO;
using UnityEngine;


namespace GameFrameWork
{
    public class CSVDataManager

    {
        private static CSVDataManager _Instance;

        private const string EXTENSION = ".csv"; //常量
        private string _loadPath; //读取路径
        private string _savePath; // 保存路径

        /*获取实例*/

        public static CSVDataManager GetInstance()

        {
            if (_Instance == null)

            {
                _Instance = new CSVDataManager();
            }

            return _Instance;
        }

        private CSVDataManager() //初始化路径
        {
            _loadPath = Application.persistentDataPath; //持久存储数据路径
            _savePath = Application.persistentDataPath;
        }

        /*读取*/

        public CSVTable Load(string fileName) //读取路径+文件名字符变量
        {
            // The file opened is fileName plus ".csv", so "Level" opens "Level.csv" in
            // persistentDataPath; a table never saved there gives null.
            if (!File.Exists(_loadPath + "/" + fileName + EXTENSION)) //查看是否存储路径是否下有文件
            {
                Debug.LogError("The file not be found in this path. path:" + _loadPath); //没有找到文件在该路径下
                return null;
            }

            StreamReader streamReader = File.OpenText(_loadPath + "/" + fileName + EXTENSION); //相当于一个字符串指针，代表路径下文件的开始位置
            string content = streamReader.ReadToEnd(); //将文本内容读取到尾部，赋值给content
            streamReader.Close();
            streamReader.Dispose(); //关闭存储

            return CSVTable.CreateTable(fileName, content); //创建表格返回
        }

        /*存储*/

        public void Save(CSVTable table) //存储文本表格内容
        {
            if (table == null)
            {
                Debug.LogError("The table is null."); //表格为空，报错
                return;
            }

            string content = table.GetContent(); //得到表格内容

            if (!Directory.Exists(_savePath)) //如果存储文件夹不存在
            {
                Debug.Log("未找到路径, 已自动创建");
                Directory.CreateDirectory(_savePath); //创建文件夹
            }

            // File.CreateText overwrites any existing file with the same name, which is built from
            // table.Name plus ".csv".
            StreamWriter streamWrite = File.CreateText(_savePath + "/" + table.Name + EXTENSION); //表格的存储路径=存储路径+文件名字+扩展名
            streamWrite.Write(content);
            streamWrite.Close();
            streamWrite.Dispose();
        }

        //获取到配置表数据
        public CSVTable LoadFromRes(string path, string fileName)
        {
            // No separator is inserted between path and fileName, so path must end with "/": path
            // "Level/" and fileName "Stage1" load "CsvConfig/Level/Stage1".
            var textAsset = Resources.Load<TextAsset>("CsvConfig/" + path + fileName);
            return CSVTable.CreateTable(fileName, textAsset.text);
        }

        #region 测试

        private void Test()
        {
        }

        #endregion
    }
}
