// Stand-in for NGUI: NGUITools, NGUIMath, NGUIText and RealTime, written from the game's calls
// (children and widgets added under an object, layers, pivots, widget bounds, hex colours).
using System.Globalization;
using UnityEngine;

public static class NGUITools
{
    /// <summary>The first T on go, never adding one (GetComponent adds missing game components on placeholders).</summary>
    public static T Peek<T>(GameObject go) where T : Component
    {
        if (go == null)
            return null;
        T[] found = go.GetComponents<T>();
        return found.Length > 0 ? found[0] : null;
    }

    /// <summary>Whether the behaviour is enabled on an object active in the hierarchy.</summary>
    public static bool GetActive(Behaviour mb)
    {
        return mb != null && mb.enabled && mb.gameObject.activeInHierarchy;
    }

    public static void SetActive(GameObject go, bool state)
    {
        if (go != null)
            go.SetActive(state);
    }

    /// <summary>Puts go and everything below it on the layer.</summary>
    public static void SetLayer(GameObject go, int layer)
    {
        if (go == null)
            return;
        foreach (Transform t in go.GetComponentsInChildren<Transform>(true))
            t.gameObject.layer = layer;
    }

    /// <summary>Takes the object (a Transform stands for its GameObject) out of its parent at once, so
    /// lists of children no longer hold it, and destroys it.</summary>
    public static void Destroy(Object obj)
    {
        if (obj == null)
            return;
        Transform t = obj as Transform;
        GameObject go = t != null ? t.gameObject : obj as GameObject;
        if (go != null)
        {
            go.transform.parent = null;
            obj = go;
        }
        Object.Destroy(obj);
    }

    public static GameObject AddChild(GameObject parent)
    {
        return PutUnder(new GameObject(), parent);
    }

    /// <summary>A copy of prefab under parent.</summary>
    public static GameObject AddChild(GameObject parent, GameObject prefab)
    {
        return PutUnder(Object.Instantiate(prefab) as GameObject, parent);
    }

    public static T AddChild<T>(GameObject parent) where T : Component
    {
        GameObject go = AddChild(parent);
        go.name = typeof(T).Name;
        return go.AddComponent<T>();
    }

    /// <summary>A new child holding a T drawn above every widget already under go.</summary>
    public static T AddWidget<T>(GameObject go) where T : UIWidget
    {
        int top = -1;
        foreach (UIWidget w in go.GetComponentsInChildren<UIWidget>(true))
            top = Mathf.Max(top, w.depth);
        T widget = AddChild<T>(go);
        widget.depth = top + 1;
        return widget;
    }

    public static UISprite AddSprite(GameObject go, UIAtlas atlas, string spriteName)
    {
        UISprite sprite = AddWidget<UISprite>(go);
        sprite.atlas = atlas;
        sprite.spriteName = spriteName;
        return sprite;
    }

    /// <summary>The first T on go or on one of its parents.</summary>
    public static T FindInParents<T>(GameObject go) where T : Component
    {
        Transform t = go != null ? go.transform : null;
        while (t != null)
        {
            T found = Peek<T>(t.gameObject);
            if (found != null)
                return found;
            t = t.parent;
        }
        return null;
    }

    // The child sits at its parent's origin, unturned, unscaled, on the parent's layer.
    static GameObject PutUnder(GameObject go, GameObject parent)
    {
        if (go != null && parent != null)
        {
            go.transform.parent = parent.transform;
            go.transform.localPosition = Vector3.zero;
            go.transform.localRotation = Quaternion.identity;
            go.transform.localScale = Vector3.one;
            go.layer = parent.layer;
        }
        return go;
    }
}

public static class NGUIMath
{
    /// <summary>Where the pivot lies in the widget: x 0 left .. 1 right, y 0 bottom .. 1 top.</summary>
    public static Vector2 GetPivotOffset(UIWidget.Pivot pv)
    {
        string name = pv.ToString();
        float x = name.EndsWith("Left") ? 0f : name.EndsWith("Right") ? 1f : 0.5f;
        float y = name.StartsWith("Top") ? 1f : name.StartsWith("Bottom") ? 0f : 0.5f;
        return new Vector2(x, y);
    }

    /// <summary>A rectangle in pixels of a texture, as texture coordinates (0..1, y counted from the bottom).</summary>
    public static Rect ConvertToTexCoords(Rect rect, int width, int height)
    {
        if (width == 0 || height == 0)
            return rect;
        return new Rect(rect.x / width, 1f - (rect.y + rect.height) / height, rect.width / width, rect.height / height);
    }

    /// <summary>The box around the corners of the enabled widgets under trans, in trans's own space.</summary>
    public static Bounds CalculateRelativeWidgetBounds(Transform trans)
    {
        Bounds box = new Bounds(trans.InverseTransformPoint(trans.position), Vector3.zero);
        bool first = true;
        foreach (UIWidget w in trans.GetComponentsInChildren<UIWidget>())
        {
            if (!w.enabled)
                continue;
            foreach (Vector3 corner in w.localCorners)
            {
                Vector3 p = trans.InverseTransformPoint(w.transform.TransformPoint(corner));
                if (first)
                    box = new Bounds(p, Vector3.zero);
                else
                    box.Encapsulate(p);
                first = false;
            }
        }
        return box;
    }
}

public static class NGUIText
{
    /// <summary>The font size of the last text laid out; no text is laid out here, so it stays.</summary>
    public static int finalSize = 16;

    /// <summary>The colour written as six hex digits "RRGGBB" at offset (black when they are not hex).</summary>
    public static Color ParseColor(string text, int offset)
    {
        int rgb;
        if (!int.TryParse(text.Substring(offset, 6), NumberStyles.HexNumber, CultureInfo.InvariantCulture, out rgb))
            return Color.black;
        return new Color((rgb >> 16 & 255) / 255f, (rgb >> 8 & 255) / 255f, (rgb & 255) / 255f);
    }

    /// <summary>The colour as six upper-case hex digits "RRGGBB".</summary>
    public static string EncodeColor(Color c)
    {
        Color32 b = c;
        return b.r.ToString("X2") + b.g.ToString("X2") + b.b.ToString("X2");
    }
}

/// <summary>Time that Time.timeScale does not slow.</summary>
public class RealTime : MonoBehaviour
{
    public static float time { get { return Time.unscaledTime; } }
    public static float deltaTime { get { return Time.unscaledDeltaTime; } }
}
