using UnityEngine;

/// <summary>
/// The role renaming screen (the rename card's use): the OK button hands the typed name to the
/// bag (GUIGlobalEventHandler.ModifyRoleName), which asks the player to confirm and sends it; the
/// screen closes once the server has renamed the role. The close button closes it.
/// </summary>
public class ModifyRoleNameUI : UILogicBase<ModifyRoleNameUI>
{
    public ModifyRoleNameAccessor m_accessor;

    protected override GUIMenuConfig.E_UINameType MyMenuType
    {
        get { return GUIMenuConfig.E_UINameType.MenuModifyRoleNameUI; }
    }

    protected override void InitMenuProc()
    {
        base.InitMenuProc();
        if (uiCtrlObj != null)
        {
            m_accessor = uiCtrlObj.GetComponent<ModifyRoleNameAccessor>();
        }
        GlobalEvent.Instance().OnModifyRoleNameRst += HandleModifyRoleNameRst;
    }

    protected override void DestroyMenuProc()
    {
        GlobalEvent.Instance().OnModifyRoleNameRst -= HandleModifyRoleNameRst;
        base.DestroyMenuProc();
    }

    private void HandleModifyRoleNameRst(int rst, string newName)
    {
        if (rst == (int)EModifyRoleNameRst.EModifyRoleName_SUCCESS)
        {
            Hide(true);
        }
    }

    private void OkBtnOnClick()
    {
        GUIGlobalEventHandler.Instance().ModifyRoleName(m_accessor.m_nameInput.value);
    }

    private void CloseBtnOnClick()
    {
        Hide(true);
    }
}
