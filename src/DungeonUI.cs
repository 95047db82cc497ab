/*
 * Shows a union's dungeon bosses and starts a boss fight. RefreshUI copies the given boss list and
 * picks one of two views. One is a scrollable list of boss cards, each a DungeonVisitor filled
 * according to the boss's DungeonType. The other is a single in-fight view for the boss being
 * fought. RefreshUI also stores in bossFightIndex which entry the fight buttons refer to.
 * EnterFighting later reads that entry from the stored list and sends its config ID and gold cost,
 * so RefreshUI must run before any fight click. The close button only forwards to the
 * OnCloseJungeon callback.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

/// <summary>
/// One boss entry passed to RefreshUI. DungeonType chooses the card layout. Cfg is read for PreID
/// on not-open bosses and for ID when a fight is requested.
/// </summary>
public class DungeonBossData
{
    public string Icon;                          //icon名称
    /// <summary>
    /// Assigned directly to the card slider's value in the CAN_COMBAT layout.
    /// </summary>
    public float BloodPercent;               //血量百分比
    public DUNGEON_TYPE DungeonType;   //boss类型
    public string BossName;                  //boss名字
    public int GoldCost;                         //挑战boss需要的金币
    public UnionBossConfig Cfg;            //boss配置表
    /// <summary>
    /// Read only for the COMBATING entry, where it seeds the countdown on the in-fight timer label.
    /// </summary>
    public uint LeftFightingSeconds;  //副本开启剩余时间
}

public class DungeonUI : MonoBehaviour
{
    public GameObject m_closeJungeonBtn;
    public UIPanel m_panel;
    public Transform m_selectBossTs;
    public Transform m_inFightingTs;
    public UITableEX m_bossEx;
    public UIScrollView m_scrollView;
    public UILabel m_aseet_label_gold;
    public UILabel m_ownwer_union_name;
    public UILabel m_inFighting_name;
    public UISprite m_inFighting_icon;
    public UILabel m_inFighting_timer;
    public UIButton m_inFighting_btn;

    /// <summary>
    /// Set by RefreshUI from its isInFighting argument. It decides the first pair of view toggles
    /// there.
    /// </summary>
    private bool m_isInCombat = false;
    /// <summary>
    /// Copy of the last list given to RefreshUI. EnterFighting indexes into it with bossFightIndex,
    /// so it must stay in step with what the cards show.
    /// </summary>
    private List<DungeonBossData> m_jungonList = new List<DungeonBossData>();
    /// <summary>
    /// Passed with the table and a card index to GUIHelper.GetTableExElement each time a card is
    /// filled.
    /// </summary>
    private List<DungeonVisitor> m_dungeonViList = new List<DungeonVisitor>();

    /// <summary>
    /// Index into m_jungonList used by both fight buttons. The list view sets it to the last
    /// CAN_COMBAT entry, and the in-fight view to the first COMBATING entry. If neither view finds
    /// such an entry, the previous value stays.
    /// </summary>
    private int bossFightIndex;
    public Action OnCloseJungeon;
    
    public bool IsInCombat
    {
        get
        {
            return m_isInCombat;
        }
        set
        {
            m_isInCombat = value;
        }
    }
    public List<DungeonBossData> DungonList
    {
        get 
        {
            return m_jungonList;
        }
    }

    void Start()
    {
        // Bound once in Start. The handler does nothing unless OnCloseJungeon has a subscriber.
        UIEventListener.Get(m_closeJungeonBtn).onClick   =  CloseJungeonOnClick;
    }

    public void OnDestroy()
    {
         m_jungonList.Clear();
         m_dungeonViList.Clear();
    }

    public void SetPanelDepth(int depth)
    {
        m_panel.depth = depth;
    }

    /// <summary>
    /// Rebuilds the panel from lstData. The list view is used when the player is not in combat or
    /// belongs to a different union than the owner. Only a same-union player in combat gets the
    /// in-fight view. Example: isInFighting true, selfUnionID 5, ownerUnionID 7 still shows the
    /// boss list.
    /// </summary>
    public void RefreshUI(bool isUnionOwner,int selfUnionID,int ownerUnionID,string ownerUnionName,bool isInFighting, List<DungeonBossData> lstData,bool isUnionBoss,int selfUnionMoney)
    {
        m_jungonList.Clear();
        m_jungonList.AddRange(lstData);
        IsInCombat = isInFighting;
        m_ownwer_union_name.text = ownerUnionName;
        m_aseet_label_gold.text = GUIHelper.FormatCoinStr(selfUnionMoney);
        // These toggles follow IsInCombat alone; the branch below sets them again once union
        // membership is known.
        GUIHelper.ShowActive(m_selectBossTs, !IsInCombat);
        GUIHelper.ShowActive(m_inFightingTs, IsInCombat);

        bool isSameUnion    = selfUnionID == ownerUnionID;

        if (!IsInCombat || !isSameUnion)
        {
            GUIHelper.ShowActive(m_selectBossTs, true);
            GUIHelper.ShowActive(m_inFightingTs, false);

            for (int i = 0; i < lstData.Count; ++i )
            {
                // Gets the card for position i. Setting Index also renames the card's GameObject.
                DungeonVisitor visitor = GUIHelper.GetTableExElement(i, m_dungeonViList, m_bossEx);
                visitor.Index               = i;
                DungeonBossData data = lstData[i];

                switch (data.DungeonType)
                {
                    // Defeated boss: killed layout with the cross shown and the lock hidden.
                    // SetKilledIcon also darkens the icon and background.
                    case DUNGEON_TYPE.COMBATED:
                        GUIHelper.ShowActive(visitor.m_killedTs, true);
                        GUIHelper.ShowActive(visitor.m_fightingTs, false);
                        visitor.m_killed_lock.enabled    = false;
                        visitor.m_killed_name.text         = data.BossName;
                        visitor.m_killed_cross.enabled   = true;
                        visitor.m_basic_icon.color          = Color.black;
                        visitor.m_killed_lbl.text          = GUIHelper.ParseStringTable(1050451);
                        SetKilledIcon(visitor,true);
                        break;
                    case DUNGEON_TYPE.CAN_COMBAT:
                        GUIHelper.ShowActive(visitor.m_killedTs, false);
                        GUIHelper.ShowActive(visitor.m_fightingTs, true);
                        visitor.m_killed_lock.enabled = false;
                        visitor.m_fighting_label_gold.text  = data.GoldCost.ToString();
                        visitor.m_fighting_name.text        = data.BossName;
                        visitor.m_fighting_slider.value     = data.BloodPercent;

                        // Since && binds tighter than ||, this is false only when the player is in
                        // the owner union, is the union owner, and isUnionBoss is false. Example:
                        // isSameUnion true, isUnionOwner true, isUnionBoss false skips the
                        // SetButtonBlack call.
                        if (isSameUnion && !isUnionOwner || !isSameUnion || isUnionBoss)
                        {
                            GUIHelper.SetButtonBlack(false, visitor.m_fighting_btn);
                        }

                        // Overwritten for each CAN_COMBAT entry, so with several such bosses the
                        // last one is the fight target.
                        bossFightIndex  = i;

                        // Every CAN_COMBAT card's button is bound to the same EnterFighting. That
                        // handler uses bossFightIndex, not the card that was clicked.
                        UIEventListener.Get(visitor.m_fighting_btn.gameObject).onClick = EnterFighting;
                        break;
                    // Locked boss: the label names the prerequisite boss looked up by Cfg.PreID.
                    // If Cfg or that config is missing, the label keeps its earlier text.
                    case DUNGEON_TYPE.NOT_OPEN:
                        GUIHelper.ShowActive(visitor.m_killedTs, true);
                        GUIHelper.ShowActive(visitor.m_fightingTs, false);
                        visitor.m_killed_cross.enabled = false;
                        visitor.m_killed_lock.enabled = true;
                        visitor.m_killed_name.text      = data.BossName;

                        if (data.Cfg != null)
                        {
                            UnionBossConfig cfg = UnionBossConfigManager.Instance().GetUnionBossCfg(data.Cfg.PreID);

                            if (cfg != null)
                            {
                                // Korean puts the boss name before the string-table text; every
                                // other language puts it after.
                                if (LocalizationRectiflerBase.CurLocaliztionType == E_LocalizationType.Korean)
                                {
                                    visitor.m_killed_lbl.text = cfg.Name + GUIHelper.ParseStringTable(1050452);
                                }
                                else
                                {
                                    visitor.m_killed_lbl.text = GUIHelper.ParseStringTable(1050453) + cfg.Name;
                                }
                            }
                        }
                        break;
                    default:
                        break;
                }

                //change icon
                visitor.m_basic_icon.spriteName  = data.Icon;
                // MakePixelPerfect sizes the sprite first; the per-name position and scale lookups
                // below then override its transform.
                visitor.m_basic_icon.MakePixelPerfect();
                visitor.m_basic_icon.transform.localPosition = GetIconPosition(data.Icon);
                visitor.m_basic_icon.transform.localScale = GetIconScale(data.Icon);
                m_scrollView.ResetPosition();
            }
        }
        else
        {
            GUIHelper.ShowActive(m_selectBossTs, false);
            GUIHelper.ShowActive(m_inFightingTs, true);
            // In-fight view: the single button starts the fight for the boss found in the loop
            // below.
            UIEventListener.Get(m_inFighting_btn.gameObject).onClick = EnterFighting;

            for (int i = 0; i < lstData.Count; ++i )
            {
                if (lstData[i].DungeonType == DUNGEON_TYPE.COMBATING)
                {
                    bossFightIndex = i;
                    DungeonBossData data    = lstData[i];
                    m_inFighting_icon.spriteName   = data.Icon;
                    m_inFighting_icon.MakePixelPerfect();
                    m_inFighting_icon.transform.localPosition = GetIconPosition(data.Icon);

                    // This icon is mirrored through a negative x scale. Every other icon uses unit
                    // scale here instead of the GetIconScale table.
                    if(data.Icon == "Yanmozhiwang")
                    {
                        m_inFighting_icon.transform.localScale = new Vector3(-1, 1, 1);
                    }
                    else
                    {
                        m_inFighting_icon.transform.localScale = new Vector3(1, 1, 1);
                    }
                    m_inFighting_name.text     = data.BossName;
                    // Starts a countdown on the timer label from LeftFightingSeconds, formatted in
                    // the FormatTimeSpanHMS style.
                    TimeCoolDown time                      = TimeCoolDown.Begin(m_inFighting_timer, data.LeftFightingSeconds);
                    time.mTimeType                     = TimeCoolDown.TimeType.FormatTimeSpanHMS;
                    break;
                }
            }
        }
    }

    /// <summary>
    /// A killed boss gets a black icon and background with the cross shown; otherwise they are
    /// white and the cross is hidden.
    /// </summary>
    void SetKilledIcon(DungeonVisitor vi, bool bKilled)
    {
        vi.m_basic_icon.color                  = bKilled ? Color.black : Color.white;
        vi.m_killed_boss_bg.color            = bKilled ? Color.black : Color.white;
        vi.m_killed_cross.enabled           = bKilled ? true : false;
    }

    void CloseJungeonOnClick(GameObject go)
    {
        if (OnCloseJungeon != null)
        {
            OnCloseJungeon();
        }
    }

    void EnterFighting(GameObject go)
    {
        // With an empty list, the default index 0 fails this check and no request is sent.
        if (bossFightIndex < m_jungonList.Count)
        {
            DungeonBossData data    =  DungonList[bossFightIndex];
            GUIGlobalEventHandler.Instance().RequestEnterDungeonBossFight(data.Cfg.ID, data.GoldCost);
        }
    }

    /// <summary>
    /// 根据名称返回icon的位置
    /// </summary>
    /// <param name="name"></param>
    /// <returns></returns>
    private Vector3 GetIconPosition(string name)
    {
        switch (name)
        {
            case "Anzhishenpan":
                return new Vector3(11.6f, 25.21f, 0);
            case "Yanmozhiwang":
                return new Vector3(-10.42f, 16.8f, 0);
            case "Manzusiling":
                return new Vector3(-7.4f, 32.9f, 0);
            case "Bingshuangsiling":
                return new Vector3(-15.2f, 35.34f, 0);
            case "Zhouyuanmowang":
                return new Vector3(5.27f, 0.8f, 0);
            // Icon names not listed here fall back to the origin.
            default :
                return Vector3.zero;
        }
    }

    /// <summary>
    /// 根据名字返回icon显示的缩放值
    /// </summary>
    /// <param name="name"></param>
    /// <returns></returns>
    private Vector3 GetIconScale(string name)
    {
        switch (name)
        {
            case "Anzhishenpan":
                return new Vector3(0.88f, 0.88f, 1);
            // The negative x mirrors this sprite horizontally, matching the in-fight view's
            // handling of the same icon.
            case "Yanmozhiwang":
                return new Vector3(-0.9f, 0.9f, 1);
            case "Manzusiling":
                return new Vector3(1f, 1f, 1);
            case "Bingshuangsiling":
                return new Vector3(0.7f, 0.7f, 1);
            case "Zhouyuanmowang":
                return new Vector3(1, 1, 1);
            // Icon names not listed here keep unit scale.
            default:
                return Vector3.one;
        }
    }
}
