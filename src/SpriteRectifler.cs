/*
 * Adjusts the UISprite on this object with the entry chosen for the current language. It can snap
 * the sprite to pixel-perfect size, set its width and height, and set its pivot, each behind its
 * own flag.
 */
using UnityEngine;

[System.Serializable]
public class SpriteRectiflerData : LocalizationRectiflerData
{
    public bool makePixelPerfect;

    public bool rectifyRect;
    public int width;
    public int height;

    public bool rectifyPivot;
    /// <summary>
    /// New entries start with a centered pivot, which is used only when rectifyPivot is set.
    /// </summary>
    public UISprite.Pivot pivot = UISprite.Pivot.Center;
}

public class SpriteRectifler : LocalizationRectiflerBase 
{
    public SpriteRectiflerData[] mSpriteDatas;

    protected override LocalizationRectiflerData[] mDatas
    {
        get
        {
            return mSpriteDatas;
        }
    }

    protected override void Rectify(LocalizationRectiflerData data)
    {
        SpriteRectiflerData rectiflerData = data as SpriteRectiflerData;
        if (rectiflerData == null)
        {
            return;
        }

        UISprite sprite = gameObject.GetComponent<UISprite>();
        if (sprite == null)
        {
            return;
        }

        if (rectiflerData.makePixelPerfect)
        {
            sprite.MakePixelPerfect();
        }
        // The explicit size is applied after MakePixelPerfect, so with both flags on, width and
        // height win over the pixel-perfect size.
        if (rectiflerData.rectifyRect)
        {
            sprite.width = rectiflerData.width;
            sprite.height = rectiflerData.height;
        }
        if (rectiflerData.rectifyPivot)
        {
            sprite.rawPivot = rectiflerData.pivot;
        }

    }



}
