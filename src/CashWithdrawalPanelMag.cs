/*
 * Drives the withdrawal screen: it shows the player's exchange coins, offers one button per
 * configured cash amount and submits the chosen amount to the server. ShowEachBut builds the
 * option buttons from ReadWithDrawl and the saved Ratio; both Display and the UpdateTixianjiemain
 * message run the same refresh. Picking an affordable option records its index and coin cost and
 * reveals CashPushButton. Pressing that button saves the cost under WillToChangeCatBi and calls
 * ServerMag.GoldExchange. A bind-phone prompt is shown while IsBindCellPhone is false.
 */
using System;
using DG.Tweening;
using GameFrameWork;
using LitJson;
using UnityEngine;
using UnityEngine.UI;
using XLua;

[Hotfix]
public class CashWithdrawalPanelMag : BaseUIForm
{
    private string ChoseCoinNum;

    /// <summary>
    /// Holds the coin cost of the option picked last. It stays null until an option is chosen, and
    /// the submit button stays hidden until then.
    /// </summary>
    private string CoinNum
    {
        get
        {
            return ChoseCoinNum;
            
        }
        set
        {
            ChoseCoinNum = value;
        }

    }

    private Text CatCoinNum;

    private GameObject BindPhone;
    private Button BindImmediately;

    /// <summary>
    /// All buttons under ChoseGam, in hierarchy order, so button i is paired with row i of the
    /// withdrawal table.
    /// </summary>
    private Button[] ChoseButList;

    private Button CloseBut;

    private Button CashPushButton;

    private void Awake()
    {
        CurrentUIType.UIForms_Type = UIFormType.Fixed;
        CurrentUIType.UIForms_ShowMode = UIFormShowMode.Normal;
        CurrentUIType.UI_IsCanBack = true;
        
        
        var BgOne = GameTool.GetTheChildComponent<Image>(gameObject, "BgOne").gameObject;
        CatCoinNum = GameTool.GetTheChildComponent<Text>(BgOne, "Num");


          var BgTwo = GameTool.GetTheChildComponent<Image>(gameObject, "BgTwo").gameObject;
          BindPhone = GameTool.GetTheChildComponent<RectTransform>(BgTwo, "BindPhone").gameObject;
          BindImmediately = GameTool.GetTheChildComponent<Button>(BindPhone, "BindImmediately");
        
        
     
          
        var ChoseGam = GameTool.GetTheChildComponent<RectTransform>(BgTwo, "ChoseGam").transform;
        ChoseButList = ChoseGam.GetComponentsInChildren<Button>();
        
        CloseBut = GameTool.GetTheChildComponent<Button>(gameObject, "CloseBut");
        CloseBut.onClick.AddListener(() =>
        {
            UIManager.GetInstance().CloseUIForms("CashWithdrawalPanel");
        });
        
     
        CashPushButton = GameTool.GetTheChildComponent<Button>(gameObject, "CashPushButton");
        
        
        BindImmediately.onClick.AddListener(() =>
        {
           UIManager.GetInstance().ShowUIForms("BindCellPhonePanel","uilayer_1");
        });
        
        
        CashPushButton.onClick.AddListener(() =>
        {
            UserFileData.GetInstance().SetStringForKey("WillToChangeCatBi",CoinNum);
            // Hiding the button right away stops the same request from being submitted twice.
            CashPushButton.gameObject.SetActive(false);
            ServerMag.Instance.GoldExchange(1, false);
        });

                // Registered once in Awake. It repeats the Display refresh, so other code can
                // update the screen while it is open.
                Messenger.AddListener("UpdateTixianjiemain", () =>
                {
                    CashPushButton.gameObject.SetActive(false);
                    CatCoinNum.text = "" + UserFileData.GetInstance().GetIntForKey("ExchangeGoldCoins");
                     if (!UserFileData.GetInstance().GetBoolForKey("IsBindCellPhone"))
                     {
                         BindPhone.SetActive(true);
                     }
                     else
                     {
                         BindPhone.SetActive(false);
                     }
                     ShowEachBut();
                });
    }

