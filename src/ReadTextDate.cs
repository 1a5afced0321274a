/*
 * Loads the text table once, on the first GetInstance call. It returns a cell from the first row
 * whose first cell equals a text ID, and the screens call it with IDs to fill their labels.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class ReadTextDate
{
    public enum Horizontal
    {
        ID,
        Value,
        TextType,
        Time,
        Remarks
    }

    private List<string[]> ThisDate;
    /// <summary>
    /// 获取数据表时修改
    /// </summary>
    protected static ReadTextDate Instance;

    /// <summary>
    /// 获取单例
    /// </summary>
    /// <returns></returns>
    public static ReadTextDate GetInstance()
    {
        if (Instance == null)
        {
            Instance = new ReadTextDate();
            Instance.Init();
        }
        return Instance;
    }
    /// <summary>
    /// 初始化
    /// </summary>
    private void Init()
    {
        ThisDate = CSVDemo.SaveRead.ReadCSV("text");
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
    public string GetValue(string ID, Horizontal horizontal = Horizontal.Value)
    {
        // With no column given, the Value cell is returned. An ID missing from the table makes the
        // row null, and this line throws.
        return GetValue(ID)[(int)horizontal];
    }

}
