using UnityEngine;

/// <summary>
/// Generic row or button view: the widgets of one prefab element in inspector order, plus the
/// entry it shows. With a name prefix (indexStr) set, the element is renamed prefix + two-digit
/// index, e.g. "Common_03", so click handlers can read the index back from the name.
/// </summary>
public class UIVisitor : MonoBehaviour
{
    public UILabel[] labels;
    public UISprite[] sprites;
    public UIButton[] buttons;
    public Transform vipParentTs;

    /// <summary>
    /// The role this row stands for, where a row shows a player.
    /// </summary>
    public uint roleId;

    private int m_index;
    [SerializeField]
    private string m_indexStr;

    public int Index
    {
        get { return m_index; }
        set
        {
            m_index = value;
            Rename();
        }
    }

    public string indexStr
    {
        get { return m_indexStr; }
        set
        {
            m_indexStr = value;
            Rename();
        }
    }

    public Transform mTrans
    {
        get { return transform; }
    }

    private void Rename()
    {
        if (!string.IsNullOrEmpty(m_indexStr))
        {
            transform.name = string.Format(m_indexStr + "{0:D2}", m_index);
        }
    }
}
