/*
 * The settings screen. Awake resolves the row buttons and a shared detail panel, fills the row
 * labels from the text table and assigns every sprite. Three rows (common problems, user agreement
 * and privacy policy) each open the shared NewPanel. Each one sets NewPanel's title, shows its own
 * content child, hides the other two, and rebinds NewPanel's back button to hide NewPanel. The
 * version and account-cancellation rows only get labels here, and no click handler is attached to
 * them. Each Display hides NewPanel, so the screen reopens on the row list.
 */
using GameFrameWork;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 设置界面
/// </summary>
public class SettingPanelMag : BaseUIForm
{
    /// <summary>
    /// One detail panel shared by the three rows. Only the child made active decides which content
    /// it shows.
    /// </summary>
    private GameObject NewPanel;//新的面板
    /// <summary>
    /// The back button inside NewPanel. It hides NewPanel only, unlike SettingBut, which closes the
    /// whole form.
    /// </summary>
    private Button CloseBut;//关闭按钮
    private Text NewPaneltext;

    /// <summary>
    /// These three content children live under NewPanel. Exactly one is activated per row click.
    /// </summary>
    private GameObject CommonProblemGam;//常见问题界面
    private GameObject UserAgreementGam;//用户协议界面
    private GameObject PrivacyPolicyGam;//隐私政策界面

    private Button CommonProblem;//常见问题
    private Text CommonProblemText;
    private Button UserAgreement;//用户协议
    private Text UserAgreementText;
    private Button PrivacyPolicy;//隐私政策
    private Text PrivacyPolicyText;
    private Button CurrentVersion;//当前版本
    private Text CurrentVersionText;
    private Button CancellationAccount;//注销账户
    private Text CancellationAccountText;

    /// <summary>
    /// The root-level back button. It is looked up by the same child name "CloseBut" as the
    /// NewPanel one, but from the form's root.
    /// </summary>
    private Button SettingBut;

