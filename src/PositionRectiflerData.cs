/*
 * Sets this object's localPosition, relative to its parent, to the vector of the entry that the
 * base class picks for the current language at Start.
 */
using UnityEngine;

[System.Serializable]
public class PositionRectiflerData : LocalizationRectiflerData
{
    public Vector3 mPostion;
}

public class PositionRectifler : LocalizationRectiflerBase 
{
    public PositionRectiflerData[] mPositonDatas;

    protected override LocalizationRectiflerData[] mDatas
    {
        get
        {
            return mPositonDatas;
        }
    }

    protected override void Rectify(LocalizationRectiflerData data)
    {
        PositionRectiflerData rectiflerData = data as PositionRectiflerData;
        if (rectiflerData == null)
        {
            return;
        }
        // The whole position is replaced; there is no flag per axis.
        transform.localPosition = rectiflerData.mPostion;
    }
}
