using UnityEngine;

/// <summary>
/// The duel bar of a 1v1 fight: the player's head, the player's pet's head and the rival's head and
/// the fight's remaining time, fed by the global events while listening.
/// </summary>
public class PvpOneVOneUI : MonoBehaviour
{
    public UIVisitor m_selfInfo;
    public UIVisitor m_selfPetInfo;
    public UIVisitor m_enemyInfo;
    public UILabel m_timeLabel;

    public void AddListener()
    {
        GUIGlobalEvent.Instance().OnSetOneVOneTimer += SetTimer;
        GUIGlobalEvent.Instance().OnSetOneVOneHeadInfo += SetHeadInfo;
    }

    public void RemoveListener()
    {
        GUIGlobalEvent.Instance().OnSetOneVOneTimer -= SetTimer;
        GUIGlobalEvent.Instance().OnSetOneVOneHeadInfo -= SetHeadInfo;
    }

    private void SetTimer(int leftTime)
    {
        m_timeLabel.text = GUIHelper.ConvertTimeToString((uint)Mathf.Max(leftTime, 0));
    }

    private void SetHeadInfo(E_ONEVONE_TYPE type, E_JOB_TYPE job, int level, string name, int force, ulong roleID)
    {
        UIVisitor card = GetCard(type);
        card.labels[0].text = name;
        card.labels[1].text = "Lv" + level;
        card.labels[2].text = force.ToString();
        card.sprites[0].spriteName = GUIHelper.GetJobHeadIconName(job);
    }

    private UIVisitor GetCard(E_ONEVONE_TYPE type)
    {
        switch (type)
        {
            case E_ONEVONE_TYPE.SELF:
                return m_selfInfo;
            case E_ONEVONE_TYPE.SELF_PET:
                return m_selfPetInfo;
            default:
                return m_enemyInfo;
        }
    }
}
