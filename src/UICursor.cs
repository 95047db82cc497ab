using UnityEngine;

/// <summary>
/// The icon that follows the finger while an item is dragged between slots. Set shows it and
/// Clear hides it; the cursor object is made on first use under the UI root.
/// </summary>
public class UICursor : MonoBehaviour
{
    public enum E_Type
    {
        Unknow,
        PetIcon,
    }

    private static UICursor ms_Instance;

    private UISprite m_Sprite;
    private E_Type m_Type = E_Type.Unknow;

    public static void Set(UIAtlas atlas, string spriteName, Color color, E_Type type = E_Type.Unknow)
    {
        UICursor cursor = GetCursor();
        cursor.m_Type = type;
        cursor.m_Sprite.atlas = atlas;
        cursor.m_Sprite.spriteName = spriteName;
        cursor.m_Sprite.color = color;
        cursor.m_Sprite.enabled = !string.IsNullOrEmpty(spriteName);
        cursor.m_Sprite.MakePixelPerfect();
    }

    public static void Clear()
    {
        if (ms_Instance == null)
        {
            return;
        }
        ms_Instance.m_Sprite.spriteName = null;
        ms_Instance.m_Sprite.enabled = false;
        ms_Instance.m_Type = E_Type.Unknow;
    }

    private static UICursor GetCursor()
    {
        if (ms_Instance == null)
        {
            GameObject go = new GameObject("UICursor");
            go.transform.parent = MenuPlatform.Ins.mRoot.transform;
            go.transform.localScale = Vector3.one;
            ms_Instance = go.AddComponent<UICursor>();
            ms_Instance.m_Sprite = NGUITools.AddWidget<UISprite>(go);
        }
        return ms_Instance;
    }

    /// <summary>
    /// Follows the touch while an icon is shown (pet icons sit a little above the finger).
    /// </summary>
    void Update()
    {
        if (!m_Sprite.enabled || UICamera.currentCamera == null)
        {
            return;
        }
        Vector3 pos = UICamera.currentCamera.ScreenToWorldPoint(Input.mousePosition);
        if (m_Type == E_Type.PetIcon)
        {
            pos.y += 0.05f;
        }
        transform.position = pos;
    }
}
