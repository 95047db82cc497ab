using UnityEngine;

/// <summary>
/// The union's manor fights: a row per fight of the union fight table (what it is about).
/// </summary>
public class UnionManorPage : MonoBehaviour
{
    public UITableEX m_fightEX;
}
