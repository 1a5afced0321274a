/*
 * Loads the withdrawl table once, on the first GetInstance call. It reads cells either by exact
 * row ID across all rows or by position among the rows whose first cell is an integer.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
public class ReadWithDrawl
{
    public enum Horizontal
    {
        ID,
        Content,
        NeedCoin,
        Value
    }
    private List<string[]> ThisDate;
    /// <summary>
    /// 保存那些第一个数不为空的
    /// </summary>
    private List<string[]> NotNullLiist;
    int Count = 0;
    /// <summary>
    /// 获取数据表时修改
    /// </summary>
    protected static ReadWithDrawl Instance;
    /// <summary>
    /// 获取单例
    /// </summary>
    /// <returns></returns>
    public static ReadWithDrawl GetInstance()
    {
        if (Instance == null)
        {
            Instance = new ReadWithDrawl();
            Instance.Init();
        }
        return Instance;
    }
    /// <summary>
    /// 初始化
    /// </summary>
    private void Init()
    {
        ThisDate = CSVDemo.SaveRead.ReadCSV("withdrawl");
        NotNullLiist = new List<string[]>();
        foreach (string[] M in ThisDate)
        {
            int num = 0;
            // Count and NotNullLiist grow together, so the list length returned by GetValue()
            // matches Count.
            if (!string.IsNullOrEmpty(M[0]) && int.TryParse(M[0], out num))
            {
                Count++;
                NotNullLiist.Add(M);
            }
        }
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
        // An unknown ID gives a null row, and indexing it throws.
        return GetValue(ID)[(int)horizontal];
    }
    public string GetValue(int index, Horizontal horizontal)
    {
        // This reader has no fallback. An index outside 0 to the row count minus one throws
        // ArgumentOutOfRangeException.
        return NotNullLiist[index][(int)horizontal];
    }
    public int GetValue()
    {
        return NotNullLiist.Count;
    }
}
