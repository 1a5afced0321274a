/*
 * Runs a red-envelope lucky draw panel: the player starts either a free draw or a draw that costs
 * 100 exchange gold coins, a DOTween sequence highlights the envelopes one after another, and a
 * reward popup then shows a random coin amount. Awake finds every child widget by name, fills
 * texts and sprites, and wires the buttons; Display resets the panel each time it opens.
 * CanClickThisBut is the shared lock: starting a draw clears it, the Continue button sets it again
 * and credits rewardNum. The draw handlers pick rewardNum after calling LuckDraw, and it is read
 * only when the animation finishes.
 */
using DG.Tweening;
using GameFrameWork;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public class LuckDrawPanelMag : BaseUIForm {
    private Button CloseBut;
    private Image[] RedEnvelopes;

    private Button FreeAdmissionLuckDraw;

    private Text Frequency;
    private Text Tittle;

    private Button CoinLuckDraw;
    private Text CoinLuckDrawText;

    private GameObject LuckDrawBg;

    private GameObject RewardGam;
    private Button ContinueBut;
    private Text ContinueButText;
    private Text TittleNum;
    private Text RewardNum;
    /// <summary>
    /// Coin amount for the current draw; the Continue button adds it to the exchange gold coins,
    /// and it stays unchanged until the next draw sets it.
    /// </summary>
    private int rewardNum;

    /// <summary>
    /// Lock shared by the close and draw buttons: cleared when a draw starts, set again by
    /// Continue, by a refused draw and by Display.
    /// </summary>
    private bool CanClickThisBut;

    private GridLayoutGroup GridLayoutGroup;
    
    /// <summary>
    /// Sets up the form as a fixed, normal, back-capable window, then looks up children by name, so
    /// renaming any of these objects in the prefab breaks the lookups.
    /// </summary>
    void Awake ()
        {
            CurrentUIType.UIForms_Type = UIFormType.Fixed;
            //普通窗体
            CurrentUIType.UIForms_ShowMode = UIFormShowMode.Normal;
            CurrentUIType.UI_IsCanBack = true;




            GridLayoutGroup = GameTool.GetTheChildComponent<GridLayoutGroup>(gameObject, "GridRedBag");
            GameObject RedEnvelope = GameTool.GetTheChildComponent<RectTransform>(gameObject, "GridRedBag").gameObject;
            // Envelope order here decides which index the draw highlights; any Image under
            // GridRedBag, including its own, counts as an envelope.
            RedEnvelopes = RedEnvelope.GetComponentsInChildren<Image>();
            CloseBut = GameTool.GetTheChildComponent<Button>(gameObject, "CloseBut");
            CloseBut.onClick.AddListener(() => {
                // Closing is refused while a draw animation or its reward popup is still pending.
                if (!CanClickThisBut)
                {
                    return;
                }
                UIManager.GetInstance().CloseUIForms("LuckDraw");
            });

            FreeAdmissionLuckDraw = GameTool.GetTheChildComponent<Button>(gameObject, "FreeAdmissionLuckDraw");
            Frequency = GameTool.GetTheChildComponent<Text>(FreeAdmissionLuckDraw.gameObject, "Frequency");
            Tittle = GameTool.GetTheChildComponent<Text>(FreeAdmissionLuckDraw.gameObject, "Tittle");

            CoinLuckDraw = GameTool.GetTheChildComponent<Button>(gameObject, "CoinLuckDraw");
            CoinLuckDrawText = GameTool.GetTheChildComponent<Text>(CoinLuckDraw.gameObject, "CoinLuckDrawText");

            LuckDrawBg = GameTool.GetTheChildComponent<Image>(gameObject, "LuckDrawBg").gameObject;

            RewardGam = GameTool.GetTheChildComponent<Image>(LuckDrawBg, "Bg").gameObject;
            ContinueBut = GameTool.GetTheChildComponent<Button>(RewardGam, "ContinueBut");
            ContinueButText = GameTool.GetTheChildComponent<Text>(ContinueBut.gameObject, "Text");
            TittleNum = GameTool.GetTheChildComponent<Text>(RewardGam, "TittleNum");
            RewardNum = GameTool.GetTheChildComponent<Text>(RewardGam, "RewardNum");

            CoinLuckDrawText.text = ReadTextDate.GetInstance().GetValue("70048", ReadTextDate.Horizontal.Value);
            Tittle.text = ReadTextDate.GetInstance().GetValue("70049", ReadTextDate.Horizontal.Value);
            TittleNum.text = ReadTextDate.GetInstance().GetValue("70050", ReadTextDate.Horizontal.Value);
            ContinueButText.text = ReadTextDate.GetInstance().GetValue("70051", ReadTextDate.Horizontal.Value);
            // Ends a draw: unlocks the panel, hides the reward layer and credits the rolled
            // amount.
            ContinueBut.onClick.AddListener(() => {
                CanClickThisBut = true;
                LuckDrawBg.gameObject.SetActive(false);
                DateManger.Getinstance().AddExchangeGoldCoins(rewardNum);
            });

            // The reward ranges come from gashapon config and are parsed once; int.Parse throws if
            // a value is not a whole number.
            int FreeMinCoin = int.Parse(ReadGashapon.GetInstance().GetValue("50001", ReadGashapon.Horizontal.Value));
            int FreeMaxCoin = int.Parse(ReadGashapon.GetInstance().GetValue("50002", ReadGashapon.Horizontal.Value));
            int VideoMinCoin = int.Parse(ReadGashapon.GetInstance().GetValue("50003", ReadGashapon.Horizontal.Value));
            int VideoMaxCoin = int.Parse(ReadGashapon.GetInstance().GetValue("50004", ReadGashapon.Horizontal.Value));

            //免费抽
            FreeAdmissionLuckDraw.onClick.AddListener(() =>
            {
                // Takes the lock first, so a second tap during a draw returns at once.
                if (CanClickThisBut)
                {
                    CanClickThisBut = false;
                }
                else
                {
                    return;
                }
                
                if (UserFileData.GetInstance().GetIntForKey("FreeDrawTimes") >= 1)
                {
                    // Free draws left at or below config 40019 minus 40020 go through a rewarded
                    // ad first; with 5 and 2, counts of 3 or fewer need an ad, while 4 or 5 draw
                    // at once.
                    if (UserFileData.GetInstance().GetIntForKey("FreeDrawTimes") <= int.Parse(ReadConfigDate.GetInstance().GetValue("40019", ReadConfigDate.Horizontal.Value)) - int.Parse(ReadConfigDate.GetInstance().GetValue("40020", ReadConfigDate.Horizontal.Value)))
                    {
                        Example.Instance.ShowRewardAd(() => {
                            LuckDraw(true);
                            // Setting rewardNum after LuckDraw still works because LuckDraw only
                            // builds a tween, and the popup text is written in its OnComplete
                            // about three seconds later.
                            rewardNum = UnityEngine.Random.Range(FreeMinCoin, FreeMaxCoin + 1);
                        });
                    }
                    else
                    {
                        LuckDraw(true);
                        // Random.Range with ints excludes the upper bound, so the +1 lets
                        // FreeMaxCoin itself be drawn.
                        rewardNum = UnityEngine.Random.Range(FreeMinCoin, FreeMaxCoin + 1);
                    }
                }
                else
                {
                   
                    // With no free draws left, the lock is released and a tip is shown instead.
                    CanClickThisBut = true;
                    Messenger.Broadcast<string>("OpenTipsPanel", "70054");
                }
            });
            //抽奖
            CoinLuckDraw.onClick.AddListener(() =>
            {
                if (CanClickThisBut)
                {
                    CanClickThisBut = false;
                }
                else
                {
                    return;
                }
                bool IsVideo = false;
                // Costs 100 exchange gold coins; on failure the tip appears only when IsVideo
                // comes back false.
                if (DateManger.Getinstance().ReduceExchangeGoldCoins(100, out IsVideo))
                {
                    LuckDraw(false);
                    rewardNum = UnityEngine.Random.Range(VideoMinCoin, VideoMaxCoin);

                }
                else
                {
                    CanClickThisBut = true;
                    if (!IsVideo)
                    {
                        Messenger.Broadcast<string>("OpenTipsPanel", "70080");
                    }
                }
            });

            // Sprites are set from the asset factory by name at startup, so the prefab images are
            // replaced.
            GameTool.GetTheChildComponent<Image>(gameObject, "Bg").sprite = FactoryManager.assetFactory.AllUIspriteGet("hongbaobgbg");

            CloseBut.image.sprite = FactoryManager.assetFactory.AllUIspriteGet("hongbaofanhui");
            for (int i = 0; i < RedEnvelopes.Length; i++)
            {
                RedEnvelopes[i].sprite = FactoryManager.assetFactory.AllUIspriteGet("hongbao");
            }

            FreeAdmissionLuckDraw.image.sprite = FactoryManager.assetFactory.AllUIspriteGet("mianfeichoujiang");
            CoinLuckDraw.image.sprite = FactoryManager.assetFactory.AllUIspriteGet("jinbichoujiang");

            GameTool.GetTheChildComponent<Image>(LuckDrawBg, "Image").sprite = FactoryManager.assetFactory.AllUIspriteGet("hongbao 1");

            ContinueBut.image.sprite = FactoryManager.assetFactory.AllUIspriteGet("jinbichoujiang");
            GameTool.GetTheChildComponent<Image>(LuckDrawBg, "CoinImage").sprite = FactoryManager.assetFactory.AllUIspriteGet("taskjinbi");
    }
    /// <summary>
    /// Called each time the form is shown: unlocks buttons, shows the free draw count, resets
    /// envelope scales and hides any leftover reward popup.
    /// </summary>
    public override void Display()
    {
        base.Display();
        CanClickThisBut = true;
        
        Frequency.text = UserFileData.GetInstance().GetIntForKey("FreeDrawTimes") + ReadTextDate.GetInstance().GetValue("70053", ReadTextDate.Horizontal.Value);
        for (int i = 0; i < RedEnvelopes.Length; i++)
        {
            RedEnvelopes[i].transform.localScale = new Vector3(1, 1, 1);
        }
        LuckDrawBg.gameObject.SetActive(false);

    }
   
    /// <summary>
    /// Records one lucky-draw task step right away, then plays the highlight animation; the free
    /// draw count is lowered only when the animation finishes.
    /// </summary>
    private void LuckDraw(bool IsFree)
    {
        TaskDateSaveMag.GetInstance().SetTaskSaveDate(TaskDateSaveMag.TaskEnun.LuckyDrawTimes);

        // numindex holds the index lit last time; 100 stands for none, so on the first pass
        // randomNum 0 differs from it and envelope 0 lights without a reroll.
        int numindex = 100;
        int Count = Random.Range(5, 20);
        int randomNum = 0;
        // Each loop runs this callback, then waits 0.3 s; with 10 loops that is ten highlights in
        // about 3 seconds before OnComplete.
        DOTween.Sequence().AppendCallback(() =>
        {
            // Rerolls until the index differs from the one lit last, so the same envelope never
            // lights twice in a row, given more than one envelope.
            while (randomNum == numindex)
            {
             randomNum = Random.Range(0, RedEnvelopes.Length);

            }
           
            for (int i = 0; i < RedEnvelopes.Length; i++)
            {
                if (i == randomNum)
                {
                    numindex = randomNum;

                    // The chosen envelope grows to 1.2 over 0.2 s, which ends within the 0.3 s
                    // interval; the rest snap back to normal size.
                    RedEnvelopes[i].transform.DOScale(new Vector3(1.2f, 1.2f, 1.2f), 0.2f);
                }
                else
                {
                    RedEnvelopes[i].transform.localScale = new Vector3(1, 1, 1);
                }
            }
            
        }).AppendInterval(0.3f).SetLoops(10).OnComplete(() => {

            // The popup starts at zero scale and grows to full size over 0.5 s, so it pops in
            // rather than appearing at once.
            RewardGam.transform.localScale = Vector3.zero;
            LuckDrawBg.SetActive(true);
            RewardGam.transform.DOScale(new Vector3(1, 1, 1), 0.5f).SetEase(Ease.InCirc);
            // Only free draws lower the saved FreeDrawTimes; coin draws already paid in the click
            // handler.
            if (IsFree) UserFileData.GetInstance().SetIntForKey("FreeDrawTimes", UserFileData.GetInstance().GetIntForKey("FreeDrawTimes") - 1);
            for (int i = 0; i < RedEnvelopes.Length; i++)
            {
                // Leaves every envelope at normal size and refreshes the remaining free draws and
                // the rolled reward text.
                RedEnvelopes[i].transform.localScale = new Vector3(1, 1, 1);
                Frequency.text = UserFileData.GetInstance().GetIntForKey("FreeDrawTimes") + ReadTextDate.GetInstance().GetValue("70053", ReadTextDate.Horizontal.Value);
                RewardNum.text = rewardNum + "";
            }
        });

    }
    void Timespanduan()
    {

    }
    
}
