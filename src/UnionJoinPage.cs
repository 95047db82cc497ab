using UnityEngine;

/// <summary>
/// Founding a union (its name and what founding needs) or joining one from the union list or a
/// search by the union's number. The list goes by pages; the next page's button shows while
/// UnionManager knows of a page after the one shown.
/// </summary>
public class UnionJoinPage : MonoBehaviour
{
    public UIInput m_createNameInput;
    public UILabel m_needLevelLabel;
    public UILabel m_needVipLabel;
    public UILabel m_needCrystalLabel;
    public UIInput m_findInput;
    public UITableEX m_unionEX;
    public GameObject NextPageBtn;
}
