/*
 * Loads the mission table once, on the first GetInstance call. It keeps all rows for ID lookup,
 * plus a separate list of rows whose first cell is an integer, used for positional reads and the
 * task count.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class ReadTaskDate
{
    public enum Horizontal
    {
        ID,
        Content,
        NeedValue,
        RewardType,
        RewardNum,
        Type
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
    protected static ReadTaskDate Instance;
    /// <summary>
    /// 获取单例
    /// </summary>
    /// <returns></returns>
    public static ReadTaskDate GetInstance()
    {
        if (Instance == null)
        {
            Instance = new ReadTaskDate();
            Instance.Init();
        }
        return Instance;
    }
    /// <summary>
    /// 初始化
    /// </summary>
    private void Init()
    {
        ThisDate = CSVDemo.SaveRead.ReadCSV("mission");
        NotNullLiist = new List<string[]>();
        foreach (string[] M in ThisDate)
        {
            int num = 0;
            // Rows whose first cell is empty or not an integer, such as headers, are kept out of
            // Count and NotNullLiist, so position 0 is the first numbered task.
            if (!string.IsNullOrEmpty(M[0]) && int.TryParse(M[0], out num))
            {
                Count++;
                NotNullLiist.Add(M);
            }
        }
    }
    /// <summary>
    /// 获取表中任务总数
    /// </summary>
    /// <returns></returns>
    public int GetValue()
    {
        return Count;
    }
    /// <summary>
    /// 根据任务ID返回单条字符串
    /// </summary>
    /// <param name="ID"></param>
    /// <param name="horizontal"></param>
    /// <returns></returns>
    public string GetValue(string ID, Horizontal horizontal)
    {
        // Finds the first row whose first cell equals the ID exactly. A missing ID gives null, and
        // indexing it throws.
        return GetValue(ID)[(int)horizontal];
    }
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

    /// <summary>
    /// 根据数值获取，有数值的那些值
    /// </summary>
    /// <param name="Index"></param>
    /// <param name="horizontal"></param>
    /// <returns></returns>
    public string GetValue(int Index, Horizontal horizontal)
    {
        string BackStr = "";
        // Positions outside the numbered rows fall back to the first one; for example, -1 reads
        // row 0's cell. An empty table throws here.
        if (Index < NotNullLiist.Count && Index >= 0)
        {
            BackStr = NotNullLiist[Index][(int)horizontal];
        }
        else
        {
            BackStr = NotNullLiist[0][(int)horizontal];
        }
        return BackStr;
    }
}
