/*
 * Loads the achievement table once, on the first GetInstance call. It keeps every row, plus a
 * filtered list of the rows whose first cell is an integer. Rows are looked up either by exact ID
 * across all rows or by position in the filtered list. Count equals the filtered list's length.
 */
using System.Collections.Generic;

public class ReadAchievementDate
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
    protected static ReadAchievementDate Instance;
    /// <summary>
    /// 获取单例
    /// </summary>
    /// <returns></returns>
    public static ReadAchievementDate GetInstance()
    {
        if (Instance == null)
        {
            Instance = new ReadAchievementDate();
            Instance.Init();
        }
        return Instance;
    }
    /// <summary>
    /// 初始化
    /// </summary>
    private void Init()
    {
        ThisDate = CSVDemo.SaveRead.ReadCSV("achievement");
        NotNullLiist = new List<string[]>();
        foreach (string[] M in ThisDate)
        {
            int num = 0;
            // Header, note and blank rows fail this test. They stay out of Count and NotNullLiist
            // but remain in ThisDate for ID lookups.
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
        // An ID with no matching row makes the lookup return null, and indexing it throws, so
        // callers must pass existing IDs. When IDs repeat, the first row wins.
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
        // An index outside the filtered rows falls back to the first one; for example, index 7
        // with five rows reads row 0. An empty table throws here.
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
