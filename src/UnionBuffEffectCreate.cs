/*
 * Creates or updates a child label named UnionBuffEffect under a parent, showing the effect text
 * UnionManager gives for a buff type. When that text is empty it removes the child and returns
 * null.
 */
using UnityEngine;

/// <summary>
/// Puts the union-buff badge ("+N%") beside a reward label when the role's union has that buff
/// active; without the buff any old badge goes.
/// </summary>
public class UnionBuffEffectCreate : MonoBehaviour
{
    private const string BADGE_NAME = "UnionBuffEffect";

    public UILabel m_lblEffect;

    public static UnionBuffEffectCreate Create(EBuffTypeInUnion eType, UILabel label)
    {
        // The label variant draws the badge one depth above the label and 60 units to its right; a
        // null label gives null.
        return label != null ? Create(eType, label.transform, label.depth + 1, new Vector3(60f, 0f, 0f)) : null;
    }

    public static UnionBuffEffectCreate Create(EBuffTypeInUnion eType, Transform parent, int iDepth, Vector3 localPos)
    {
        if (parent == null)
            return null;
        // Finding the old badge by name lets repeated calls reuse one object instead of stacking
        // badges.
        Transform old = parent.Find(BADGE_NAME);
        string strEffect = UnionManager.Instance().GetUnionBuffEffectStr(eType);
        if (string.IsNullOrEmpty(strEffect))
        {
            if (old != null)
                Destroy(old.gameObject);
            return null;
        }
        GameObject go = old != null ? old.gameObject : new GameObject(BADGE_NAME);
        go.transform.parent = parent;
        go.transform.localPosition = localPos;
        UnionBuffEffectCreate badge = go.GetComponent<UnionBuffEffectCreate>();
        if (badge == null)
            badge = go.AddComponent<UnionBuffEffectCreate>();
        // Components are added only when they are absent, so a reused badge keeps its existing
        // label.
        if (badge.m_lblEffect == null)
            badge.m_lblEffect = go.AddComponent<UILabel>();
        badge.m_lblEffect.depth = iDepth;
        badge.m_lblEffect.text = strEffect;
        return badge;
    }
}
