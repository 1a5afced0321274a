/*
 * Keeps a small pool of item views under a ScrollRect content and reassigns them to data rows as
 * the list scrolls, so only viewCount lines of views exist however many rows there are. Init sizes
 * the content from the row count, hooks the scroll event and fills the first window. After that,
 * onValueChanged converts the content offset into a line index, and setUpdateRectItem queues the
 * views outside the window and hands them the new rows. Setting an item's Index places it through
 * getLocalPositionByIndex and triggers its initialization. Drag end and the SetScrollActionTo
 * methods set targetPos and isMoveAction, and Update eases the content toward that target each
 * frame.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
public class UIWarpContent : MonoBehaviour, IBeginDragHandler, IEventSystemHandler, IEndDragHandler
{

    /// <summary>
    /// Called with a view and its data row whenever that view is given a non-negative row.
    /// </summary>
    public OnInitializeItem onInitializeItem;
    /// <summary>
    /// Number of entries side by side in one line across the scroll axis; a row's line is index /
    /// maxPerLine.
    /// </summary>
    public int maxPerLine = 1;
    public float cellWidth = 200f;
    public float cellHeight = 200f;

    /// <summary>
    /// Number of lines kept alive at once; with maxPerLine 2 and viewCount 5 at most 10 views
    /// exist.
    /// </summary>
    public int viewCount = 5;

    /// <summary>
    /// First line of the live window; -1 until setUpdateRectItem first runs. onValueChanged
    /// compares against it so the window is only rebuilt when the line changes.
    /// </summary>
    private int curScrollPerLineIndex = -1;
    public delegate void OnInitializeItem(GameObject go, int dataIndex);

    public enum Arrangement
    {
        Horizontal,
        Vertical
    }
    public Arrangement arrangement;

    public float cellWidthSpace;
    public float cellHeightSpace;

    public ScrollRect scrollRect;
    public RectTransform content;
    public GameObject goItemPrefab;

    public int dataCount;
    private List<UIWarpContentItem> listItem;

    /// <summary>
    /// Views detached from any row, reused by createItem before a new one is instantiated.
    /// </summary>
    private Queue<UIWarpContentItem> unUseItem;

    /// <summary>
    /// Offset that puts the first cell in the middle of the screen in centred mode; zero otherwise.
    /// </summary>
    private float disHight;

    public float GetDisHight { get => disHight; }

    private float disWidth;

    public float GetDisWidth { get => disWidth; }


    public bool isPage = false;

    public bool Huado = true;

    public bool isItemCenter = false;

    /// <summary>
    /// True while Update is easing toward targetPos; drag events are ignored meanwhile.
    /// </summary>
    private bool isMoveAction;
    private bool isDrag;
    private float startPos;
    private float targetPos;
    private float startMoveTime;
    /// <summary>
    /// Multiplier on elapsed time in the easing; at 3 a move completes once about a third of a
    /// second has passed.
    /// </summary>
    private float smooting = 3f;
    /// <summary>
    /// Pixel threshold compared with the drag distance along the axis at drag end to pick the snap
    /// line.
    /// </summary>
    public int disDarg = 10;

    public int OnePageNumItem = 0;
    /// <summary>
    /// Paged mode resizes each cell to the full screen so one entry fills a page. Centred example:
    /// screen width 1080 and cellWidth 200 give disWidth 440, which puts the first cell's centre
    /// 540 from the content's left edge.
    /// </summary>
    private void Awake()
    {

        listItem = new List<UIWarpContentItem>();
        unUseItem = new Queue<UIWarpContentItem>();
        if (isPage)
        {
            cellWidth = Screen.width;
            cellHeight = Screen.height;
            goItemPrefab.GetComponent<RectTransform>().sizeDelta = new Vector2(cellWidth, cellHeight);
        }
        else
        {
            if (isItemCenter)
            {
                disHight = Screen.height / 2f - cellHeight / 2f;
                disWidth = Screen.width / 2f - cellWidth / 2f;
            }
        }

    }

    /// <summary>
    /// Returns without changes when a reference is missing or itemCount is zero or negative, so the
    /// rows already shown stay as they are.
    /// </summary>
    public void Init(int itemCount, int cureentIndex = 0)
    {

        if (scrollRect == null || content == null || goItemPrefab == null)
        {
            Debug.LogError("异常:请检测<" + gameObject.name + ">对象上UIWarpContent对应ScrollRect、Content、GoItemPrefab 是否存在值...." + scrollRect + " _" + content + "_" + goItemPrefab);
            return;
        }
        if (itemCount <= 0)
        {
            return;
        }
        // The count is set first, because the window fill loop skips rows at or beyond dataCount.
        setDataCount(itemCount);
        // Removing listeners first keeps repeated Init calls from registering onValueChanged more
        // than once.
        scrollRect.onValueChanged.RemoveAllListeners();
        scrollRect.onValueChanged.AddListener(onValueChanged);
        // Views of an earlier fill are destroyed before the lists drop them, so none stays under the
        // content.
        foreach (UIWarpContentItem item in unUseItem)
        {
            Destroy(item.gameObject);
        }
        foreach (UIWarpContentItem item in listItem)
        {
            Destroy(item.gameObject);
        }
        unUseItem.Clear();
        listItem.Clear();
        setUpdateRectItem(0);
        setScrollTo(cureentIndex);
        ChangeDirType();
    }


    /// <summary>
    /// Reads the ScrollRect on this GameObject rather than the scrollRect field and enables only
    /// the axis that matches the arrangement.
    /// </summary>
    private void ChangeDirType()
    {
        ScrollRect scrollRect = transform.GetComponent<ScrollRect>();
        if (arrangement == Arrangement.Horizontal)
        {
            scrollRect.horizontal = true;
            scrollRect.vertical = false;
        }
        else
        {
            scrollRect.horizontal = false;
            scrollRect.vertical = true;
        }
    }

    /// <summary>
    /// Skips the content resize when the count is unchanged.
    /// </summary>
    private void setDataCount(int count)
    {
        if (dataCount == count)
        {
            return;
        }
        dataCount = count;
        setUpdateContentSize();
    }
    /// <summary>
    /// Normalized positions at or past either end are ignored, so no window refresh happens while
    /// the content rests at or overshoots an end.
    /// </summary>
    private void onValueChanged(Vector2 vt2)
    {
        if (arrangement == Arrangement.Horizontal)
        {
            float x = vt2.x;
            if (x <= 0 || x >= 1)
            {
                return;
            }
        }
        else if (arrangement == Arrangement.Vertical)
        {
            float y = vt2.y;
            if (y <= 0 || y >= 1)
            {
                return;
            }
        }
        int temp_curScrollPerLineIndex = getCurScrollPerLineIndex();
        if (temp_curScrollPerLineIndex == curScrollPerLineIndex)
        {
            return;
        }
        // In centred mode the window starts two lines before the computed line, so views also
        // cover the lines just before it.
        if (isItemCenter == true)
        {
            setUpdateRectItem(temp_curScrollPerLineIndex - 2);
        }
        else
        {
            setUpdateRectItem(temp_curScrollPerLineIndex);
        }

    }

    /// <summary>
    /// A negative line is ignored and leaves the current window and curScrollPerLineIndex
    /// untouched.
    /// </summary>
    public void setUpdateRectItem(int scrollPerLineIndex)
    {
        if (scrollPerLineIndex < 0)
        {
            return;
        }
        curScrollPerLineIndex = scrollPerLineIndex;
        int minIndex = curScrollPerLineIndex * maxPerLine;
        int maxIndex = (curScrollPerLineIndex + viewCount) * maxPerLine;
        // Walks backward because views are removed inside the loop. Index -1 moves the view to the
        // position computed for -1, and the Index setter returns before any item initialization.
        for (int i = listItem.Count - 1; i >= 0; i--)
        {
            UIWarpContentItem item = listItem[i];
            int dataIndex = item.Index;
            if (dataIndex < minIndex || dataIndex >= maxIndex)
            {
                item.Index = -1;

                listItem.Remove(item);
                unUseItem.Enqueue(item);
            }

        }

        // Rows past dataCount are skipped, so the last window may hold fewer views.
        for (int i = minIndex; i < maxIndex; i++)
        {
            if (i >= dataCount)
            {
                continue;
            }
            if (isExistDataByDataIndex(i) == false)
            {
                createItem(i);
            }

        }
    }

    #region add del update
    /// <summary>
    /// A dataIndex equal to dataCount appends a row at the end.
    /// </summary>
    public void AddItem(int dataIndex)
    {
        if (dataIndex < 0 || dataIndex > dataCount)
        {
            return;
        }
        //防止是否移动位置
        bool isMoveItemPos = false;
        for (int i = listItem.Count - 1; i >= 0; i--)
        {
            if (listItem[i].Index >= dataCount - 1)
            {
                isMoveItemPos = true;
                break;
            }
        }
        setDataCount(dataCount + 1);

        // Views at or after the inserted row move up one index, and each reassignment repositions
        // and re-initializes the view. The window is then rebuilt for the current scroll line.
        if (isMoveItemPos == true)
        {
            for (int i = 0; i < listItem.Count; i++)
            {
                UIWarpContentItem item = listItem[i];
                int itemDataIndex = item.Index;
                if (itemDataIndex >= dataIndex)
                {
                    item.Index = itemDataIndex + 1;
                }
                item = null;
            }
            setUpdateRectItem(getCurScrollPerLineIndex());
        }
        else
        {
            // Reassigning the same index re-runs the Index setter, which repositions the view and
            // runs its initialization again.
            for (int i = 0; i < listItem.Count; i++)
            {
                UIWarpContentItem item = listItem[i];
                int itemDataIndex = item.Index;
                if (itemDataIndex >= dataIndex)
                {
                    item.Index = itemDataIndex;
                }
                item = null;
            }
        }

    }
    /// <summary>
    /// Indexes outside 0 to dataCount - 1 are ignored.
    /// </summary>
    public void DelItem(int dataIndex)
    {
        if (dataIndex < 0 || dataIndex >= dataCount)
        {
            return;
        }
        // Computed before the count drops. When the live views already number at least the rows,
        // the deleted view is destroyed instead of pooled.
        bool isPushPool = listItem.Count >= dataCount;
        setDataCount(dataCount - 1);
        for (int i = listItem.Count - 1; i >= 0; i--)
        {
            UIWarpContentItem item = listItem[i];
            int itemDataIndex = item.Index;
            if (itemDataIndex == dataIndex)
            {
                listItem.Remove(item);
                if (isPushPool)
                {
                    Destroy(item.gameObject);
                }
                else
                {
                    item.Index = -1;
                    unUseItem.Enqueue(item);
                }
            }
            // Views after the deleted row shift down one index: after row 3 is deleted, the view
            // on row 5 shows row 4.
            if (itemDataIndex > dataIndex)
            {
                item.Index = itemDataIndex - 1;
            }
        }
        // The window is filled again, so the slot left at its end gets a view.
        setUpdateRectItem(curScrollPerLineIndex);
    }
    /// <summary>
    /// Scrolls to the start, then renumbers the live views 0, 1, 2 in list order, so each view is
    /// repositioned and re-initialized for the first rows.
    /// </summary>
    public void UpdateItem()
    {
        setScrollTo(0);
        for (int i = 0; i < listItem.Count; i++)
        {
            listItem[i].Index = i;
        }
    }

    #endregion

    /// <summary>
    /// Returns the local centre of a cell. y is negative because lines grow downward from the
    /// content's top. Horizontal example: index 3, maxPerLine 1, cellWidth 200, spacing 20 and
    /// disWidth 0 give x = 3 * 220 + 100 = 760.
    /// </summary>
    public Vector3 getLocalPositionByIndex(int index)
    {
        float x = 0;
        float y = 0;
        float z = 0;
        switch (arrangement)
        {
            case Arrangement.Horizontal:
                {
                    x = (index / maxPerLine) * (cellWidth + cellWidthSpace) + disWidth + cellWidth / 2;
                    y = -(index % maxPerLine) * (cellHeight + cellHeightSpace) - cellHeight / 2;
                }
                break;
            case Arrangement.Vertical:

                {

                    if (isItemCenter == true)
                    {
                        // Column 0 sits at x = disWidth, and each further column sits one cell
                        // plus spacing to the left, for example 220 with cellWidth 200 and spacing
                        // 20.
                        x = -((index % maxPerLine) * (cellWidth + cellWidthSpace) - disWidth);
                    }
                    else
                    {
                        x = (index % maxPerLine) * (cellWidth + cellWidthSpace) + cellWidth / 2;
                    }
                    y = -(index / maxPerLine) * (cellHeight + cellHeightSpace) - cellHeight / 2;
                }
                break;
        }
        return new Vector3(x, y, z);
    }

    /// <summary>
    /// Pooled views are used first. WarpContent is set before Index because the Index setter
    /// positions the view through warpContent.
    /// </summary>
    private void createItem(int dataIndex)
    {
        UIWarpContentItem item;
        if (unUseItem.Count > 0)
        {
            item = unUseItem.Dequeue();
        }
        else
        {

            item = addChild(goItemPrefab, content).AddComponent<UIWarpContentItem>();
        }
        item.WarpContent = this;
        item.Index = dataIndex;
        listItem.Add(item);
    }


    /// <summary>
    /// Linear scan over the live views, which number at most viewCount * maxPerLine.
    /// </summary>
    private bool isExistDataByDataIndex(int dataIndex)
    {
        if (listItem == null || listItem.Count <= 0)
        {
            return false;
        }
        for (int i = 0; i < listItem.Count; i++)
        {
            UIWarpContentItem item = listItem[i];
            if (item.Index == dataIndex)
            {
                return true;
            }
        }
        return false;
    }
    private int getCurScrollPerLineIndex()
    {
        switch (arrangement)
        {
            case Arrangement.Horizontal:
                return Mathf.FloorToInt(Mathf.RoundToInt(Mathf.Abs(content.anchoredPosition.x)) / (cellWidth + cellWidthSpace));
            case Arrangement.Vertical:
                return Mathf.FloorToInt(Mathf.Abs(content.anchoredPosition.y) / (cellHeight + cellHeightSpace));
            default:
                break;
        }
        return 0;
    }

    private void setUpdateContentSize()
    {
        // The line count rounds up: 7 rows with maxPerLine 2 give 4 lines.
        int dataLineCount = Mathf.CeilToInt((float)dataCount / (float)maxPerLine);
        // When the parent object has this particular name, one extra line of space is added.
        if (this.transform.parent.name== "SpeedOfProgress(Clone)")
        {
            dataLineCount = dataLineCount + 1;
        }
        switch (arrangement)
        {
            case Arrangement.Horizontal:
                // Centred mode makes the content only as long as the distance from the first line
                // to the last: 5 lines at 220 give 880.
                if (isItemCenter == true && isPage == false)
                {
                    content.sizeDelta = new Vector2((cellWidth + cellWidthSpace) * (dataLineCount - 1), content.sizeDelta.y);
                }
                else
                {
                    // Otherwise the length is every cell plus a gap before, between and after
                    // them: 4 cells of 200 with spacing 20 give 800 + 100 = 900.
                    content.sizeDelta = new Vector2(cellWidth * dataLineCount + cellWidthSpace * (dataLineCount + 1), content.sizeDelta.y);
                }
                break;
            case Arrangement.Vertical:
                if (isItemCenter == true && isPage == false)
                {
                    content.sizeDelta = new Vector2(content.sizeDelta.x, (cellHeight + cellHeightSpace) * (dataLineCount - 1));
                }
                else
                {
                    content.sizeDelta = new Vector2(content.sizeDelta.x, cellHeight * dataLineCount + cellHeightSpace * dataLineCount);
                }
                break;
            default:
                break;
        }
    }

    /// <summary>
    /// The copy takes the parent's layer and is parented with worldPositionStays false so it keeps
    /// its local layout. It is then sized to one cell.
    /// </summary>
    private GameObject addChild(GameObject goPrefab, Transform parent)
    {
        //防止初始化时重置生成把 goPrefab给设成null
        if (goPrefab == null || parent == null)
        {
            Debug.LogError("异常。UIWarpContent.cs addChild(goPrefab = null  || parent = null)");
            return null;
        }
        GameObject go = GameObject.Instantiate(goPrefab);
        go.layer = parent.gameObject.layer;
        go.transform.SetParent(parent, false);

        go.GetComponent<RectTransform>().sizeDelta = new Vector2(cellWidth, cellHeight);
        return go;
    }
    /// <summary>
    /// Clears the references to scene objects and lists held by this component.
    /// </summary>
    private void OnDestroy()
    {
        scrollRect = null;
        content = null;
        goItemPrefab = null;
        onInitializeItem = null;
        listItem = null;
        unUseItem = null;
    }

    /// <summary>
    /// Each frame lerps from the current position toward targetPos with t = elapsed * smooting, so
    /// the move starts fast and slows. Once t reaches 1, Lerp returns targetPos exactly and the
    /// move stops.
    /// </summary>
    private void Update()
    {
        if (isDrag == false && isMoveAction == true)
        {
            startMoveTime += Time.deltaTime;
            float time = startMoveTime * smooting;
            if (arrangement == Arrangement.Horizontal)
            {
                content.anchoredPosition = new Vector2(Mathf.Lerp(content.anchoredPosition.x, targetPos, time), content.anchoredPosition.y);
            }
            else
            {
                content.anchoredPosition = new Vector2(content.anchoredPosition.x,Mathf.Lerp(content.anchoredPosition.y, targetPos, time));
            }

            if (time >= 1)
            {
                isMoveAction = false;
                if (arrangement == Arrangement.Horizontal)
                {
                    if (isDragEndTrue==true) {
                        getCurScrollPerLineIndexHigh();
                        isDragEndTrue = false;
                    }
                }
            }
        }
    }
    /// <summary>
    /// Ignored when Huado is false or a snap is still running; otherwise records the axis position
    /// for OnEndDrag.
    /// </summary>
    public void OnBeginDrag(PointerEventData eventData)
    {
        if (Huado==false) {
            return;
        }
        if (isMoveAction == true)
        {
            return;
        }
        isDrag = true;

        startPos = ChangeValueByDir();
    }

    private float ChangeValueByDir()
    {
        float pos = 0;
        switch (arrangement)
        {
            case Arrangement.Horizontal:
                pos = content.anchoredPosition.x;
                break;
            case Arrangement.Vertical:
                pos = content.anchoredPosition.y;
                break;
            default:
                break;
        }
        return pos;
    }

    /// <summary>
    /// Horizontally, dragging right increases x. A change above disDarg keeps the current
    /// rounded-down line and snaps back toward earlier entries; a smaller change advances one line.
    /// Example: x going from -440 to -300 is +140, so the line is floor(300 / 220) = 1 and
    /// targetPos becomes -220.
    /// </summary>
    public void OnEndDrag(PointerEventData eventData)
    {
        if (Huado == false)
        {
            return;
        }
        if (isMoveAction == true)
        {
            return;
        }
        isDrag = false;
        float dragDir = ChangeValueByDir() - startPos;
        int index = 0;
        if (arrangement == Arrangement.Horizontal)
        {
            if (dragDir > disDarg)
            {
                index = getCurScrollPerLineIndex();
            }
            else if (dragDir < disDarg)
            {
                index = getCurScrollPerLineIndex() + 1;
            }
            else
            {
                return;
            }
        }
        else
        {
            // Vertical content rises as the user drags up, so a rise beyond disDarg advances one
            // line.
            if (dragDir > disDarg)
            {
                index = getCurScrollPerLineIndex() + 1;
            }
            else if (dragDir < disDarg)
            {
                index = getCurScrollPerLineIndex();
            }
            else
            {
                return;
            }
        }
        // No snap starts for a line at or past dataCount.
        if (index >= dataCount)
        {
            return;
        }
        //设置列滑动的距离
        if (arrangement == Arrangement.Horizontal)
        {
            targetPos = -(cellWidth + cellWidthSpace) * index;
        }
        else
        {
            // The vertical target counts cellHeight only, without spacing.
            targetPos = (cellHeight * index);
        }

        startMoveTime = 0;
        isMoveAction = true;
        // Marks that the move came from a drag; Update clears the mark when a horizontal move
        // completes.
        isDragEndTrue = true;
    }

    /// <summary>
    /// Jumps without animation. Paged mode starts the window at index and places the content on
    /// that page. A negative index leaves curScrollPerLineIndex, and so the position, at the
    /// previous page.
    /// </summary>
    public void setScrollTo(int index)
    {
        if (arrangement == Arrangement.Horizontal)
        {
            if (isPage == true)
            {
                setUpdateRectItem(index);
                content.anchoredPosition = new Vector2(-cellWidth * curScrollPerLineIndex, content.anchoredPosition.y);
            }
            else
            {
                // Non-paged mode starts the window two lines early; indexes 0 and 1 keep the
                // current window. Example: disWidth 440, cell 200, spacing 20 and index 3 give x =
                // -440 - 660 = -1100.
                setUpdateRectItem(index - 2);
                content.anchoredPosition = new Vector2(-(disWidth) - (cellWidth + cellWidthSpace) * (index), content.anchoredPosition.y);
            }
        }
        else if (arrangement == Arrangement.Vertical)
        {
            if (isPage == true)
            {
                setUpdateRectItem(index);
                content.anchoredPosition = new Vector2(content.anchoredPosition.x, (cellHeight) * curScrollPerLineIndex);
            }
            else
            {
                setUpdateRectItem(index - 2);
                content.anchoredPosition = new Vector2(content.anchoredPosition.x, (cellHeight + cellHeightSpace) * (index));
            }
        }
    }


    #region 增添
    private bool isDragEndTrue = false;
    /// <summary>
    /// Like getCurScrollPerLineIndex but rounds up: an offset of 450 over 220 gives 3, and exactly
    /// 440 gives 2. The horizontal offset is first truncated to whole pixels.
    /// </summary>
    private int getCurScrollPerLineIndexHigh()
    {
        switch (arrangement)
        {
            case Arrangement.Horizontal:
                return Mathf.CeilToInt((int)Mathf.Abs(content.anchoredPosition.x) / (cellWidth + cellWidthSpace));
            case Arrangement.Vertical:
                return Mathf.CeilToInt(Mathf.Abs(content.anchoredPosition.y) / (cellHeight + cellHeightSpace));
            default:
                break;
        }
        return 0;
    }

    /// <summary>
    /// 继续滚动
    /// </summary>
    public void SetScrollActionTo(bool IfMoveLeft,int scrollCount)
    {
        // Zeroing the velocity stops ScrollRect inertia from working against the eased move.
        scrollRect.velocity = Vector2.zero;
        int index_Z = getCurScrollPerLineIndexHigh();
        if (IfMoveLeft == false) {
            if (index_Z == 0) {
                return;
            }
            index_Z = Mathf.Max(index_Z - scrollCount, 0);
        }
        else {
            if (index_Z == dataCount-1)
            {
                return;
            }
            index_Z = index_Z + scrollCount;
        }
        //设置列滑动的距离
        if (arrangement == Arrangement.Horizontal)
        {
            targetPos = -(cellWidth + cellWidthSpace) * index_Z;
        }
        else
        {
            targetPos = (cellHeight * index_Z);
        }
        // The value (0.5, 0.5) passes the range check of either arrangement, so the view window is
        // refreshed for the current position before the move.
        onValueChanged(new Vector2(0.5f, 0.5f));
        isDrag = false;
        isMoveAction = true;
        startMoveTime = 0;
    }

    /// <summary>
    /// 移动到下一个
    /// </summary>
    public void SetScrollActionTo(bool isNext=true)
    {
        scrollRect.velocity = Vector2.zero;
        int index_Z = 0;
        if (arrangement != Arrangement.Horizontal)
        {
            if (arrangement == Arrangement.Vertical)
            {
                if (isNext==true)
                {
                    int listcount = (int)(content.anchoredPosition.y / (cellHeight + cellHeightSpace));
                    if (content.anchoredPosition.y % (cellHeight + cellHeightSpace) != 0)
                    {
                        listcount += 1;
                    }
                    index_Z = listcount+5;
                    // Near the end the target is pinned to dataCount - 6; with fewer than 6 rows
                    // this goes negative and nothing moves.
                    index_Z = index_Z< dataCount-4 ? index_Z: dataCount-6;
                    if (index_Z < 0)
                    {
                        return;
                    }
                    targetPos = index_Z * (cellHeight + cellHeightSpace);
                }
            }
        }
        onValueChanged(new Vector2(0.5f, 0.5f));
        isDrag = false;
        isMoveAction = true;
        startMoveTime = 0;
    }
    /// <summary>
    /// 滚动到指定页
    /// </summary>
    public void SetScrollActionTo(int finalPageNumber, bool isSlider = false)
    {
        int index_Z = getCurScrollPerLineIndexHigh();
        if (isSlider == false)
        {
            if (arrangement == Arrangement.Horizontal)
            {
                if (isPage == true)
                {
                    setUpdateRectItem(finalPageNumber);
                    content.anchoredPosition = new Vector2(-cellWidth * curScrollPerLineIndex, content.anchoredPosition.y);
                }
                else
                {
                    setUpdateRectItem(finalPageNumber - 2);
                    content.anchoredPosition = new Vector2(-(disWidth) - (cellWidth + cellWidthSpace) * (finalPageNumber), content.anchoredPosition.y);
                }
            }
            else
            {
                if (isPage == true)
                {
                    setUpdateRectItem(finalPageNumber);
                    content.anchoredPosition = new Vector2(content.anchoredPosition.x, (cellHeight) * curScrollPerLineIndex);
                }
                else
                {
                    setUpdateRectItem(finalPageNumber - 2);
                    content.anchoredPosition = new Vector2(content.anchoredPosition.x, (cellHeight + cellHeightSpace) * (finalPageNumber - 1));
                }
            }
        }
        else
        {
            index_Z = finalPageNumber;
            //设置列滑动的距离
            if (arrangement == Arrangement.Horizontal)
            {
                targetPos = -(cellWidth) * index_Z;
            }
            else
            {
                targetPos = (cellHeight * index_Z);
            }
            isDrag = false;
            isMoveAction = true;
            startMoveTime = 0;
        }

    }
    #endregion
}