    private Image SettingImg;
    private Image CommonProblemImg;
    private Image UserAgreementImg;
    private Image PrivacyPolicyImg;
    private Image CancellationAccountImg;
    private Image NewPanelImg;
    private Image CommonProblemSprite;
    private Image UserAgreementSprite;
    private Image PrivacyPolicySprite;
    private Image CloseButImg;
    void Awake()
    {
        CurrentUIType.UIForms_Type = UIFormType.Fixed;
        CurrentUIType.UIForms_ShowMode = UIFormShowMode.Normal;
        CurrentUIType.UI_IsCanBack = true;
        // NewPanel is resolved first because the back button, title and content lookups just below
        // search under it.
        NewPanel = GameTool.GetTheChildComponent<RectTransform>(gameObject, "NewPanel").gameObject;
        CloseBut = GameTool.GetTheChildComponent<Button>(NewPanel, "CloseBut");
        NewPaneltext = GameTool.GetTheChildComponent<Text>(NewPanel, "Tittle");
        CommonProblemGam = GameTool.GetTheChildComponent<RectTransform>(NewPanel, "CommonProblem").gameObject;
        UserAgreementGam = GameTool.GetTheChildComponent<RectTransform>(NewPanel, "UserAgreement").gameObject;
        PrivacyPolicyGam = GameTool.GetTheChildComponent<RectTransform>(NewPanel, "PrivacyPolicy").gameObject;

        // The row buttons are searched from the form's root, not from NewPanel.
        CommonProblem = GameTool.GetTheChildComponent<Button>(base.gameObject, "CommonProblem");
        CommonProblem.onClick.AddListener(delegate ()
        {
            NewPanel.SetActive(true);
            NewPaneltext.text = "常见问题";
            CommonProblemGam.SetActive(true);
            UserAgreementGam.SetActive(false);
            PrivacyPolicyGam.SetActive(false);
            // Clearing the listeners before adding one keeps a single handler on the back button,
            // however many times the rows are opened.
            CloseBut.onClick.RemoveAllListeners();
            CloseBut.onClick.AddListener(delegate ()
            {
                NewPanel.SetActive(false);
            });
        });
        // Takes the first Text found in the button's hierarchy as the row label.
        CommonProblemText = CommonProblem.GetComponentInChildren<Text>();
        UserAgreement = GameTool.GetTheChildComponent<Button>(base.gameObject, "UserAgreement");
        UserAgreement.onClick.AddListener(delegate ()
        {
            NewPanel.SetActive(true);
            NewPaneltext.text = "用户协议";
            CommonProblemGam.SetActive(false);
            UserAgreementGam.SetActive(true);
            PrivacyPolicyGam.SetActive(false);
            // Same rebinding as the common-problem row. The back handler only hides NewPanel.
            CloseBut.onClick.RemoveAllListeners();
            CloseBut.onClick.AddListener(delegate ()
            {
                NewPanel.SetActive(false);
            });
        });
        UserAgreementText = UserAgreement.GetComponentInChildren<Text>();
        PrivacyPolicy = GameTool.GetTheChildComponent<Button>(base.gameObject, "PrivacyPolicy");
        PrivacyPolicy.onClick.AddListener(delegate ()
        {
            NewPanel.SetActive(true);
            NewPaneltext.text = "隐私政策";
            CommonProblemGam.SetActive(false);
            UserAgreementGam.SetActive(false);
            PrivacyPolicyGam.SetActive(true);
            // Same rebinding again, so whichever row opened NewPanel, the back button just hides
            // it.
            CloseBut.onClick.RemoveAllListeners();
            CloseBut.onClick.AddListener(delegate ()
            {
                NewPanel.SetActive(false);
            });
        });
        PrivacyPolicyText = PrivacyPolicy.GetComponentInChildren<Text>();
        CurrentVersion = GameTool.GetTheChildComponent<Button>(base.gameObject, "CurrentVersion");
        CurrentVersionText = CurrentVersion.GetComponentInChildren<Text>();
        CancellationAccount = GameTool.GetTheChildComponent<Button>(base.gameObject, "CancellationAccount");
        CancellationAccountText = CancellationAccount.GetComponentInChildren<Text>();
        // Named "CloseBut" like NewPanel's back button, but resolved from the root. This one
        // closes the whole SettingPanel form.
        SettingBut = GameTool.GetTheChildComponent<Button>(base.gameObject, "CloseBut");
        SettingBut.onClick.AddListener(delegate ()
        {
            UIManager.GetInstance().CloseUIForms("SettingPanel");
        });
        CommonProblemText.text = ReadTextDate.GetInstance().GetValue("70069",ReadTextDate.Horizontal.Value);
        UserAgreementText.text = ReadTextDate.GetInstance().GetValue("70070", ReadTextDate.Horizontal.Value);
        PrivacyPolicyText.text = ReadTextDate.GetInstance().GetValue("70071", ReadTextDate.Horizontal.Value);
        // The version row shows text 70072, a run of spaces, then the literal "1.0".
        CurrentVersionText.text = ReadTextDate.GetInstance().GetValue("70072", ReadTextDate.Horizontal.Value)+"           "+"1.0";
        CancellationAccountText.text = ReadTextDate.GetInstance().GetValue("70073", ReadTextDate.Horizontal.Value);
        // The background sprite goes on the form root's own Image component.
        SettingImg = base.GetComponent<Image>();
        SettingImg.sprite = FactoryManager.assetFactory.AllUIspriteGet("UserSetting");
        // Each of the four row icons gets the same "settinggengduo" sprite.
        CommonProblemImg = GameTool.GetTheChildComponent<Image>(CommonProblem.gameObject,"Image");
        CommonProblemImg.sprite = FactoryManager.assetFactory.AllUIspriteGet("settinggengduo");
        UserAgreementImg = GameTool.GetTheChildComponent<Image>(UserAgreement.gameObject, "Image");
        UserAgreementImg.sprite = FactoryManager.assetFactory.AllUIspriteGet("settinggengduo");
        PrivacyPolicyImg = GameTool.GetTheChildComponent<Image>(PrivacyPolicy.gameObject, "Image");
        PrivacyPolicyImg.sprite = FactoryManager.assetFactory.AllUIspriteGet("settinggengduo");
        CancellationAccountImg = GameTool.GetTheChildComponent<Image>(CancellationAccount.gameObject, "Image");
        CancellationAccountImg.sprite = FactoryManager.assetFactory.AllUIspriteGet("settinggengduo");
        NewPanelImg = NewPanel.GetComponent<Image>();
        NewPanelImg.sprite = FactoryManager.assetFactory.AllUIspriteGet("shopbg");
        // All three content children share the "kuang_bg" frame sprite.
        CommonProblemSprite = CommonProblemGam.GetComponent<Image>();
        CommonProblemSprite.sprite = FactoryManager.assetFactory.AllUIspriteGet("kuang_bg");
        UserAgreementSprite = UserAgreementGam.GetComponent<Image>();
        UserAgreementSprite.sprite = FactoryManager.assetFactory.AllUIspriteGet("kuang_bg");
        PrivacyPolicySprite = PrivacyPolicyGam.GetComponent<Image>();
        PrivacyPolicySprite.sprite = FactoryManager.assetFactory.AllUIspriteGet("kuang_bg");
        // Both back buttons use the same "settingfanhui" sprite.
        CloseBut.image.sprite = FactoryManager.assetFactory.AllUIspriteGet("settingfanhui");
        SettingBut.image.sprite = FactoryManager.assetFactory.AllUIspriteGet("settingfanhui");
    }
    /// <summary>
    /// 显示界面
    /// </summary>
    public override void Display()
    {
        base.Display();

        // Resets the detail panel so a reopened form never starts on an old sub-page.
        NewPanel.SetActive(false);

    }
}
