/*
 * Holds the UI-side data models, small helper components and AI actor behaviours used by the
 * game's interface and city/battle scenes. Most classes are plain holders that turn config or
 * server fields into display strings through GUIHelper string-table lookups. SimpleUIItem,
 * LevelMap and ShowBigMap derive values such as line effects, star counts, remaining attempts and
 * claimable rewards from attached config objects. AICityRemotePlayer moves an AI actor through a
 * timed cycle of move and stop steps and rebuilds the cycle each time it finishes. AIHelper
 * decides which client handles or reports damage, and AIRemotePlayer drives AI players in battle,
 * including the expiry of timed clones.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

/// <summary>
/// Inventory-style item for drag-and-drop UI; every icon, name and effect member reads Cfg, so Cfg
/// must be assigned before any of them is used.
/// </summary>
public class SimpleUIItem : DragItemBase
{
    /// <summary>
    /// Equipment slot this item belongs to when shown in an equipment grid.
    /// </summary>
    public E_UI_ITEMS_EQUIP EquipSlot { get; set; }
    public override int Index { get; set; }
    public int Count { get; set; }
    public int Level { get; set; }

    public ItemConfig Cfg { get; set; }

    /// <summary>
    /// Takes the atlas named by the item config when that name is set, returning whatever the
    /// manager gives for it; the shared item atlas is used only when the config leaves the name
    /// empty.
    /// </summary>
    public override UIAtlas IconAtlas
    {
        get
        {
            if (!string.IsNullOrEmpty(Cfg.icon_atlas))
            {
                UIAtlas atlas = UIAtlasManager.Ins.GetAtlas(Cfg.icon_atlas);
                {
                    return atlas;
                }
            }
            return UIAtlasManager.Ins.GetAtlas("ItemAtlasRef");
        }
    }

    public override Color ItemColor
    {
        get
        {
            return Color.white;
        }
    }

    /// <summary>
    /// Wraps the config name in the colour markup for the item's quality.
    /// </summary>
    public string GetItemName()
    {
        return GUIHelper.SetQulityItemColor(Cfg.name, (int)Cfg.quality);
    }

    /// <summary>
    /// Yields an empty string for level 0 or below; level 7 gives "+7".
    /// </summary>
    public string GetLevelString()
    {
        if (Level <= 0)
        {
            return string.Empty;
        }
        return "+" + Level.ToString();
    }

    public override string IconName
    {
        get
        {
            return Cfg.icon;
        }
    }

    /// <summary>
    /// Items at level 5 or higher show the animated line effect.
    /// </summary>
    public bool HasLineVFX
    {
        get
        {
            return this.Level >= 5;
        }
    }

    /// <summary>
    /// Returns null below level 5, so callers must check the result; otherwise creates the effect
    /// under the parent and styles it by quality and level.
    /// </summary>
    public GameObject GetLineVFXGo(Transform _parent, bool clipping = true, bool UIDepth_50 = false)
    {
        if (!this.HasLineVFX)
        {
            return null;
        }

        GameObject go = GUIHelper.GetLineVFXGo(_parent, clipping);
        SetLineVFXGo(go, UIDepth_50);
        return go;
    }

    /// <summary>
    /// Applies the quality texture and shader first, then the scroll speed; a null object is
    /// ignored.
    /// </summary>
    public void SetLineVFXGo(GameObject _go, bool UIDepth_50 = false)
    {
        if (_go == null)
        {
            return;
        }

        GUIHelper.SetLineVFXTexAndShader(_go, (E_UI_ITEMS_QUALITY)Cfg.quality, UIDepth_50);
        SetLineVFXSpeed(_go);
    }

    /// <summary>
    /// Maps level to scroll speed: up to 10 gives -1, 11 and 12 give -1.5, 13 gives -2.5, and
    /// higher levels keep the initial 0.
    /// </summary>
    public void SetLineVFXSpeed(GameObject _go)
    {
        if (_go == null)
        {
            return;
        }

        float _speed = 0;
        if (Level <= 10)
        {
            _speed = -1;
        }
        else if (Level <= 12)
        {
            _speed = -1.5f;
        }
        else if (Level == 13)
        {
            _speed = -2.5f;
        }

        GUIHelper.SetLineVFXSpeed(_go, _speed);
    }

    /// <summary>
    /// True for config quality 3 and above.
    /// </summary>
    public bool IsQualityBEPurple
    {
        get
        {
            return Cfg.quality >= 3;
        }
    }


}

/// <summary>
/// Describes one entry in the mission panel, either an NPC picture or a text label as chosen by
/// mType.
/// </summary>
public class UIMissionData
{
    
    /// <summary>
    /// New entries start in the tracking state until set otherwise.
    /// </summary>
    public EMissionStatus status = EMissionStatus.Executing;
    
    public enum EMissionStatus{
        Unknow,
        Unfulfiled,//条件未满足
        Begin,//交任务
        Executing,//任务追踪
        Complete,//已完成任务
    }
    
    public enum Type
    { 
        NPCPIC,
        LABEL,
    }

    public Type mType { get; set; }

    public string msg { get; set; }

    public string npcAtlas { get; set; }

    public string npcSpriteName { get; set; }

}

/// <summary>
/// Snapshot of one tower opponent or floor as shown in the tower UI, with reward ids and their
/// matching counts held in parallel arrays.
/// </summary>
public class UITowerData
{
    public E_UI_TOWER_TYPE type;
    public int mainMonsterId { get; set; }

    public int[] rewardItemids { get; set; }

    public int[] pveRewordItemNums { get; set; }

    public string name { get; set; }
    public UInt64 roleId { get; set; }

    public E_JOB_TYPE job { get; set; }

    public int level { get; set; }

    public int force { get; set; }

    public int pL { get; set; }

    public int pvpCoinPerHour { get; set; }
    public int layer;

    public UInt64 remainTime { get; set; }

    public UInt32 protectTime { get; set; }
}

/// <summary>
/// Keeps this object placed just to the right of a target label as the label's text width changes.
/// </summary>
public class UITransfromAnchorUILabel : MonoBehaviour
{
    public UILabel tagerlabel;
    private float labelwidth;
    private int number = 0;
    // Use this for initialization
    void Start()
    {
        // Without a target there is nothing to follow, so the component disables itself and Update
        // never runs.
        if (tagerlabel == null)
        {
            enabled = false;
            return;
        }
        // Free resizing makes the label's width follow its text, which is what Update watches.
        tagerlabel.overflowMethod = UILabel.Overflow.ResizeFreely;
    }

    // Update is called once per frame
    void Update()
    {
        // The check runs on the first frame; the counter is then reset to 1 and climbs back to 10,
        // so later checks come every nine frames.
        if (number++ % 10 == 0)
        {
            number = 1;
            if (tagerlabel == null)
            {
                return;
            }
            // Repositions only when the width has changed, placing this object 10 units past the
            // label's right edge measured from the label's local position.
            if (tagerlabel.width != labelwidth)
            {
                labelwidth = tagerlabel.width;
                transform.localPosition = tagerlabel.transform.localPosition + new Vector3(labelwidth + 10, 0, 0);
            }
        }
    }
}
// guild
public class UnionInfoData
{
    /// <summary>
    /// Guild summary as shown in lists; LimitCount defaults to 50 members.
    /// </summary>
    public int unionID;
    public string name;
    public string declaration;
    public int memberCount;
    public int LimitCount = 50;
    public MobileUnionSimpleInfo info;

    /// <summary>
    /// Falls back to a default string-table text when the guild has no declaration.
    /// </summary>
    public string GetUnionDec()
    {
        if (string.IsNullOrEmpty(declaration))
        {
            return GUIHelper.ParseStringTable(0x001005D1);
        }
        return declaration;
    }

}

/// <summary>
/// One guild member or applicant row; the apply fields are used for join requests.
/// </summary>
public class UnionMemberData
{
    public enum Union_Job
    {
        CDR,
        NORMAL,
        ELITE,
        VICE,
    } 
    public string name;
    public UInt64 uid;
    public E_JOB_TYPE job;
    public int vip;
    public int level;
    public int force;
    public Union_Job unionJob;
    public UInt32 applyRequestID;
    public UInt64 applyTime;

    public bool isOnline;
    public int donateCount;
    public UInt64 lastonlinetime;

    public string GetUnionJobStr()
    {
        return ConvertUnionJobStr(unionJob);
    }

    /// <summary>
    /// Inserts the donation count into a format string from the string table.
    /// </summary>
    public string GetDenoteCountStr()
    {
        return string.Format(GUIHelper.ParseStringTable(0x001005D2), donateCount);
    }

    /// <summary>
    /// Maps each guild rank to its string-table text; any value outside the four ranks yields an
    /// empty string.
    /// </summary>
    public static string ConvertUnionJobStr(Union_Job uJob)
    {
        if (uJob == Union_Job.CDR)
        {
            return GUIHelper.ParseStringTable(0x001005D3);
        }
        else if (uJob == Union_Job.NORMAL)
        {
            return GUIHelper.ParseStringTable(0x001005D4);
        }
        else if (uJob == Union_Job.ELITE)
        {
            return GUIHelper.ParseStringTable(0x001005D5);
        }
        else if (uJob == Union_Job.VICE)
        {
            return GUIHelper.ParseStringTable(0x001005D6);
        }
        return string.Empty;
    }

    /// <summary>
    /// Converts the last-online timestamp to client time and shows it as month/day.
    /// </summary>
    public string GetOutlineStr()
    {
        return GUIHelper.ConvertClientTime_GMT(lastonlinetime).ToString("MM/dd");
    }
}
// 公会捐献消息
public class UnionDonateRecord
{
    /// <summary>
    /// One guild donation log entry.
    /// </summary>
    public E_JOB_TYPE job;
    public int level;
    public string name;
    public int type;
    public int add;
    public UInt32 donateTime;

    /// <summary>
    /// Type 1 and type 2 have their own texts; any other type value falls through to a third text.
    /// </summary>
    public string GetStringByType()
    {
        if (type == 1)
        {
            return GUIHelper.ParseStringTable(0x001005D7);
        }
        else if (type == 2)
        {
            return GUIHelper.ParseStringTable(0x001005D8);
        }
        return GUIHelper.ParseStringTable(0x001005D9);
    }
}

/// <summary>
/// Item offered in the guild shop with its cost and strengthening level.
/// </summary>
public class UnionItem
{

    public int uiIndex;
    public int count;
    public int cost;
    public ItemConfig cfg;
    public int strengthenLevel;

    /// <summary>
    /// A positive count is appended to a prefix text; zero or negative counts show a separate text
    /// instead.
    /// </summary>
    public string GetCountStr()
    {
        if (count > 0)
        {
            return GUIHelper.ParseStringTable(0x001005DA) + count.ToString();
        }
        return GUIHelper.ParseStringTable(0x001005DB);
    }
}

// 公会Boss
public class UnionBossUI
{
    /// <summary>
    /// Guild boss entry for the selection UI, with model path, display scale and vertical offset
    /// for its preview.
    /// </summary>
    public int id;
    public string name;
    public int needCost;
    public Vector3 scale = Vector3.one;
    public bool m_lock;
    public string modlePath;
    public float Yoffset;
    public int recommondForce;
    public int bossID;
    /// <summary>
    /// Monster config cached on first use by GetBossLevel.
    /// </summary>
    MonsterConfig cfg;

    /// <summary>
    /// Loads the GUI prefab at modlePath and returns its GameObject.
    /// </summary>
    public GameObject GetModle()
    {
        VFX prefab = GUIHelper.LoadGUIPrefab(modlePath);
        return prefab.gameObject;
    }

    /// <summary>
    /// Looks the config up once and reuses it; if the lookup finds nothing the level is 0 and the
    /// lookup is tried again on the next call.
    /// </summary>
    public int GetBossLevel()
    {
        if (cfg == null)
        {
            cfg = MonsterConfigManager.Instance().GetMonsterConfigFromCSV(bossID);
        }

        if (cfg != null)
        {
            return cfg.Level;
        }
        return 0;
    }
}

/// <summary>
/// Buff that can be bought for a guild boss fight with crystals; selected tracks the player's
/// choice in the UI.
/// </summary>
public class UnionBossBuff
{
    public string name;
    public string buff_inftro;
    public int needCrystal;
    public bool selected;
}

/// <summary>
/// One stage on the world map, combining its WorldMapConfig with the player's progress and daily
/// counters.
/// </summary>
public class LevelMap
{
    public int ID { get; set; }

    public bool Lock { get; set; }

    int starCount = 0;
    public int StarCount
    {
        get { return starCount; }
    }

    public int _index { get; set; }
    public WorldMapConfig wmc { get; set; }

    public UInt32 todayFightedCount { get; set; }

    public UInt32 addFightCount { get; set; }

    public int sweepNumToday { get; set; }

    public int sweepResetNum { get; set; }

    public bool isPassedHard { get; private set; }
    public bool isPassedNormal { get; private set; }
    public bool isPassedHardest { get; private set; }

    /// <summary>
    /// True only while the daily sweep limit minus sweeps used stays above zero.
    /// </summary>
    public bool hasWipeoutNums()
    {
        int _remainNum = GetRemainSweepNum();
        return _remainNum > 0;
    }

    /// <summary>
    /// Adds purchased attempts to the daily challenge allowance and subtracts attempts used,
    /// clamping below zero; for example 1 + 3 - 5 = -1 is returned as 0.
    /// </summary>
    public UInt32 GetRemainFightCount()
    {
        int _remain = (int)(addFightCount + wmc.ChallengeNumForMulCopy - todayFightedCount);
        if (_remain < 0)
        {
            _remain = 0;
        }
        return (UInt32)_remain;
    }

    /// <summary>
    /// Can be negative if more sweeps were recorded than the config allows.
    /// </summary>
    public int GetRemainSweepNum()
    {
        return wmc.SweepLimitToday - sweepNumToday;
    }

    /// <summary>
    /// Unpacks a packed progress byte: bits 0 and 1 hold 0 to 3 stars, bit 6 marks hard cleared and
    /// bit 7 hardest cleared; for example 66 gives 2 stars, hard cleared, hardest not. A negative
    /// sbyte always sets the hardest flag, because widening to int keeps bit 7 set.
    /// </summary>
    public void SetlevelGetStarNumOrComTowerNum(SByte levelGetStarNumOrComTowerNum)
    {
        this.starCount = levelGetStarNumOrComTowerNum & 3;
        this.isPassedHardest = (levelGetStarNumOrComTowerNum & 128) > 0;
        this.isPassedHard = (levelGetStarNumOrComTowerNum & 64) > 0;
        // Normal counts as cleared as soon as at least one star was earned.
        this.isPassedNormal = starCount > 0;
    }
}

/// <summary>
/// One chapter of the world map with its star total and three star-threshold rewards.
/// </summary>
public class ShowBigMap
{
    const int LIMIT = 3;
    public int bigID;
    public bool isLock = true;
    public int curStars = 0;
    public int allStars = 0;
    public UInt16 awardRecord = 0;
    public UIItem[] awards = null;
    public bool[] canGetAward = null;
    /// <summary>
    /// Creates the two arrays only once and refills them on each call; if the chapter config is
    /// missing, the arrays keep their earlier contents.
    /// </summary>
    public void SetAwardDatas()
    {
        if (awards == null)
        {
            awards = new UIItem[LIMIT];
        }
        if (canGetAward == null)
        {
            canGetAward = new bool[LIMIT];
        }
        WorldMapNameConfig _tmpCfg = WorldMapConfigManager.Instance().GetWorldMapNameConfig(bigID);
        if (_tmpCfg != null)
        {
            UIItem item = new UIItem();
            item.Cfg = ItemConfigManager.Instance().GetItemConfigFromCSV((uint)_tmpCfg.firstRewardID);
            awards[0] = item;
            // Each reward can be claimed once the current stars reach its threshold, e.g. 12 stars
            // against a threshold of 10 makes it claimable.
            canGetAward[0] = curStars >= _tmpCfg.firstRewardStar;
            item = new UIItem();
            item.Cfg = ItemConfigManager.Instance().GetItemConfigFromCSV((uint)_tmpCfg.secondRewardID);
            awards[1] = item;
            canGetAward[1] = curStars >= _tmpCfg.secondRewardStar;
            item = new UIItem();
            item.Cfg = ItemConfigManager.Instance().GetItemConfigFromCSV((uint)_tmpCfg.threeRewardID);
            awards[2] = item;
            canGetAward[2] = curStars >= _tmpCfg.threeRewardStar;
        }
    }

}

/// <summary>
/// City AI actor that wanders between fixed points and NPC positions using timed move and stop
/// steps.
/// </summary>
public class AICityRemotePlayer : CityRemotePlayer
{
    SynchronizerReceiver m_SyncReceiver;
    const int REACH_TARGET_ID = 1;
    /// <summary>
    /// Counters shared by every instance; clearArragedPos resets them all.
    /// </summary>
    static int BLACKSMITH_NUM = 0;
    static int WIZARD_NUM = 0;
    static int GATE_NUM = 0;
    static int CAPTAIN_NUM = 0;

    /// <summary>
    /// Current step list, the step being run, the index of the next step and the seconds spent on
    /// the current step.
    /// </summary>
    AICitySequence[] m_moveSequence;
    AICitySequence m_curSeq;
    int m_seqIndex = 0;
    float m_timeElapsed = 0;
    /// <summary>
    /// NPC positions collected at start; the fifth entry anchors the still sequence.
    /// </summary>
    Vector3[] m_randomPosSeeds;
    Vector3 m_endPos;
    /// <summary>
    /// Nine fixed points in three groups of three, picked by posSeed, posSeed + 3 and posSeed + 6.
    /// </summary>
    Vector3[] m_movePosSeeds;


    void Start()
    {
        // Both control flags follow the global AI controller setting.
        m_bIsLocalControl = GameInfo.Instance().AIController;
        m_bIsLocalControlDead = GameInfo.Instance().AIController;
        // Base initialisation must run before the agent and receiver below are set up.
        _Init();

        NavMeshAgent nma = GetComponent("NavMeshAgent") as NavMeshAgent;
        if(nma != null)
        {
            // Halves the agent radius so city actors can pass close to each other.
            nma.radius = nma.radius * .5f;
        }

        m_SyncReceiver = new SynchronizerReceiver(this, Transform);

        m_ePlayerType = EPlayerType.AIRemote;


        GamePlayEvent.Instance().PlayerInited(this);
        GamePlayEvent.Instance().OnCustomEvent += HandleOnCustomEvent;

        // Starts in the Move state so the step list below can issue move requests at once.
        ChangeState(EActorState.Move, null);

        // Must run before initArragedPos, which reads both position arrays filled here.
        initRandomPos();

        initArragedPos();
    }

    /// <summary>
    /// Unsubscribes from the global event so a destroyed actor no longer receives callbacks.
    /// </summary>
    protected override void OnDestroyForChild()
    {
        base.OnDestroyForChild();
        GamePlayEvent.Instance().OnCustomEvent -= HandleOnCustomEvent;
    }

    /// <summary>
    /// Builds a new step list only when more than four NPC positions exist; otherwise the current
    /// list is kept.
    /// </summary>
    void initArragedPos()
    {
        if (m_randomPosSeeds!=null && m_randomPosSeeds.Length > 4)
            initStillSequence(getStillRandomPos(m_randomPosSeeds[4]));
    }
    public static void clearArragedPos()
    {
        BLACKSMITH_NUM = 0;
        WIZARD_NUM = 0;
        GATE_NUM = 0;
        CAPTAIN_NUM = 0;
    }
    /// <summary>
    /// A custom event carrying this actor's ID ends the current step early; the same ID is passed
    /// with each move request in updateSequence.
    /// </summary>
    void HandleOnCustomEvent(Actor actor, int iEventID)
    {
        if (iEventID == ID)
        {
            if (m_curSeq != null)
                m_curSeq.isEnd = true;
        }
    }

    /// <summary>
    /// Builds six alternating move (type 0) and stop (type 1) steps over the three point groups;
    /// posSeed is 0 to 5, so seeds 0 and 1 each have their own route, seeds 2 to 5 are clamped to 2
    /// and share a third route.
    /// </summary>
    public void initStillSequence(Vector3 stillPos)
    {
        m_moveSequence = new AICitySequence[6];
        int randomLen = m_randomPosSeeds.Length;

        // For example a roll of 4 becomes 2, so the route uses points 8, 5 and 2.
        int posSeed = UnityEngine.Random.Range(0, 6);
        AICitySequence seq = null;
        if (posSeed == 0)
        {
            seq = new AICitySequence(0, UnityEngine.Random.Range(5, 10), m_movePosSeeds[posSeed]);
            m_moveSequence[0] = seq;
            seq = new AICitySequence(1, UnityEngine.Random.Range(5, 10), m_movePosSeeds[posSeed + 3] + genRandomVec3(2f));
            m_moveSequence[1] = seq;
            seq = new AICitySequence(0, UnityEngine.Random.Range(5, 10), m_movePosSeeds[posSeed + 3] + genRandomVec3(2f));
            m_moveSequence[2] = seq;
            seq = new AICitySequence(1, UnityEngine.Random.Range(5, 10), m_movePosSeeds[posSeed + 6] + genRandomVec3(3f));
            m_moveSequence[3] = seq;
            seq = new AICitySequence(0, UnityEngine.Random.Range(10, 25), m_movePosSeeds[posSeed + 6] + genRandomVec3(3f));
            m_moveSequence[4] = seq;
            seq = new AICitySequence(1, UnityEngine.Random.Range(10, 25), m_movePosSeeds[posSeed] + genRandomVec3(2f));
            m_moveSequence[5] = seq;
        }
        else if (posSeed == 1)
        {
            seq = new AICitySequence(0, UnityEngine.Random.Range(5, 10), m_movePosSeeds[posSeed + 3] + genRandomVec3(2f));
            m_moveSequence[0] = seq;
            seq = new AICitySequence(1, UnityEngine.Random.Range(5, 10), m_movePosSeeds[posSeed] + genRandomVec3(2f));
            m_moveSequence[1] = seq;
            seq = new AICitySequence(0, UnityEngine.Random.Range(5, 10), m_movePosSeeds[posSeed]);
            m_moveSequence[2] = seq;
            seq = new AICitySequence(1, UnityEngine.Random.Range(5, 10), m_movePosSeeds[posSeed + 6] + genRandomVec3(3f));
            m_moveSequence[3] = seq;
            seq = new AICitySequence(0, UnityEngine.Random.Range(10, 25), m_movePosSeeds[posSeed + 6] + genRandomVec3(3f));
            m_moveSequence[4] = seq;
            seq = new AICitySequence(1, UnityEngine.Random.Range(10, 25), m_movePosSeeds[posSeed + 3] + genRandomVec3(2f));
            m_moveSequence[5] = seq;
        }
        else
        {
            if (posSeed > 2)
            {
                posSeed = 2;
            }
            seq = new AICitySequence(0, UnityEngine.Random.Range(10, 25), m_movePosSeeds[posSeed + 6] + genRandomVec3(3f));
            m_moveSequence[0] = seq;
            seq = new AICitySequence(1, UnityEngine.Random.Range(10, 25), m_movePosSeeds[posSeed + 3] + genRandomVec3(2f));
            m_moveSequence[1] = seq;
            seq = new AICitySequence(0, UnityEngine.Random.Range(5, 10), m_movePosSeeds[posSeed + 3] + genRandomVec3(2f));
            m_moveSequence[2] = seq;
            seq = new AICitySequence(1, UnityEngine.Random.Range(5, 10), m_movePosSeeds[posSeed] + genRandomVec3(2f));
            m_moveSequence[3] = seq;
            seq = new AICitySequence(0, UnityEngine.Random.Range(5, 10), m_movePosSeeds[posSeed]);
            m_moveSequence[4] = seq;
            seq = new AICitySequence(1, UnityEngine.Random.Range(5, 10), m_movePosSeeds[posSeed + 6] + genRandomVec3(3f));
            m_moveSequence[5] = seq;
        }

        // Resets the cursor and starts the first step immediately.
        m_curSeq = m_moveSequence[0];
        m_seqIndex = 0;
        updateSequence();
    }
    /// <summary>
    /// Adds jitter of up to the given range on all three axes, height included.
    /// </summary>
    Vector3 genRandomVec3(float range)
    {
        float a = UnityEngine.Random.Range(-range, range);
        float b = UnityEngine.Random.Range(-range, range);
        float c = UnityEngine.Random.Range(-range, range);
        Vector3 vec = new Vector3(a, b, c);
        return vec;
    }
    /// <summary>
    /// Four-step loop of move 10 s, stop 5 s, move 10 s, stop 6 s, with move targets taken from
    /// random NPC positions.
    /// </summary>
    void initSequence()
    {
        m_moveSequence = new AICitySequence[4];
        int len = m_randomPosSeeds.Length;
        AICitySequence seq = new AICitySequence(0, 10, getRandomPos());
        m_moveSequence[0] = seq;
        seq = new AICitySequence(1, 5, Vector3.zero);
        m_moveSequence[1] = seq;
        seq = new AICitySequence(0, 10, getRandomPos());
        m_moveSequence[2] = seq;
        seq = new AICitySequence(1, 6, Vector3.zero);
        m_moveSequence[3] = seq;

        m_curSeq = m_moveSequence[0];
        m_seqIndex = 0;
        updateSequence();
    }
    /// <summary>
    /// Shifts the anchor by 1 to 2.5 units on x and z; yields the origin when no NPC positions were
    /// collected.
    /// </summary>
    Vector3 getStillRandomPos(Vector3 vec)
    {
        if (m_randomPosSeeds.Length == 0)
            return Vector3.zero;
        float rangeX = UnityEngine.Random.Range(1f, 2.5f);
        int rangeSignX = UnityEngine.Random.Range(0f, 1f) > 1f ? 1 : -1;
        vec.x = vec.x + rangeX * rangeSignX;
        float rangeZ = UnityEngine.Random.Range(1f, 2.5f);
        int rangeSignZ = UnityEngine.Random.Range(0f, 1f) > 1f ? 1 : -1;
        vec.z = vec.z + rangeZ * rangeSignZ;
        return vec;
    }
    /// <summary>
    /// Picks a random NPC position and moves it 1 to 2.5 units on x and z, with each sign chosen
    /// about evenly; e.g. (10, 0, 5) with an x offset of -2 gives x = 8.
    /// </summary>
    Vector3 getRandomPos()
    {
        if (m_randomPosSeeds.Length == 0)
            return Vector3.zero;
        int posSeed = (int)UnityEngine.Random.Range(0, m_randomPosSeeds.Length);
        Vector3 vec = m_randomPosSeeds[posSeed];
        float rangeX = UnityEngine.Random.Range(1f, 2.5f);
        int rangeSignX = UnityEngine.Random.Range(0f, 2f) > 1f ? 1 : -1;
        vec.x = vec.x + rangeX * rangeSignX;
        float rangeZ = UnityEngine.Random.Range(1f, 2.5f);
        int rangeSignZ = UnityEngine.Random.Range(0f, 2f) > 1f ? 1 : -1;
        vec.z = vec.z + rangeZ * rangeSignZ;

        return vec;
    }
    /// <summary>
    /// Sizes the array by the NPC count; null NPCs are skipped, so the matching trailing slots stay
    /// at the origin.
    /// </summary>
    void initRandomPos()
    {
        Dictionary<uint, Npc> npcs = ActorManager.Instance().Npcs;
        int countLen = ActorManager.Instance().Npcs.Values.Count;
        m_randomPosSeeds = new Vector3[countLen];
        int counter = 0;
        foreach (Npc npc in npcs.Values)
        {
            if (npc != null)
            {
                m_randomPosSeeds[counter] = npc.transform.position;
                counter++;
            }
        }

        m_movePosSeeds = new Vector3[9];
        m_movePosSeeds[0] = new Vector3(-23f, 4, 3f);
        m_movePosSeeds[1] = new Vector3(-20.5f, 4, 3.36f);
        m_movePosSeeds[2] = new Vector3(-19, 4, 6.22f);

        m_movePosSeeds[3] = new Vector3(23.44f, 4, 5f);
        m_movePosSeeds[4] = new Vector3(21f, 4, 3f);
        m_movePosSeeds[5] = new Vector3(18.7f, 4, 5f);

        m_movePosSeeds[6] = new Vector3(-4.44f, .5f, 5f);
        m_movePosSeeds[7] = new Vector3(-1.84f, .5f, 8f);
        m_movePosSeeds[8] = new Vector3(-2.65f, .5f, 10.6f);
    }

    /// <summary>
    /// Resets the step timer and starts the next step; past the end it rewinds and asks
    /// initArragedPos for a new random list.
    /// </summary>
    void updateSequence()
    {
        m_timeElapsed = 0;
        if (m_seqIndex >= m_moveSequence.Length)
        {
            m_seqIndex = 0;
            initArragedPos();
            return;
        }
        m_curSeq = m_moveSequence[m_seqIndex];
        m_seqIndex++;
        float speed = 0;
        // Move steps request a path to the step's destination at the actor's speed; stop steps
        // halt the actor.
        if (m_curSeq.type == 0)
        {
            speed = Speed;
            ActorEvent.RequestMoveToTarget(m_curSeq.dest, speed, (int)ID);
        }
        else
        {
            ActorEvent.RequestStop();
        }

    }

    /// <summary>
    /// Base update and network sync run first, then the step timer advances by the frame time.
    /// </summary>
    void Update()
    {
        _Update();
        m_SyncReceiver.Update();
        m_timeElapsed = m_timeElapsed + Time.deltaTime;
        if (m_curSeq != null)
        {
            // A move step ends when its target is reported or its period runs out; a stop step
            // ends on its period only.
            if (m_curSeq.type == 0)
            {
                if (m_curSeq.isEnd || m_timeElapsed >= m_curSeq.period)
                {
                    updateSequence();
                }
            }
            else if (m_timeElapsed >= m_curSeq.period)
            {
                updateSequence();
            }
        }
    }

    /// <summary>
    /// No input handler, since movement is driven by the step list.
    /// </summary>
    protected override InputHandler _CreateInputHandler()
    {
        return null;
    }
}

/// <summary>
/// One step of a city AI route: type 0 moves to dest, any other type waits; period is the step
/// length in seconds.
/// </summary>
class AICitySequence
{
    public uint type;
    public float period;
    public Vector3 dest;
    public bool isEnd = false;

    public AICitySequence(uint _type, float _period, Vector3 _dest)
    {
        type = _type;
        period = _period;
        dest = _dest;
    }
}

/// <summary>
/// Decides which client processes actions and damage for an actor in single-player and networked
/// play.
/// </summary>
public class AIHelper
{

    //是否应该处理单机敌人选择
    public static bool ShouldHandleEnemySelect(Actor actor)
    {
        // Both selection and skill checks hand the work to whichever client controls the actor
        // locally.
        if (actor == null)
            return false;

        if (actor.LocalControl)
            return true;

        return false;
    }

    //是否应该处理单机技能释放
    public static bool ShouldHandleUseSkill(Actor actor)
    {
        if (actor == null)
            return false;

        if (actor.LocalControl)
            return true;

        return false;
    }

    //是否应该模拟掉血
    public static bool ShouldHandleHurtInfo(Actor attacker, Actor defender)
    {
        // Checks run in order and the first match wins: PVP-type levels always simulate, then a
        // local attacker, then a local defender hit by a non-player; otherwise monster hits follow
        // the defender's local control and pet or AI-remote hits follow the attacker's.
        if (attacker == null || defender == null)
            return false;

        if (!defender.IsInitialized)
            return false;

        if (GameInfo.Instance().LevelType == ELevelType.PVP ||
	        GameInfo.Instance().LevelType == ELevelType.LocalPvp ||
            GameInfo.Instance().LevelType == ELevelType.AutoPVP
            )
			return true;

        if (attacker.PlayerType == EPlayerType.Local)
            return true;

        if (defender.PlayerType == EPlayerType.Local)
        {
            if (attacker.ActorType != EActorType.Player)
                return true;
            else
                return false;
        }

        if (attacker.ActorType == EActorType.Monster)
            return defender.LocalControl;

        if (attacker.ActorType == EActorType.Pet)
            return attacker.LocalControl;

        if (attacker.PlayerType == EPlayerType.AIRemote)
            return attacker.LocalControl;

        return false;
    }

    /// <summary>
    /// Neither actor is checked for null here, so callers must pass both.
    /// </summary>
    public static bool ShouldSendHurtInfo(Actor attacker, Actor defender)
    {
        // In GoldenCastle, monster hits are sent only when the monster has a local proxy.
        if (GameInfo.Instance().LevelType == ELevelType.GoldenCastle && attacker.ActorType == EActorType.Monster)
        {
            return attacker.m_LocalActorProxy != null;
        }

        // Non-clone AI-remote hits in guild boss, world boss or AutoPVP levels are not reported.
        if ((attacker.PlayerType == EPlayerType.AIRemote && attacker.CloneMaster == null) ||
            (defender.PlayerType == EPlayerType.AIRemote && defender.CloneMaster == null))
        {
            if (GameInfo.Instance().LevelType == ELevelType.UnionBoss ||
                GameInfo.Instance().LevelType == ELevelType.WorldBoss ||
                GameInfo.Instance().LevelType == ELevelType.AutoPVP)
            {
                return false;
            }
        }
        else
        {
            // Outside PetSoul levels a pet's hit is judged as its master's, by calling this method
            // again with the master in place of the pet.
            if (attacker.ActorType == EActorType.Pet)
            {
                if (GameInfo.Instance().LevelType == ELevelType.PetSoul)
                {
                    return true;
                }
                return ShouldSendHurtInfo(((Pet)attacker).Master, defender);
            }

            if (defender.ActorType == EActorType.Pet)
            {
                if (GameInfo.Instance().LevelType == ELevelType.PetSoul)
                {
                    return true;
                }
                return ShouldSendHurtInfo(attacker, ((Pet)defender).Master);
            }
        }

        return true;

    }

    /// <summary>
    /// Only the local player handles transport.
    /// </summary>
    public static bool ShouldHandlerTransport(Actor actor)
    {
        if (actor.PlayerType == EPlayerType.Local)
            return true;

        return false;
    }
}

/// <summary>
/// AI-driven player used in battles, including timed clones spawned from another actor.
/// </summary>
[RequireComponent(typeof(NavMeshAgent))]
public class AIRemotePlayer : RemotePlayer
{
    // Use this for initialization
    SynchronizerReceiver m_SyncReceiver;
    void Start()
    {
        m_bIsLocalControl = GameInfo.Instance().AIController;
        if (GameStatePlay.Instance().GetLevelType() == ELevelType.WorldBoss || GameStatePlay.Instance().GetLevelType() == ELevelType.UnionBoss)
        {
            // In world boss and guild boss levels these actors never report their own death.
            m_bIsLocalControlDead = false;  //世界boss 联盟boss的ai不上报
        }
        else
        {
            m_bIsLocalControlDead = GameInfo.Instance().AIController;
        }
        _Init();

        NavMeshAgent nma = GetComponent(typeof(NavMeshAgent)) as NavMeshAgent;
        if (nma != null)
        {
            // Scales the agent radius to 30% of the configured actor radius.
            nma.radius = m_ActorConfig.Radius *0.3f;
        }

        m_SyncReceiver = new SynchronizerReceiver(this, Transform);

        m_ePlayerType = EPlayerType.AIRemote;

        GamePlayEvent.Instance().PlayerInited(this);

        // Non-clone AI players in PVE levels play the birth state first; every other case starts
        // moving straight away.
        if (GameStatePlay.Instance() != null &&
            GameStatePlay.Instance().GetLevelType() == ELevelType.PVE &&
            CloneMaster == null)
        {
            ChangeState(EActorState.Born, true);
        }
        else
        {
            ChangeState(EActorState.Move, true);
        }

        var actor = this;
        // Pushes the starting health to the HP bar above the actor's head.
        GUIGlobalEvent.Instance().RefreshBattleHPslider(actor.HeadTransform, actor.ActorData.HP, actor.ActorData.MaxHP);
    }

    void Update()
    {
        // An expired clone skips all further updates while it waits to be removed.
        if (CloneMaster != null && CloneDuration <= 0.0f)
        {
            if (Logger.ms_bEnabled)
            {
                Logger.LogWarning("shoud be destroyed.", null);
            }
            return;
        }

        _Update();

        m_SyncReceiver.Update();

        // Forces the Die state once health runs out, unless the actor is already dying.
        if (!IsAlive && State != EActorState.Die)
        {
            ChangeState(EActorState.Die, null);
        }

        if (CloneMaster != null && PlayerType == EPlayerType.AIRemote)
        {
            // Unscaled time makes a clone's lifetime independent of time scale; removal is
            // requested when it reaches zero, and later frames stop at the check above.
            CloneDuration -= Time.unscaledDeltaTime;
            if (CloneDuration <= 0.0f)
            {
                ActorManager.Instance().RemoveRemotePlayer(ID);
            }
        }
    }

    /// <summary>
    /// Creates the AI input handler with this actor's event channel and the values 0 and 2.
    /// </summary>
    protected override InputHandler _CreateInputHandler()
    {
        return new AIInputHandler(this, m_ActorEvent, 0, 2);
    }
}
