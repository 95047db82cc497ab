using UnityEngine;

/// <summary>
/// The screen that names a newly created role: the typed (or rolled) name is handed to the level
/// through GUIGlobalEventHandler.CreateName; a refused name comes back as the feedback text.
/// </summary>
public class CreateNameUI : UILogicBase<CreateNameUI>
{
    public CreateNameAccessor m_accessor;

    protected override GUIMenuConfig.E_UINameType MyMenuType
    {
        get { return GUIMenuConfig.E_UINameType.MenuCreateName; }
    }

    protected override void InitMenuProc()
    {
        base.InitMenuProc();
        if (uiCtrlObj != null)
        {
            m_accessor = uiCtrlObj.GetComponent<CreateNameAccessor>();
        }
        GUIGlobalEvent.Instance().OnCreateNameFeedBack += HandleOnCreateNameFeedBack;
        GUIHelper.RegistButtonEvent(m_accessor.m_CreateBtn, CreateBtnOnClick);
        GUIHelper.RegistButtonEvent(m_accessor.m_RollBtn, RollBtnOnClick);
        GUIHelper.ShowActive(m_accessor.m_RollBtn.transform, LocalizationHelper.CreateNameUI_RollBtn_IsShow());
        m_accessor.m_FeedbackLabel.text = string.Empty;
    }

    protected override void DestroyMenuProc()
    {
        GUIGlobalEvent.Instance().OnCreateNameFeedBack -= HandleOnCreateNameFeedBack;
        base.DestroyMenuProc();
    }

    private void HandleOnCreateNameFeedBack(string msg)
    {
        m_accessor.m_FeedbackLabel.text = msg;
    }

    private void CreateBtnOnClick(GameObject go)
    {
        m_accessor.m_FeedbackLabel.text = string.Empty;
        GUIGlobalEventHandler.Instance().CreateName(m_accessor.m_NameInput.value);
    }

    /// <summary>A name from the job's pool, as the role screen rolls one: archers draw female names.</summary>
    private void RollBtnOnClick(GameObject go)
    {
        m_accessor.m_NameInput.value = GameInfo.Instance().InCreatingJob == E_JOB_TYPE.ARCHER
            ? RoleNameConfigManager.Instance().GetFemaleNameByRandom()
            : RoleNameConfigManager.Instance().GetMaleNameByRandom();
    }
}
