using UnityEngine;

/// <summary>
/// The arena's effects over the fight (a level's ShowVFXOnUI): each effect handed to it
/// (GUIGlobalEvent.PlayPvpuiFvx) plays on its window at its place and scale for its time.
/// </summary>
public class ArenaFVXUI : UILogicBase<ArenaFVXUI>
{
    protected override GUIMenuConfig.E_UINameType MyMenuType
    {
        get { return GUIMenuConfig.E_UINameType.MenuArenaFVXUI; }
    }

    protected override void InitMenuProc()
    {
        base.InitMenuProc();
        GUIGlobalEvent.Instance().OnPlayPvpuiFvx += PlayFvx;
    }

    protected override void DestroyMenuProc()
    {
        GUIGlobalEvent.Instance().OnPlayPvpuiFvx -= PlayFvx;
        base.DestroyMenuProc();
    }

    private void PlayFvx(string fxname, Vector3 scale, Vector3 pos, float lifetime)
    {
        GUIHelper.PlayVFXByName(fxname, uiCtrlObj.transform, scale, pos, lifetime);
    }
}
