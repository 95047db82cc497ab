using UnityEngine;

/// <summary>
/// One row in the buff tip list: icon, name and description.
/// </summary>
public class MainUIBuffTip : MonoBehaviour
{
    /// <summary>
    /// icon of the buff
    /// </summary>
    public UISprite icon;
    /// <summary>
    /// name of the buff
    /// </summary>
    public UILabel m_name;
    /// <summary>
    /// decrible of the buff
    /// </summary>
    public UILabel des;

    /// <summary>
    /// 设置是buff最否则是debuff
    /// </summary>
    /// <param name="isBuff"></param>
    public void SetBuffType(bool isBuff)
    {
        // Buffs get a green name and debuffs a red one.
        m_name.color = isBuff ? Color.green : Color.red;
    }
}
