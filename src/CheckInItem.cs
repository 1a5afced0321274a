/*
 * One of the seven day entries of CheckInPanel. setStates shows the day ("第N天"), that day's
 * reward from the sign-in table (RewardType 1: coins, opened in the love-value reward panel;
 * 2: gold coins, opened in the double-receipt panel) and its state. A click on the day that is
 * due (needGet) claims it once: CheckInNum + 1, the SignInThisDay task count, the reward, then
 * UpdateCheckIn redraws the panel.
 * Children: Day (Text), RewardIcon (Image), RewardNum (Text), State (Text); a Button on the entry.
 */
using GameFrameWork;
using UnityEngine;
using UnityEngine.UI;

public class CheckInItem : MonoBehaviour
{
    public enum States
    {
        AlreadyGet,//已领取
        needGet,//可领取
        noGet//不可领取
    }

    private Text DayText;
    private Image RewardIcon;
    private Text RewardNum;
    private Text StateText;

    private States ThisState = States.noGet;
    private string RewardType;
    private string RewardValue;

    void Awake()
    {
        DayText = GameTool.GetTheChildComponent<Text>(gameObject, "Day");
        RewardIcon = GameTool.GetTheChildComponent<Image>(gameObject, "RewardIcon");
        RewardNum = GameTool.GetTheChildComponent<Text>(gameObject, "RewardNum");
        StateText = GameTool.GetTheChildComponent<Text>(gameObject, "State");
        GetComponent<Button>().onClick.AddListener(GetReward);
    }

    /// <summary>
    /// 设置第几天及其状态
    /// </summary>
    public void setStates(int dayIndex, States states)
    {
        ThisState = states;
        RewardType = ReadSigninDate.GetInstance().GetValue(dayIndex, ReadSigninDate.Horizontal.RewardType);
        RewardValue = ReadSigninDate.GetInstance().GetValue(dayIndex, ReadSigninDate.Horizontal.Value);

        DayText.text = "第" + (dayIndex + 1) + "天";
        RewardNum.text = DateManger.Getinstance().TransformationCoin(RewardValue, 1);
        RewardIcon.sprite = FactoryManager.assetFactory.AllUIspriteGet(RewardType == "1" ? "maozhuaaixin" : "rewardjinbi");
        switch (states)
        {
            case States.AlreadyGet:
                StateText.text = ReadTextDate.GetInstance().GetValue("70016", ReadTextDate.Horizontal.Value);
                break;
            case States.needGet:
                StateText.text = ReadTextDate.GetInstance().GetValue("70015", ReadTextDate.Horizontal.Value);
                break;
            case States.noGet:
                StateText.text = ReadTextDate.GetInstance().GetValue("70017", ReadTextDate.Horizontal.Value);
                break;
        }
    }

    /// <summary>
    /// 领取今天的签到奖励
    /// </summary>
    private void GetReward()
    {
        if (ThisState != States.needGet) { return; }
        ThisState = States.AlreadyGet;//只领一次

        UserFileData.GetInstance().SetIntForKey("CheckInNum", UserFileData.GetInstance().GetIntForKey("CheckInNum") + 1);
        TaskDateSaveMag.GetInstance().SetTaskSaveDate(TaskDateSaveMag.TaskEnun.SignInThisDay);
        switch (RewardType)
        {
            case "1":
                Messenger.Broadcast<string>("OpenDoubleLoveValue", RewardValue);
                break;
            case "2":
                Messenger.Broadcast<string, string>("OpenDoubleGetPanel", RewardValue, "1");
                break;
        }
        Messenger.Broadcast("UpdateCheckIn");
    }
}
