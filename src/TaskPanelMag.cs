/*
 * Two tabbed lists on one form, tasks and achievements, each on its own recycled scroll view.
 * Display clears ISTaskPanel and calls OpenTask, so the task tab is shown first on every open. A
 * tab switch swaps the active scroll and button sprites and reloads both lists through
 * IsHaveFinishTask in mode 1 or 2. The first open of each tab sizes and initialises its scroll,
 * and later opens only refresh it. TaskReturn and AchievmentReturn hand out entries by index from
 * those lists. Two Messenger events reload the data and refresh the matching scroll.
 */
using System.Collections.Generic;
using GameFrameWork;
using UnityEngine;
using UnityEngine.UI;


public class TaskPanelMag : BaseUIForm
{
    //返回按钮
    private Button ReturnBut;
    //任务滑动列表组件
    private UIWarpContent TaskScroll;
    //成就滑动列表组件
    private UIWarpContent AchievementScroll;
    //任务按钮组件
    private Button TaskBut;
    //成就按钮组件
    private Button AchievementBut;
    //任务按钮list
    private List<Teskdetial> TaskList;
    //成就按钮list
    private List<Teskdetial> AchievementList;
    //初始化
    private bool FirstOpenTask;
    //初始化
    private bool FirstOpenAchievement;
    //任务滑动列表组件的[RectTransform]
    private RectTransform TransRect;
    /// <summary>
    /// Set in Awake. Holds the most recently awakened panel.
    /// </summary>
    public static TaskPanelMag M_Instance;
    private Image BgImg;
    /// <summary>
    /// 判断是在任务界面
    /// </summary>
    private bool ISTaskPanel;
    // Use this for initialization
    void Awake()
    {
        CurrentUIType.UIForms_Type = UIFormType.Fixed;
        CurrentUIType.UIForms_ShowMode = UIFormShowMode.Normal;
        CurrentUIType.UI_IsCanBack = true;
        M_Instance = this;
        ReturnBut = GameTool.GetTheChildComponent<Button>(base.gameObject, "ReturnBut");
        TaskScroll = GameTool.GetTheChildComponent<UIWarpContent>(base.gameObject, "TaskScroll");
        AchievementScroll = GameTool.GetTheChildComponent<UIWarpContent>(base.gameObject, "AchievementScroll");
        TransRect = TaskScroll.GetComponent<RectTransform>();
        TaskBut = GameTool.GetTheChildComponent<Button>(base.gameObject, "TaskBut");
        AchievementBut = GameTool.GetTheChildComponent<Button>(base.gameObject, "AchievementBut");
        ReturnBut.onClick.AddListener(delegate ()
        {
            UIManager.GetInstance().CloseUIForms("TaskPanel");
        });
        TaskBut.onClick.AddListener(OpenTask);
        AchievementBut.onClick.AddListener(OpenAchievement);
        // The handler reloads both lists in mode 1, then refreshes only the task scroll. The next
        // handler does the same with mode 2 for achievements.
        Messenger.AddListener("UpdateTaskPanel", delegate ()
        {
            // IsHaveFinishTask writes both out lists, so TaskList and AchievementList are replaced
            // together on every call.
            DateManger.Getinstance().IsHaveFinishTask(1, out TaskList, out AchievementList);
            TaskScroll.UpdateItem();
        });
        Messenger.AddListener("UpdateAchievmentPanel", delegate ()
        {
            DateManger.Getinstance().IsHaveFinishTask(2, out TaskList, out AchievementList);
            AchievementScroll.UpdateItem();
        });

        BgImg = GameTool.GetTheChildComponent<Image>(base.gameObject,"Bg");
        BgImg.sprite = FactoryManager.assetFactory.AllUIspriteGet("taskbg");
        ReturnBut.image.sprite = FactoryManager.assetFactory.AllUIspriteGet("speedguanbi");
    }


    /// <summary>
    /// 显示界面
    /// </summary>
    public override void Display()
    {
        base.Display();
        // Clearing the flag lets OpenTask's guard pass. Without this, reopening after leaving on
        // the task tab would skip the refresh.
        ISTaskPanel = false;
        OpenTask();
    }



    /// <summary>
    /// 打开任务界面
    /// </summary>
    private void OpenTask()
    {
        // Clicking the already active task tab does nothing.
        if (ISTaskPanel) { return; }
        ISTaskPanel = true;
        TaskScroll.gameObject.SetActive(true);
        AchievementScroll.gameObject.SetActive(false);

        TaskBut.image.sprite = FactoryManager.assetFactory.LoadUISprite("renwu_xuanzhong");
        AchievementBut.image.sprite = FactoryManager.assetFactory.LoadUISprite("shengya_weixuanzhong");

        DateManger.Getinstance().IsHaveFinishTask(1, out TaskList, out AchievementList);
        if (!FirstOpenTask)
        {
            FirstOpenTask = true;
            TaskScroll.cellWidthSpace = 0;
            TaskScroll.cellWidth = TransRect.rect.width;
            // Same sizing as the shop: the row pitch is height/5, so five rows show per view.
            TaskScroll.cellHeight = TransRect.rect.height / 5 - 20;
            TaskScroll.cellHeightSpace = 20;
            // The cell count comes from ReadTaskDate, not from TaskList.Count.
            TaskScroll.Init(ReadTaskDate.GetInstance().GetValue(), 0);

        }
        else
        {
            TaskScroll.UpdateItem();
        }
    }
    /// <summary>
    /// 返回任务数据
    /// </summary>
    /// <param name="index"></param>
    /// <returns></returns>
    public Teskdetial TaskReturn(int index)
    {
        // The index must fall within the list from the last IsHaveFinishTask call.
        return TaskList[index];
    }
    /// <summary>
    /// 返回成就数据
    /// </summary>
    /// <param name="index"></param>
    /// <returns></returns>
    public Teskdetial AchievmentReturn(int index)
    {
        return AchievementList[index];
    }

    /// <summary>
    /// 打开成就界面
    /// </summary>
    private void OpenAchievement()
    {
        // Only acts when switching from the task tab. Clicking the active achievement tab is
        // ignored.
        if (!ISTaskPanel) { return; }
        ISTaskPanel = false;
        TaskScroll.gameObject.SetActive(false);
        AchievementScroll.gameObject.SetActive(true);
        AchievementBut.image.sprite = FactoryManager.assetFactory.LoadUISprite("shengya_xuanzhong");
        TaskBut.image.sprite = FactoryManager.assetFactory.LoadUISprite("renwu_weixuanzhong");
        DateManger.Getinstance().IsHaveFinishTask(2, out TaskList, out AchievementList);
        if (!FirstOpenAchievement)
        {
            FirstOpenAchievement = true;
            AchievementScroll.cellWidthSpace = 0;
            // Achievement cells are sized from the task scroll's RectTransform, as no separate
            // rect is cached for this scroll.
            AchievementScroll.cellWidth = TransRect.rect.width;
            AchievementScroll.cellHeight = TransRect.rect.height / 5 - 20;
            AchievementScroll.cellHeightSpace = 20;
            AchievementScroll.Init(ReadAchievementDate.GetInstance().GetValue(), 0);
        }
        else
        {
            AchievementScroll.UpdateItem();
        }
    }
}
