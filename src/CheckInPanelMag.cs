/*
 * Shows a seven-day check-in strip: each CheckInItem child is set to claimed, claimable or not yet
 * available, based on the saved CheckInNum count and today's sign-in record. The refresh lives in
 * the UpdateCheckIn listener registered in Awake. Display only broadcasts that message, so any
 * other sender refreshes the panel the same way.
 */
using GameFrameWork;
using UnityEngine;
using UnityEngine.UI;

public class CheckinPanelMag : BaseUIForm
{
    private Button CloseBut;
    private CheckInItem[] CheckInItems;


    private void Awake()
    {
        CurrentUIType.UIForms_Type = UIFormType.Fixed;
        CurrentUIType.UIForms_ShowMode = UIFormShowMode.Normal;
        CurrentUIType.UI_IsCanBack = true;


        CloseBut = GameTool.GetTheChildComponent<Button>(gameObject, "CloseBut");
        CloseBut.onClick.AddListener(() =>
        {
            UIManager.GetInstance().CloseUIForms("CheckInPanel");
        });

        // Items come back in hierarchy order, and each item's position is passed to setStates as
        // its day index.
        CheckInItems = transform.GetComponentsInChildren<CheckInItem>();


        Messenger.AddListener("UpdateCheckIn", () =>
        {
            // The count wraps every seven. For example, 9 gives 2: items 0 and 1 show as claimed
            // and item 2 is the slot for today.
            var CurrentNum = UserFileData.GetInstance().GetIntForKey("CheckInNum") % 7;
            print(UserFileData.GetInstance().GetIntForKey("CheckInNum"));
            for (var i = 0; i < CheckInItems.Length; i++)
            {
                if (i < CurrentNum)
                {
                    CheckInItems[i].setStates(i, CheckInItem.States.AlreadyGet);
                }
                else if (i == CurrentNum)
                {
                    // Today's slot is claimable only while the SignInThisDay record under today's
                    // key is 0.
                    if (UserFileData.GetInstance().GetIntForKey("SignInThisDay" + TimeMag.GetInstance.ThisTimeDay()) ==
                        0)
                    {
                        CheckInItems[i].setStates(i, CheckInItem.States.needGet);
                    }
                    else
                    {
                        CheckInItems[i].setStates(i, CheckInItem.States.noGet);
                    }
                }
                else
                {
                    CheckInItems[i].setStates(i, CheckInItem.States.noGet);
                }
            }
        });
    }


    public override void Display()
    {
        base.Display();
        Messenger.Broadcast("UpdateCheckIn");
    }
}
