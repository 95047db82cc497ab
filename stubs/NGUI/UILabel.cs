// Stand-in for NGUI: UILabel, UIFont, UITextList (text and its style kept as state; no font
// layout or drawing).
using System.Collections.Generic;
using System.Text;
using UnityEngine;

public class UILabel : UIWidget
{
    public enum Effect
    {
        None,
        Shadow,
        Outline,
        Outline8,
    }

    public enum Overflow
    {
        ShrinkContent,
        ClampContent,
        ResizeFreely,
        ResizeHeight,
    }

    string mText = "";
    Font mTrueTypeFont;
    UIFont mFont;
    int mFontSize = 16;
    Effect mEffectStyle = Effect.None;
    Color mEffectColor = Color.black;
    Vector2 mEffectDistance = Vector2.one;
    Overflow mOverflow = Overflow.ShrinkContent;
    int mSpacingX = 0;
    int mSpacingY = 0;

    public string text
    {
        get { return mText; }
        set { mText = value ?? ""; }
    }

    public Font trueTypeFont
    {
        get { return mTrueTypeFont; }
        set { mTrueTypeFont = value; }
    }

    public UIFont bitmapFont
    {
        get { return mFont; }
        set { mFont = value; }
    }

    public int fontSize
    {
        get { return mFontSize; }
        set { mFontSize = Mathf.Clamp(value, 0, 256); }
    }

    public Effect effectStyle
    {
        get { return mEffectStyle; }
        set { mEffectStyle = value; }
    }

    public Color effectColor
    {
        get { return mEffectColor; }
        set { mEffectColor = value; }
    }

    public Vector2 effectDistance
    {
        get { return mEffectDistance; }
        set { mEffectDistance = value; }
    }

    public Overflow overflowMethod
    {
        get { return mOverflow; }
        set { mOverflow = value; }
    }

    public int spacingX
    {
        get { return mSpacingX; }
        set { mSpacingX = value; }
    }

    public int spacingY
    {
        get { return mSpacingY; }
        set { mSpacingY = value; }
    }
}

/// <summary>A bitmap font (only referenced; nothing is laid out).</summary>
public class UIFont : MonoBehaviour
{
}

/// <summary>A scrolling list of paragraphs shown in textLabel.</summary>
public class UITextList : MonoBehaviour
{
    public UILabel textLabel;
    public int paragraphHistory = 100;

    List<string> mParagraphs = new List<string>();

    public void Add(string text)
    {
        mParagraphs.Add(text);
        if (mParagraphs.Count > paragraphHistory) mParagraphs.RemoveAt(0);
        UpdateLabel();
    }

    public void Clear()
    {
        mParagraphs.Clear();
        UpdateLabel();
    }

    void UpdateLabel()
    {
        if (textLabel == null) textLabel = NGUITools.Peek<UILabel>(gameObject);
        if (textLabel == null) return;
        StringBuilder sb = new StringBuilder();
        for (int i = 0; i < mParagraphs.Count; ++i)
        {
            if (i > 0) sb.Append('\n');
            sb.Append(mParagraphs[i]);
        }
        textLabel.text = sb.ToString();
    }
}
