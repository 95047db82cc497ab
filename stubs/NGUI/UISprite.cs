// Stand-in for NGUI: UIBasicSprite, UISprite, UITexture, UIAtlas, UISpriteData, UISpriteAnimation
// (sprite name, atlas, texture, fill and type kept as state; nothing is drawn).
using System.Collections.Generic;
using UnityEngine;

public abstract class UIBasicSprite : UIWidget
{
    public enum Type
    {
        Simple,
        Sliced,
        Tiled,
        Filled,
        Advanced,
    }

    public enum FillDirection
    {
        Horizontal,
        Vertical,
        Radial90,
        Radial180,
        Radial360,
    }

    protected Type mType = Type.Simple;
    protected FillDirection mFillDirection = FillDirection.Radial360;
    protected float mFillAmount = 1f;
    protected bool mInvert = false;

    public virtual Type type
    {
        get { return mType; }
        set { mType = value; }
    }

    public FillDirection fillDirection
    {
        get { return mFillDirection; }
        set { mFillDirection = value; }
    }

    public float fillAmount
    {
        get { return mFillAmount; }
        set { mFillAmount = Mathf.Clamp01(value); }
    }

    public bool invert
    {
        get { return mInvert; }
        set { mInvert = value; }
    }
}

public class UISprite : UIBasicSprite
{
    UIAtlas mAtlas;
    string mSpriteName;

    public UIAtlas atlas
    {
        get { return mAtlas; }
        set { mAtlas = value; }
    }

    public string spriteName
    {
        get { return mSpriteName; }
        set { mSpriteName = value; }
    }

    /// <summary>Takes the size of the sprite's atlas entry, when the atlas has one.</summary>
    public override void MakePixelPerfect()
    {
        UISpriteData sp = mAtlas != null ? mAtlas.GetSprite(mSpriteName) : null;
        if (sp == null || (type != Type.Simple && type != Type.Filled)) return;
        width = sp.width + sp.paddingLeft + sp.paddingRight;
        height = sp.height + sp.paddingTop + sp.paddingBottom;
    }
}

public class UITexture : UIBasicSprite
{
    Texture mTexture;

    public Texture mainTexture
    {
        get { return mTexture; }
        set { mTexture = value; }
    }

    public override void MakePixelPerfect()
    {
        if (mTexture == null) return;
        width = mTexture.width;
        height = mTexture.height;
    }
}

[System.Serializable]
public class UISpriteData
{
    public string name = "Sprite";
    public int x = 0;
    public int y = 0;
    public int width = 0;
    public int height = 0;

    public int borderLeft = 0;
    public int borderRight = 0;
    public int borderTop = 0;
    public int borderBottom = 0;

    public int paddingLeft = 0;
    public int paddingRight = 0;
    public int paddingTop = 0;
    public int paddingBottom = 0;

    public bool hasBorder { get { return (borderLeft | borderRight | borderTop | borderBottom) != 0; } }
}

public class UIAtlas : MonoBehaviour
{
    Material material;
    List<UISpriteData> mSprites = new List<UISpriteData>();
    float mPixelSize = 1f;

    public Material spriteMaterial
    {
        get { return material; }
        set { material = value; }
    }

    public List<UISpriteData> spriteList
    {
        get { return mSprites; }
        set { mSprites = value; }
    }

    public float pixelSize
    {
        get { return mPixelSize; }
        set { mPixelSize = Mathf.Clamp(value, 0.25f, 4f); }
    }

    /// <summary>The entry of that name, or null (an atlas that the project doesn't ship has none).</summary>
    public UISpriteData GetSprite(string name)
    {
        if (string.IsNullOrEmpty(name)) return null;
        foreach (UISpriteData sp in mSprites)
        {
            if (sp != null && sp.name == name) return sp;
        }
        return null;
    }
}

/// <summary>Plays the atlas sprites whose names start with namePrefix on this object's UISprite.</summary>
public class UISpriteAnimation : MonoBehaviour
{
    protected int mFPS = 30;
    protected string mPrefix = "";

    public int framesPerSecond
    {
        get { return mFPS; }
        set { mFPS = value; }
    }

    public string namePrefix
    {
        get { return mPrefix; }
        set { mPrefix = value; }
    }
}
