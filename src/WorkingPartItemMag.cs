/*
 * Shows one part-time job in a list, using the row of ReadPartTimeJobDate at the entry's list
 * index: icon, title, needed time, reward type and job ID. Saved keys shared through UserFileData
 * decide the button. "CompleteWorkIndex_" plus the ID marks a finished job waiting to be claimed,
 * "IsWorking" and "WorkingIndex" mark which job is running, and "DeadlineForWork" holds the end
 * time. A click either starts a job by writing these keys or claims a finished one by clearing its
 * flag and opening a reward panel. Each click then broadcasts UpdateWorkingPanel so the entries
 * rebuild. This code only reads and clears the completion flag.
 */
using GameFrameWork;
using System;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;
using XLua;

[Hotfix]
public class WorkingPartItemMag : MonoBehaviour
{
    private Image Icon;
    private Text Tittle;
    private Text NeedTime;
    private Text RewardTitle;
    private Button ToWork;
    private Text ToWorkText;

    private UIWarpContentItem TransformThisItem;

    private string RewardType;
    private int indexThis;
    private string RewardNum;
    private int NeedTimeInt;
    private string WorkingID;
    private string[] nameSprite;

    void Awake()
    {
        // Icon sprite names are built from these prefixes plus "xiaotu", indexed by list position,
        // so the list index must stay between 0 and 4.
        nameSprite = new string[] { "xipanzi_", "fachuandan_", "zuodacu_", "kaiche_", "dadaima_" };

        Icon = GameTool.GetTheChildComponent<Image>(base.gameObject, "Icon");
        Tittle = GameTool.GetTheChildComponent<Text>(base.gameObject, "Tittle");
        NeedTime = GameTool.GetTheChildComponent<Text>(base.gameObject, "NeedTime");
        RewardTitle = GameTool.GetTheChildComponent<Text>(base.gameObject, "RewardTitle");
        ToWork = GameTool.GetTheChildComponent<Button>(base.gameObject, "ToWork");
        ToWorkText = ToWork.GetComponentInChildren<Text>();

    }

