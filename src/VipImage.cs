/*
 * Shows a VIP badge as an NGUI sprite on a child object built by the factories. ChangeVipLevel
 * chooses the sprite from the style enum's name and the level, and PlaceAfter moves the badge to
 * just after a label's text.
 */
using UnityEngine;

/// <summary>
/// The VIP badge shown beside a name: one sprite named after the badge style and the level,
/// hidden at level 0.
/// </summary>
public class VipImage : MonoBehaviour
{
    public enum Type
    {
        v,
        vip,
    }

    public Type m_type = Type.v;
    public UISprite m_sprite;
    public uint m_level;

    public static VipImage CreateVipImage(GameObject parent, uint level, UIWidget.Pivot pivot, int depth, Type type = Type.v)
    {
        GameObject go = new GameObject("VipImage");
        // The new object takes the parent's layer, so cameras that cull by layer treat it like the
        // parent.
        go.layer = parent.layer;
        go.transform.parent = parent.transform;
        go.transform.localPosition = Vector3.zero;
        go.transform.localScale = Vector3.one;
        VipImage image = go.AddComponent<VipImage>();
        image.m_type = type;
        image.m_sprite = go.AddComponent<UISprite>();
        image.m_sprite.pivot = pivot;
        image.m_sprite.depth = depth;
        image.ChangeVipLevel(level);
        return image;
    }

    // Placed after the label's text.
    public static VipImage CreateVipImage(UILabel label, uint level, UIWidget.Pivot pivot, int depth, Type type = Type.v)
    {
        VipImage image = CreateVipImage(label.gameObject, level, pivot, depth, type);
        image.PlaceAfter(label);
        return image;
    }

    public void ChangeVipLevel(uint level)
    {
        m_level = level;
        if (m_sprite != null)
        {
            // For example, Type.vip at level 3 gives "vip3". Level 0 still sets "v0" or "vip0",
            // but the sprite is then disabled.
            m_sprite.spriteName = m_type.ToString() + level;
            m_sprite.enabled = level > 0;
        }
    }

    public void ChangeVipLevel(uint level, UILabel label)
    {
        ChangeVipLevel(level);
        PlaceAfter(label);
    }

    void PlaceAfter(UILabel label)
    {
        if (label != null)
        {
            // The X offset is the text width plus a 4-unit gap, measured from the badge's parent
            // origin, and Y is 0.
            transform.localPosition = new Vector3(GUIHelper.GetTextWidth(label, label.text) + 4, 0, 0);
        }
    }
}
