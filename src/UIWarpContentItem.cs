/*
 * Places one pooled list view and fills it for its data row. Setting Index finds the owning
 * UIWarpContent three parents up and moves the view to the cell position that the owner computes.
 * For a real row, it then runs the item initializer that matches the owning scroll object's name,
 * followed by the owner's onInitializeItem callback.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class UIWarpContentItem : MonoBehaviour
{
    private int index;

    private UIWarpContent warpContent;

    private UIWarpContent manager;
    void OnDestroy()
    {
        warpContent = null;
    }

    public UIWarpContent WarpContent { get => warpContent; set => warpContent = value; }

    private bool IsCoin = true;

    private string nameOfGun;

    private decimal price;

    private int MaxCanBuy;

    private Sprite IsWriteImg;

    private string ShoePrice;

    private Text indexText;

    private Image gunsImg;

    private Text NameOfGunText;

    private Image IsCoinOrOther;

    private Text PriceText;

    private Button Buy;
    public int Index
    {
        get
        {
            return index;
        }
        set
        {
            // The owner is found by walking up from the content, so the view must sit exactly
            // three levels below the UIWarpContent object.
            manager = transform.parent.parent.parent.GetComponent<UIWarpContent>();
            index = value;
            this.transform.localPosition = warpContent.getLocalPositionByIndex(index);

            #region 新增
            // Index -1 marks a recycled view: it is moved but not initialized again.
            if (index < 0)
            {
                return;
            }

            if (manager.transform.name == ("ShopScroll"))
            {
                transform.GetComponent<ShopItemMag>().InitializationThisItem();
            }

            if(manager.transform.name== ("TaskScroll"))
            {
                transform.GetComponent<TaskItemMag>().InitializationThisItem();
            }
            if(manager.transform.name == ("AchievementScroll"))
            {
                transform.GetComponent<AchievmentItemMag>().InitializationThisItem();
            }
            if (manager.transform.name == ("WorkingPartTimeGrid"))
            {
                transform.GetComponent<WorkingPartItemMag>().InitializationThisItem();
            }
            #endregion

            // The view is renamed to its row number.
            this.gameObject.name = index + "";

            if (warpContent.onInitializeItem != null && index >= 0)
            {
                warpContent.onInitializeItem(this.gameObject, index);
            }
        }
    }


}