    [LuaCallCSharp]
    public void InitializationThisItem()
    {
        // Row data and the index are loaded only on the first call, while TransformThisItem is
        // still unset. Later calls rebuild only the button.
        if (!TransformThisItem)
        {
            TransformThisItem = this.transform.GetComponent<UIWarpContentItem>();
            indexThis = TransformThisItem.Index;

            this.Icon.sprite = FactoryManager.assetFactory.LoadUISprite(nameSprite[indexThis] + "xiaotu");
            this.Tittle.text = ReadPartTimeJobDate.GetInstance().GetValue(indexThis, ReadPartTimeJobDate.Horizontal.Value);


            // int.Parse throws a FormatException if the NeedTime cell is not a whole number.
            this.NeedTimeInt = int.Parse(ReadPartTimeJobDate.GetInstance().GetValue(indexThis, ReadPartTimeJobDate.Horizontal.NeedTime));

            this.NeedTime.text = NeedTimeInt + ReadTextDate.GetInstance().GetValue("70057", ReadTextDate.Horizontal.Value);

            this.RewardType = ReadPartTimeJobDate.GetInstance().GetValue(indexThis, ReadPartTimeJobDate.Horizontal.RewardType);

            this.WorkingID = ReadPartTimeJobDate.GetInstance().GetValue(indexThis, ReadPartTimeJobDate.Horizontal.ID);

            // Only reward types "1" and "2" are handled. Any other type leaves RewardNum null and
            // the reward text unchanged.
            switch (RewardType)
            {

                case "1":

                    // The reward is the price of a cat some levels below the player's highest. For
                    // example, maxCatLevel 12 with a cell value of 3 gives the level 9 price. With
                    // maxCatLevel 2 the result is -1, so the else branch uses the level 1 price.
                    int catlevel = UserFileData.GetInstance().GetIntForKey("maxCatLevel") - int.Parse(ReadPartTimeJobDate.GetInstance().GetValue(indexThis, ReadPartTimeJobDate.Horizontal.RewardNum));
                    if (catlevel > 0)
                    {
                        RewardNum = ReadCatDate.getInstance().GetValue(catlevel, ReadCatDate.Horizontal.CatPrice);
                    }
                    else
                    {
                        RewardNum = ReadCatDate.getInstance().GetValue(1, ReadCatDate.Horizontal.CatPrice);

                    }
                    this.RewardTitle.text = ReadTextDate.GetInstance().GetValue("70055", ReadTextDate.Horizontal.Value) + RewardNum + ReadTextDate.GetInstance().GetValue("70019", ReadTextDate.Horizontal.Value);
                    break;
                case "2":
                    // Type "2" uses the row's reward cell directly as the amount.
                    RewardNum = ReadPartTimeJobDate.GetInstance().GetValue(indexThis, ReadPartTimeJobDate.Horizontal.RewardNum);
                    this.RewardTitle.text = ReadTextDate.GetInstance().GetValue("70055", ReadTextDate.Horizontal.Value) + RewardNum + ReadTextDate.GetInstance().GetValue("70056", ReadTextDate.Horizontal.Value);
                break;
            }
        }

        // The method runs many times on the same button. Without clearing, handlers would pile up
        // and one click would fire several.
        this.ToWork.onClick.RemoveAllListeners();

        // The completion check comes first, so a finished job shows its claim button even while
        // IsWorking is still set.
        if (UserFileData.GetInstance().GetBoolForKey("CompleteWorkIndex_" + WorkingID))
        {
            this.ToWorkText.text = ReadTextDate.GetInstance().GetValue("70015", ReadTextDate.Horizontal.Value);
            this.ToWork.image.sprite = FactoryManager.assetFactory.LoadUISprite("dagongzhong");
            this.ToWork.onClick.AddListener(delegate
            {
                // The flag is cleared before the refresh broadcast, so the rebuilt entry no longer
                // offers the claim. Type "1" sends the amount to OpenDoubleLoveValue, and type "2"
                // sends it to OpenDoubleGetPanel.
                UserFileData.GetInstance().SetBoolForKey("CompleteWorkIndex_" + WorkingID, false);


                Messenger.Broadcast("UpdateWorkingPanel");

                switch (RewardType)
                {

                    case "1":

                        Messenger.Broadcast<string>("OpenDoubleLoveValue", RewardNum);


                        break;
                    case "2":

                        Messenger.Broadcast<string, string>("OpenDoubleGetPanel", RewardNum, "1");

                        break;
                }
            });
        }
        else if (UserFileData.GetInstance().GetBoolForKey("IsWorking"))
        {
            // WorkingIndex stores the job ID, not the list index, so the match holds no matter
            // where the row sits. Both branches only show tip 70062 when clicked; they differ in
            // artwork and label.
            if (WorkingID == UserFileData.GetInstance().GetStringForKey("WorkingIndex"))
            {
                this.ToWork.image.sprite = FactoryManager.assetFactory.LoadUISprite("dagongzhong");
                this.ToWorkText.text = ReadTextDate.GetInstance().GetValue("70052", ReadTextDate.Horizontal.Value) + ReadTextDate.GetInstance().GetValue("70061", ReadTextDate.Horizontal.Value);
                this.ToWork.onClick.AddListener(delegate {
                    Messenger.Broadcast<string>("OpenTipsPanel", "70062");
                });
            }
            else
            {
                // Another job is running, so this entry looks startable, but a click only shows
                // the tip. Only one job can run at a time.
                this.ToWork.image.sprite = FactoryManager.assetFactory.LoadUISprite("qudagong");
                this.ToWorkText.text = ReadTextDate.GetInstance().GetValue("70058", ReadTextDate.Horizontal.Value);
                this.ToWork.onClick.AddListener(delegate {
                    Messenger.Broadcast<string>("OpenTipsPanel", "70062");
                });
            }
            
        }
        else
        {
            this.ToWork.image.sprite = FactoryManager.assetFactory.LoadUISprite("qudagong");
            this.ToWorkText.text = ReadTextDate.GetInstance().GetValue("70058", ReadTextDate.Horizontal.Value);
            this.ToWork.onClick.AddListener(delegate
            {
                //开始打工
                UserFileData.GetInstance().SetBoolForKey("IsWorking", true);
                // The job ID saved here is the value compared against WorkingID on later
                // refreshes.
                UserFileData.GetInstance().SetStringForKey("WorkingIndex", WorkingID);

                // The end time is getUtcNow() plus NeedTimeInt times 60. For example, a NeedTime
                // of 30 gives now + 1800. It is saved as a string.
                long Deadline = TimeMag.GetInstance.getUtcNow() + NeedTimeInt * 60;
                UserFileData.GetInstance().SetStringForKey("DeadlineForWork", Deadline + "");
                Messenger.Broadcast("UpdateWorkingPanel");
            });
        }
    }
}
