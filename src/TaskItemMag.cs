/*
 * Shows one task in a scrolling list: its title, reward amount, progress bar and a claim button
 * whose artwork and label follow the task's state. InitializationThisItem reads the entry's list
 * index from the UIWarpContentItem on the same object and asks TaskPanelMag.M_Instance for the
 * matching Teskdetial, so it must run again each time the entry is shown for another index. Awake
 * sets up the button once. When the loaded task is uncollected, the button's handler opens the
 * reward panel, saves a claimed flag and asks the task panel to refresh.
 */
using GameFrameWork;
using System;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;
using XLua;

[Hotfix]
public class TaskItemMag : MonoBehaviour
{
    private Text Tittle;
    private Image RewardIcon;
    private Text RewardNum;
    private Slider SliderSpeed;
    private Button GetRewardBut;
    private Text GetRewardText;



    private UIWarpContentItem TransformThisItem;

    private int indexThis;

    private Teskdetial taskDetial;

    void Awake()
    {
        this.Tittle = GameTool.GetTheChildComponent<Text>(base.gameObject, "Tittle");
        this.RewardIcon = GameTool.GetTheChildComponent<Image>(base.gameObject, "RewardIcon");
        this.RewardNum = GameTool.GetTheChildComponent<Text>(base.gameObject, "RewardNum");
        this.SliderSpeed = GameTool.GetTheChildComponent<Slider>(base.gameObject, "Slider");
        this.GetRewardBut = GameTool.GetTheChildComponent<Button>(base.gameObject, "GetRewardBut");
        this.GetRewardText = GameTool.GetTheChildComponent<Text>(GetRewardBut.gameObject, "Text");



        // The handler is added only once but reads the taskDetial field when clicked, so it always
        // acts on the task loaded most recently. Only Uncollected tasks react to a click; received
        // or locked tasks do nothing.
        GetRewardBut.onClick.AddListener(delegate {
            if (taskDetial.State == Teskdetial.FinishType.Uncollected)
            {
                Messenger.Broadcast<string, string>("OpenDoubleGetPanel", taskDetial.RewardNum, "1");

                // The claimed flag is keyed by KeySave plus "Get". It is saved before
                // UpdateTaskPanel is broadcast, so any listener that rebuilds the list already
                // reads the task as claimed.
                UserFileData.GetInstance().SetBoolForKey(taskDetial.KeySave + "Get", true);

                Messenger.Broadcast("UpdateTaskPanel");
            }
        });

        //bgimg
        GetComponent<Image>().sprite = FactoryManager.assetFactory.AllUIspriteGet("renwu_baiban");

        //Reward
        this.RewardIcon.sprite = FactoryManager.assetFactory.AllUIspriteGet("rewardjinbi");
        //SliderSpeed
        SliderSpeed.fillRect.GetComponent<Image>().sprite = FactoryManager.assetFactory.AllUIspriteGet("haung");
        GameTool.GetTheChildComponent<Image>(SliderSpeed.gameObject, "Background").sprite = FactoryManager.assetFactory.AllUIspriteGet("hong");
    }


    [LuaCallCSharp]
    public void InitializationThisItem()
    {
        // The UIWarpContentItem lookup is cached on the first call and reused afterward.
        if (!TransformThisItem)
        {
            TransformThisItem = this.transform.GetComponent<UIWarpContentItem>();
        }

        // The index is read on every call because the list reuses entries for different rows.
        indexThis = TransformThisItem.Index;
        taskDetial = TaskPanelMag.M_Instance.TaskReturn(indexThis);
        this.Tittle.text = taskDetial.TaskContent;
        this.RewardNum.text = taskDetial.RewardNum;
        this.SliderSpeed.value = taskDetial.SpeedOfProgress;

        // HaveReceived and Unlocked share the same button sprite and differ only in label text.
        // Any value outside the three cases keeps the sprite and label left over from the entry's
        // previous use.
        switch (taskDetial.State)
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
            default:
                break;
        }



    }

    void Start()
    {
    }

    void Update()
    {

    }

}

/// <summary>
/// Plain data for one task, filled in by the task panel. State chooses how the button looks.
/// KeySave is the prefix of the claimed flag's key. SpeedOfProgress is written straight into the
/// slider, so it must lie within the slider's range.
/// </summary>
public class Teskdetial
{
    public string ID;
    public float SpeedOfProgress;
    public FinishType State;
    public string RewardNum;
    public string TaskType;
    public string TaskContent;
    public string KeySave;

    public enum FinishType
    {
        HaveReceived,
        Uncollected,
        Unlocked,
    }
}
