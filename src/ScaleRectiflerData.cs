/*
 * Sets this object's localScale to the vector of the entry chosen for the current language at
 * Start, replacing all three axes at once.
 */
using UnityEngine;

[System.Serializable]
public class ScaleRectiflerData : LocalizationRectiflerData
{
    /// <summary>
    /// A zero component collapses the object along that axis.
    /// </summary>
    public Vector3 mScale;
}
public class ScaleRectifler : LocalizationRectiflerBase 
{
    public ScaleRectiflerData[] mScaleDatas;

    protected override LocalizationRectiflerData[] mDatas
    {
        get
        {
            return mScaleDatas;
        }
    }

    protected override void Rectify(LocalizationRectiflerData data)
    {
        ScaleRectiflerData rectiflerData = data as ScaleRectiflerData;
        if (rectiflerData == null)
        {
            return;
        }
        transform.localScale = rectiflerData.mScale;
    }


}