    public override void Display()
    {
        base.Display();
        CashPushButton.gameObject.SetActive(false);
        CatCoinNum.text = "" + UserFileData.GetInstance().GetIntForKey("ExchangeGoldCoins");
        if (!UserFileData.GetInstance().GetBoolForKey("IsBindCellPhone"))
        {
            BindPhone.SetActive(true);
        }
        else
        {
            BindPhone.SetActive(false);
        }
        ShowEachBut();

    }

    [LuaCallCSharp(GenFlag.No)]
    private void ShowEachBut()
    {
        for (var i = 0; i < ChoseButList.Length; i++)
        {
            // GetValue() with no arguments is used as the number of configured options, and
            // buttons past that count are hidden.
            if (i >= ReadWithDrawl.GetInstance().GetValue())
            {
                ChoseButList[i].gameObject.SetActive(false);
            }
            else
            {
                ChoseButList[i].gameObject.SetActive(true);
                var CoinText = GameTool.GetTheChildComponent<Text>(ChoseButList[i].gameObject, "Coin");
                GameTool.GetTheChildComponent<Text>(ChoseButList[i].gameObject, "Rmb").text =
                    ReadWithDrawl.GetInstance().GetValue(i, ReadWithDrawl.Horizontal.Value) + "元";
                // The coin cost is Ratio times the cash amount; for example, Ratio 100 and amount
                // 5 gives 500 coins. Both values must parse as integers or int.Parse throws.
                var CoinCount = int.Parse(UserFileData.GetInstance().GetStringForKey("Ratio")) *
                                int.Parse(ReadWithDrawl.GetInstance().GetValue(i, ReadWithDrawl.Horizontal.Value));
                CoinText.text = "兑换:" + CoinCount + "金币";
                Image currentChoseBg = ChoseButList[i].image;
                // Copies i because the lambda would otherwise capture the shared loop variable and
                // see its final value.
                var Index = i;
                // The refresh runs many times, so old listeners are cleared first to keep handlers
                // from stacking up on the same button.
                ChoseButList[i].onClick.RemoveAllListeners();
                // Options already exchanged, marked by DuiHuanGuodeID plus the index, are tinted
                // black and get no click handler.
                if (UserFileData.GetInstance().GetBoolForKey("DuiHuanGuodeID" + Index))
                {
                    currentChoseBg.sprite = FactoryManager.assetFactory.LoadUISprite("jine_kuang");
                    currentChoseBg.color = Color.black;
                }
                else
                {
                    currentChoseBg.sprite = FactoryManager.assetFactory.LoadUISprite("jine_kuang");
                    ChoseButList[i].onClick.AddListener((() =>
                    {
                        if (!UserFileData.GetInstance().GetBoolForKey("IsBindCellPhone"))
                        {
                            UIManager.GetInstance().ShowUIForms("BindCellPhonePanel","uilayer_1");
                        }
                        else
                        {
                            // Checks the coin balance read at click time, not the balance from the
                            // last refresh.
                            if (UserFileData.GetInstance().GetIntForKey("ExchangeGoldCoins") < CoinCount)
                            {
                                Messenger.Broadcast("OpenTipsPanel","70080");
                            }
                            else
                            {
                                UserFileData.GetInstance().SetIntForKey("YaoquduihuandeId",Index);
                                CashPushButton.gameObject.SetActive(true);
                                // Resets every option to the plain frame first, so only the
                                // clicked option shows the selected sprite.
                                updateImg();
                                currentChoseBg.sprite = FactoryManager.assetFactory.LoadUISprite("jine_xuanzhong");
                                CoinNum = "" + (CoinCount);
                            }
                        }
                    }));
                }
            }
        }
    }


    [LuaCallCSharp(GenFlag.No)]
    private void updateImg()
    {
        // Resets exchanged options too, but leaves their black tint as it is.
        foreach (var choseBut in ChoseButList)
        {
            choseBut.image.sprite = FactoryManager.assetFactory.LoadUISprite("jine_kuang");
        }

    }
}
