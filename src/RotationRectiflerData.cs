/*
 * Replaces this object's local rotation at Start with the chosen entry's Euler angles, converted
 * to a quaternion.
 */
using UnityEngine;

[System.Serializable]
public class RotationRectiflerData : LocalizationRectiflerData
{
    /// <summary>
    /// Euler angles in degrees, as Quaternion.Euler expects.
    /// </summary>
    public Vector3 mRotation;
}

public class RotationRectifler : LocalizationRectiflerBase 
{
    public RotationRectiflerData[] mRotationDatas;

    protected override LocalizationRectiflerData[] mDatas
    {
        get
        {
            return mRotationDatas;
        }
    }

    protected override void Rectify(LocalizationRectiflerData data)
    {
        RotationRectiflerData rectiflerData = data as RotationRectiflerData;
        if (rectiflerData == null)
        {
            return;
        }
        transform.localRotation = Quaternion.Euler(rectiflerData.mRotation);
    }
}
