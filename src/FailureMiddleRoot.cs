using System;
using UnityEngine;

/// <summary>
/// The "get stronger" buttons of the failure and reborn screens: each shows how far one part of
/// the player's power is from its best (percent); a click leaves the level and marks which
/// screen to open in the city (MenuPlatform.LevelFailureQuickMark).
/// </summary>
public class FailureMiddleRoot : MonoBehaviour
{
    // The screen each button leads to, in button order.
    private static readonly E_COMMON_UI[] TARGETS =
    {
        E_COMMON_UI.STRENGTH, E_COMMON_UI.PET, E_COMMON_UI.BAG, E_COMMON_UI.SKILL, E_COMMON_UI.ASTROLOGY,
    };

    public UIVisitor[] m_buttons;

    public void InitButtons(Action onLeave, float[] powerPercents)
    {
        if (m_buttons == null)
        {
            return;
        }
        for (int i = 0; i < m_buttons.Length; i++)
        {
            UIVisitor visitor = m_buttons[i];
            if (visitor == null)
            {
                continue;
            }
            bool used = i < TARGETS.Length;
            visitor.gameObject.SetActive(used);
            if (!used)
            {
                continue;
            }
            if (powerPercents != null && i < powerPercents.Length && visitor.labels != null && visitor.labels.Length > 0)
            {
                visitor.labels[0].text = Mathf.RoundToInt(powerPercents[i] * 100) + "%";
            }
            E_COMMON_UI target = TARGETS[i];
            UIEventListener.Get(visitor.gameObject).onClick = delegate
            {
                MenuPlatform.Ins.LevelFailureQuickMark = (int)target;
                if (onLeave != null)
                {
                    onLeave();
                }
            };
        }
    }
}
