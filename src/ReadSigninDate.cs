/*
 * Loads the sign-in table once, on the first GetInstance call, and keeps only the rows whose first
 * cell is an integer. It returns a cell from one of them by position, which is the Value cell
 * unless another column is named.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
public class ReadSigninDate
{
    public enum Horizontal
    {
        TimeIndex,
        RewardType,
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
    protected static ReadSigninDate Instance;
    /// <summary>
    /// 获取单例
    /// </summary>
    /// <returns></returns>
    public static ReadSigninDate GetInstance()
    {
        if (Instance == null)
        {
            Instance = new ReadSigninDate();
            Instance.Init();
        }
        return Instance;
    }
    /// <summary>
    /// 初始化
    /// </summary>
    private void Init()
    {
        ThisDate = CSVDemo.SaveRead.ReadCSV("signin");
        NotNullLiist = new List<string[]>();
        foreach (string[] M in ThisDate)
        {
            int num = 0;
            if (!string.IsNullOrEmpty(M[0]) && int.TryParse(M[0], out num))
            {
                Count++;
                NotNullLiist.Add(M);
            }
        }
    }
    
    public string GetValue(int index,Horizontal horizontal= Horizontal.Value)
    {
        // There is no range check here. A position below 0, or at or past the number of kept rows,
        // throws ArgumentOutOfRangeException from the list.
        return NotNullLiist[index][(int)horizontal];
    }
}
