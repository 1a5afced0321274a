/*
 * Loads the config table once, on the first GetInstance call. It returns one cell from the first
 * row whose first cell equals the given ID.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
public class ReadConfigDate
{
    public enum Horizontal
    {
        ID,
        Notes,
        Value,
    }
    private List<string[]> ThisDate;
    /// <summary>
    /// 获取数据表时修改
    /// </summary>
    protected static ReadConfigDate Instance;

    /// <summary>
    /// 获取单例
    /// </summary>
    /// <returns></returns>
    public static ReadConfigDate GetInstance()
    {
        if (Instance == null)
        {
            Instance = new ReadConfigDate();
            Instance.Init();
        }
        return Instance;
    }
    /// <summary>
    /// 初始化
    /// </summary>
    private void Init()
    {
        // No rows are filtered here, so the ID search also passes over header rows.
        ThisDate = CSVDemo.SaveRead.ReadCSV("config");
    }

    /// <summary>
    /// 根据任务ID返回单条字符串
    /// </summary>
    /// <param name="ID"></param>
    /// <returns></returns>
    private string[] GetValue(string ID)
    {
        string[] Back = null;
        foreach (string[] V in ThisDate)
        {
            if (V[0] == ID)
            {
                Back = V;
                break;
            }
        }
        return Back;
    }
    public string GetValue(string ID, Horizontal horizontal)
    {
        // An ID that matches no row gives a null row, and indexing it throws. Horizontal.Value
        // picks the third cell.
        return GetValue(ID)[(int)horizontal];
    }
}
