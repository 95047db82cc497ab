/*
 * Recycles a fixed pool of grid items to show a longer data list in an NGUI scroll view. Init
 * builds the pool from a template, reusing hidden items first, and lays it out. LateUpdate then
 * checks which end row is visible and moves the row at the other end across, renaming each moved
 * item to its new data index. Item names hold those indices and are parsed back as integers, so
 * they must stay numeric. The receiver learns through SendMessage which items to fill: all of them
 * after Init or ChangeDataCount, and only the moved ones while scrolling.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

[RequireComponent(typeof(UIGrid))]
public class LoopScrollView : MonoBehaviour
{
    public UIScrollView scrollView;
    public UIGrid grid;

    private int mMaxPerLine;

    private GameObject mReceiver;
    private string mFunctionName;
    
    private Transform mCachedTransform;

    private int mStartIndex = 0;

    private int mMaxCount = 0;

    private List<UIWidget> mItemList = new List<UIWidget>();
    private Queue<UIWidget> mHiddenQueue = new Queue<UIWidget>();

    private List<UIWidget> mMovedWidgets = new List<UIWidget>();

    private Vector3 _firstPosition;

    private Transform _recycleRoot;

    public List<UIWidget> Items { get { return mItemList; } }

    /// <summary>
    /// Items from an earlier Init are parked, inactive, under the recycle root and queued for reuse
    /// before any new ones are instantiated. _firstPosition is read after the grid has placed the
    /// items, and every later position is computed relative to it.
    /// </summary>
    public void Init(GameObject receiver, GameObject template, int showCount, int dataCount, string functionName = "OnChangeItem")
    {
        mReceiver = receiver;
        mFunctionName = functionName;

        for (int i = 0, count = mItemList.Count; i < count; ++i)
        {
            mItemList[i].cachedTransform.parent = _recycleRoot;
            mItemList[i].gameObject.SetActive(false);
            mHiddenQueue.Enqueue(mItemList[i]);
        }

        mItemList.Clear();

        for (int i = 0; i < showCount; i++)
        {
            UIWidget widget = null;
            if (mHiddenQueue.Count > 0)
            {
                widget = mHiddenQueue.Dequeue();
            }
            else
            {
                GameObject go = NGUITools.AddChild(grid.gameObject, template);
                widget = go.GetComponent<UIWidget>();
                if (widget == null)
                {
                    widget = go.AddComponent<UIWidget>();
                }
            }
            widget.cachedTransform.parent = grid.transform;
            widget.gameObject.SetActive(true);

            widget.name = mItemList.Count.ToString();
            mItemList.Add(widget);
        }

        grid.enabled = true;
        grid.Reposition();

        scrollView.ResetPosition();
        UpdateList(dataCount);

        if (mItemList.Count > 0)
        {
            _firstPosition = mItemList[0].cachedTransform.localPosition;
        }

        SendMsg(mItemList);
    }

    /// <summary>
    /// Only the count changes here; no item is activated, deactivated or moved.
    /// </summary>
    public void ChangeDataCount(int dataCount)
    {
        mMaxCount = dataCount;
        SendMsg(mItemList);
    }

    private void UpdateList(int dataCount)
    {
        mStartIndex = 0;
        mMaxCount = dataCount;

        for (int i = 0; i < mItemList.Count; i++)
        {
            UIWidget item = mItemList[i];
            item.name = i.ToString();

            item.Invalidate(true);
            item.gameObject.SetActive(i < dataCount);
        }
    }

    private void SendMsg(List<UIWidget> widgets)
    {
        if (mReceiver != null)
        {
            mReceiver.SendMessage(mFunctionName, widgets,SendMessageOptions.DontRequireReceiver);
        }
    }

    /// <summary>
    /// Missing references are searched for among the parent's children. The recycle root is a new
    /// child of the scroll view's parent. Items per line fall back to 1 when the grid has no limit.
    /// </summary>
    void Awake()
    {
        mCachedTransform = transform;
        if (scrollView == null)
        {
            scrollView = mCachedTransform.parent.GetComponentInChildren<UIScrollView>();
        }

        _recycleRoot = NGUITools.AddChild(scrollView.transform.parent.gameObject).transform;

        if (grid == null)
        {
            grid = mCachedTransform.parent.GetComponentInChildren<UIGrid>();
        }
        mMaxPerLine = grid.maxPerLine > 0 ? grid.maxPerLine : 1;
    }

    void LateUpdate()
    {
        if (mItemList.Count <= 1)
        {
            return;
        }

        int forwardIndex = -1;
        int backwardIndex = -1;
        int forwardDirection = 0;
        bool isTop = false;
        bool isBottom = false;

        // An end counts as visible if any of the first, or the last, mMaxPerLine items is visible.
        // When both ends or neither are visible, nothing moves.
        for (int flag = 0; flag < mMaxPerLine; flag++)
        {
            if (mItemList[flag].isVisible)
            {
                isTop = true;
                break;
            }
        }

        for (int flag = 0; flag < mMaxPerLine; flag++)
        {
            if (mItemList[mItemList.Count - 1 - flag].isVisible)
            {
                isBottom = true;
                break;
            }
        }

        if (isTop == isBottom)
        {
            return;
        }

        if (isTop == true)
        {
            forwardIndex = mItemList.Count - 1;
            backwardIndex = 0;
            forwardDirection = 1;
        }
        else if (isBottom == true)
        {
            forwardIndex = 0;
            backwardIndex = mItemList.Count - 1;
            forwardDirection = -1;
        }

        // This is the data index at the end being extended. At index 0 or the last data index,
        // restrictWithinPanel is turned on so the view stops at the list ends; otherwise it is
        // turned off so scrolling can continue past the pooled items.
        int nextIndex = int.Parse(mItemList[backwardIndex].gameObject.name);
        if (nextIndex <= mStartIndex || nextIndex >= mMaxCount - 1)
        {
            scrollView.restrictWithinPanel = true;
            return;
        }
        else
        {
            scrollView.restrictWithinPanel = false;
        }



        mMovedWidgets.Clear();

        // Worked example with two items per line: if the first item is named 4 and the top is
        // visible, the last item moves to the front as 3, then the next as 2. Scrolling down
        // instead appends items numbered from the last name plus one. In a horizontal layout with
        // a line limit, index 3 sits one cell right and one cell down from _firstPosition.
        for (int flag = 0; flag < mMaxPerLine; flag++)
        {
            int newIndex = nextIndex - (1 + flag) * forwardDirection;
            Vector3 v3 = Vector3.zero;
            if (grid.arrangement == UIGrid.Arrangement.Horizontal && grid.maxPerLine > 0
                || (grid.arrangement == UIGrid.Arrangement.Vertical && grid.maxPerLine == 0))
            {
                v3 = new Vector3((newIndex % mMaxPerLine) * grid.cellWidth, -(newIndex / mMaxPerLine) * grid.cellHeight, 0);
            }
            else if ((grid.arrangement == UIGrid.Arrangement.Vertical && grid.maxPerLine > 0)
                || (grid.arrangement == UIGrid.Arrangement.Horizontal && grid.maxPerLine == 0))
            {
                v3 = new Vector3((newIndex / mMaxPerLine) * grid.cellWidth, -(newIndex % mMaxPerLine) * grid.cellHeight, 0);
            }

            UIWidget item = mItemList[forwardIndex];
            item.cachedTransform.localPosition = _firstPosition + v3;
            mItemList.RemoveAt(forwardIndex);
            mItemList.Insert(backwardIndex, item);

            item.name = newIndex.ToString();

            // Indices outside the data range are hidden and not reported to the receiver.
            bool hasData = newIndex >= 0 && newIndex < mMaxCount;
            item.gameObject.SetActive(hasData);
            if (hasData)
            {
                mMovedWidgets.Add(item);
            }
        }

        SendMsg(mMovedWidgets);
    }
}
