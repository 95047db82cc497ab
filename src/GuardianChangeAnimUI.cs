/*
 * Shows the guardian-change menu, plays its sound effect, waits ANIM_TIME (two seconds) and hides
 * itself, all without joining the UI list.
 */
using UnityEngine;
using System.Collections;

/// <summary>
/// The short effect played when the guardian changes; it closes itself when done.
/// </summary>
public class GuardianChangeAnimUI : UILogicBase<GuardianChangeAnimUI>
{
    private const float ANIM_TIME = 2f;

    protected override GUIMenuConfig.E_UINameType MyMenuType
    {
        get { return GUIMenuConfig.E_UINameType.MenuGuardianChange; }
    }

    protected override bool NeedInUIList
    {
        get { return false; }
    }

    public void Play()
    {
        if (!IsShowAndActive())
        {
            Show();
        }
        // Stopping the earlier countdown means a second Play within two seconds gets its full time
        // instead of being hidden by the first call's Hide.
        StopAllCoroutines();
        StartCoroutine(PlayIE());
    }

    private IEnumerator PlayIE()
    {
        GUISFXHelper.PlaySFX(E_SfxType.tianshi_shouhushou);
        yield return new WaitForSeconds(ANIM_TIME);
        Hide(true);
    }
}
