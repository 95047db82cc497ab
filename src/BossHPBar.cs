using UnityEngine;

/// <summary>
/// The boss health bar of the battle screen: the boss's name and level, and its health, the part
/// just lost shown a moment longer than the rest.
/// </summary>
public class BossHPBar : MonoBehaviour
{
    public UILabel m_name;
    public UILabel m_level;
    public UISlider m_hp;
    public UISlider m_lostHp;
    public UILabel m_hpLabel;

    private uint m_uid;

    public void RefreshHP(uint uid, int lastHp, int curHP, int maxHP, string name, int level, EMonsterType monsterType)
    {
        m_uid = uid;
        m_name.text = name;
        m_level.text = "Lv" + level;
        float max = Mathf.Max(maxHP, 1);
        m_hp.value = Mathf.Clamp01(curHP / max);
        m_lostHp.value = Mathf.Clamp01(Mathf.Max(lastHp, curHP) / max);
        m_hpLabel.text = curHP + "/" + maxHP;
        gameObject.name = "BossHP_" + m_uid + "_" + monsterType;
    }
}
