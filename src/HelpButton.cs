/*
 * Opens the shared help window on click at the section given by m_helpMenuType, which is set on
 * the prefab.
 */
using UnityEngine;

public class HelpButton : MonoBehaviour
{
    public HelpUI.HelpMenuType m_helpMenuType = HelpUI.HelpMenuType.None;
    public UISprite m_background;

    public void HelpButtonOnClick()
    {
        ComponentSingleton<HelpUI>.Ins.ShowUI(m_helpMenuType);
    }
}
