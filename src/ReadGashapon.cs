/*
 * Loads the luckmoneyraffle table once, on the first GetInstance call, and returns a cell from the
 * row whose first cell matches a given ID.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
public class ReadGashapon
{
    public enum Horizontal
    {
        ID,
        Content,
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
    protected static ReadGashapon Instance;
    /// <summary>
    /// 获取单例
    /// </summary>
    /// <returns></returns>
    public static ReadGashapon GetInstance()
    {
        if (Instance == null)
        {
            Instance = new ReadGashapon();
            Instance.Init();
        }
        return Instance;
    }
    /// <summary>
    /// 初始化
    /// </summary>
    private void Init()
    {
        ThisDate = CSVDemo.SaveRead.ReadCSV("luckmoneyraffle");
        NotNullLiist = new List<string[]>();
        foreach (string[] M in ThisDate)
        {
            int num = 0;
            // A row counts only when its first cell is non-empty and parses as an int, so text
            // headers and blank lines are skipped. ThisDate still keeps those rows.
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
        // An unknown ID makes the private lookup return null, so this indexing throws. Repeated
        // IDs resolve to the first row.
        return GetValue(ID)[(int)horizontal];
    }
}
