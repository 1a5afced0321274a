/*
 * Loads the cat table once, on the first getInstance call, and reads cells either by row ID or by
 * the Level column. Count holds the number of rows whose first cell is an integer, so header and
 * blank rows are not counted.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
public class ReadCatDate
{
    public enum Horizontal
    {
        ID,
        Level,
        CatName,
        CatPrice,
        gain_speed,
        cat_icon,
        cat_priceIncrease,
        cat_UnlockReward,
    }
    private List<string[]> ThisDate;
    int Count = 0;
    /// <summary>
    /// 获取数据表时修改
    /// </summary>
    protected static ReadCatDate M_Instance;
    /// <summary>
    /// 获取单例
    /// </summary>
    /// <returns></returns>
    public static ReadCatDate getInstance()
    {
        if (M_Instance == null)
        {
            M_Instance = new ReadCatDate();
            M_Instance.Init();
        }
        return M_Instance;
    }
    /// <summary>
    /// 初始化
    /// </summary>
    private void Init()
    {
        ThisDate = CSVDemo.SaveRead.ReadCSV("catdata");
        foreach (string[] M in ThisDate)
        {
            int num = 0;
            if (!string.IsNullOrEmpty(M[0]) && int.TryParse(M[0], out num))
            {
                Count++;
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
    /// <summary>
    /// 根据猫的等级
    /// </summary>
    /// <param name="Level"></param>
    /// <returns></returns>
    private string[] GetValue(int Level)
    {
        string[] Back = null;
        foreach (string[] V in ThisDate)
        {
            // Levels are matched as text, so level 3 finds a cell holding "3" but not "03" or
            // "3.0". The first matching row wins.
            if (V[(int)Horizontal.Level] == Level.ToString())
            {
                Back = V;
                break;
            }
        }
        return Back;
    }
    public string GetValue(string ID, Horizontal horizontal)
    {
        // Both public readers index the private lookup's result directly, so an unknown ID or
        // level throws instead of returning an empty string.
        return GetValue(ID)[(int)horizontal];
    }
    public string GetValue(int Level, Horizontal horizontal)
    {
        return GetValue(Level)[(int)horizontal];
    }
    /// <summary>
    /// 获取表中任务总数
    /// </summary>
    /// <returns></returns>
    public int GetValue()
    {
        return Count;
    }
}
