using UnityEngine;

/// <summary>
/// The result screen of an escort run: the experience and gold the escort brought
/// (GUIGlobalEvent.EscortResultNtf), and for a plunder the other player and the job
/// (EscorPolicyshowResult). The close button closes it.
/// </summary>
public class EscortResultUI : UILogicBase<EscortResultUI>
{
    public EscortResultAccessor m_accessor;

    protected override GUIMenuConfig.E_UINameType MyMenuType
    {
        get { return GUIMenuConfig.E_UINameType.MenuEscortResultUI; }
    }

    protected override void InitMenuProc()
    {
        base.InitMenuProc();
        if (uiCtrlObj != null)
        {
            m_accessor = uiCtrlObj.GetComponent<EscortResultAccessor>();
        }
        GUIGlobalEvent.Instance().OnEscortResultNtf += SetResult;
        GUIGlobalEvent.Instance().OnEscorPolicyshowResult += SetTarget;
    }

    protected override void DestroyMenuProc()
    {
        GUIGlobalEvent.Instance().OnEscortResultNtf -= SetResult;
        GUIGlobalEvent.Instance().OnEscorPolicyshowResult -= SetTarget;
        base.DestroyMenuProc();
    }

    private void SetResult(int result, uint exp, uint gold)
    {
        m_accessor.m_expLabel.text = exp.ToString();
        m_accessor.m_goldLabel.text = gold.ToString();
    }

    private void SetTarget(EscortResultType type, uint EscortID, string tagerRoleName, E_JOB_TYPE tagerRolejob, bool isLoot)
    {
        m_accessor.m_targetNameLabel.text = tagerRoleName;
        JobConfig job = JobConfigManager.Instance().GetJobConfigByType(tagerRolejob);
        m_accessor.m_targetJobLabel.text = job != null ? job.Name : string.Empty;
    }

    private void CloseBtnOnClick()
    {
        Hide(true);
    }
}
