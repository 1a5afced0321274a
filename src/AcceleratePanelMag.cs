/*
 * Shows a panel with two ways to start a timed acceleration: paying exchange coins or watching a
 * reward ad. Awake finds the child widgets by name, wires the close, buy and video buttons, and
 * fills the labels from the text table once. Display reopens the buy path by setting CanClick.
 * Both grant paths write the same saved state, an IsStartAccelerate flag plus an accelerateUtc end
 * time, then broadcast ChangeRevenue and tip 70047 before closing the panel.
 */
using GameFrameWork;
using DG.Tweening;
using DG.Tweening.Plugins.Core.PathCore;
using LitJson;
using UnityEngine;
using UnityEngine.UI;
using XLua;

public class AcceleratePanelMag : BaseUIForm
{
    
    private Button CloseBut;
    private Text Tittle;

    private Button BuyAccelerate;
    private Text BuyAccelerate_RewardTittle;
    private Text BuyAccelerate_WhatGet;
    
    private Button VideoAccelerate;
    private Text VideoAccelerate_RewardTittle;
    private Text VideoAccelerate_WhatGet;
    

    

    /// <summary>
    /// Display sets this true and a successful paid purchase sets it false, so the coin path can
    /// succeed at most once per showing of the panel.
    /// </summary>
    private bool CanClick;

    
    private void Awake()
    {
        CurrentUIType.UIForms_Type = UIFormType.Fixed;
        CurrentUIType.UIForms_ShowMode = UIFormShowMode.Normal;
        CurrentUIType.UI_IsCanBack = true;
        
        
        
        CloseBut = GameTool.GetTheChildComponent<Button>(gameObject, "CloseBut");
        Tittle = GameTool.GetTheChildComponent<Text>(gameObject, "Tittle");
        
        BuyAccelerate = GameTool.GetTheChildComponent<Button>(gameObject, "BuyAccelerate");
        // The two reward labels are looked up under their own button, because both buttons use the
        // same child names RewardTittle and WhatGet.
        BuyAccelerate_RewardTittle = GameTool.GetTheChildComponent<Text>(BuyAccelerate.gameObject, "RewardTittle");
        BuyAccelerate_WhatGet = GameTool.GetTheChildComponent<Text>(BuyAccelerate.gameObject, "WhatGet");
        
        
        VideoAccelerate = GameTool.GetTheChildComponent<Button>(gameObject, "VideoAccelerate");
        VideoAccelerate_RewardTittle = GameTool.GetTheChildComponent<Text>(VideoAccelerate.gameObject, "RewardTittle");
        VideoAccelerate_WhatGet = GameTool.GetTheChildComponent<Text>(VideoAccelerate.gameObject, "WhatGet");

        
        
        CloseBut.onClick.AddListener(() =>
        {
            UIManager.GetInstance().CloseUIForms("AcceleratePanel");
        });
        
        
        BuyAccelerate.onClick.AddListener(() =>
        {
            // Refuses with tip 70047 before any coins are taken when the panel was already used
            // this showing or IsStartAccelerate is already set.
            if (!CanClick || UserFileData.GetInstance().GetBoolForKey("IsStartAccelerate"))
            {
                Messenger.Broadcast("OpenTipsPanel", "70047");
                return;
            }

            bool isLodck;
            // The cost comes from config key 40018. ReduceExchangeGoldCoins returns whether the
            // charge succeeded, and through isLodck whether a failure should show no tip.
            if (DateManger.Getinstance().ReduceExchangeGoldCoins(int.Parse(ReadConfigDate.GetInstance().GetValue("40018",ReadConfigDate.Horizontal.Value)),out isLodck))
            {
                CanClick = false;
                if (UserFileData.GetInstance().GetBoolForKey("IsStartAccelerate"))
                {
                    Debug.Log("22222222");
                    Messenger.Broadcast("OpenTipsPanel", "70047");
                }
                else
                {
                    UserFileData.GetInstance().SetBoolForKey("IsStartAccelerate",true);
                    // The end time is saved as a string: current UTC plus the config 40013 value.
                    // For example, now 1000 and a value of 3600 saves "4600".
                    UserFileData.GetInstance().SetStringForKey("accelerateUtc",TimeMag.GetInstance.getUtcNow() + int.Parse(ReadConfigDate.GetInstance().GetValue("40013",ReadConfigDate.Horizontal.Value))+"");
                    Messenger.Broadcast("ChangeRevenue");
                    Messenger.Broadcast("OpenTipsPanel", "70047");
                    UIManager.GetInstance().CloseUIForms("AcceleratePanel");
                }
            }
            else
            {
                // The not-enough-coins tip 70080 appears only when isLodck came back false.
                if (!isLodck)
                {
                    Messenger.Broadcast("OpenTipsPanel", "70080");
                }
            }
            
        });
        
        VideoAccelerate.onClick.AddListener(() =>
        {
            // The grant steps are handed to ShowRewardAd as a callback. This path charges no coins
            // and reads the duration from config key 40014 instead of 40013.
            Example.Instance.ShowRewardAd((() =>
            {
                UserFileData.GetInstance().SetBoolForKey("IsStartAccelerate",true);
                UserFileData.GetInstance().SetStringForKey("accelerateUtc",TimeMag.GetInstance.getUtcNow() + int.Parse(ReadConfigDate.GetInstance().GetValue("40014",ReadConfigDate.Horizontal.Value))+"");
                Messenger.Broadcast("ChangeRevenue");
                Messenger.Broadcast("OpenTipsPanel", "70047");
                UIManager.GetInstance().CloseUIForms("AcceleratePanel");
            }));
            
        });
        
        
        // Labels are filled only here in Awake, so a text-table change shows up only when the
        // panel is created again.
        BuyAccelerate_RewardTittle.text = ReadTextDate.GetInstance().GetValue("70037", ReadTextDate.Horizontal.Value);
        BuyAccelerate_WhatGet.text = ReadTextDate.GetInstance().GetValue("70038", ReadTextDate.Horizontal.Value);
        VideoAccelerate_RewardTittle.text = ReadTextDate.GetInstance().GetValue("70039", ReadTextDate.Horizontal.Value);
        VideoAccelerate_WhatGet.text= ReadTextDate.GetInstance().GetValue("70040", ReadTextDate.Horizontal.Value);
        Tittle.text = ReadTextDate.GetInstance().GetValue("70041", ReadTextDate.Horizontal.Value);



    }
    public override void Display()
    {
        base.Display();
        // Re-enables the paid button each time the panel is shown.
        CanClick = true ;
    }



    void Start () {

    }
    
    void Update () {

    }
    
 
    
}
