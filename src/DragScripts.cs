/*
 * Drives one grid slot that holds a cat level, where 0 means the slot is empty. It shows a timed
 * income pop-up while the slot is occupied, and it handles dragging the cat. SetLevel is the only
 * method that changes the slot's state: it resets the image, loads the sprite and income strings
 * through GetSprite, and re-randomizes the payout timer. When a drag ends, the object under the
 * pointer decides what happens: the BuyBut button sells or discards the cat, another slot swaps
 * with it or merges into the next level after a short shake, and anything else snaps the cat back.
 * Each outcome that changes levels broadcasts a save event.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using GameFrameWork;
using UnityEngine.EventSystems;

public class DragScripts : MonoBehaviour, IBeginDragHandler, IDragHandler, IEndDragHandler
{
    private Text Profit;
    /// <summary>
    /// NoDragImg and DragImg always get the same sprite. DragImg follows the pointer while
    /// NoDragImg stays behind as a placeholder in the slot.
    /// </summary>
    private Image NoDragImg;
    private Image DragImg;
    private Text LevelText;
    private Transform DragImgTransForm;//当前拖拽对象
    private GameObject DragGam;

    private CanvasGroup ProfitCanvasGroup;
    private Vector3 BeginPos;//拖拽起始位置
    private Camera Uicamera;
    private Transform JumpTransform;//升级放大动画 对象
    private string IconName;

    public Image ThisDragImg
    {
        get { return DragImg; }
    }
    /// <summary>
    /// False only for a level-0 slot. While false, Update shows no income and all three drag
    /// handlers bail out.
    /// </summary>
    private bool IsEnabled;//猫是否上阵。
    private int LevelOfThisCat;//这个猫的等级

    public int ThisLevel
    {
        get
        {
            return LevelOfThisCat;
        }
    }

    public bool IsUsing
    {
        get
        {
            return IsEnabled;
        }
    }


    /// <summary>
    /// String amounts taken from the cat table and formatted in GetSprite. Update shows them as the
    /// pop-up text.
    /// </summary>
    private string gain_speed;//猫增益速度
    /// <summary>
    /// Seconds since the last payout. Update resets it to 0 at each payout, and SetLevel seeds it
    /// randomly.
    /// </summary>
    private float profitTimer;
    /// <summary>
    /// The default of 5 is always replaced in Awake. int.Parse throws there if the config value is
    /// not numeric.
    /// </summary>
    int RevenueInterval = 5;//多久获取收益 
    private string DoubleGain_speed;//猫增益速度2倍
    private Image BaseImg;//猫的背景
    private Image LevelBg;

    void Awake()
    {
        // All child lookups must run before SetLevel(1) at the end of Awake, because SetLevel uses
        // these references.
        Profit = GameTool.GetTheChildComponent<Text>(gameObject, "Profit");
        DragGam = GameTool.GetTheChildComponent<RectTransform>(gameObject, "DragGam").gameObject;
        NoDragImg = GameTool.GetTheChildComponent<Image>(DragGam, "NoDragImg");
        DragImg = GameTool.GetTheChildComponent<Image>(DragGam, "DragImg");
        LevelText = GameTool.GetTheChildComponent<Text>(gameObject, "LevelText");
        BaseImg = GameTool.GetTheChildComponent<Image>(gameObject, "BaseImg");
        LevelBg = GameTool.GetTheChildComponent<Image>(gameObject, "LevelBg");

        DragImgTransForm = DragImg.transform;
        // FindGameObjectWithTag returns null when no object has this tag, so GetComponent would
        // then throw here.
        Uicamera = GameObject.FindGameObjectWithTag("_TagUICamera").GetComponent<Camera>();//找UImanager发给Camera标签
        BeginPos = DragImgTransForm.position;

        RevenueInterval = int.Parse(ReadConfigDate.GetInstance().GetValue("40002", ReadConfigDate.Horizontal.Value));
        ProfitCanvasGroup = Profit.GetComponent<CanvasGroup>();
        IsEnabled = true;
        // The bounce animation scales the same image that the player drags.
        JumpTransform = DragImg.transform;
        Profit.gameObject.SetActive(false);
        LevelBg.sprite = FactoryManager.assetFactory.AllUIspriteGet("LevelBgSprite");
        // Every slot starts life as a level-1 cat until SetLevel is called again.
        SetLevel(1);//默认生成的是1级猫
    }

    void Update()
    {
        if (IsEnabled)
        {
            profitTimer += Time.deltaTime;
            // The overshoot past the interval is dropped when the timer resets to 0. For example,
            // with an interval of 5 and a random start of 2.3, the first pop-up comes after 2.7 s
            // and then one every 5 s.
            if (profitTimer >= RevenueInterval)//每隔收益间隔生成一次硬币 激活猫才能收钱
            {
                profitTimer = 0;
                // When the "IsStartAccelerate" flag is set, the doubled string is shown instead.
                // Only the text changes here; no coins are added in this method.
                if (UserFileData.GetInstance().GetBoolForKey("IsStartAccelerate"))
                {
                    Profit.text = "+" + DoubleGain_speed;
                }
                else
                {
                    Profit.text = "+" + gain_speed;
                }

                SoundManager.Instance.PlayAudioOnce(110006);
                Sequence sequence = DOTween.Sequence();
                // Scales up to 1.2 over 0.4 s, then a callback starts a separate 0.4 s tween back
                // to 1, so the whole bounce takes about 0.8 s.
                sequence.Append(JumpTransform.DOScale(new Vector3(1.2f, 1.2f, 1.2f), 0.4f)).AppendCallback(() =>
                {
                    JumpTransform.DOScale(new Vector3(1, 1, 1), 0.4f);
                });

                Sequence profitSequence = DOTween.Sequence();
                // Timeline: at 0 s the text resets, fades in, rises to y = 80 and grows to 1.7
                // over 0.4 s. At 0.6 s it fades out and shrinks. At 1.0 s it is hidden.
                profitSequence.AppendCallback(() =>
                {
                    ProfitCanvasGroup.alpha = 0;//初始化收益文字的位置
                    Profit.transform.localPosition = new Vector3(0, 0, 0);
                    Profit.gameObject.SetActive(true);//发出+0.3 然后移动到指定位置 消失

                    ProfitCanvasGroup.DOFade(1, 0.4f);
                    Profit.transform.DOScale(new Vector3(1.7f, 1.7f, 1.7f), 0.4f);
                    Profit.transform.DOLocalMoveY(80, 0.4f);

                }).InsertCallback(0.6f, () =>
                {
                    ProfitCanvasGroup.DOFade(0, 0.4f);
                    Profit.transform.DOScale(new Vector3(1, 1, 1), 0.4f);
                }).InsertCallback(1f, () =>
                {
                    Profit.gameObject.SetActive(false);
                });
            }
        }

    }

    /// <summary>
    /// 设置猫的等级 即素材ID
    /// </summary>
    public void SetLevel(int Levelnum)
    {
        LevelOfThisCat = Levelnum;
        // Level 0 empties the slot: it hides the cat, stops income and shows the "dibu"
        // background.
        if (Levelnum == 0)
        {
            Chushihua();
            LevelText.text = "";
            DragGam.SetActive(false);
            IsEnabled = false;
            Profit.gameObject.SetActive(false);
            BaseImg.sprite = FactoryManager.assetFactory.LoadUISprite("dibu");
        }
        else
        {
            Chushihua();
            DragGam.SetActive(true);
            GetSprite();
            // The placeholder shares the sprite, so the image left behind during a drag matches
            // the cat being moved.
            DragImg.sprite = NoDragImg.sprite = FactoryManager.assetFactory.LoadCatSprite(IconName);
            LevelText.text = Levelnum + "";
            Profit.text = "+" + gain_speed;
            IsEnabled = true;
            // With an interval of 5, a new cat's first pop-up comes between about 1 and 5 s later,
            // so neighbouring slots don't pop in sync.
            profitTimer = UnityEngine.Random.Range(0f,4);//随机初始化时间 使产币更不规则性
            BaseImg.sprite = FactoryManager.assetFactory.LoadUISprite("dibu2");//猫的背景
        }
    }

    #region  ~~~~接口~~~~

    // 开始拖拽之前做的事情
    void IBeginDragHandler.OnBeginDrag(PointerEventData eventData)
    {
        // Empty slots cannot be picked up.
        if (IsEnabled == false) { return; }

        BeginPos = DragImgTransForm.position;
        // Moving to the last sibling draws this slot above the other slots while it is dragged.
        transform.SetAsLastSibling();//挡置顶层 仅仅用于显而已
        // 初始化数据
        NoDragImg.gameObject.SetActive(true);
        //全局广播 开启回收猫广告 传递当前拖拽猫的等级
        Messenger.Broadcast("IsDragIng", ThisLevel);
    }

    // 拖拽过程中做的事情
    void IDragHandler.OnDrag(PointerEventData eventData)
    {
        if (IsEnabled == false) { return; }

        // Reads Input.mousePosition instead of eventData.position. It converts the point through
        // the UI camera, and the two-argument Vector3 sets z to 0.
        Vector3 position = Uicamera.ScreenToWorldPoint(Input.mousePosition);
        position = new Vector3(position.x, position.y);
        DragImgTransForm.position = position;
    }

    // 拖拽结束之后做的事情
    void IEndDragHandler.OnEndDrag(PointerEventData eventData)
    {
        Messenger.Broadcast("EndDrag");
        NoDragImg.gameObject.SetActive(false);
        // pointerEnter is null when the drop lands on nothing the event system hits, so the cat
        // just returns to its slot.
        if (IsEnabled == false || eventData.pointerEnter == null)
        {
            Chushihua();
            return;
        }

        //拖到回收区域了。 意味着要回收  gameObject;
        if (eventData.pointerEnter.name == "BuyBut")
        {
            // Only cats of the saved max level are sold for coins, and only when IsCanSeal finds
            // at least two of them. Lower-level cats are discarded with no coins.
            if (ThisLevel == UserFileData.GetInstance().GetIntForKey("maxCatLevel"))//只能出售最高级的猫
            {
                if (IsCanSeal())
                {
                    string silver = ReadCatDate.getInstance().GetValue(ThisLevel, ReadCatDate.Horizontal.CatPrice);
                    DateManger.Getinstance().AddCoin(silver);//将回收这只猫获得的金币数 增加到玩家身上
                    SetLevel(0);
                }
                else
                {
                    // Re-applying the same level also snaps the image home and re-randomizes the
                    // timer.
                    SetLevel(ThisLevel);//不能出售猫 。 告知玩家至少需要两只最高级的猫 才可以出售
                   // Broadcasts a tips-panel request with string id "70046".
                   Messenger.Broadcast<string>("OpenTipsPanel", "70046");
                }

            }
            else
            {
                SetLevel(0);
            }
 
            Messenger.Broadcast("NextNoviceTutorial");
            Messenger.Broadcast<bool, int>("SaveCatDateEvent", false, 0);//保存数据
            return;
        }

        // A target is found only when the object directly under the pointer carries DragScripts.
        DragScripts DradOther = eventData.pointerEnter.GetComponent<DragScripts>();
        if (DradOther)
        {
            //交换位置
            if (ThisLevel != DradOther.ThisLevel)
            {
                // The target's level must be saved before it is overwritten. For example, dragging
                // a level-3 cat onto an empty slot makes the target 3 and this slot 0.
                int otherLevel = DradOther.ThisLevel;
                Chushihua();
                DradOther.SetLevel(ThisLevel);
                SetLevel(otherLevel);
                Messenger.Broadcast<bool, int>("SaveCatDateEvent", false, 0);//保存数据
            }
            //合成
            else if (ThisLevel == DradOther.ThisLevel && IsUsing == DradOther.IsUsing && DradOther.transform != transform)
            {
                // When the level equals ReadCatDate's no-argument GetValue result, no merge
                // happens and the cat snaps back.
                if (ThisLevel == ReadCatDate.getInstance().GetValue())
                {
                    //已经是最高级的猫
                    Chushihua();
                    return;
                }
                Messenger.Broadcast("HeChengcishu");//合成成功 增加合成猫的次数
                Messenger.Broadcast("NextNoviceTutorial");
                // The target's position is captured now because the tweens below move both images.
                float startPos_ = DradOther.ThisDragImg.transform.position.x;//另一只猫的位置
                Vector3 DestinationPos_ = DradOther.ThisDragImg.transform.position;
                Sequence sequence = DOTween.Sequence();
                // Jumps this image onto the target, pushes the two images 1 unit apart over 0.1 s,
                // then pulls them back at 0.1 s. The sequence itself lasts 0.1 s, so OnComplete
                // can run while the return tweens are still moving.
                sequence.AppendCallback(() =>
                {
                    ThisDragImg.transform.position = DestinationPos_;
                }).AppendCallback(() =>
                {
                    ThisDragImg.transform.DOMoveX(startPos_ - 1, 0.1f);
                    DradOther.ThisDragImg.transform.DOMoveX(startPos_ + 1, 0.1f);
                }).InsertCallback(0.1f, () =>
                {
                    ThisDragImg.transform.DOMoveX(startPos_, 0.1f);
                    DradOther.ThisDragImg.transform.DOMoveX(startPos_, 0.1f);
                }).OnComplete(() =>
                {
                    // For example, two level-4 cats give a level-5 cat in the target slot and
                    // leave this slot empty.
                    DradOther.SetLevel(ThisLevel + 1);
                    Chushihua();
                    SetLevel(0);
                    Messenger.Broadcast<bool, int>("SaveCatDateEvent", false, 0);//保存数据
                    TaskDateSaveMag.GetInstance().SetTaskSaveDate(TaskDateSaveMag.TaskEnun.SynthesisCatTimes);//增量做任务（合成猫的次数）
                    // The effect is parented to the emptied source slot but placed at the target's
                    // position.
                    GameObject effect = FactoryManager.assetFactory.OtherGame("feijian_ef");
                    effect.transform.parent = transform;
                    effect.transform.position = DestinationPos_;
                });
            }
            else
            {
                // Reached for same-level drops that differ in IsUsing or land on this slot itself.
                Chushihua();
                Messenger.Broadcast<bool, int>("SaveCatDateEvent", false, 0);//保存数据
            }
        }
        else
        {
            Chushihua();
        }

    }




    #endregion

    private void ChangeSprites()
    {
    }




    /// <summary>
    /// 回位
    /// </summary>
    private void Chushihua()
    {
        // Called before level changes and on cancelled drags, so DragImg always returns to the
        // slot's centre.
        NoDragImg.gameObject.SetActive(false);
        DragImgTransForm.localPosition = Vector3.zero;
    }


    /// <summary>
    /// 获取精灵图
    /// </summary>
    private void GetSprite()
    {
        IconName = ReadCatDate.getInstance().GetValue(LevelOfThisCat, ReadCatDate.Horizontal.cat_icon);//猫的精灵图名字

        // The fallback name is the level padded to two digits: level 7 gives "07" and level 12
        // gives "12".
        if (string.IsNullOrEmpty(IconName))//为空就用默认的
        {
            IconName = ThisLevel + "";
            if (ThisLevel < 10)
            {
                IconName = "0" + ThisLevel;
            }
        }
        gain_speed = ReadCatDate.getInstance().GetValue(LevelOfThisCat, ReadCatDate.Horizontal.gain_speed);//猫的增益速度

        //猫增益速度2倍
        DoubleGain_speed = DateManger.Getinstance().multipy(gain_speed, "2");

        gain_speed = DateManger.Getinstance().TransformationCoin(gain_speed, 2);

        DoubleGain_speed = DateManger.Getinstance().TransformationCoin(DoubleGain_speed, 2);

    }


    /// <summary>
    /// 判断能否出售猫
    /// </summary>
    private bool IsCanSeal()
    {
        int maxLevelCount = 0;
        // Counts the '_'-separated entries in "CatDate" that equal maxCatLevel; for example,
        // "5_3_5_0" with a max of 5 gives 2, so the method returns true. int.Parse throws on any
        // non-numeric entry.
        string[] allCatDate = UserFileData.GetInstance().GetStringForKey("CatDate").Split('_');//购买的猫的ID
        int maxLevel = UserFileData.GetInstance().GetIntForKey("maxCatLevel");//最大等级猫等级
        foreach (var id in allCatDate)
        {
            if (int.Parse(id) == maxLevel)
            {
                maxLevelCount++;
            }
        }
        if (maxLevelCount < 2)
        {
            return false;
        }
        else
        {
            return true;
        }
    }

}
