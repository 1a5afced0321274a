/*
 * One entry of the achievement list ("AchievementScroll"), the twin of TaskItemMag: it shows
 * TaskPanelMag.M_Instance.AchievmentReturn(index) for the entry's list index (title, reward,
 * progress, claim button by state). A click on an uncollected achievement opens the reward panel,
 * saves the claimed flag and broadcasts UpdateAchievmentPanel.
 */
using GameFrameWork;
using UnityEngine;
using UnityEngine.UI;
using XLua;

/// <summary>
/// xLua's [Hotfix] lets this class's methods be replaced from Lua at runtime. The item is reused by
/// the scrolling list, so every per-entry value comes from InitializationThisItem, not from Awake.
/// </summary>
[Hotfix]
public class AchievmentItemMag : MonoBehaviour
{
    private Text Tittle;
    private Image RewardIcon;
    private Text RewardNum;
    private Slider SliderSpeed;
    private Button GetRewardBut;
    private Text GetRewardText;

    /// <summary>
    /// Found lazily on the first InitializationThisItem call; its Index tells which achievement
    /// this row currently shows.
    /// </summary>
    private UIWarpContentItem TransformThisItem;

    private int indexThis;

    /// <summary>
    /// The achievement bound by the last InitializationThisItem call; the click handler reads it at
    /// click time, not when the listener is added.
    /// </summary>
    private Teskdetial achievmentDetial;

    void Awake()
    {
        this.Tittle = GameTool.GetTheChildComponent<Text>(base.gameObject, "Tittle");
        this.RewardIcon = GameTool.GetTheChildComponent<Image>(base.gameObject, "RewardIcon");
        this.RewardNum = GameTool.GetTheChildComponent<Text>(base.gameObject, "RewardNum");
        this.SliderSpeed = GameTool.GetTheChildComponent<Slider>(base.gameObject, "Slider");
        this.GetRewardBut = GameTool.GetTheChildComponent<Button>(base.gameObject, "GetRewardBut");
        // Searched under the button, so this lookup must follow the GetRewardBut lookup.
        this.GetRewardText = GameTool.GetTheChildComponent<Text>(GetRewardBut.gameObject, "Text");

        GetRewardBut.onClick.AddListener(delegate {
            // Only an uncollected achievement acts, and clicks in the other states do nothing. The
            // claim is saved as true under KeySave plus "Get", then UpdateAchievmentPanel is
            // broadcast to whoever listens for it.
            if (achievmentDetial.State == Teskdetial.FinishType.Uncollected)
            {
                Messenger.Broadcast<string, string>("OpenDoubleGetPanel", achievmentDetial.RewardNum, "1");
                UserFileData.GetInstance().SetBoolForKey(achievmentDetial.KeySave + "Get", true);
                Messenger.Broadcast("UpdateAchievmentPanel");
            }
        });

        //bgimg
        GetComponent<Image>().sprite = FactoryManager.assetFactory.AllUIspriteGet("renwu_baiban");
        //Reward
        this.RewardIcon.sprite = FactoryManager.assetFactory.AllUIspriteGet("rewardjinbi");
        //SliderSpeed
        SliderSpeed.fillRect.GetComponent<Image>().sprite = FactoryManager.assetFactory.AllUIspriteGet("haung");
        // The slider's Background child takes a second sprite, so the track and the fill look
        // different.
        GameTool.GetTheChildComponent<Image>(SliderSpeed.gameObject, "Background").sprite = FactoryManager.assetFactory.AllUIspriteGet("hong");
    }

    [LuaCallCSharp]
    public void InitializationThisItem()
    {
        if (!TransformThisItem)
        {
            TransformThisItem = this.transform.GetComponent<UIWarpContentItem>();
        }
        // Read on every call, not cached, so a row that is given a new Index shows the matching
        // achievement.
        indexThis = TransformThisItem.Index;
        achievmentDetial = TaskPanelMag.M_Instance.AchievmentReturn(indexThis);
        this.Tittle.text = achievmentDetial.TaskContent;
        this.RewardNum.text = achievmentDetial.RewardNum;
        // Unity's Slider clamps this value to its minValue..maxValue range.
        this.SliderSpeed.value = achievmentDetial.SpeedOfProgress;

        // These are the same text keys CheckInItem uses for its claimed, claimable and locked
        // days; only Uncollected gets the anniu_kexuan button sprite.
        switch (achievmentDetial.State)
        {
            case Teskdetial.FinishType.HaveReceived:
                this.GetRewardBut.image.sprite = FactoryManager.assetFactory.LoadUISprite("anniu_bukexuan");
                this.GetRewardText.text = ReadTextDate.GetInstance().GetValue("70016", ReadTextDate.Horizontal.Value);
                break;
            case Teskdetial.FinishType.Uncollected:
                this.GetRewardBut.image.sprite = FactoryManager.assetFactory.LoadUISprite("anniu_kexuan");
                this.GetRewardText.text = ReadTextDate.GetInstance().GetValue("70015", ReadTextDate.Horizontal.Value);
                break;
            case Teskdetial.FinishType.Unlocked:
                this.GetRewardBut.image.sprite = FactoryManager.assetFactory.LoadUISprite("anniu_bukexuan");
                this.GetRewardText.text = ReadTextDate.GetInstance().GetValue("70017", ReadTextDate.Horizontal.Value);
                break;
        }
    }
}
