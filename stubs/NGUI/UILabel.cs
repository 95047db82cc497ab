// Stand-in for NGUI: UILabel, UIFont, UITextList, written from the game's calls: the text and its
// style kept as state; no font is laid out or drawn.
using System.Collections.Generic;
using UnityEngine;

public class UILabel : UIWidget
{
    public enum Effect
    {
        None,
        Outline,
    }

    public enum Overflow
    {
        ShrinkContent,
        ResizeFreely,
    }

    public Font trueTypeFont;
    public int fontSize = 16;
    public Effect effectStyle = Effect.None;
    public Color effectColor = Color.black;
    public Vector2 effectDistance = Vector2.one;
    public Overflow overflowMethod = Overflow.ShrinkContent;
    public int spacingX;
    public int spacingY;

    string m_Text = "";
    UIFont m_Font;

    /// <summary>Never null: null sets the empty text.</summary>
    public string text
    {
        get { return m_Text; }
        set { m_Text = value ?? ""; }
    }

    // A property: a public field of a component type would get a child of its own on a blank placeholder.
    public UIFont bitmapFont
    {
        get { return m_Font; }
        set { m_Font = value; }
    }
}

/// <summary>A bitmap font, only handed around.</summary>
public class UIFont : MonoBehaviour
{
}

/// <summary>Shows its last paragraphHistory paragraphs, one a line, in textLabel (else the label on its object).</summary>
public class UITextList : MonoBehaviour
{
    public UILabel textLabel;
    public int paragraphHistory = 100;

    readonly List<string> m_Paragraphs = new List<string>();

    public void Add(string text)
    {
        m_Paragraphs.Add(text);
        while (m_Paragraphs.Count > paragraphHistory)
            m_Paragraphs.RemoveAt(0);
        Show();
    }

    public void Clear()
    {
        m_Paragraphs.Clear();
        Show();
    }

    void Show()
    {
        UILabel label = textLabel != null ? textLabel : NGUITools.Peek<UILabel>(gameObject);
        if (label != null)
            label.text = string.Join("\n", m_Paragraphs);
    }
}
