/*
 * Loads the part-time job table once, on the first GetInstance call, and serves it three ways. It
 * gives the count of integer-ID rows, cells by job ID, and cells or a position by place among
 * those integer-ID rows. The job panel uses the count to size its list, the ID lookup for the
 * job's name and NeedTime, and GetIndex to pick the job's images.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
public class ReadPartTimeJobDate
{
    public enum Horizontal
    {
        ID,
        Value,
        NeedTime,
        RewardType,
        RewardNum
    }
    /// <summary>
    /// 保存那些第一个数不为空的
    /// </summary>
    private List<string[]> NotNullLiist;
    private List<string[]> ThisDate;
    int Count = 0;
    /// <summary>
    /// 获取数据表时修改
    /// </summary>
    protected static ReadPartTimeJobDate Instance;
    /// <summary>
    /// 获取单例
    /// </summary>
    /// <returns></returns>
    public static ReadPartTimeJobDate GetInstance()
    {
        if (Instance == null)
        {
            Instance = new ReadPartTimeJobDate();
            Instance.Init();
        }
        return Instance;
    }
    /// <summary>
    /// 初始化
    /// </summary>
    private void Init()
    {
        ThisDate = CSVDemo.SaveRead.ReadCSV("parttimejob");
        NotNullLiist = new List<string[]>();
        foreach (string[] M in ThisDate)
        {
            int num = 0;
            // Header and blank rows fail this check, so positions in NotNullLiist count only
            // numbered job rows, with the first job at position 0.
            if (!string.IsNullOrEmpty(M[0]) && int.TryParse(M[0], out num))
            {
                Count++;
                NotNullLiist.Add(M);
            }
        }
    }
    /// <summary>
    /// 获取总数
    /// </summary>
    /// <returns></returns>
    public int GetValue()
    {
        return Count;
    }

    public string GetValue(string ID, Horizontal horizontal)
    {
        // An unknown ID throws when the null row is indexed.
        return GetValue(ID)[(int)horizontal];
    }
    /// <summary>
    /// 获取这个兼职所在的位置
    /// </summary>
    /// <param name="ID"></param>
    /// <returns></returns>
    public int GetIndex(string ID)
    {
        // This defaults to 0, so an ID that is not found returns the first job's position rather
        // than an error.
        int index = 0;
        for (int i = 0; i < NotNullLiist.Count; i++)
        {
            if (NotNullLiist[i][0] == ID)
            {
                index = i;
                break;
            }
        }
        return index;
    }
    /// <summary>
    /// 根据兼职ID返回单条字符串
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

    /// <summary>
    /// 根据数值获取，有数值的那些值
    /// </summary>
    /// <param name="Index"></param>
    /// <param name="horizontal"></param>
    /// <returns></returns>
    public string GetValue(int Index, Horizontal horizontal)
    {
        string BackStr = "";
        // Out-of-range positions fall back to the first job row; only an empty table throws.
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
