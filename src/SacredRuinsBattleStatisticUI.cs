using UnityEngine;

/// <summary>
/// The fight statistics of the sacred ruins, over its prefab accessor.
/// </summary>
public class SacredRuinsBattleStatisticUI : UILogicBase<SacredRuinsBattleStatisticUI>
{
    public SacredRuinsBattleStatisticAccessor m_accessor;

    protected override GUIMenuConfig.E_UINameType MyMenuType
    {
        get { return GUIMenuConfig.E_UINameType.MenuSacredRuinsBattleStatistic; }
    }

    protected override void InitMenuProc()
    {
        base.InitMenuProc();
        if (uiCtrlObj != null)
        {
            m_accessor = uiCtrlObj.GetComponent<SacredRuinsBattleStatisticAccessor>();
        }
    }
}
