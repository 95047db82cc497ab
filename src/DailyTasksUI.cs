using UnityEngine;

/// <summary>
/// The daily task board.
/// </summary>
public class DailyTasksUI : UILogicBase<DailyTasksUI>
{
    protected override GUIMenuConfig.E_UINameType MyMenuType
    {
        get { return GUIMenuConfig.E_UINameType.MenuDailyTasks; }
    }
}
