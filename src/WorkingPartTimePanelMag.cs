/*
 * Drives the side-job screen. Awake wires the widgets and sprites and subscribes Display to the
 * UpdateWorkingPanel message. Display builds or refreshes the job list and switches between a
 * working view and an idle view, based on the saved IsWorking flag. While a job runs, Update ticks
 * the countdown once per second. When the saved deadline passes, Update marks the job finished,
 * clears the flag and calls Display to show the idle view.
 */
using DG.Tweening;
using GameFrameWork;
using System;
using UnityEngine;
using UnityEngine.UI;

public class WorkingPartTimePanelMag : BaseUIForm
{
    private UIWarpContent WorkingPartTimeGrid;
    private RectTransform TransRect;
    /// <summary>
    /// 关闭按钮
    /// </summary>
    private Button CloseBut;
    /// <summary>
    /// 工作情况预览
    /// </summary>
    private GameObject TittleBg;
    private Text WhatWork;
    private Text CountDown;
    private Slider SpeedSlider;

    /// <summary>
    /// 是否第一次代开
    /// </summary>
    bool IsFirstOpen = false;
    /// <summary>
    /// 是否在工作
    /// </summary>
    bool IsWorking = false;

    string WorkingID;
    string DeadlineForWork;
    long TotalTime;
    /// <summary>
    /// TotalTimeSeconds holds the job's NeedTime times 60, which is the full span the progress bar
    /// measures against. The times field accumulates frame time between countdown ticks.
    /// </summary>
    long TotalTimeSeconds = 0;
    float times = 1;
    /// <summary>
    /// These are sprite name prefixes, indexed by a job's position among the numbered rows of the
    /// job table. Display appends "hou" or "qian" to pick the back and front images. A position of
    /// five or more falls outside this array.
    /// </summary>
    private string[] nameSprite = new string[5] { "xipanzi_", "fachuandan_", "zuofan_", "kaiche_", "dadaima_" };
    private Image Bg;
    private Image qian;
    void Awake()
    {
        CurrentUIType.UIForms_Type = UIFormType.Fixed;
        CurrentUIType.UIForms_ShowMode = UIFormShowMode.Normal;
        CurrentUIType.UI_IsCanBack = true;

        CloseBut = this.gameObject.GetTheChildComponent<Button>("CloseBut");
        var Tittle = this.gameObject.GetTheChildComponent<Image>("TittleBg");
        Tittle.sprite = FactoryManager.assetFactory.AllUIspriteGet(ABAssetsNameHelper.jishibg);
        TittleBg = Tittle.gameObject;
        WhatWork = TittleBg.GetTheChildComponent<Text>("WhatWork");
        CountDown = TittleBg.GetTheChildComponent<Text>("CountDown");
        SpeedSlider = TittleBg.GetTheChildComponent<Slider>("Slider");

        WorkingPartTimeGrid = this.gameObject.GetTheChildComponent<UIWarpContent>("WorkingPartTimeGrid");
        TransRect = WorkingPartTimeGrid.GetComponent<RectTransform>();

        CloseBut.onClick.AddListener(
       () =>
       {
           UIManager.GetInstance().CloseUIForms(AllUINameHelper.WorkingPartTimePanel);
       });
        Bg = this.gameObject.GetTheChildComponent<Image>("Bg");

        qian = Bg.gameObject.GetTheChildComponent<Image>("ShowWork");
        Messenger.AddListener(AllEventNameHelper.UpdateWorkingPanel, () =>
        {
            Display();
        });
        var Back = SpeedSlider.gameObject.GetTheChildComponent<Image>("Background");
        var Fill = SpeedSlider.gameObject.GetTheChildComponent<Image>("Fill");
        Back.sprite = FactoryManager.assetFactory.AllUIspriteGet(ABAssetsNameHelper.jindubg);
        Fill.sprite = FactoryManager.assetFactory.AllUIspriteGet(ABAssetsNameHelper.jindu);
        CloseBut.image.sprite = FactoryManager.assetFactory.AllUIspriteGet(ABAssetsNameHelper.settingfanhui);
        WorkingPartTimeGrid.gameObject.GetTheChildComponent<Image>("Content").sprite = FactoryManager.assetFactory.AllUIspriteGet(ABAssetsNameHelper.xuanxiangbg);
    }
    public override void Display()
    {
        base.Display();
        // Starting at 1 makes the next Update tick at once, so the countdown text fills on the
        // first frame instead of a second later.
        times = 1;
        if (!IsFirstOpen)
        {
            IsFirstOpen = true;
            WorkingPartTimeGrid.cellWidthSpace = 0;
            // Each cell spans the grid's full width and a fifth of its height, so five rows fill
            // the visible area.
            WorkingPartTimeGrid.cellWidth = TransRect.rect.width;
            WorkingPartTimeGrid.cellHeight = TransRect.rect.height / 5;
            WorkingPartTimeGrid.cellHeightSpace = 0;
            WorkingPartTimeGrid.Init(ReadPartTimeJobDate.GetInstance().GetValue(), 0);
        }
        else
        {
            WorkingPartTimeGrid.UpdateItem();
        }

        if (UserFileData.GetInstance().GetBoolForKey(AllStringHelper.IsWorking))
        {
            WorkingID = UserFileData.GetInstance().GetStringForKey(AllStringHelper.WorkingIndex);
            WhatWork.text = ReadPartTimeJobDate.GetInstance().GetValue(WorkingID, ReadPartTimeJobDate.Horizontal.Value) + ReadTextDate.GetInstance().GetValue("70061");
            DeadlineForWork = UserFileData.GetInstance().GetStringForKey("DeadlineForWork");
            IsWorking = true;
            // NeedTime from the job table is multiplied by 60; for example, 30 becomes 1800.
            TotalTimeSeconds = long.Parse(ReadPartTimeJobDate.GetInstance().GetValue(WorkingID, ReadPartTimeJobDate.Horizontal.NeedTime)) * 60;
            SpeedSlider.gameObject.SetActive(true);
            // GetIndex returns 0 for an ID that is not among the numbered rows, so an unknown job
            // shows the first job's images.
            int Index = ReadPartTimeJobDate.GetInstance().GetIndex(WorkingID);
            Bg.sprite = FactoryManager.assetFactory.LoadUISprite(nameSprite[Index] + "hou");
            qian.sprite = FactoryManager.assetFactory.LoadUISprite(nameSprite[Index] + "qian");
            qian.gameObject.SetActive(true);
        }
        else
        {
            Bg.sprite = FactoryManager.assetFactory.LoadUISprite("kongxian");
            qian.gameObject.SetActive(false);
            WhatWork.text = ReadTextDate.GetInstance().GetValue("70059");
            CountDown.text = ReadTextDate.GetInstance().GetValue("70060");
            SpeedSlider.gameObject.SetActive(false);
            IsWorking = false;
        }
    }
    void Update()
    {
        times += Time.deltaTime;
        if (IsWorking && times >= 1)
        {
            // Resetting to 0 once the total reaches 1 limits the countdown to one pass per second
            // of accumulated frame time.
            times = 0;
            long CountDounwTimerNum = long.Parse(DeadlineForWork) - TimeMag.GetInstance.getUtcNow();
            if (CountDounwTimerNum <= 0)
            {
                // Both flags are saved before Display runs. Display reads IsWorking back from
                // UserFileData and would otherwise redraw the working view.
                UserFileData.GetInstance().SetBoolForKey(AllStringHelper.IsWorking, false);
                UserFileData.GetInstance().SetBoolForKey("CompleteWorkIndex_" + UserFileData.GetInstance().GetStringForKey(AllStringHelper.WorkingIndex), true);
                IsWorking = false;
                Display();
            }
            else
            {
                // This is the elapsed part of the span. With a span of 1800 and 450 left, the
                // slider shows (1800 - 450) / 1800 = 0.75. This assumes the deadline difference
                // uses the same unit as NeedTime times 60.
                long ElapsedSeconds = TotalTimeSeconds - CountDounwTimerNum;
                SpeedSlider.value = (float)ElapsedSeconds / TotalTimeSeconds;
                CountDown.text = DateManger.Getinstance().countDown(CountDounwTimerNum);
            }
        }
    }

}
