/*
 * Bends a scroll-list item sideways and fades it according to its vertical distance from the
 * centre of the scroll view's panel, recomputing each time the panel's clip moves. The starting x
 * is captured once in Start, and the first update runs one frame later.
 */
using UnityEngine;

[RequireComponent(typeof(UICenterOnClick))]
public class UIDragScrllViewOffset : MonoBehaviour 
{
    private float _x;
    private UIPanel mPanel;
    private UICenterOnChild mCenter;
    private UIScrollView mScrollView;

    public float offset_x = 0.3f;

    private UIWidget meWidget;

    System.Collections.IEnumerator Start()
    {
        mCenter = NGUITools.FindInParents<UICenterOnChild>(gameObject);
        mPanel  = NGUITools.FindInParents<UIPanel>(gameObject);
        mScrollView = NGUITools.FindInParents<UIScrollView>(gameObject);
        meWidget = GetComponent<UIWidget>();
        _x = transform.position.x;
        mPanel.onClipMove += SetLateUpdate;
        yield return null;
        SetLateUpdate(mPanel);
    }

    void OnDestroy()
    {
        if (mPanel != null)
        {
            mPanel.onClipMove -= SetLateUpdate;
        }
    }

    //在NGUI移动前更改位置
    void SetLateUpdate(UIPanel panel)
    {
        //窗体中心点
        Vector3[] wc = mScrollView.panel.worldCorners;
        // The midpoint of the bottom-left and top-right world corners is the panel centre.
        Vector3 mPoint = (wc[2] + wc[0]) * .5f;
        // x is the start x plus distance times offset_x: an item 1 unit from the centre with
        // offset_x 0.3 moves 0.3 to the right.
        transform.position = new Vector3(_x + Mathf.Abs(transform.position.y - mPoint.y) * offset_x, transform.position.y, transform.position.z);

        //计算透明度
        float currAbs = Mathf.Abs(transform.position.y - mPoint.y);
        // Half the panel height; a height of zero is replaced by 0.1 so the division below never
        // divides by zero.
        float yHeigh = Mathf.Abs(wc[2].y - mPoint.y) == 0 ? 0.1f : Mathf.Abs(wc[2].y - mPoint.y);
        float alphaVale = 1f - currAbs / yHeigh;
        // Alpha falls linearly from 1 at the centre and is floored at 0.5: an item half of that
        // half-height away gives 0.5, and anything farther stays at 0.5.
        if (alphaVale < 0.5f)
        {
            alphaVale = 0.5f;
        }

        if (meWidget != null)
        {
            meWidget.alpha = alphaVale;
        }
    }
}
