/*
 * One entry of the shop list ("ShopScroll"): the cat whose level is the entry's list index + 1,
 * with its icon, name, level and price. The price is the cat's table price times its price
 * increase raised to the number of times that level was bought, as MainPanelMag works it out.
 * Cats up to ShopPanelMag.Instance.maxNum are unlocked and bought with coins the way the main
 * screen's buy button buys; higher cats show the Lock object and cannot be bought.
 * Children: Icon (Image), Name (Text), Level (Text), BuyBut (Button) with Price (Text), Lock.
 */
using GameFrameWork;
using UnityEngine;
using UnityEngine.UI;
using XLua;

[Hotfix]
public class ShopItemMag : MonoBehaviour
{
    private Image Icon;
    private Text NameText;
    private Text LevelText;
    private Button BuyBut;
    private Text PriceText;
    private GameObject Lock;

    private UIWarpContentItem TransformThisItem;

    private int CatLevel;//这一项猫的等级
    private string PriceThisCat;//购买这只猫的钱
    private bool IsUnlock;//是否已解锁

    void Awake()
    {
        Icon = GameTool.GetTheChildComponent<Image>(gameObject, "Icon");
        NameText = GameTool.GetTheChildComponent<Text>(gameObject, "Name");
        LevelText = GameTool.GetTheChildComponent<Text>(gameObject, "Level");
        BuyBut = GameTool.GetTheChildComponent<Button>(gameObject, "BuyBut");
        PriceText = GameTool.GetTheChildComponent<Text>(BuyBut.gameObject, "Price");
        Lock = GameTool.GetTheChildComponent<RectTransform>(gameObject, "Lock").gameObject;
        BuyBut.onClick.AddListener(BuyThisCat);
    }

    [LuaCallCSharp]
    public void InitializationThisItem()
    {
        if (!TransformThisItem)
        {
            TransformThisItem = this.transform.GetComponent<UIWarpContentItem>();
        }
        CatLevel = TransformThisItem.Index + 1;

        //猫的精灵图名字，为空就用两位数的等级
        string IconName = ReadCatDate.getInstance().GetValue(CatLevel, ReadCatDate.Horizontal.cat_icon);
        if (string.IsNullOrEmpty(IconName))
        {
            IconName = CatLevel < 10 ? "0" + CatLevel : CatLevel + "";
        }
        Icon.sprite = FactoryManager.assetFactory.LoadCatSprite(IconName);
        NameText.text = ReadCatDate.getInstance().GetValue(CatLevel, ReadCatDate.Horizontal.CatName);
        LevelText.text = ReadTextDate.GetInstance().GetValue("70007", ReadTextDate.Horizontal.Value) + CatLevel;

        float PriceAdd = Mathf.Pow(
            float.Parse(ReadCatDate.getInstance().GetValue(CatLevel, ReadCatDate.Horizontal.cat_priceIncrease)),
            UserFileData.GetInstance().GetIntForKey("BuyThisCatTime" + CatLevel));
        PriceThisCat = DateManger.Getinstance().multipy(ReadCatDate.getInstance().GetValue(CatLevel, ReadCatDate.Horizontal.CatPrice), PriceAdd.ToString("f3"));
        string[] tittleNeedLoveValue = ReadTextDate.GetInstance().GetValue("70008", ReadTextDate.Horizontal.Value).Split('*');
        PriceText.text = tittleNeedLoveValue[0] + DateManger.Getinstance().TransformationCoin(PriceThisCat, 2) + tittleNeedLoveValue[1];

        IsUnlock = CatLevel <= ShopPanelMag.Instance.maxNum;
        Lock.SetActive(!IsUnlock);
        BuyBut.image.sprite = FactoryManager.assetFactory.LoadUISprite(IsUnlock ? "anniu_kexuan" : "anniu_bukexuan");
    }

    /// <summary>
    /// 用金币购买这只猫
    /// </summary>
    private void BuyThisCat()
    {
        if (!IsUnlock) { return; }
        if (DateManger.Getinstance().IsCanBuy())
        {
            string Ytext;
            if (DateManger.Getinstance().SubtractionString(PriceThisCat, UserFileData.GetInstance().GetStringForKey("CoinNum"), out Ytext))
            {
                DateManger.Getinstance().SetCoin(Ytext);
                UserFileData.GetInstance().SetIntForKey("BuyThisCatTime" + CatLevel, UserFileData.GetInstance().GetIntForKey("BuyThisCatTime" + CatLevel) + 1);
                Messenger.Broadcast<bool, int>("SaveCatDateEvent", true, CatLevel);
                SoundManager.Instance.PlayAudioOnce(110007, null, 1, false);
                TaskDateSaveMag.GetInstance().SetTaskSaveDate(TaskDateSaveMag.TaskEnun.BuyCatInShop);
                InitializationThisItem();//价格变了
            }
            else
            {
                Messenger.Broadcast<string>("OpenTipsPanel", "70011");//金币不足
            }
        }
        else
        {
            Messenger.Broadcast<string>("OpenTipsPanel", "70032");//没有位置
        }
    }
}
