/*
 * Applies per-language layout overrides to the UILabel on this object. Rectify writes only the
 * groups whose flag is set, in this order: pivot, font size, overflow, width and height, then
 * spacing.
 */
using UnityEngine;

[System.Serializable]
public class LabelRectiflerData : LocalizationRectiflerData
{
    public bool rectifyRect;
    public int width;
    public int height;

    public bool rectifyFontSize;
    public int fontSize;

    public bool rectifyOverflow;
    public UILabel.Overflow overflow;

    public bool rectifySpacing;
    /// <summary>
    /// Spacing is stored as floats, but the label takes whole numbers.
    /// </summary>
    public Vector2 spcaing;

    public bool recifyPivot;
    public UIWidget.Pivot pivot;
}

public class LabelRectifler : LocalizationRectiflerBase 
{
    public LabelRectiflerData[] mLabelDatas;

    protected override LocalizationRectiflerData[] mDatas
    {
        get
        {
            return mLabelDatas;
        }
    }

    protected override void Rectify(LocalizationRectiflerData data)
    {
        LabelRectiflerData rectiflerData = data as LabelRectiflerData;
        if (rectiflerData == null)
        {
            return;
        }

        // An entry is ignored when the object has no UILabel.
        UILabel label = gameObject.GetComponent<UILabel>();
        if (label == null)
        {
            return;
        }

        if (rectiflerData.recifyPivot)
        {
            label.rawPivot = rectiflerData.pivot;
        }
        if (rectiflerData.rectifyFontSize)
        {
            label.fontSize = rectiflerData.fontSize;
        }
        if (rectiflerData.rectifyOverflow)
        {
            label.overflowMethod = rectiflerData.overflow;
        }
        if (rectiflerData.rectifyRect)
        {
            label.width = rectiflerData.width;
            label.height = rectiflerData.height;
        }
        if (rectiflerData.rectifySpacing)
        {
            // The casts truncate toward zero, so a spacing of (2.7, -1.5) becomes 2 and -1.
            label.spacingX = (int)rectiflerData.spcaing.x;
            label.spacingY = (int)rectiflerData.spcaing.y;
        }
    }
}
