/*
 * Applies per-language BoxCollider overrides: each entry carries a center and a size, each with
 * its own flag, and the base class picks one entry at Start and passes it to Rectify.
 */
using UnityEngine;

[System.Serializable]
public class BoxColliderRectiflerData : LocalizationRectiflerData
{
    public bool mCenterCtr;
    public Vector3 mCenter;

    public bool mSizeCtr;
    public Vector3 mSize;
}
public class BoxColliderRectifler : LocalizationRectiflerBase 
{
    public BoxColliderRectiflerData[] mBoxColliderDatas;

    protected override LocalizationRectiflerData[] mDatas
    {
        get
        {
            return mBoxColliderDatas;
        }
    }

    protected override void Rectify(LocalizationRectiflerData data)
    { 
        BoxColliderRectiflerData rectiflerData = data as BoxColliderRectiflerData;
        if (rectiflerData == null)
        {
            return;
        }
        BoxCollider boxCollider = transform.GetComponent<BoxCollider>();
        if (boxCollider == null)
        {
            return;
        }

        // The flags are independent, so an entry that sets only the center leaves the collider's
        // existing size untouched.
        if (rectiflerData.mCenterCtr)
        {
            boxCollider.center = rectiflerData.mCenter;
        }
        if (rectiflerData.mSizeCtr)
        {
            boxCollider.size = rectiflerData.mSize;
        }
    }

}
