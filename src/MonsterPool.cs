using UnityEngine;

/// <summary>
/// Where removed monsters go. A monster keeps the state of its last life (it is initialised
/// once), so a released one is destroyed rather than handed out again, and GetMonster has none
/// to give: each spawn makes a fresh monster.
/// </summary>
public class MonsterPool
{
    public int ReleasedCount { get; private set; }

    public Monster GetMonster(string strPrefab)
    {
        return null;
    }

    public void ReleaseMonster(Monster monster)
    {
        if (monster == null)
            return;
        monster.IsInUse = false;
        ++ReleasedCount;
        Object.Destroy(monster.gameObject);
    }

    public void Clear()
    {
        ReleasedCount = 0;
    }
}
