// Stand-in for NGUI: UIBasicSprite, UISprite, UITexture, UIAtlas, UISpriteData, UISpriteAnimation,
// written from the game's calls: sprite name, atlas, texture, type and fill kept as state; nothing is drawn.
using System.Collections.Generic;
using UnityEngine;

public abstract class UIBasicSprite : UIWidget
{
    public enum Type
    {
        Simple,
        Sliced,
        Filled,
        Advanced,
    }

    public enum FillDirection
    {
        Horizontal,
        Vertical,
    }

    public Type type = Type.Simple;
    public FillDirection fillDirection = FillDirection.Horizontal;
    public bool invert;

    float m_fFill = 1f;

    /// <summary>How much of the sprite a Filled one shows, 0..1.</summary>
    public float fillAmount
    {
        get { return m_fFill; }
        set { m_fFill = Mathf.Clamp01(value); }
    }
}

public class UISprite : UIBasicSprite
{
    UIAtlas m_Atlas;

    public string spriteName;

    // A property: a public field of a component type would get a child of its own on a blank placeholder.
    public UIAtlas atlas
    {
        get { return m_Atlas; }
        set { m_Atlas = value; }
    }

    /// <summary>A whole (simple or filled) sprite takes the size of its atlas entry with its padding;
    /// a sprite whose atlas lacks the entry keeps its size.</summary>
    public override void MakePixelPerfect()
    {
        UISpriteData entry = atlas != null ? atlas.GetSprite(spriteName) : null;
        if (entry == null || (type != Type.Simple && type != Type.Filled))
            return;
        width = entry.paddingLeft + entry.width + entry.paddingRight;
        height = entry.paddingBottom + entry.height + entry.paddingTop;
    }
}

public class UITexture : UIBasicSprite
{
    public Texture mainTexture;

    /// <summary>Takes the texture's size.</summary>
    public override void MakePixelPerfect()
    {
        if (mainTexture == null)
            return;
        width = mainTexture.width;
        height = mainTexture.height;
    }
}

/// <summary>An atlas entry: where the sprite lies in the atlas, its borders and its padding, in pixels.</summary>
[System.Serializable]
public class UISpriteData
{
    public string name;
    public int x;
    public int y;
    public int width;
    public int height;
    public int borderLeft;
    public int borderRight;
    public int borderTop;
    public int borderBottom;
    public int paddingLeft;
    public int paddingRight;
    public int paddingTop;
    public int paddingBottom;
}

/// <summary>A list of sprite entries (an atlas the project doesn't ship has none).</summary>
public class UIAtlas : MonoBehaviour
{
    public Material spriteMaterial;
    public List<UISpriteData> spriteList = new List<UISpriteData>();
    public float pixelSize = 1f;

    /// <summary>The entry of that name, or null.</summary>
    public UISpriteData GetSprite(string name)
    {
        if (string.IsNullOrEmpty(name))
            return null;
        return spriteList.Find(entry => entry != null && entry.name == name);
    }
}

/// <summary>Would show the atlas sprites whose names start with namePrefix in turn, framesPerSecond of them a second.</summary>
public class UISpriteAnimation : MonoBehaviour
{
    public int framesPerSecond = 30;
    public string namePrefix = "";
}
