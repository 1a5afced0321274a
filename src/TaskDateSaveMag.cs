/*
 * Counts daily task actions and flags unlocked cat levels in UserFileData, using keys made of a
 * fixed name plus the day suffix from TimeMag.ThisTimeDay. A lazily created singleton reads that
 * suffix when it is created and again on every task record, so counts made on a new day land under
 * new keys. Achievement flags take their key from the stored maxCatLevel, not from the date.
 */
using GameFrameWork;
using UnityEngine;

public class TaskDateSaveMag
{
    /// <summary>
    /// 任务拉去数据类型
    /// </summary>
    public enum TaskEnun
    {    
        SignInThisDay,//每日签到次数
        WatchVideoTime,//观看视频获取钻石次数
        BuyCatInShop,//购买新猫猫次数
        LuckyDrawTimes,//幸运抽奖次数
        SynthesisCatTimes,//合成猫猫次数
        upgradeCatTimes//升级猫猫次数

    }
    public enum AchievementEnum
    {
        UnLockLevelOfCat_,//解锁猫猫等级
    }
    protected static TaskDateSaveMag Instance;

    private string timeDay;

    /// <summary>
    /// Creates the instance on first call and runs init; TimeMag.GetInstance must already find a
    /// TimeMag in the scene, or init cannot read the day suffix.
    /// </summary>
    public static TaskDateSaveMag GetInstance()
    {
        if (Instance == null)
        {
            Instance = new TaskDateSaveMag();
            Instance.init();
        }

        return Instance;
    }
    private void  init()
    {
        timeDay = TimeMag.GetInstance.ThisTimeDay();
        
    }


    void Start()
    {

    }

    /// <summary>
    /// 记录任务的完成情况
    /// </summary>
    /// <param name="taskEnun"></param>
    public void SetTaskSaveDate(TaskEnun taskEnun)
    {
        // Read again here so a counter is filed under the current day even when the singleton was
        // created on an earlier day.
        timeDay = TimeMag.GetInstance.ThisTimeDay();
        // Each case adds one to its stored count; for example, with suffix "_3_7" a second shop
        // purchase moves "BuyCatInShop_3_7" from 1 to 2.
        switch (taskEnun)
        {
            case TaskEnun.SignInThisDay:
                UserFileData.GetInstance().SetIntForKey("SignInThisDay" + timeDay, UserFileData.GetInstance().GetIntForKey("SignInThisDay" + timeDay) + 1);
                break;
            case TaskEnun.WatchVideoTime:
                UserFileData.GetInstance().SetIntForKey("WatchVideoTime" + timeDay, UserFileData.GetInstance().GetIntForKey("WatchVideoTime" + timeDay) + 1);
                break;

            case TaskEnun.BuyCatInShop:
                UserFileData.GetInstance().SetIntForKey("BuyCatInShop" + timeDay, UserFileData.GetInstance().GetIntForKey("BuyCatInShop" + timeDay) + 1);
                break;
            case TaskEnun.LuckyDrawTimes:
                UserFileData.GetInstance().SetIntForKey("LuckyDrawTimes" + timeDay, UserFileData.GetInstance().GetIntForKey("LuckyDrawTimes" + timeDay) + 1);
                break;

            case TaskEnun.SynthesisCatTimes:
                UserFileData.GetInstance().SetIntForKey("SynthesisCatTimes" + timeDay, UserFileData.GetInstance().GetIntForKey("SynthesisCatTimes" + timeDay) + 1);
                break;
            case TaskEnun.upgradeCatTimes:
                UserFileData.GetInstance().SetIntForKey("upgradeCatTimes" + timeDay, UserFileData.GetInstance().GetIntForKey("upgradeCatTimes" + timeDay) + 1);
                break;
        }
    }

    /// <summary>
    /// 完成成就进度记录
    /// </summary>
    /// <param name="achievementEnum"></param>
    public void SetAchievementSaveDaet(AchievementEnum achievementEnum)
    {
        switch (achievementEnum)
        {
            case AchievementEnum.UnLockLevelOfCat_:


                // Marks the current maximum level as unlocked; with maxCatLevel 12 the key
                // "UnLockLevelOfCat_12" is set to 1, so repeated calls leave it unchanged.
                UserFileData.GetInstance().SetIntForKey("UnLockLevelOfCat_" + UserFileData.GetInstance().GetIntForKey("maxCatLevel"), 1);

                break;
            default:
                break;
        }
    }
    void Update()
    {

    }
}
