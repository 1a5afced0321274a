/*
 * Loads the game audio table once, on the first GetInstance call. It finds a row by its exact
 * first-cell ID and returns one of that row's cells, such as FileName.
 */
using System.Collections.Generic;
//游戏音频名字翻译
public class ReadGameAudioDate
{
    public enum Horizontal
    {
        ID,
        FileName,
        Explain,
        Supplement
    }
    private List<string[]> ThisDate;
    /// <summary>
    /// 获取数据表时修改
    /// </summary>
    protected static ReadGameAudioDate Instance;

    /// <summary>
    /// 获取单例
    /// </summary>
    /// <returns></returns>
    public static ReadGameAudioDate GetInstance()
    {
        if (Instance == null)
        {
            Instance = new ReadGameAudioDate();
            Instance.Init();
        }
        return Instance;
    }
    /// <summary>
    /// 初始化
    /// </summary>
    private void Init()
    {
        ThisDate = CSVDemo.SaveRead.ReadCSV("gameaudio");
    }

    /// <summary>
    /// 根据任务ID返回单条字符串
    /// </summary>
    /// <param name="ID"></param>
    /// <returns></returns>
    private string[] GetValue(string ID)
    {
        // Rows are scanned in table order and the first match is kept, so a repeated ID always
        // resolves to its earlier row.
        string[] BackStr = null;
        foreach (string[] V in ThisDate)
        {
            if (V[0] == ID)
            {
                BackStr = V;
                break;
            }
        }
        return BackStr;
    }
    public string GetValue(string ID, Horizontal horizontal)
    {
        // A missing ID gives null here, and the indexing throws.
        return GetValue(ID)[(int)horizontal];
    }
}
