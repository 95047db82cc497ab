using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// One row of a rank list: the widgets ForceRankUI fills, the role (and pet) it stands for, and
/// what a click on it opens.
/// </summary>
public class ForceRankItem : MonoBehaviour
{
    public delegate void LookForInfoHandler(ulong roleId, string roleName, uint roleRank, ForceRankManager.EType type, Transform tsf);

    public UILabel NameLabel;
    public UILabel LvLabel;
    public UILabel ForceLabel;
    public UISprite ForceIcoBGSprite;
    public UILabel RankLabel;
    public UILabel VipLabel;
    public GameObject SelectMark;

    public ulong RoleId;
    public uint PetId;

    string m_roleName;
    uint m_rank;
    ForceRankManager.EType m_type;
    LookForInfoHandler m_onLook;

    void Awake()
    {
        UIEventListener.Get(gameObject).onClick = OnClickItem;
    }

    public void SetInfo(ulong roleId, string roleName, uint rank, ForceRankManager.EType type, LookForInfoHandler onLook, uint petId = 0)
    {
        RoleId = roleId;
        PetId = petId;
        m_roleName = roleName;
        m_rank = rank;
        m_type = type;
        m_onLook = onLook;
    }

    // The row shows its place on the board (index + 1), as the target panel does; rank is the
    // server's (the player's own row carries ForceRankManager._specilRank), kept for the look-ups.
    public void SetIndexAndRank(int index, uint rank)
    {
        m_rank = rank;
        if (null != RankLabel)
            RankLabel.text = (index + 1).ToString();
    }

    /// <summary>
    /// Marks the row when it is the selected role (and, on the pet board, the selected pet).
    /// </summary>
    public void SetSelect(ulong selectRoleId, uint selectPetId)
    {
        bool selected = RoleId == selectRoleId && (0 == PetId || PetId == selectPetId);
        if (null != SelectMark)
            SelectMark.SetActive(selected);
    }

    public void SetPlayerVipInfo(List<RoleVipLvData> vipInfos)
    {
        if (null == VipLabel)
            return;
        RoleVipLvData vip = null == vipInfos ? null : vipInfos.Find(x => x.roleUID == RoleId);
        bool show = null != vip && vip.vipLv > 0;
        VipLabel.gameObject.SetActive(show);
        if (show)
            VipLabel.text = "VIP" + vip.vipLv;
    }

    void OnClickItem(GameObject go)
    {
        if (null != m_onLook)
            m_onLook(RoleId, m_roleName, m_rank, m_type, transform);
    }
}
