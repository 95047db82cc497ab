using UnityEngine;

/// <summary>
/// The local player's link to the battle screen: its camera, HP/MP bars, hints and the skill
/// buttons that lack MP or are blocked by a debuff.
/// </summary>
public class LocalActorProxy
{
    private const int SKILL_BUTTON_NUM = (int)MainBattleUI.E_SkillSlotID.Skill_4 + 1;

    private Actor m_Owner;
    private bool[] m_arrEnoughMp = new bool[SKILL_BUTTON_NUM];

    public LocalActorProxy(Actor owner)
    {
        m_Owner = owner;
    }

    /// <summary>Puts the main camera under the level's follow-camera node, aimed at the player.</summary>
    public void CreateCamera(bool bActiveFollow, bool bInvert)
    {
        GameObject node = LevelObjectManager.Find("TargetFollowCameraNode");
        if (node == null || Camera.main == null)
            return;
        TargetFollowCamera camera = node.GetComponent<TargetFollowCamera>();
        if (camera == null)
            return;
        camera.enabled = bActiveFollow;
        if (bActiveFollow)
        {
            Camera.main.transform.parent = node.transform;
            camera.SetTarget(m_Owner.CamFocus, GamePlayConfig.PlayerCameraOffset, 0f);
        }
    }

    public void RefreshBattleHUD()
    {
        ActorData data = m_Owner.ActorData;
        GUIGlobalEvent.Instance().RefreshBattleHp(data.HP, data.MaxHP);
        GUIGlobalEvent.Instance().RefreshBattleMp(data.MP, data.MaxMP);
    }

    public void FixedUpdate()
    {
    }

    public void Relife(bool bCoin)
    {
        RefreshBattleHUD();
        BattleHelper.HpWarning(m_Owner.ActorData.HP, m_Owner.ActorData.MaxHP);
        RefreshSkillIconEnoughMp();
    }

    public void SubtractHP(int iDamage, int iHP, ECriticalType eCrit)
    {
        _RefreshHP();
        if (iDamage > 0)
        {
            EHintType hint = eCrit == ECriticalType.Critical ? EHintType.Crit
                : (eCrit == ECriticalType.ExCritical ? EHintType.ExcellenceBlow : EHintType.Normal);
            GUIGlobalEvent.Instance().ShowHUDHint(m_Owner.HeadTransform, iDamage.ToString(), hint);
        }
    }

    public void SubtractHPSync(int iDamage, int iHP, ECriticalType eCrit)
    {
        SubtractHP(iDamage, iHP, eCrit);
    }

    public void AddHP(int iHP)
    {
        _RefreshHP();
    }

    private void _RefreshHP()
    {
        ActorData data = m_Owner.ActorData;
        GUIGlobalEvent.Instance().RefreshBattleHp(data.HP, data.MaxHP);
        GUIGlobalEvent.Instance().RefreshBattleHPslider(m_Owner.HeadTransform, data.HP, data.MaxHP);
        BattleHelper.HpWarning(data.HP, data.MaxHP);
    }

    public void AddMP(int iMP)
    {
        GUIGlobalEvent.Instance().RefreshBattleMp(m_Owner.ActorData.MP, m_Owner.ActorData.MaxMP);
        RefreshSkillIconEnoughMp();
    }

    public void SubtractMP(int iMP, int iCurrMP)
    {
        AddMP(0);
    }

    /// <summary>Whether the skill in the slot costs no more MP than is left.</summary>
    public bool HaveEnoughMp(int iSlotID)
    {
        ActorData data = m_Owner.ActorData;
        if (iSlotID < 0 || iSlotID >= data.SkillSlots.Length)
            return false;
        ReactSkillConfig cfg = SkillConfigManager.Instance().GetSkillConfig(data.SkillSlots[iSlotID]);
        return cfg == null || data.MP >= cfg.MP;
    }

    /// <summary>Greys the skill buttons (slots 1..4) whose skill the MP left cannot pay for.</summary>
    public void RefreshSkillIconEnoughMp()
    {
        for (int i = (int)MainBattleUI.E_SkillSlotID.Skill_1; i < SKILL_BUTTON_NUM; ++i)
        {
            bool bEnough = HaveEnoughMp(i);
            if (bEnough != m_arrEnoughMp[i])
            {
                m_arrEnoughMp[i] = bEnough;
                GUIGlobalEvent.Instance().SetSkillEnableByLowMp((MainBattleUI.E_SkillSlotID)i, bEnough);
            }
        }
    }

    /// <summary>All skill buttons usable or not as the actor's debuffs (silence) allow.</summary>
    public void RefreshCanUseByDebuffToUI()
    {
        bool bCanUse = m_Owner.ActorData.CanUseSkill;
        for (int i = (int)MainBattleUI.E_SkillSlotID.Skill_1; i < SKILL_BUTTON_NUM; ++i)
        {
            GUIGlobalEvent.Instance().SetSkillCanUsedByDeBuff((MainBattleUI.E_SkillSlotID)i, bCanUse);
        }
    }
}
