/*
 * A splash-ad popup whose close button shows a countdown. Update subtracts whole seconds from a
 * five-second counter. At zero it closes the panel and calls GameScripte.StartCon. Both buttons
 * can close early and start the game, but only once the countdown has ended or ServerMag reports
 * loading complete. The download button always calls TimeMag.xauzai first, whether or not it
 * closes.
 */
using GameFrameWork;
using UnityEngine;
using UnityEngine.UI;


public class OpenScreenPanel : BaseUIForm
{
    /// <summary>
    /// 开屏界面
    /// </summary>
    private GameObject OpenScreen;
    /// <summary>
    /// 下载按钮
    /// </summary>
    private Button DownloadBut;
    private Button CloseButton;
    /// <summary>
    /// Remaining seconds shown on the close label, starting at 5.
    /// </summary>
    private int countDownSeconds = 5;//间隔时间
    /// <summary>
    /// Accumulates frame time until at least one second has passed.
    /// </summary>
    private float secondTimer = 0;
    private Text CountDownTime;//倒计时文本
    /// <summary>
    /// Becomes true when the counter reaches zero. This stops the countdown in Update and lets
    /// either button close the panel.
    /// </summary>
    private bool iscountDown = false; //是否计算完成


    void Awake()
    {
        CurrentUIType.UIForms_Type = UIFormType.PopUp;
        CurrentUIType.UIForms_ShowMode = UIFormShowMode.Normal;
        CurrentUIType.UI_IsCanBack = true;
        DownloadBut = GameTool.GetTheChildComponent<Button>(base.gameObject, "DownloadBut");
        OpenScreen = base.transform.gameObject;
        CloseButton = GameTool.GetTheChildComponent<Button>(OpenScreen.gameObject, "CloseButton");
        CountDownTime = GameTool.GetTheChildComponent<Text>(CloseButton.gameObject, "Text");
        CountDownTime.text = "关闭广告 "+countDownSeconds;
        CloseButton.onClick.AddListener(delegate
        {
            if (iscountDown || ServerMag.Instance.IsLoadingComplete)
            {
                UIManager.GetInstance().CloseUIForms("OpenScreenPanel");
                GameScripte.instance.StartCon();
            }
        });
        DownloadBut.onClick.AddListener(delegate
        {
            TimeMag.GetInstance.xauzai();
            if (iscountDown || ServerMag.Instance.IsLoadingComplete)
            {
                UIManager.GetInstance().CloseUIForms("OpenScreenPanel");
                GameScripte.instance.StartCon();
            }
        });
    }

    /// <summary>
    /// 显示界面
    /// </summary>
    public override void Display()
    {
        base.Display();
    }



    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
        if (!iscountDown)
        {
            secondTimer += Time.deltaTime;
            if (secondTimer >= 1)
            {
                // The cast truncates, so a normal 1.02-second accumulation subtracts 1, and a
                // 2.3-second stall subtracts 2. The reset on the next line discards the fraction.
                countDownSeconds -= (int)secondTimer;//时间转整形
                secondTimer = 0;
                CountDownTime.text = "关闭广告 "+countDownSeconds;
                // From 5, ticks give 4, 3, 2, 1, 0, so the panel closes itself after about five
                // seconds.
                if (countDownSeconds <= 0)
                {
                    iscountDown = true;
                    UIManager.GetInstance().CloseUIForms("OpenScreenPanel");
                    GameScripte.instance.StartCon();
                    // The label is rewritten without the number after the close call.
                    CountDownTime.text = "关闭广告";
                }
            }
        }
    }

}
