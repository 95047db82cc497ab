// Stand-in for NGUI: NGUITools, NGUIMath, NGUIText (the parts the game calls) and RealTime.
using System.Collections.Generic;
using UnityEngine;

public static class NGUITools
{
    /// <summary>The first T on go without adding one (stand-in helper; GetComponents never adds).</summary>
    public static T Peek<T>(GameObject go) where T : Component
    {
        if (go == null) return null;
        T[] comps = go.GetComponents<T>();
        return comps != null && comps.Length > 0 ? comps[0] : null;
    }

    public static bool GetActive(Behaviour mb)
    {
        return mb != null && mb.enabled && mb.gameObject.activeInHierarchy;
    }

    public static void SetActive(GameObject go, bool state)
    {
        if (go != null) go.SetActive(state);
    }

    public static void SetLayer(GameObject go, int layer)
    {
        if (go == null) return;
        go.layer = layer;
        Transform t = go.transform;
        for (int i = 0, imax = t.childCount; i < imax; ++i)
        {
            SetLayer(t.GetChild(i).gameObject, layer);
        }
    }

    /// <summary>Detaches (so grids and tables no longer count it) and destroys; a Transform means its GameObject.</summary>
    public static void Destroy(Object obj)
    {
        if (obj == null) return;
        if (obj is Transform) obj = (obj as Transform).gameObject;
        GameObject go = obj as GameObject;
        if (go != null) go.transform.parent = null;
        Object.Destroy(obj);
    }

    public static GameObject AddChild(GameObject parent)
    {
        GameObject go = new GameObject();
        Attach(go, parent);
        return go;
    }

    public static GameObject AddChild(GameObject parent, GameObject prefab)
    {
        GameObject go = Object.Instantiate(prefab) as GameObject;
        Attach(go, parent);
        return go;
    }

    public static T AddChild<T>(GameObject parent) where T : Component
    {
        GameObject go = AddChild(parent);
        string name = typeof(T).Name;
        go.name = name.StartsWith("UI") ? name.Substring(2) : name;
        return go.AddComponent<T>();
    }

    public static T AddWidget<T>(GameObject go) where T : UIWidget
    {
        int depth = CalculateNextDepth(go);
        T widget = AddChild<T>(go);
        widget.width = 100;
        widget.height = 100;
        widget.depth = depth;
        return widget;
    }

    public static UISprite AddSprite(GameObject go, UIAtlas atlas, string spriteName)
    {
        UISpriteData sp = atlas != null ? atlas.GetSprite(spriteName) : null;
        UISprite sprite = AddWidget<UISprite>(go);
        sprite.type = (sp == null || !sp.hasBorder) ? UIBasicSprite.Type.Simple : UIBasicSprite.Type.Sliced;
        sprite.atlas = atlas;
        sprite.spriteName = spriteName;
        return sprite;
    }

    public static int CalculateNextDepth(GameObject go)
    {
        int depth = -1;
        foreach (UIWidget w in go.GetComponentsInChildren<UIWidget>(true))
        {
            depth = Mathf.Max(depth, w.depth);
        }
        return depth + 1;
    }

    public static T FindInParents<T>(GameObject go) where T : Component
    {
        for (Transform t = go != null ? go.transform : null; t != null; t = t.parent)
        {
            T comp = Peek<T>(t.gameObject);
            if (comp != null) return comp;
        }
        return null;
    }

    static void Attach(GameObject go, GameObject parent)
    {
        if (go == null || parent == null) return;
        Transform t = go.transform;
        t.parent = parent.transform;
        t.localPosition = Vector3.zero;
        t.localRotation = Quaternion.identity;
        t.localScale = Vector3.one;
        go.layer = parent.layer;
    }
}

public static class NGUIMath
{
    public static Vector2 GetPivotOffset(UIWidget.Pivot pv)
    {
        Vector2 v = Vector2.zero;
        if (pv == UIWidget.Pivot.Top || pv == UIWidget.Pivot.Center || pv == UIWidget.Pivot.Bottom) v.x = 0.5f;
        else if (pv == UIWidget.Pivot.TopRight || pv == UIWidget.Pivot.Right || pv == UIWidget.Pivot.BottomRight) v.x = 1f;
        if (pv == UIWidget.Pivot.Left || pv == UIWidget.Pivot.Center || pv == UIWidget.Pivot.Right) v.y = 0.5f;
        else if (pv == UIWidget.Pivot.TopLeft || pv == UIWidget.Pivot.Top || pv == UIWidget.Pivot.TopRight) v.y = 1f;
        return v;
    }

    public static Rect ConvertToTexCoords(Rect rect, int width, int height)
    {
        Rect final = rect;
        if (width != 0f && height != 0f)
        {
            final.xMin = rect.xMin / width;
            final.xMax = rect.xMax / width;
            final.yMin = 1f - rect.yMax / height;
            final.yMax = 1f - rect.yMin / height;
        }
        return final;
    }

    /// <summary>The bounds of the active widgets under trans, in trans's local space.</summary>
    public static Bounds CalculateRelativeWidgetBounds(Transform trans)
    {
        bool any = false;
        Vector3 min = Vector3.zero, max = Vector3.zero;
        foreach (UIWidget w in trans.GetComponentsInChildren<UIWidget>())
        {
            if (!w.enabled) continue;
            foreach (Vector3 c in w.localCorners)
            {
                Vector3 p = trans.InverseTransformPoint(w.transform.TransformPoint(c));
                if (!any) { min = max = p; any = true; }
                else
                {
                    min = new Vector3(Mathf.Min(min.x, p.x), Mathf.Min(min.y, p.y), Mathf.Min(min.z, p.z));
                    max = new Vector3(Mathf.Max(max.x, p.x), Mathf.Max(max.y, p.y), Mathf.Max(max.z, p.z));
                }
            }
        }
        return any ? new Bounds((min + max) * 0.5f, max - min) : new Bounds(trans.InverseTransformPoint(trans.position), Vector3.zero);
    }
}

public static class NGUIText
{
    /// <summary>The font size of the last text layout (no layout here: labels keep their fontSize).</summary>
    public static int finalSize = 16;

    /// <summary>The colour of the six hex digits at offset ("RRGGBB").</summary>
    public static Color ParseColor(string text, int offset)
    {
        int r = (Hex(text[offset]) << 4) | Hex(text[offset + 1]);
        int g = (Hex(text[offset + 2]) << 4) | Hex(text[offset + 3]);
        int b = (Hex(text[offset + 4]) << 4) | Hex(text[offset + 5]);
        const float f = 1f / 255f;
        return new Color(f * r, f * g, f * b);
    }

    public static string EncodeColor(Color c)
    {
        int r = Mathf.RoundToInt(Mathf.Clamp01(c.r) * 255f);
        int g = Mathf.RoundToInt(Mathf.Clamp01(c.g) * 255f);
        int b = Mathf.RoundToInt(Mathf.Clamp01(c.b) * 255f);
        return ((r << 16) | (g << 8) | b).ToString("X6");
    }

    static int Hex(char ch)
    {
        if (ch >= '0' && ch <= '9') return ch - '0';
        if (ch >= 'a' && ch <= 'f') return ch - 'a' + 10;
        if (ch >= 'A' && ch <= 'F') return ch - 'A' + 10;
        return 0xF;
    }
}

/// <summary>Time that ignores Time.timeScale.</summary>
public class RealTime : MonoBehaviour
{
    public static float time { get { return Time.unscaledTime; } }
    public static float deltaTime { get { return Time.unscaledDeltaTime; } }
}
