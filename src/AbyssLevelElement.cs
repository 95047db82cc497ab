using UnityEngine;

/// <summary>One floor of the abyss screen: its icon, boss name, number and chest.</summary>
public class AbyssLevelElement : MonoBehaviour
{
    public int Index;
    public UISprite m_levelIcon;
    public UILabel m_lblBossName;
    public UILabel m_lblNum;
    public BoxCollider m_LevelCollider;
    public BoxCollider m_boxCollider;
    public UISprite m_boxSprite;
}
