using UnityEngine;

/// <summary>
/// The union's bosses: a row per union boss (its name and its cost in the union's money).
/// </summary>
public class UnionBossPage : MonoBehaviour
{
    public UITableEX m_bossEX;
}
