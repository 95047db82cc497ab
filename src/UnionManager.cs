/*
 * Keeps the client-side state of the player's union (guild), turns union UI requests into network
 * messages, and turns server replies into UI refreshes. A lazily created singleton subscribes to
 * server reply events in its constructor. OnEnter and OnExit add and remove the UI request
 * handlers around the union screen, and OnReset drops the server subscriptions and the instance.
 * Replies are stored in the m_my* and raw m_* fields, reshaped into the m_ui* lists, and pushed to
 * the screen through GUIGlobalEvent. Several flows span more than one call: a stored uid or shop
 * item waits for a dialog or reply, applicant VIP lookups are counted across batched replies, and
 * a union buff query chains into a player buff query.
 */
using System;
using System.Collections.Generic;
using UnityEngine;


public class UnionManager : ICommonManager
{
    /// <summary>
    /// 21 * 3600 = 75600 seconds after midnight. The value is passed unchanged to
    /// RefreshUnionShopInfo, both after a shop query and after a purchase.
    /// </summary>
    public const int SHOP_REFRESH_TIME = 21 * 60 * 60;//商店刷新时间，21点，距离零点的秒数
    #region 静态变量
    /// <summary>
    /// The limit is in the weighted units of calcuStringCharLength, where a CJK ideograph counts 2.
    /// So 7 ideographs (14 units) pass and 8 ideographs (16 units) are rejected with message
    /// 1002006.
    /// </summary>
    private const int CREATE_NAME_LEN = 14;//创建公会的名字长度
    /// <summary>
    /// Uses the same weighted units and is checked in HandleOnUnionFixDeclaration before any
    /// request is sent. For example, 30 ideographs make exactly 60 units and are accepted, while 31
    /// are rejected.
    /// </summary>
    private const int DESC_LEN = 60;//公会公告长度
    private const int DONATE_PER_DAY = 1;//每天几次
    private const int DONATE_CRYSTAL_VIP_LIMIT = 2;// vip2以下的玩家不能捐赠晶石
    /// <summary>
    /// Page size for the join list. When a finished list holds fewer unions than this, the current
    /// page is recorded in m_pageEndIdx and the next-page button is hidden.
    /// </summary>
    public const int JOIN_PAGE_NUM = 5;
    private const int MEMBER_PAGE_NUM = 5;
    #endregion

    #region 向Server请求后的返回值记录
    /// <summary>
    /// Detail record of the player's union from the last successful self-info query. Null means the
    /// player is not in a union, and the getters and isUnion* checks then fall back to 0, null or
    /// false.
    /// </summary>
    private MobileUnionDetailInfo m_myUnionInfo = null;
    /// <summary>
    /// The player's own entry in the member list, found by matching RoleID. OnExitUnionOk takes the
    /// quitting uid from it.
    /// </summary>
    private MobileUnionMemberSimpleInfo m_myMemberSimpleInfo = null;
    /// <summary>
    /// The player's membership detail, holding contribution and today's donation count. A
    /// successful donation replaces it with the server's copy. Shop purchases and blessing actions
    /// change its contribution locally.
    /// </summary>
    private MobileUnionMemberDetailInfo m_myMemberInfo = null;
    /// <summary>
    /// The union owner's entry, picked out of the member list by matching ownerRoleUID.
    /// </summary>
    private MobileUnionMemberSimpleInfo m_creatorInfo = null;
    /// <summary>
    /// Raw array from the latest member-list reply, kept exactly as received, including empty
    /// slots.
    /// </summary>
    private MobileUnionMemberSimpleInfo[] m_memberList = null;
    /// <summary>
    /// Lookup table used when joining. It is set from each raw list reply, rebuilt from the
    /// de-duplicated UI list when a list ends, and written at slot 0 by a search result.
    /// </summary>
    private MobileUnionSimpleInfo[] m_unionList = null;
    private MobileUnionSimpleInfo m_mySimpleUnionInfo = null;
    /// <summary>
    /// The last shop reply. Its unionShopItems array shares its indexes with m_uiShopItemList, so a
    /// UI item's uiIndex maps straight back to the server item.
    /// </summary>
    private MobileUnionShopInfo m_shopInfo = null;
    private MobileUnionShopItemInfo[] m_shopItemList = null;
    private EMobileUnionOpType m_curOpType;
    private MobileUnionMemberSimpleInfo m_curMember = null;
    #endregion

    #region 传向UI的变量
    /// <summary>
    /// Member rows for the union screen, with the leader moved to index 0. A successful self-info
    /// query sets it to null, so the next member-list reply rebuilds it from empty.
    /// </summary>
    private List<UnionMemberData> m_uiMemberList = null;
    /// <summary>
    /// Extra member data keyed by roleUID and merged by HandleOnUnionMemberListExtraInfo.
    /// genUnionMemberData copies lastOfflineTime from it only into rows built after an entry is
    /// present. Rows built earlier are not updated.
    /// </summary>
    private List<MobileUnionMemberSimpleInfoExt> m_uiMemberInfoExtList = null; //MemberSimpleInfoExt 里包含lastonlinetime
    private UnionInfoData m_uiUnionInfo = null;
    private List<UnionInfoData> m_uiUnionList = null;
    /// <summary>
    /// Pending applicants with their applyRequestID. Approve and deny look rows up here, and rows
    /// are removed one at a time as operation results arrive.
    /// </summary>
    private List<UnionMemberData> m_uiApplyList = null;
    /// <summary>
    /// UI shop items built from m_shopInfo in the same order and with the same length.
    /// </summary>
    private UnionItem[] m_uiShopItemList = null;
    #endregion

    #region 其他变量
    /// <summary>
    /// Apply condition cached from self info and from a successful condition change. It is also
    /// echoed in approve and deny requests.
    /// </summary>
    private EUnionApplyCond m_applyCond;
    /// <summary>
    /// The player's own role. It is set while building the member list, where an owner-UID match
    /// overrides the flag bits, and is changed locally by impeach and transfer results.
    /// </summary>
    private UnionMemberData.Union_Job m_jobType;
    /// <summary>
    /// Member count as last reported to the UI. It is set from the row count of the member list,
    /// incremented on approve and decremented on kick.
    /// </summary>
    private int m_memberNum = 0;//玩家所属公会的成员数量
    private int m_donateCount = 0;//玩家所属公会的捐赠次数
    /// <summary>
    /// One-based donation config id chosen in HandleOnUnionDonate. The success reply looks up the
    /// same config again to add its gainMoney to the union money.
    /// </summary>
    private int m_donateId = 0;
    /// <summary>
    /// Start index of the join page last requested. The list reply and the end-of-list marker both
    /// refer to it.
    /// </summary>
    private uint m_pageIdx = 0;
    /// <summary>
    /// Page recorded as the last one once a short or empty page returns. The request guard only
    /// uses it when it is above 0, so an end found on page 0 blocks nothing.
    /// </summary>
    private uint m_pageEndIdx = 0;
    /// <summary>
    /// Target uid held between a kick or transfer request and the OK callback of its confirm
    /// dialog, which sends it.
    /// </summary>
    private ulong m_curUid = 0;
    /// <summary>
    /// Shop item picked in HandleOnBuyUnionItem. Both the buy request and the buy result read its
    /// uiIndex, so it must not change before the result arrives.
    /// </summary>
    private UnionItem m_curBuyItem = null;
    /// <summary>
    /// Counts VIP replies matched to rows. In member mode, once it equals the member count the VIP
    /// refresh is pushed and the counter is zeroed.
    /// </summary>
    private int m_vipDataIdx = 0;
    /// <summary>
    /// Chooses which list UnionMembersVipInfoDelegate fills: applicant rows while this is true,
    /// member rows while it is false.
    /// </summary>
    private bool m_applyVipRequest = false;
    /// <summary>
    /// Number of applicant VIP batches sent and not yet answered. Each reply decrements it, and
    /// reaching 0 pushes the applicant list to the UI.
    /// </summary>
    private int m_applyVipCount = 0;
    /// <summary>
    /// Marks an applicant list that was rebuilt from empty. The flag is handed to the UI together
    /// with the finished VIP data, then cleared by ResetApplyParms.
    /// </summary>
    private bool isFirstOpenApply = false;
    /// <summary>
    /// Deadline set when the first applicant batch is sent: RealTime.time plus m_applyTimeOut. An
    /// apply-list reply that arrives after it resets the outstanding counters.
    /// </summary>
    private float m_applyVipSendTime = 0;
    /// <summary>
    /// Blessing state per blessing type. It merges union research data (ubID, config) with the
    /// player's own buff (activeID, end time, IsActive). Quitting or disbanding clears it.
    /// </summary>
    private Dictionary<EBuffTypeInUnion, UnionBlessingData> m_ubdDic = new Dictionary<EBuffTypeInUnion, UnionBlessingData>();
    #endregion

    #region flags
    /// <summary>
    /// Becomes true after a successful self-info query. init always queries while this is false;
    /// once it is true, init queries again only while the player is in a union.
    /// </summary>
    private bool m_inited = false;
    private bool m_reCheckGroup = false;
    /// <summary>
    /// Set by OnEnter and cleared by OnExit, so it reports whether the union screen session is
    /// open.
    /// </summary>
    private bool m_inUnionMark = false;
    #endregion

    #region 静态变量
    /// <summary>
    /// Created on first use by Instance(). OnReset sets it to null, so the next Instance() call
    /// builds a new manager with fresh subscriptions.
    /// </summary>
    private static UnionManager m_instance;
    #endregion

    /// <summary>
    /// Subscribes the server reply handlers once per instance. It also subscribes the apply-list
    /// request handler and the union-name reply handler, so these stay active even when the union
    /// screen is closed. Finally, it loads the member limit from config.
    /// </summary>
    private UnionManager()
    {
        //--------公会全局事件处理器-----------
        GlobalEvent ge = GlobalEvent.Instance();
        ge.OnCreateUnionRst += HandleOnCreateUnionRst;
        ge.OnSelfUnionInfoHandler += HandleOnSelfUnionInfoHandler;
        ge.OnUnionMemberList += HandleOnUnionMemberList;
        ge.OnUnionMemberListExtraInfo += HandleOnUnionMemberListExtraInfo;
        ge.OnUnionApplyListRst += HandleOnUnionApplyListRst;
        ge.OnUnionApplyRstHandler += HandleOnUnionApplyRstHandler;
        ge.OnUnionSearchRst += HandleOnUnionSearchRst;
        ge.OnUnionGetUnionListRst += HandleOnUnionGetUnionListRst;
        ge.OnUnionOpRst += HandleOnUnionOpRst;
        ge.OnUnionDonateRst += HandleOnUnionDonateRst;
        ge.OnUnionShopInfo += HandleOnUnionShopInfo;
        ge.OnUnionShopBuyRst += HandleOnUnionShopBuyRst;
        ge.OnBuyIntervalLimitMeet += HandleOnBuyIntervalLimitMeet;
        ge.OnBuffInfoUnionRes += HandleOnBuffInfoUnionRes;
        ge.OnBuffInfoOfUnionInPlayerRes += HandleOnBuffInfoOfUnionInPlayerRes;
        ge.OnActivityBuffOfUnionRes += HandleOnActivityBuffOfUnionRes;
        ge.OnInventBuffOfUnionRes += HandleOnInventBuffOfUnionRes;
        ge.OnLevelUpBuffOfUnionRes += HandleOnLevelUpBuffOfUnionRes;
        ge.OnBuffOfUnionActivityRecordRes += HandleOnBuffOfUnionActivityRecordRes;
        //--------公会UI事件处理器-----------
        GUIGlobalEventHandler ih = GUIGlobalEventHandler.Instance();
        ih.OnRequestUnionApplyList += HandleOnRequestUnionApplyList;
        GlobalEvent.Instance().OnFindUnionNameByUnionIDRes += UnionManager_OnFindUnionNameByUnionIDRes;

        // Overwrites the static default of 30 when the config entry exists. OnEnter calls it
        // again, so a config change shows up on the next visit.
        updateUnionMemberLimit();
    }

    /// <summary>
    /// 当前用户的公会职位
    /// </summary>
    public UnionMemberData.Union_Job UnionJobType
    {
        get { return m_jobType; }
    }

    /// <summary>
    /// Fallback used until updateUnionMemberLimit finds the UNION_MAX_NUMBER entry. The field is
    /// static, so the value outlives OnReset and carries into the next instance.
    /// </summary>
    private static int UNION_MEMBER_LIMIT = 30;//公会人数限制

    /// <summary>
    /// 创建公会的条件，读取配置
    /// </summary>
    private int CREATE_LEVEL { get { return (int)WorldParConfigManager.Instance().getParConfig((uint)E_WORLD_PAR.CREATE_UNION_LV).parValue; } }
    /// <summary>
    /// These create requirements are read from the world config on every access. They are sent to
    /// the create screen whenever the player is shown as not in a union: after a failed or
    /// not-in-union self query, after quitting and after disbanding.
    /// </summary>
    private int CREATE_VIP_LEVEL { get { return (int)WorldParConfigManager.Instance().getParConfig(E_WORLD_PAR.CREATE_UNION_VIP_LV).parValue; } }
    private int CREATE_CRYSTAL { get { return (int)WorldParConfigManager.Instance().getParConfig(E_WORLD_PAR.CREATE_UNION_VIP_CRYSTAL).parValue; } }

    /// <summary>
    /// Gets or sets a value indicating whether [in union mark].
    /// </summary>
    /// <value>
    /// <c>true</c> if [in union mark]; otherwise, <c>false</c>.
    /// </value>
    public bool InUnionMark
    {
        get { return this.m_inUnionMark; }
        set { this.m_inUnionMark = value; }
    }

    /// <summary>
    /// 读取公会人数上限配置
    /// </summary>
    private void updateUnionMemberLimit()
    {
        // When the config entry is missing, the previous value is kept.
        WorldParConfig unionMaxConfig = WorldParConfigManager.Instance().getParConfig(E_WORLD_PAR.UNION_MAX_NUMBER);
        if (unionMaxConfig != null)
        {
            UNION_MEMBER_LIMIT = (int)unionMaxConfig.parValue;
        }
    }

    /// <summary>
    /// 提供静态实例
    /// </summary>
    public static UnionManager Instance()
    {
        // The first call runs the constructor, which subscribes to events, so calling Instance()
        // has side effects beyond allocating the object.
        if (m_instance == null)
        {
            m_instance = new UnionManager();
        }
        return m_instance;
    }

    /// <summary>
    /// 时时获取公会信息
    /// </summary>
    public void init()
    {
        // The first call only sends the self-info query and leaves the screen to the reply. Later
        // calls set the screen type from the cached record straight away, then query again only
        // when the player is in a union.
        if (!m_inited)
        {
            HandleOnSelfUnionInfo();
        }
        else
        {
            GUIGlobalEvent.Instance().SetUnionType(m_myUnionInfo != null);
            if (m_myUnionInfo != null)
            {
                // 已经入会，重新获取一遍
                HandleOnSelfUnionInfo();
            }
        }
    }

    /// <summary>
    /// 进入公会系统
    /// </summary>
    public void OnEnter()
    {
        // Every OnEnter must be matched by one OnExit. The UI handlers added here are removed
        // there, and a second OnEnter without an exit would add them twice, so each UI request
        // would be handled and sent twice.
        ComponentSingleton<MainUI>.Ins.Hide(true);

        //--------公会UI事件-----------
        GUIGlobalEventHandler ih = GUIGlobalEventHandler.Instance();
        ih.OnRequestUnionJoinDatas += HandleOnRequestUnionJoinDatas;
        ih.OnRequestJoinUnioin += HandleOnRequestJoinUnion;
        ih.OnRequestCreateUnion += HandleOnRequestCreateUnion;
        ih.OnRequestFindUnion += HandleOnRequestFindUnion;
        ih.OnRequestUnionCreatePlayerInfo += HandleOnRequestUnionCreatePlayerInfo;
        ih.OnRequestMyUnionMembers += HandleOnRequestMyUnionMembers;
        ih.OnRequestRemoveUnionMember += HandleOnRequestRemoveUnionMember;
        ih.OnRequestImpeachUnionDCR += HandleOnRequestImpeachUnionDCR;
        ih.OnRequestExitUnion += HandleOnRequestExitUnion;
        ih.OnRequestDissolveUnion += HandleOnRequestDissolveUnion;
        ih.OnHandleUnionApplyMember += HandleOnHandleUnionApplyMember;
        ih.OnUnionFixDeclaration += HandleOnUnionFixDeclaration;
        ih.OnRequestRefreshCurUnionSetting += HandleOnRequestRefreshCurUnionSetting;
        ih.OnSetUnionSetting += HandleOnSetUnionSetting;
        ih.OnRequestUnionTransferCDR += HandleOnRequestUnionTransferCDR;
        ih.OnRequestFiredUnionMembers += HandleOnRequestFiredUnionMembers;
        ih.OnTransferUnionCDR += HandleOnTransferUnionCDR;
        ih.OnRequestRefreshDonateMenu += HandleOnRequestRefreshDonateMenu;
        ih.OnUnionDonate += HandleOnUnionDonate;
        ih.OnRequestUnionDonateRecords += HandleOnRequestUnionDonateRecords;
        ih.OnRequestRefreshUnionShop += HandleOnRequestRefreshUnionShop;
        ih.OnBuyUnionItem += HandleOnBuyUnionItem;
        ih.OnRequestMarkEliteMembers += HandleOnRequestMarkEliteMembers;
        ih.OnRequestChangeMemberUnionJob += HandleOnRequestChangeMemberUnionJob;
        ih.OnRequestUnionInvite += HandleOnRequestUnionInvite;
        ih.OnUnionOpenMemberOption += HandleOpenMemberOption;
        ih.OnRefreshUnionJoinInfo += HandleOnRefreshUnionJoinInfo;
        ih.OnInventBuffOfUnionReq += HandleOnInventBuffOfUnionReq;
        ih.OnActivityBuffOfUnionReq += HandleOnActivityBuffOfUnionReq;
        ih.OnLevelUpBuffOfUnionReq += HandleOnLevelUpBuffOfUnionReq;
        ih.OnBuffInfoOfUnionReq += HandleOnBuffInfoOfUnionReq;
        ih.OnBuffOfUnionActivityRecordReq += HandleOnBuffOfUnionActivityRecordReq;

        // The union screen is shown before init. The self-info reply only refreshes the screen
        // while UnionUI.IsShow is true, so showing it first lets that reply update the screen.
        ComponentSingleton<UnionUI>.Ins.Show();

        updateUnionMemberLimit();
        m_inUnionMark = true;
        init();
        NotificationManager.Instance().RefreshUnionTip();
    }

    /// <summary>
    /// 退出公会系统
    /// </summary>
    public void OnExit()
    {
        //--------公会UI事件-----------
        GUIGlobalEventHandler ih = GUIGlobalEventHandler.Instance();
        ih.OnRequestUnionJoinDatas -= HandleOnRequestUnionJoinDatas;
        ih.OnRequestJoinUnioin -= HandleOnRequestJoinUnion;
        ih.OnRequestCreateUnion -= HandleOnRequestCreateUnion;
        ih.OnRequestFindUnion -= HandleOnRequestFindUnion;
        ih.OnRequestUnionCreatePlayerInfo -= HandleOnRequestUnionCreatePlayerInfo;
        ih.OnRequestMyUnionMembers -= HandleOnRequestMyUnionMembers;
        ih.OnRequestRemoveUnionMember -= HandleOnRequestRemoveUnionMember;
        ih.OnRequestImpeachUnionDCR -= HandleOnRequestImpeachUnionDCR;
        ih.OnRequestExitUnion -= HandleOnRequestExitUnion;
        ih.OnRequestDissolveUnion -= HandleOnRequestDissolveUnion;
        ih.OnHandleUnionApplyMember -= HandleOnHandleUnionApplyMember;
        ih.OnUnionFixDeclaration -= HandleOnUnionFixDeclaration;
        ih.OnRequestRefreshCurUnionSetting -= HandleOnRequestRefreshCurUnionSetting;
        ih.OnSetUnionSetting -= HandleOnSetUnionSetting;
        ih.OnRequestUnionTransferCDR -= HandleOnRequestUnionTransferCDR;
        ih.OnRequestFiredUnionMembers -= HandleOnRequestFiredUnionMembers;
        ih.OnTransferUnionCDR -= HandleOnTransferUnionCDR;
        ih.OnRequestRefreshDonateMenu -= HandleOnRequestRefreshDonateMenu;
        ih.OnUnionDonate -= HandleOnUnionDonate;
        ih.OnRequestUnionDonateRecords -= HandleOnRequestUnionDonateRecords;
        ih.OnRequestRefreshUnionShop -= HandleOnRequestRefreshUnionShop;
        ih.OnBuyUnionItem -= HandleOnBuyUnionItem;
        ih.OnRequestMarkEliteMembers -= HandleOnRequestMarkEliteMembers;
        ih.OnRequestChangeMemberUnionJob -= HandleOnRequestChangeMemberUnionJob;
        ih.OnRequestUnionInvite -= HandleOnRequestUnionInvite;
        ih.OnUnionOpenMemberOption -= HandleOpenMemberOption;
        ih.OnRefreshUnionJoinInfo -= HandleOnRefreshUnionJoinInfo;
        ih.OnInventBuffOfUnionReq -= HandleOnInventBuffOfUnionReq;
        ih.OnActivityBuffOfUnionReq -= HandleOnActivityBuffOfUnionReq;
        ih.OnLevelUpBuffOfUnionReq -= HandleOnLevelUpBuffOfUnionReq;
        ih.OnBuffInfoOfUnionReq -= HandleOnBuffInfoOfUnionReq;
        ih.OnBuffOfUnionActivityRecordReq -= HandleOnBuffOfUnionActivityRecordReq;

        // ResetApplyParms drops half-finished applicant VIP bookkeeping, so an unanswered batch
        // count does not carry over into the next visit.
        ComponentSingleton<UnionUI>.Ins.Hide(true);
        ResetApplyParms();
        m_inUnionMark = false;
        GUIHelper.OpenAndRefreshMainUI(false);
    }

    /// <summary>
    /// 重置管理类数据
    /// </summary>
    public void OnReset()
    {
        // Clears the init flag and removes the constructor's server reply handlers and the
        // apply-list handler, then drops the instance. The UI handlers added in OnEnter are not
        // touched here; OnExit removes them.
        this.m_inited = false;
        //--------公会ServerResponse事件-----------
        GlobalEvent ge = GlobalEvent.Instance();
        ge.OnCreateUnionRst -= HandleOnCreateUnionRst;
        ge.OnSelfUnionInfoHandler -= HandleOnSelfUnionInfoHandler;
        ge.OnUnionMemberList -= HandleOnUnionMemberList;
        ge.OnUnionMemberListExtraInfo -= HandleOnUnionMemberListExtraInfo;
        ge.OnUnionApplyListRst -= HandleOnUnionApplyListRst;
        ge.OnUnionApplyRstHandler -= HandleOnUnionApplyRstHandler;
        ge.OnUnionSearchRst -= HandleOnUnionSearchRst;
        ge.OnUnionGetUnionListRst -= HandleOnUnionGetUnionListRst;
        ge.OnUnionOpRst -= HandleOnUnionOpRst;
        ge.OnUnionDonateRst -= HandleOnUnionDonateRst;
        ge.OnUnionShopInfo -= HandleOnUnionShopInfo;
        ge.OnUnionShopBuyRst -= HandleOnUnionShopBuyRst;
        ge.OnBuyIntervalLimitMeet -= HandleOnBuyIntervalLimitMeet;
        ge.OnBuffInfoUnionRes -= HandleOnBuffInfoUnionRes;
        ge.OnBuffInfoOfUnionInPlayerRes -= HandleOnBuffInfoOfUnionInPlayerRes;
        ge.OnActivityBuffOfUnionRes -= HandleOnActivityBuffOfUnionRes;
        ge.OnInventBuffOfUnionRes -= HandleOnInventBuffOfUnionRes;
        ge.OnLevelUpBuffOfUnionRes -= HandleOnLevelUpBuffOfUnionRes;
        ge.OnBuffOfUnionActivityRecordRes -= HandleOnBuffOfUnionActivityRecordRes;
        //--------公会UI事件-----------
        GUIGlobalEventHandler ih = GUIGlobalEventHandler.Instance();
        ih.OnRequestUnionApplyList -= HandleOnRequestUnionApplyList;

        // After this, the next Instance() call constructs and subscribes a new manager.
        m_instance = null;
    }

    /// <summary>
    /// 判断当前用户是否为CDR
    /// </summary>
    public bool isUnionCDR()
    {
        // The role is only checked while a union record exists, so a leftover m_jobType after
        // leaving reads as false.
        if (m_myUnionInfo != null)
        {
            return m_jobType == UnionMemberData.Union_Job.CDR;
        }
        return false;
    }

    /// <summary>
    /// 判断当前用户是否为副会长
    /// </summary>
    public bool isUnionVICE()
    {
        if (m_myUnionInfo != null)
        {
            return m_jobType == UnionMemberData.Union_Job.VICE;
        }
        return false;
    }

    /// <summary>
    /// These getters read the cached union record and return 0 or null when the player is not in a
    /// union, for example after quitting or disbanding.
    /// </summary>
    public uint GetUnionID()
    {
        return m_myUnionInfo != null ? m_myUnionInfo.simpleInfo.unionID : 0;
    }

    public string GetUnionName()
    {
        return m_myUnionInfo != null ? m_myUnionInfo.simpleInfo.unionName : null;
    }

    public long GetUnionVoiceGroupID()
    {
        return m_myUnionInfo != null ? m_myUnionInfo.simpleInfo.voiceGroupID : 0;
    }

    public uint GetUnionMoney()
    {
        return m_myUnionInfo != null ? m_myUnionInfo.unionMoney : 0;
    }

    /// <summary>
    /// Reads the player's contribution from the member detail record and returns 0 before the first
    /// self-info reply.
    /// </summary>
    public uint GetUnionDonation()
    {
        return m_myMemberInfo != null ? m_myMemberInfo.roleContribution : 0;
    }

    /// <summary>
    /// This setter and SetUnionContribution do nothing when their record is absent. The blessing
    /// result handlers use them to apply the totals returned by the server.
    /// </summary>
    private void SetUnionMoney(uint _money)
    {
        if (m_myUnionInfo != null)
        {
            m_myUnionInfo.unionMoney = _money;
        }
    }

    private void SetUnionContribution(uint _contribution)
    {
        if (m_myMemberInfo != null)
        {
            m_myMemberInfo.roleContribution = _contribution;
        }
    }

    public uint GetUnionFightCapacity()
    {
        return m_myUnionInfo != null ? m_myUnionInfo.simpleInfo.unionFightNum : 0;
    }

    /// <summary>
    /// Counts the UI rows, not m_memberNum, so it is 0 until a member-list reply has built the
    /// rows.
    /// </summary>
    public uint GetUnionMemberNum()
    {
        return (uint)(m_uiMemberList != null ? m_uiMemberList.Count : 0);
    }

    /// <summary>
    /// 记录从服务器得到的竞标领地ID
    /// </summary>
    public uint BidManorID { get; set; }

    #region HandleOnUnionUI
    /// <summary>
    /// Looks up the applicant row to get its applyRequestID, and sends the cached apply condition
    /// with the request. Setting m_reqApplyMark makes the next apply-list reply rebuild the list
    /// from empty.
    /// </summary>
    private void HandleOnHandleUnionApplyMember(ulong uid, bool agree)
    {
        CGMobileUnionOpReq msg = new CGMobileUnionOpReq();
        if (agree)
        {
            msg.unionOpType = (int)EMobileUnionOpType.EUnionOpApproveApply;
        }
        else
        {
            msg.unionOpType = (int)EMobileUnionOpType.EUnionOpDenyApply;
        }
        UnionMemberData data = getApplyMemberData(uid);
        msg.tgtRoleUID = uid;
        msg.unionApplyCond = (int)m_applyCond;
        msg.applyRequestID = data.applyRequestID;
        msg.unionID = m_myUnionInfo.simpleInfo.unionID;
        msg.unionDesc = string.Empty;
        NetworkProxy.SendMsg(msg);

        m_reqApplyMark = true;
    }

    /// <summary>
    /// Linear scan of the applicant rows by uid. It skips null rows and returns null when no row
    /// matches.
    /// </summary>
    private UnionMemberData getApplyMemberData(ulong uid)
    {
        int count = m_uiApplyList.Count;
        UnionMemberData data = null;
        for (int i = 0; i < count; i++)
        {
            data = m_uiApplyList[i];
            if (data != null)
            {
                if (data.uid == uid)
                {
                    return data;
                }
            }
        }
        return null;
    }

    /// <summary>
    /// Dissolving takes two confirmations, message 1002001 and then 1002002, before the disband
    /// request goes out. Cancel at either step calls UnionImpeachCallback(false), the same reset
    /// used by the exit and impeach dialogs.
    /// </summary>
    private void HandleOnRequestDissolveUnion()
    {
        Helper.ShowOpMsgWithOkAndCancel(1002001, OnDissolveUnionOK, OnDissolveUnionCancel);
    }
    private void OnDissolveUnionOK()
    {
        Helper.ShowOpMsgWithOkAndCancel(1002002, OnDissolveUnionSecondOK, OnDissolveUnionCancel);
    }
    private void OnDissolveUnionSecondOK()
    {
        NetworkProxy.SendMsg(new CGMobileUnionOpReq
        {
            unionOpType = (int)EMobileUnionOpType.EUnionOpDisbandUnion,//解散
            unionID = m_myUnionInfo.simpleInfo.unionID,
            unionDesc = string.Empty,
        });
    }
    private void OnDissolveUnionCancel()
    {
        GUIGlobalEvent.Instance().UnionImpeachCallback(false);
    }

    /// <summary>
    /// Quitting takes one confirmation. The request names the player through m_myMemberSimpleInfo,
    /// which the member list fills in.
    /// </summary>
    private void HandleOnRequestExitUnion()
    {
        Helper.ShowOpMsgWithOkAndCancel(1002015, OnExitUnionOk, OnExitUnionCancel);
    }
    private void OnExitUnionOk()
    {
        NetworkProxy.SendMsg(new CGMobileUnionOpReq
        {
            unionOpType = (int)EMobileUnionOpType.EUnionOpQuit,//退出
            unionID = m_myUnionInfo.simpleInfo.unionID,
            tgtRoleUID = m_myMemberSimpleInfo.roleUID,
            unionDesc = string.Empty,
        });
    }
    private void OnExitUnionCancel()
    {
        GUIGlobalEvent.Instance().UnionImpeachCallback(false);
    }

    /// <summary>
    /// The price comes from config. If it exceeds the player's total crystal, the recharge window
    /// opens and the screen steps back. Otherwise a confirm dialog shows the price. For example, a
    /// price of 500 with 300 crystal goes to recharge, while 300 with 500 crystal asks for
    /// confirmation.
    /// </summary>
    private void HandleOnRequestImpeachUnionDCR()
    {
        //会长卸任需要的晶石
        uint crystalPrice = WorldParConfigManager.Instance().getParConfig((uint)E_WORLD_PAR.CHAIRMAN_QUIT_PRICE).parValue;
        if (crystalPrice > MyPlayerInfo.Instance().MyAssetProperty.totalCrystal)
        {
            AutoBuyManager.Instance().gotoCharge();
            //跳充值窗口
            ComponentSingleton<UnionUI>.Ins.SecondBackBtnOnClick();
        }
        else
        {
            //弹窗提示花费晶石弹劾会长，是否确认
            Helper.ShowOpMsgWithOkAndCancel(1002003, OnImpeachUnionCDROk, OnDissolveUnionCancel, crystalPrice);
            AutoBuyManager.Instance().ChargeCostTipByTotalCrystal(crystalPrice);
        }
    }
    /// <summary>
    /// The accused target is always the current owner from the cached union record.
    /// </summary>
    private void OnImpeachUnionCDROk()
    {
        //发送公会操作请求
        NetworkProxy.SendMsg(new CGMobileUnionOpReq
        {
            unionOpType = (int)EMobileUnionOpType.EUnionOpAccuse,
            tgtRoleUID = m_myUnionInfo.ownerRoleUID,
            unionID = m_myUnionInfo.simpleInfo.unionID,
            unionDesc = string.Empty,
        });
    }

    /// <summary>
    /// The uid is stored before the dialog opens because the OK callback takes no arguments. The
    /// dialog passes no cancel callback.
    /// </summary>
    private void HandleOnRequestRemoveUnionMember(ulong uid)
    {
        m_curUid = uid;
        Helper.ShowOpMsgWithOkAndCancel(1002004, OnKickMemberOk, null);
    }
    private void OnKickMemberOk()
    {
        NetworkProxy.SendMsg(new CGMobileUnionOpReq
        {
            unionOpType = (int)EMobileUnionOpType.EUnionOpKickMember,
            tgtRoleUID = m_curUid,
            unionID = m_myUnionInfo.simpleInfo.unionID,
            unionDesc = string.Empty,
        });
    }

    private void HandleOnRequestMyUnionMembers()
    {
    }

    private void HandleOnRequestUnionCreatePlayerInfo()
    {
    }

    /// <summary>
    /// The input must parse as an unsigned decimal id; for example "10023" becomes 10023 and is
    /// sent. Text, an empty string or a negative number shows message 1002005 and sends nothing.
    /// </summary>
    public void HandleOnRequestFindUnion(string unionID)
    {
        CGMobileUnionSearchReq msg = new CGMobileUnionSearchReq();
        uint id = 0;
        if (uint.TryParse(unionID, out id))
        {
            msg.unionID = id;
            NetworkProxy.SendMsg(msg);
        }
        else
        {
            Helper.showOpMsg(1002005);
        }
    }

    /// <summary>
    /// Checks run in this order: empty name, weighted length, VIP level, then crystal. Each failure
    /// shows its own message and returns. Both the VIP and crystal checks are skipped when the VIP
    /// config entry is missing. Only the name goes in the create request.
    /// </summary>
    private void HandleOnRequestCreateUnion(string name)
    {
        if (String.IsNullOrEmpty(name))
        {
            Helper.showOpMsg(1002016);
            return;
        }

        int nameCharLen = calcuStringCharLength(name);
        if (nameCharLen > CREATE_NAME_LEN)
        {
            Helper.showOpMsg(1002006);
            return;
        }

        //检测等级要求
        WorldParConfig parLancer = WorldParConfigManager.Instance().getParConfig(E_WORLD_PAR.CREATE_UNION_VIP_LV);
        WorldParConfig parCrystal = WorldParConfigManager.Instance().getParConfig(E_WORLD_PAR.CREATE_UNION_VIP_CRYSTAL);
        if (parLancer != null)
        {
            uint myVipLevel = VipManager.Instance().VipLevel;
            if (myVipLevel < parLancer.parValue)
            {
                //vip等级不够
                Helper.ShowOpMsgWithOkAndCancel(1040030, AutoBuyManager.Instance().OnGotoCharge, null);
                return;
            }
            if (MyPlayerInfo.Instance().MyAssetProperty.totalCrystal < parCrystal.parValue)
            {
                //晶石不够,提示充值
                Helper.ShowOpMsgWithOkAndCancel(1000001, AutoBuyManager.Instance().OnGotoCharge, null);
                AutoBuyManager.Instance().ChargeCostTipByTotalCrystal(parCrystal.parValue);
                return;
            }
        }

        //发送创建
        CGMobileCreateUnionReq msg = new CGMobileCreateUnionReq();
        MobileUnionCreateInfo createInfo = new MobileUnionCreateInfo { unionName = name };
        msg.unionCreateInfo = createInfo;
        NetworkProxy.SendMsg(msg);
    }

    /// <summary>
    /// Characters from U+4E00 up to U+9FFE (CJK Unified Ideographs) count 2 and every other UTF-16
    /// char counts 1. For example, two Latin letters plus two ideographs give 1 + 1 + 2 + 2 = 6. A
    /// character outside the BMP is two chars and so counts 2.
    /// </summary>
    private int calcuStringCharLength(string str)
    {
        char[] chars = str.ToCharArray();
        int len = chars.Length;
        char c = '\0';
        int result = 0;
        for (int i = 0; i < len; i++)
        {
            c = chars[i];
            if (c >= 0x4e00 && c < 0x9fff)
            {
                result += 2;
            }
            else
            {
                result += 1;
            }
        }
        return result;
    }

    /// <summary>
    /// Joining reuses the create-level config as its level gate. The union record comes from
    /// getUnionSimpleInfo. A union whose displayMemberNum has reached UNION_MEMBER_LIMIT is refused
    /// locally; for example, 30 of 30 shows message 1002040.
    /// </summary>
    public void HandleOnRequestJoinUnion(int unionId)
    {
        WorldParConfig levelConfig = WorldParConfigManager.Instance().getParConfig((uint)E_WORLD_PAR.CREATE_UNION_LV);
        if (levelConfig != null)
        {
            if ((MyPlayerInfo.Instance().Level) < levelConfig.parValue)
            {
                Helper.showOpMsg(1010);
                return;
            }
        }

        CGMobileUnionApplyReq msg = new CGMobileUnionApplyReq();
        MobileUnionSimpleInfo info = getUnionSimpleInfo((uint)unionId);
        if (info != null)
        {
            if (info.displayMemberNum >= UNION_MEMBER_LIMIT)
            {
                Helper.showOpMsgWithOK(1002040, null);
                return;
            }
            msg.unionToApply = info;
            NetworkProxy.SendMsg(msg);
        }
        else
        {
            Helper.showOpMsg(1002007);
        }
    }

    /// <summary>
    /// With no list loaded, it returns a stub carrying only the id, so a join by typed id can still
    /// be sent. Otherwise it scans for a matching id. When nothing matches, it returns a stub only
    /// if the last slot was null, and null otherwise, which the join handler reports as message
    /// 1002007.
    /// </summary>
    private MobileUnionSimpleInfo getUnionSimpleInfo(uint unionId)
    {
        if (m_unionList == null)
        {
            return new MobileUnionSimpleInfo
            {
                unionID = unionId,
                unionDesc = string.Empty,
                unionName = string.Empty
            };
        }
        int count = m_unionList.Length;
        MobileUnionSimpleInfo info = null;
        for (int i = 0; i < count; i++)
        {
            info = m_unionList[i];
            if (info != null)
            {
                if (info.unionID == unionId)
                {
                    return info;
                }
            }
        }

        if (info == null)
        {
            info = new MobileUnionSimpleInfo();
            info.unionID = unionId;
            info.unionDesc = string.Empty;
            info.unionName = string.Empty;
            return info;
        }

        return null;
    }

    /// <summary>
    /// Negative indexes are ignored. Once a last page is known and above 0, later indexes are
    /// dropped; for example, with the end at 2, index 3 returns early but index 2 is sent.
    /// m_pageIdx is stored so the reply knows which page it fills.
    /// </summary>
    private void HandleOnRequestUnionJoinDatas(int index)
    {
        if (index < 0)
        {
            return;
        }
        if (m_pageEndIdx > 0 && index > m_pageEndIdx)
        {
            return;
        }
        CGMobileUnionGetUnionListReq msg = new CGMobileUnionGetUnionListReq();
        msg.startIndex = (uint)index;
        m_pageIdx = (uint)index;
        NetworkProxy.SendMsg(msg);
    }

    /// <summary>
    /// 请求公会信息更新
    /// </summary>
    private void HandleOnRefreshUnionJoinInfo()
    {
        // A refresh always restarts from page 0. The guard above never blocks index 0.
        HandleOnRequestUnionJoinDatas(0);
    }

    /// <summary>
    /// Always requests from index 0 and sets m_reqApplyMark, so the reply replaces the whole
    /// applicant list.
    /// </summary>
    private void HandleOnRequestUnionApplyList()
    {
        CGMobileUnionApplyListReq msg = new CGMobileUnionApplyListReq();
        msg.startIndex = 0;
        NetworkProxy.SendMsg(msg);
        m_reqApplyMark = true;
    }

    /// <summary>
    /// The length is checked in weighted units against DESC_LEN. The cached declaration changes
    /// only when the success reply arrives, in unionOpSuccess.
    /// </summary>
    private void HandleOnUnionFixDeclaration(string desc)
    {
        int len = calcuStringCharLength(desc);
        if (len > DESC_LEN)
        {
            Helper.showOpMsg(1002008);
            return;
        }
        CGMobileUnionOpReq msg = new CGMobileUnionOpReq();
        msg.unionDesc = desc;
        msg.unionID = m_myUnionInfo.simpleInfo.unionID;
        msg.unionOpType = (int)EMobileUnionOpType.EUnionOpModifyUnionDesc;
        NetworkProxy.SendMsg(msg);
    }

    #region SelfUnionInfo
    /// <summary>
    /// Sends the self-info query. HandleOnSelfUnionInfoHandler handles the reply, and it is reached
    /// from init, create success, join success and transfer success.
    /// </summary>
    public void HandleOnSelfUnionInfo()
    {
        CGMobileSelfUnionInfoReq msg = new CGMobileSelfUnionInfoReq();
        NetworkProxy.SendMsg(msg);
    }
    #endregion

    #region HandleOnUnionTransferCDR
    /// <summary>
    /// Like dissolving, a transfer needs two confirmations (1002009 and 1002010). The target uid
    /// waits in m_curUid until the second OK.
    /// </summary>
    private void HandleOnTransferUnionCDR(ulong uid)
    {
        m_curUid = uid;
        Helper.ShowOpMsgWithOkAndCancel(1002009, OnTransferOK, null);
    }

    private void OnTransferOK()
    {
        Helper.ShowOpMsgWithOkAndCancel(1002010, OnTransferSecondOK, null);
    }

    private void OnTransferSecondOK()
    {
        NetworkProxy.SendMsg(new CGMobileUnionOpReq
        {
            unionOpType = (int)EMobileUnionOpType.EUnionOpTransferOwnership,
            unionID = m_myUnionInfo.simpleInfo.unionID,
            tgtRoleUID = m_curUid,
            unionDesc = string.Empty,
        });
    }

    /// <summary>
    /// Every candidate row except the owner's, in current list order. The fired list and the elite
    /// list below use the same filter.
    /// </summary>
    private void HandleOnRequestUnionTransferCDR()
    {
        List<UnionMemberData> temp = new List<UnionMemberData>();

        int count = m_uiMemberList.Count;
        UnionMemberData info = null;
        for (int i = 0; i < count; i++)
        {
            info = m_uiMemberList[i];
            if (info != null)
            {
                if (info.uid != m_myUnionInfo.ownerRoleUID)
                {
                    temp.Add(info);
                }
            }
        }

        GUIGlobalEvent.Instance().RefreshUnionTransferList(temp.ToArray());
    }

    private void HandleOnRequestFiredUnionMembers()
    {
        List<UnionMemberData> temp = new List<UnionMemberData>();

        int count = m_uiMemberList.Count;
        UnionMemberData info = null;
        for (int i = 0; i < count; i++)
        {
            info = m_uiMemberList[i];
            if (info != null)
            {
                if (info.uid != m_myUnionInfo.ownerRoleUID)
                {
                    temp.Add(info);
                }
            }
        }

        GUIGlobalEvent.Instance().RefreshUnionFiredMemeberList(temp.ToArray());
    }

    private void HandleOnRequestMarkEliteMembers()
    {
        List<UnionMemberData> temp = new List<UnionMemberData>();

        int count = m_uiMemberList.Count;
        UnionMemberData info = null;
        for (int i = 0; i < count; i++)
        {
            info = m_uiMemberList[i];
            if (info != null)
            {
                if (info.uid != m_myUnionInfo.ownerRoleUID)
                {
                    temp.Add(info);
                }
            }
        }

        // Orders by fight power from highest to lowest; equal powers compare as 0. For example,
        // forces 100, 300 and 200 come out as 300, 200, 100.
        temp.Sort((left, right) =>
        {
            if (left.force > right.force)
            {
                return -1;
            }
            else if (left.force < right.force)
            {
                return 1;
            }
            return 0;
        });

        GUIGlobalEvent.Instance().RefreshUnionMarkEliteMemberList(temp.ToArray());
    }

    /// <summary>
    /// Toggles a role. With isdeputy false, an ELITE member is un-marked and anyone else is marked
    /// elite. With isdeputy true, a VICE member is demoted and anyone else is promoted. Unknown
    /// uids, and a union id of 0, send nothing.
    /// </summary>
    private void HandleOnRequestChangeMemberUnionJob(ulong uid, bool isdeputy)
    {
        UnionMemberData memberData = m_uiMemberList.Find(x => x.uid == uid);
        if (memberData == null)
        {
            return;
        }
        CGMobileUnionOpReq msg = new CGMobileUnionOpReq();
        msg.tgtRoleUID = uid;
        msg.unionID = GetUnionID();
        if (msg.unionID == 0)
        {
            return;
        }
        if (!isdeputy)
        {
            msg.unionOpType = memberData.unionJob == UnionMemberData.Union_Job.ELITE ? (int)EMobileUnionOpType.EUnionOpCancelElite : (int)EMobileUnionOpType.EUnionOpSetElite;
        }
        else
        {
            msg.unionOpType = memberData.unionJob == UnionMemberData.Union_Job.VICE ? (int)EMobileUnionOpType.EUnionOpCancelViceOwner : (int)EMobileUnionOpType.EUnionOpSetViceOwner;
        }
        msg.unionDesc = string.Empty;
        NetworkProxy.SendMsg(msg);
    }

    private void HandleOnRequestUnionInvite()
    {
        ChatData cd = new ChatData();
        cd.type = E_ChatType.AllServer;
        cd.chatAdditionType = EChatAdditionTypeMobile.E_ADDITION_JOIN_Union;
        cd.senderRoleID = MyPlayerInfo.Instance().RoleID;
        // The format string from table 1050145 gets, in order, union name, union id, displayed
        // member count and the member limit.
        cd.context = string.Format(GUIHelper.ParseStringTable(1050145),
            m_myUnionInfo.simpleInfo.unionName,
            m_myUnionInfo.simpleInfo.unionID,
            m_myUnionInfo.simpleInfo.displayMemberNum,
            UNION_MEMBER_LIMIT);
        cd.cci = new CliChatInfo();
        // The union id travels in the teamID field of the join addition, so a chat reader can act
        // on it.
        cd.cci.additionInfo1 = new CliChatInfo_JoinCopy { teamID = m_myUnionInfo.simpleInfo.unionID };
        GUIGlobalEventHandler.Instance().SendChatInfo(cd);
    }

    /// <summary>
    /// The UI index is sent as the new apply condition. m_applyCond is updated only when the
    /// success reply arrives.
    /// </summary>
    private void HandleOnSetUnionSetting(int index)
    {
        CGMobileUnionOpReq msg = new CGMobileUnionOpReq
        {
            unionOpType = (int)EMobileUnionOpType.EUnionOpModifyApplyCond,
            unionID = m_myUnionInfo.simpleInfo.unionID,
            unionApplyCond = index,
            unionDesc = string.Empty,
        };
        NetworkProxy.SendMsg(msg);
    }

    private void HandleOnRequestRefreshCurUnionSetting()
    {
        // Reports the cached condition without a server round trip.
        GUIGlobalEvent.Instance().RefreshUnionSetting((int)m_applyCond);
    }
    #endregion

    #region UnionShop
    /// <summary>
    /// The reply fills m_shopInfo and rebuilds the UI item list. Purchases need that reply first,
    /// because both buy paths index into it.
    /// </summary>
    private void HandleOnRequestRefreshUnionShop()
    {
        CGMobileUnionShopInfoReq msg = new CGMobileUnionShopInfoReq();
        msg.unionID = m_myUnionInfo.simpleInfo.unionID;
        NetworkProxy.SendMsg(msg);
    }

    /// <summary>
    /// Opens the quantity dialog with the player's current contribution and remembers the chosen
    /// item for OnBuyHandler and the buy result.
    /// </summary>
    private void HandleOnBuyUnionItem(int uiIndex)
    {
        UnionItem item = m_uiShopItemList[uiIndex];
        ComponentSingleton<UnionBuyItemUI>.Ins.Create(item, (int)m_myMemberInfo.roleContribution, OnBuyHandler, OnBuyCancel);
        m_curBuyItem = item;
    }

    /// <summary>
    /// A quantity of 0 or less shows message 1002011 and sends nothing. Otherwise the request
    /// copies the item type and unit cost from the server shop item at the remembered uiIndex and
    /// asks for buyNum units.
    /// </summary>
    private void OnBuyHandler(int buyNum)
    {
        if (buyNum <= 0)
        {
            Helper.showOpMsg(1002011);
            return;
        }
        CGMobileUnionShopBuyReq msg = new CGMobileUnionShopBuyReq
        {
            unionID = m_myUnionInfo.simpleInfo.unionID
        };
        MobileUnionShopItemInfo buyedItem = new MobileUnionShopItemInfo();
        MobileUnionShopItemInfo shopItem = m_shopInfo.unionShopItems[m_curBuyItem.uiIndex];
        buyedItem.itemNum = (uint)buyNum;
        buyedItem.itemTypeID = shopItem.itemTypeID;
        buyedItem.needContribution = shopItem.needContribution;
        msg.unionBuyItemInfo = buyedItem;
        NetworkProxy.SendMsg(msg);
    }

    private void OnBuyCancel()
    {

    }
    #endregion

    #region UnionDonate
    private void HandleOnRequestUnionDonateRecords()
    {
    }

    /// <summary>
    /// Config type 2 needs a VIP level; types with another donateType skip that check. The server
    /// wants a 0-based type, so config 3 is sent as 2. A type-2 config with donateNum 100 sends 100
    /// diamonds and 0 money.
    /// </summary>
    private void HandleOnUnionDonate(int type)
    {
        UnionDonationConfig udc = UnionDonationConfigManager.Instance().GetUnionDonationConfigFromCSV(type);
        uint selfVipLevel = VipManager.Instance().VipLevel;
        if (udc.donateType == 2 && selfVipLevel < udc.needVipLevel)
        {
            Helper.ShowOpMsg(1002013, udc.needVipLevel);
            return;
        }
        CGMobileUnionDonateReq msg = new CGMobileUnionDonateReq();
        m_donateId = type;
        msg.unionDonateType = m_donateId - 1;
        msg.unionID = m_myUnionInfo.simpleInfo.unionID;
        msg.donateDiamondNum = (uint)(udc.donateType == 2 ? udc.donateNum : 0);
        msg.donateMoneyNum = (uint)(udc.donateType == 1 ? udc.donateNum : 0);
        NetworkProxy.SendMsg(msg);
        Debug.Log(GetType() + "++++++HandleOnUnionDonate++++++" + Time.realtimeSinceStartup + " donateTimeOfToday" + (int)m_myMemberInfo.donateTimeOfToday);
    }

    private void HandleOnRequestRefreshDonateMenu()
    {
        //刷新类型信息
        int len = 3;
        // Config ids 1 to 3 fill UI slots 0 to 2. A missing config leaves its slot unrefreshed.
        UnionDonationConfig item = null;
        for (int i = 1; i <= len; i++)
        {
            item = UnionDonationConfigManager.Instance().GetUnionDonationConfigFromCSV(i);
            if (item != null)
            {
                GUIGlobalEvent.Instance().RefreshUnionDonateCFGInfo(i - 1, item.gainMoney, item.gainContribution, item.donateNum, item.donateType);
            }
        }
        //刷新资源信息
        if (m_myUnionInfo != null && m_myMemberInfo != null)
        {
            GUIGlobalEvent.Instance().RefreshUnionDonateResInfo((int)m_myUnionInfo.unionMoney, m_myMemberInfo.donateTimeOfToday, 1, (int)m_myMemberInfo.roleContribution);
        }
    }
    #endregion

    #region MemberOpenOption
    /// <summary>
    /// The player's own row opens no option menu. Other rows open it only when their uid is present
    /// in the member rows.
    /// </summary>
    private void HandleOpenMemberOption(ulong roleID, Transform uimemberTrans)
    {
        if (m_uiMemberList != null)
        {
            if (roleID == MyPlayerInfo.Instance().RoleID) { return; }
            UnionMemberData data = m_uiMemberList.Find(x => x.uid == roleID);
            if (data != null)
            {
                GUIGlobalEvent.Instance().OpenUnionMemberOption(uimemberTrans, data.uid, data.name);
            }
        }
    }
    #endregion
    #endregion

    #region HandleOnServerMsg
    /// <summary>
    /// Success queries self info again so the screen switches to the new union. The server result
    /// code is always shown as feedback.
    /// </summary>
    private void HandleOnCreateUnionRst(int unionCreateRst, MobileUnionCreateInfo unionCreateInfo)
    {
        EMobileUnionRst rst = (EMobileUnionRst)unionCreateRst;
        switch (rst)
        {
            case EMobileUnionRst.EMobileUnionCreateSucceed:
                HandleOnSelfUnionInfo();
                break;
            default:
                break;
        }
        Helper.ShowOpFeedback(unionCreateRst);
    }

    /// <summary>
    /// Success caches both records, the player's UnionID, the apply condition and the bid manor id,
    /// and marks the manager initialised. Not-in-union clears the records and UnionID. Any other
    /// result shows the create screen without clearing anything. Screen refreshes happen only while
    /// the union screen is shown.
    /// </summary>
    private void HandleOnSelfUnionInfoHandler(int selfUnionQryRst, MobileUnionDetailInfo selfUnionInfo, MobileUnionMemberDetailInfo selfMemberInfo, uint uiBidManorID)
    {
        EMobileUnionRst rst = (EMobileUnionRst)selfUnionQryRst;
        switch (rst)
        {
            case EMobileUnionRst.EMobileUnionQrySucceed:
                m_myUnionInfo = selfUnionInfo;
                m_myMemberInfo = selfMemberInfo;
                MyPlayerInfo.Instance().UnionID = m_myUnionInfo.simpleInfo.unionID;

                m_applyCond = (EUnionApplyCond)m_myUnionInfo.applyCond;
                
                if (ComponentSingleton<UnionUI>.Ins.IsShow)
                {
                    GUIGlobalEvent.Instance().SetUnionType(true);
                    GUIGlobalEvent.Instance().RefreshUnionSetting((int)m_myUnionInfo.applyCond);
                }
                this.BidManorID = uiBidManorID;

                m_inited = true;
                // Dropping the rows here makes the next member-list reply start from an empty
                // list, not append to rows from the previous union state.
                m_uiMemberList = null;
                // Unlike the branches above, this refresh is not gated on the union screen being
                // shown.
                GUIGlobalEvent.Instance().RefreshUnionDonateResInfo((int)m_myUnionInfo.unionMoney, m_myMemberInfo.donateTimeOfToday, 1, (int)m_myMemberInfo.roleContribution);
                break;
            case EMobileUnionRst.EMobileUnionQryNotInUnion:
                m_myUnionInfo = null;
                m_myMemberInfo = null;
                m_myMemberSimpleInfo = null;
                MyPlayerInfo.Instance().UnionID = 0;
                if (ComponentSingleton<UnionUI>.Ins.IsShow)
                {
                    GUIGlobalEvent.Instance().SetUnionType(false);
                    GUIGlobalEvent.Instance().RefreshUnionCreateNeedInfo(CREATE_LEVEL, CREATE_VIP_LEVEL, CREATE_CRYSTAL);
                }
                break;
            default:
                if (ComponentSingleton<UnionUI>.Ins != null)
                {
                    if (ComponentSingleton<UnionUI>.Ins.IsShow)
                    {
                        GUIGlobalEvent.Instance().SetUnionType(false);
                        GUIGlobalEvent.Instance().RefreshUnionCreateNeedInfo(CREATE_LEVEL, CREATE_VIP_LEVEL, CREATE_CRYSTAL);
                    }
                }
                break;
        }
    }

    /// <summary>
    /// 生成所需的公会信息数据
    /// </summary>
    private UnionInfoData genUnionInfoData(MobileUnionSimpleInfo simpleInfo, int memberCount)
    {
        // LimitCount takes the member limit at build time, and unionID is narrowed to int for the
        // UI. The raw server record is kept in info, so the join list can be turned back into
        // m_unionList.
        UnionInfoData result = new UnionInfoData
        {
            declaration = simpleInfo.unionDesc,
            LimitCount = UNION_MEMBER_LIMIT,
            memberCount = memberCount,
            name = simpleInfo.unionName,
            unionID = (int)simpleInfo.unionID,
            info = simpleInfo
        };
        return result;
    }

    /// <summary>
    /// Appends one batch of rows to m_uiMemberList and moves the leader to the front. Empty slots
    /// (null or uid 0) are skipped but flag the batch. Only a flagged batch triggers the power
    /// sort, the VIP query and the member-list push to the UI.
    /// </summary>
    private void HandleOnUnionMemberList(uint startIndex, MobileUnionMemberSimpleInfo[] unionMemberList, uint validEleNum, int memberQryRst)
    {
        this.m_memberList = unionMemberList;

        int validCount = 0;
        if (this.m_memberList == null)
        {
            return;
        }
        if (m_myUnionInfo == null)
        {
            return;
        }
        MobileUnionMemberSimpleInfo member = null;
        if (m_uiMemberList == null)
        {
            m_uiMemberList = new List<UnionMemberData>();
        }
        int cdrIndex = 0;
        UnionMemberData memberData = null;
        string myName = MyPlayerInfo.Instance().Name;
        bool hasDelData = false;
        for (int i = 0; i < this.m_memberList.Length; i++)
        {
            member = this.m_memberList[i];
            if (member != null && member.roleUID != 0)
            {
                // cdrIndex counts valid entries within this batch. The swap below uses it as a
                // position in m_uiMemberList.
                if (member.roleUID == m_myUnionInfo.ownerRoleUID)
                {
                    m_creatorInfo = member;
                    cdrIndex = validCount;
                }

                if (member.roleUID == MyPlayerInfo.Instance().RoleID)
                {
                    m_myMemberSimpleInfo = member;
                    if (member.roleUID == m_myUnionInfo.ownerRoleUID)
                    {
                        m_jobType = UnionMemberData.Union_Job.CDR;
                    }
                    else
                    {
                        m_jobType = getIsElite(m_myMemberInfo.simpleInfo);
                    }
                }

                //空数据不加入
                validCount++;
                memberData = genUnionMemberData(member);
                // The player's own row, matched by name, gets level and power from local player
                // info instead of the server entry.
                if (memberData.name == myName)
                {
                    // 特殊 teakbug 修改
                    memberData.level = MyPlayerInfo.Instance().Level;
                    memberData.force = MyPlayerInfo.Instance().ServerPower;
                }
                m_uiMemberList.Add(memberData);
            }
            else
            {
                hasDelData = true;
            }
        }

        // From here validCount is the total row count, including rows from earlier batches, and it
        // becomes m_memberNum.
        validCount = m_uiMemberList.Count;

        if (m_uiMemberList.Count == 0)
        {
            return;
        }
        // 把会长交换到第一个位置
        UnionMemberData cdrData = m_uiMemberList[cdrIndex];
        UnionMemberData temp = m_uiMemberList[0];
        m_uiMemberList[0] = cdrData;
        m_uiMemberList[cdrIndex] = temp;

        if (m_myMemberSimpleInfo != null)
        {
            m_jobType = ConvertUnionJob(m_myMemberSimpleInfo.roleUID, m_myUnionInfo.ownerRoleUID, getIsElite(m_myMemberSimpleInfo));
        }

        // Takes the leader row out, sorts the remaining rows by power from high to low, and puts
        // the leader back at index 0. So the final order is leader first, then strongest to
        // weakest.
        if (hasDelData)
        {
            //剔除战力排序插入拿出的数据交换
            int famemberNum = m_uiMemberList.Count;
            memberData = m_uiMemberList[0];
            if (memberData.unionJob != UnionMemberData.Union_Job.CDR)
            {
                for (int i = 1; i < famemberNum; i++)
                {
                    memberData = m_uiMemberList[i];
                    if (memberData != null && memberData.unionJob == UnionMemberData.Union_Job.CDR)
                    {
                        m_uiMemberList.RemoveAt(i);
                        break;
                    }
                }
            }
            else
            {
                m_uiMemberList.RemoveAt(0);
            }
            m_uiMemberList.Sort(sortMemberByPower);
            m_uiMemberList.Insert(0, memberData);
        }

        this.m_memberNum = validCount;

        m_uiUnionInfo = genUnionInfoData(m_myUnionInfo.simpleInfo, validCount);

        GUIGlobalEvent.Instance().RefreshMyUnionInfos(m_uiUnionInfo);
        if (hasDelData)
        {
            // VIP levels are only requested while the union screen is visible. The member rows are
            // pushed either way, with vip still 0.
            if (ComponentSingleton<UnionUI>.Ins.IsShow)
            {
               requestMemberVIP();
            }
           
            GUIGlobalEvent.Instance().AddMyUnionMember(m_uiMemberList.ToArray(), m_jobType, validCount, UNION_MEMBER_LIMIT);
        }

        // Copies today's donation count from the detail record when present.
        if (m_myMemberInfo != null)
        {
            this.m_donateCount = m_myMemberInfo.donateTimeOfToday;
        }
    }

    /// <summary>
    /// Merges by roleUID: known entries get a new lastOfflineTime and unknown ones are added. Null
    /// entries and uid 0 are skipped, and an empty or null array changes nothing.
    /// </summary>
    private void HandleOnUnionMemberListExtraInfo(GCMobileUnionMemberListExtInfo rst)
    {
        if (rst.unionMemberListExt == null)
        {
            return;
        }
        MobileUnionMemberSimpleInfoExt[] datas = rst.unionMemberListExt;
        if (datas.Length == 0)
        {
            return;
        }
        if (m_uiMemberInfoExtList == null)
        {
            m_uiMemberInfoExtList = new List<MobileUnionMemberSimpleInfoExt>();
        }
        for (int i = 0; i < datas.Length; i++)
        {
            MobileUnionMemberSimpleInfoExt extinfo = datas[i];
            if (extinfo == null) { continue; }
            if (extinfo.roleUID == 0) { continue; }
            MobileUnionMemberSimpleInfoExt result = m_uiMemberInfoExtList.Find(x => x.roleUID == extinfo.roleUID);
            if (result != null)
            {
                result.lastOfflineTime = extinfo.lastOfflineTime;
            }
            else
            {
                m_uiMemberInfoExtList.Add(extinfo);
            }
        }

    }

    /// <summary>
    /// Bit 2 of infoFlag marks vice owner and takes precedence over bit 1, which marks elite. For
    /// example, 6 (110) gives VICE, 3 (011) gives ELITE and 1 gives NORMAL. Owner status is not in
    /// these bits; ConvertUnionJob adds it.
    /// </summary>
    private UnionMemberData.Union_Job getIsElite(MobileUnionMemberSimpleInfo info)
    {
        int flagValue = (info.infoFlag >> 2) & 1;
        if (flagValue == 1)
        {
            return UnionMemberData.Union_Job.VICE;
        }

        flagValue = (info.infoFlag >> 1) & 1;
        return flagValue == 1 ? UnionMemberData.Union_Job.ELITE : UnionMemberData.Union_Job.NORMAL;
    }

    private bool getIsOnline(MobileUnionMemberSimpleInfo info)
    {
        // Bit 0 of infoFlag marks the member as online. For example, 3 (011) is online and 6 (110)
        // is offline.
        int flagValue = (info.infoFlag) & 1;
        return flagValue == 1 ? true : false;
    }

    #region Apply Search
    /// <summary>
    /// Puts m_applyVipRequest in member mode and resets the match counter. It then sends member
    /// uids in batches of up to 10, and a final batch when the last row is reached. For example, 23
    /// members send 10, 10 and 3, with the unused slots left at 0.
    /// </summary>
    private void requestMemberVIP()
    {
        m_vipDataIdx = 0;
        m_applyVipRequest = false;
        int memebnum = m_uiMemberList.Count;
        UnionMemberData temp = null;
        int len = 10;
        ulong[] uids = new ulong[len];
        int validLen = 0;
        for (int i = 0; i < memebnum; i++)
        {
            temp = m_uiMemberList[i];
            if (temp != null && temp.uid != 0)
            {
                uids[validLen] = temp.uid;
                validLen++;
                if (validLen >= len || i >= memebnum - 1)
                {
                    NetworkProxy.SendCGQueryRoleVipLvReq(uids);
                    validLen = 0;
                    uids = new ulong[len];
                }
            }
        }
    }
    /// <summary>
    /// A single reply handler serves two flows, chosen by m_applyVipRequest. Entries with uid 0,
    /// such as unused batch slots, are skipped. Matched rows get their VIP level and each match
    /// bumps m_vipDataIdx.
    /// </summary>
    public void UnionMembersVipInfoDelegate(RoleVipLvData[] vipDataList)
    {
        if (vipDataList == null) { return; }
        if (m_applyVipRequest)
        {
            if (m_uiApplyList == null) { return; }
            int count = vipDataList.Length;
            RoleVipLvData roleVip = null;
            int perNum = m_uiApplyList.Count;
            UnionMemberData uiMember = null;
            for (int i = 0; i < count; i++)
            {
                roleVip = vipDataList[i];
                if (roleVip.roleUID != 0)
                {
                    for (int j = 0; j < perNum; j++)
                    {
                        uiMember = m_uiApplyList[j];
                        if (uiMember != null)
                        {
                            if (uiMember.uid == roleVip.roleUID)
                            {
                                uiMember.vip = roleVip.vipLv;
                                m_vipDataIdx++;
                                break;
                            }
                        }
                    }
                }
            }

            // One decrement per reply. After all batches are answered, the full applicant list and
            // the first-open flag go to the UI together.
            m_applyVipCount--;

            if (m_applyVipCount <= 0)
            {
                GUIGlobalEvent.Instance().AddUnionApplyMember(m_uiApplyList.ToArray(), isFirstOpenApply);
                ResetApplyParms();
            }
        }
        else
        {
            if (m_myMemberInfo == null) { return; }

            int count = vipDataList.Length;
            RoleVipLvData roleVip = null;
            int memebnum = m_uiMemberList.Count;
            UnionMemberData uiMember = null;
            for (int i = 0; i < count; i++)
            {
                roleVip = vipDataList[i];
                if (roleVip.roleUID != 0)
                {
                    for (int j = 0; j < memebnum; j++)
                    {
                        uiMember = m_uiMemberList[j];
                        if (uiMember != null)
                        {
                            if (uiMember.uid == roleVip.roleUID)
                            {
                                uiMember.vip = roleVip.vipLv;
                                m_vipDataIdx++;
                                break;
                            }
                        }
                    }
                }
            }
            // The member refresh fires only when every row has been matched exactly once across
            // the replies. For example, 23 rows need 23 matches over the three batches.
            if (m_vipDataIdx == memebnum)
            {
                m_vipDataIdx = 0;
                GUIGlobalEvent.Instance().RefreshUnionMemberVIP(m_uiMemberList.ToArray());
            }
        }
    }
    /// <summary>
    /// Clears the first-open flag, leaves applicant mode and zeroes the batch counter and deadline.
    /// Called after applicant data is complete, on a stale deadline, and on exit.
    /// </summary>
    private void ResetApplyParms()
    {
        if (isFirstOpenApply)
        {
            isFirstOpenApply = false;
        }
        m_applyVipRequest = false;
        m_applyVipCount = 0;
        m_applyVipSendTime = 0;
    }

    /// <summary>
    /// Returns 1 when item0 is not stronger, so higher force sorts first. For example, 300 goes
    /// before 200. For equal forces it returns 1 whichever order the pair is passed in.
    /// </summary>
    private int sortMemberByPower(UnionMemberData item0, UnionMemberData item1)
    {
        return item0.force <= item1.force ? 1 : -1;
    }

    /// <summary>
    /// Added to RealTime.time when the first applicant VIP batch is sent, to set
    /// m_applyVipSendTime.
    /// </summary>
    private int m_applyTimeOut = 5;


    /// <summary>
    /// 生成可视的公会成员数据
    /// </summary>
    private UnionMemberData genUnionMemberData(MobileUnionMemberSimpleInfo info)
    {
        // VIP starts at 0 until the VIP replies fill it in. The role combines the flag bits with
        // the owner check. Applicant rows are built the same way and get their request id and time
        // afterwards.
        UnionMemberData data = new UnionMemberData
        {
            name = info.roleName,
            level = info.roleLevel,
            force = (int)info.roleFightCapacity,
            uid = info.roleUID,
            unionJob = ConvertUnionJob(info.roleUID, m_myUnionInfo.ownerRoleUID, getIsElite(info)),
            job = (E_JOB_TYPE)info.roleJob,
            vip = 0,
            donateCount = info.roleDonateTimes,
            isOnline = getIsOnline(info)
        };

        if (m_uiMemberInfoExtList != null)
        {
            MobileUnionMemberSimpleInfoExt result = m_uiMemberInfoExtList.Find(x => x.roleUID == info.roleUID);
            if (result != null)
            {
                data.lastonlinetime = result.lastOfflineTime;
            }
        }
        return data;
    }

    /// <summary>
    /// The owner uid overrides the flag-derived role, so the owner always shows as CDR.
    /// </summary>
    private UnionMemberData.Union_Job ConvertUnionJob(ulong roleUID, ulong unionOwnerRoleUID, UnionMemberData.Union_Job union_job)
    {
        if (roleUID == unionOwnerRoleUID)
        {
            return UnionMemberData.Union_Job.CDR;
        }
        return union_job;
    }
    #endregion

    private void HandleOnUnionApplyListRst(int applyListGetRst, uint startIndex, MobileUnionApplyInfo[] applyList, uint validEleNum)
    {
        // Replies that arrive while the union screen is hidden are dropped, and m_reqApplyMark
        // then stays set until a visible reply clears it.
        if (!ComponentSingleton<UnionUI>.Ins.IsShow)
        {
            return;
        }
        EMobileUnionRst rst = (EMobileUnionRst)applyListGetRst;
        switch (rst)
        {
            case EMobileUnionRst.EMobileUnionGetApplyListSucceed:
                bool isFirstOpen = false;
                // The list is rebuilt from empty after an explicit request or approve/deny, or on
                // the first reply. Otherwise new applicants are appended to the rows already held.
                if (m_reqApplyMark || m_uiApplyList == null)
                {
                    isFirstOpen = true;
                    if (m_uiApplyList == null)
                    {
                        m_uiApplyList = new List<UnionMemberData>();
                    }
                    else
                    {
                        m_uiApplyList.Clear();
                    }
                }
                int count = applyList.Length;
                MobileUnionApplyInfo info = null;
                UnionMemberData member = null;
                List<UnionMemberData> tempNewApply = new List<UnionMemberData>();
                for (int i = 0; i < count; i++)
                {
                    info = applyList[i];
                    if (info != null)
                    {
                        // Entries with request id 0 are treated as empty slots and skipped.
                        if (info.applyRequestID != 0)
                        {
                            member = genUnionMemberData(info.applyerInfo);
                            member.applyRequestID = info.applyRequestID;
                            member.applyTime = info.applyTime;
                            m_uiApplyList.Add(member);
                            tempNewApply.Add(member);
                        }
                    }
                }
                // The deadline is 0 when nothing is outstanding, so this also resets in that case.
                // When a previous batch set is still unanswered after its deadline, its count is
                // discarded before new batches are counted.
                if (m_applyVipSendTime < RealTime.time)
                {
                    ResetApplyParms();
                }
                requestApplyVip(applyList);

                //开启后首次打开延迟到获取到vip的回调时在处理，用来缓冲处理主角的速度
                if (isFirstOpen)
                {
                    // Handing this flag to the UI is deferred until the VIP replies finish. So the
                    // UI gets the first-open signal together with complete applicant data.
                    isFirstOpenApply = true;
                }
                isFirstOpen = false;
                break;
            case EMobileUnionRst.EMobileUnionGetApplyListNoProperApply:
                break;
            default:
                break;
        }
        m_reqApplyMark = false;
    }

    private bool m_reqApplyMark = false;
    /// <summary>
    /// Sends applicant uids in batches of up to 9. The first batch sets the deadline, and each
    /// batch increments m_applyVipCount. For example, 20 applicants send batches of 9, 9 and 2, so
    /// the counter reaches 3. An empty list sends nothing, so no VIP reply will push the applicant
    /// list.
    /// </summary>
    private void requestApplyVip(MobileUnionApplyInfo[] applyList)
    {
        if (applyList != null)
        {
            int count = applyList.Length;
            MobileUnionApplyInfo info = null;
            int len = 9;
            ulong[] uids = new ulong[len];
            int vlen = 0;
            for (int i = 0; i < count; i++)
            {
                info = applyList[i];
                if (info != null)
                {
                    if (info.applyerInfo != null)
                    {
                        uids[vlen] = info.applyerInfo.roleUID;
                        vlen++;
                        if (vlen >= len || i >= count - 1)
                        {
                            if (m_applyVipCount == 0)
                            {
                                m_applyVipSendTime = RealTime.time + m_applyTimeOut;
                            }
                            if (!m_applyVipRequest)
                            {
                                m_applyVipRequest = true;
                            }
                            m_applyVipCount++;
                            NetworkProxy.SendCGQueryRoleVipLvReq(uids);
                            vlen = 0;
                            uids = new ulong[len];
                        }
                    }
                }
            }
        }
    }

    private void HandleOnUnionApplyRstHandler(int unionApplyRst, MobileUnionSimpleInfo unionToApply)
    {
        EMobileUnionRst rst = (EMobileUnionRst)unionApplyRst;
        switch (rst)
        {
            case EMobileUnionRst.EMobileUnionEnterSucceed:
                // The success message is shown only when the union screen is not visible and
                // active. Either way, self info is queried again to load the new union.
                if (!ComponentSingleton<UnionUI>.Ins.IsShowAndActive())
                {
                    Helper.showOpMsg(1002041);
                }
                HandleOnSelfUnionInfo();
                break;
            case EMobileUnionRst.EMobileUnionEnterWaitAgree:
                Helper.ShowOpFeedback(unionApplyRst);
                break;
            case EMobileUnionRst.EMobileUnionEnterFailedLevel:
                Helper.ShowOpFeedback(unionApplyRst);
                break;
            case EMobileUnionRst.EMobileUnionOpAlreadyInOtherUnion:
                Helper.ShowOpFeedback(unionApplyRst);
                break;
            default:
                Helper.ShowOpFeedback(unionApplyRst);
                break;
        }
    }

    private void HandleOnUnionSearchRst(int unionApplyRst, MobileUnionSimpleInfo unionToApply, uint memberNum)
    {
        EMobileUnionRst rst = (EMobileUnionRst)unionApplyRst;
        switch (rst)
        {
            case EMobileUnionRst.EMobileUnionSearchSucceed:
                // The found union is written at slot 0: into a new one-slot array if no list
                // exists, otherwise over the first entry of the current list. So a join by that id
                // finds it in getUnionSimpleInfo.
                if (m_unionList == null)
                {
                    m_unionList = new MobileUnionSimpleInfo[1];
                }
                m_unionList[0] = unionToApply;
                UnionInfoData data = genUnionInfoData(unionToApply, (int)memberNum);
                GUIGlobalEvent.Instance().RefreshUnionFindData(data);
                break;
            default:
                Helper.ShowOpFeedback(unionApplyRst);
                break;
        }
    }

    private void HandleOnUnionGetUnionListRst(bool isListStart, bool isListEnd, MobileUnionSimpleInfo[] unionList, uint validEleNum, int unionListGetRst)
    {
        EMobileUnionRst rst = (EMobileUnionRst)unionListGetRst;
        switch (rst)
        {
            case EMobileUnionRst.EMobileUnionGetUnionListSucceed:
                m_unionList = unionList;
                int count = unionList.Length;
                // A list can arrive in several replies. isListStart starts a fresh UI list, and
                // later replies append to it.
                if (isListStart)
                {
                    m_uiUnionList = new List<UnionInfoData>();
                }
                MobileUnionSimpleInfo info = null;
                UnionInfoData data = null;
                int dataNum = (int)validEleNum;
                bool cd = false;
                // Iterates validEleNum entries rather than the array length, and skips null and
                // id-0 slots.
                for (int i = 0; i < dataNum; i++)
                {
                    info = unionList[i];
                    if (info != null)
                    {
                        if (info.unionID != 0)
                        {
                            cd = false;
                            // A union already in the list is skipped, so overlapping replies do
                            // not duplicate rows.
                            for (int j = 0; j < m_uiUnionList.Count; j++)
                            {
                                data = m_uiUnionList[j];
                                if (data.unionID == info.unionID)
                                {
                                    cd = true;
                                    break;
                                }
                            }
                            if (cd) { continue; }
                            data = genUnionInfoData(info,info.displayMemberNum);
                            m_uiUnionList.Add(data);
                        }
                    }
                }
                if (isListEnd)
                {
                    // At the end of a list, m_unionList is rebuilt from the de-duplicated rows,
                    // replacing the raw last batch, so joins can find any union shown on the page.
                    m_unionList = new MobileUnionSimpleInfo[m_uiUnionList.Count];
                    for (int i = 0; i < m_unionList.Length; i++)
                    {
                        m_unionList[i] = m_uiUnionList[i].info;
                    }
                    if (m_uiUnionList.Count < JOIN_PAGE_NUM)
                    {
                        m_pageEndIdx = m_pageIdx;
                        GUIGlobalEvent.Instance().SetNextJoinUnionBtnActive(false);
                    }
                    else
                    {
                        GUIGlobalEvent.Instance().SetNextJoinUnionBtnActive(true);
                    }
                    GUIGlobalEvent.Instance().RefreshUnionJoinDatas((int)m_pageIdx, m_uiUnionList.ToArray());
                }
                break;
            case EMobileUnionRst.EMobileUnionGetUnionListNoProperUnion:
                // An empty result marks the current page as the last one, so
                // HandleOnRequestUnionJoinDatas rejects higher indexes from then on (when that
                // page is above 0).
                m_pageEndIdx = m_pageIdx;
                GUIGlobalEvent.Instance().SetNextJoinUnionBtnActive(false);
                break;
            default:
                Helper.ShowOpFeedback(unionListGetRst);
                break;
        }
    }

    private void HandleOnUnionOpRst(int unionOpRst, uint applyRequestID, MobileUnionMemberSimpleInfo tgtRole,
        int unionApplyCond, string unionDesc, uint unionID, int unionOpType)
    {
        // Success goes to unionOpSuccess. A failed accuse and any other failure reset the impeach
        // UI, and "already in another union" removes that applicant. The server's result code is
        // shown as feedback in every case.
        EMobileUnionRst rst = (EMobileUnionRst)unionOpRst;
        switch (rst)
        {
            case EMobileUnionRst.EMobileUnionOpSucceed:
                EMobileUnionOpType opType = (EMobileUnionOpType)unionOpType;
                unionOpSuccess(opType, applyRequestID, tgtRole, unionDesc, unionID, unionApplyCond);
                break;
            case EMobileUnionRst.EMobileUnionOpAccuseCondFailed:
                GUIGlobalEvent.Instance().UnionImpeachCallback(false);
                break;
            case EMobileUnionRst.EMobileUnionOpAlreadyInOtherUnion:
                removeApplyItem(applyRequestID);
                break;
            default:
                GUIGlobalEvent.Instance().UnionImpeachCallback(false);
                break;
        }
        Helper.ShowOpFeedback(unionOpRst);
    }

    private void unionOpSuccess(EMobileUnionOpType opType, uint applyRequestID, MobileUnionMemberSimpleInfo tgtRole,
        string unionDesc, uint unionID, int unionApplyCond
        )
    {
        switch (opType)
        {
            // Makes the player the leader in the rows, recomputes the former owner's role with
            // getIsElite, swaps the new leader to index 0 and resends all rows. ownerRoleUID in
            // the cached record is not changed here.
            case EMobileUnionOpType.EUnionOpAccuse:
                GUIGlobalEvent.Instance().UnionImpeachCallback(true);
                UnionMemberData tempData = null;
                int responeMemNum = m_uiMemberList.Count;
                int cdrIndex = 0;
                for (int i = 0; i < responeMemNum; i++)
                {
                    tempData = m_uiMemberList[i];
                    if (tempData != null)
                    {
                        if (tempData.uid == m_myMemberInfo.simpleInfo.roleUID)
                        {
                            tempData.unionJob = UnionMemberData.Union_Job.CDR;
                            cdrIndex = i;
                            this.m_jobType = tempData.unionJob;
                        }
                        else if (tempData.uid == m_myUnionInfo.ownerRoleUID)
                        {
                            tempData.unionJob = getIsElite(m_myMemberInfo.simpleInfo);
                        }
                    }
                }
                UnionMemberData cdrData = m_uiMemberList[cdrIndex];
                UnionMemberData temp = m_uiMemberList[0];
                m_uiMemberList[0] = cdrData;
                m_uiMemberList[cdrIndex] = temp;
                GUIGlobalEvent.Instance().AddMyUnionMember(m_uiMemberList.ToArray(), m_jobType, m_memberNum, UNION_MEMBER_LIMIT);
                break;
            // Adds the approved member as a new row and pushes only that row to the UI, then
            // removes the applicant entry by request id.
            case EMobileUnionOpType.EUnionOpApproveApply:
                m_memberNum++;
                tempData = genUnionMemberData(tgtRole);
                m_uiMemberList.Add(tempData);
                UnionMemberData[] array = new UnionMemberData[] { tempData };
                GUIGlobalEvent.Instance().AddMyUnionMember(array, m_jobType, m_memberNum, UNION_MEMBER_LIMIT);

                removeApplyItem(applyRequestID);
                break;
            case EMobileUnionOpType.EUnionOpDenyApply:
                removeApplyItem(applyRequestID);
                break;
            // Disbanding clears the union info, the member info and MyPlayerInfo.UnionID, as
            // quitting does.
            case EMobileUnionOpType.EUnionOpDisbandUnion:
                GUIGlobalEvent.Instance().SetUnionType(false);
                GUIGlobalEvent.Instance().RefreshUnionCreateNeedInfo(CREATE_LEVEL, CREATE_VIP_LEVEL, CREATE_CRYSTAL);
                m_myUnionInfo = null;
                m_mySimpleUnionInfo = null;
                m_myMemberInfo = null;
                m_myMemberSimpleInfo = null;
                MyPlayerInfo.Instance().UnionID = 0;
                m_inited = false;
                m_ubdDic.Clear();
                break;
            // Removes the first row with the kicked uid and decrements the member count, even when
            // no row matched.
            case EMobileUnionOpType.EUnionOpKickMember:
                int memberNum = m_uiMemberList.Count;
                ulong kickUid = tgtRole.roleUID;
                for (int i = 0; i < memberNum; i++)
                {
                    tempData = m_uiMemberList[i];
                    if (tempData != null)
                    {
                        if (tempData.uid == kickUid)
                        {
                            m_uiMemberList.RemoveAt(i);
                            break;
                        }
                    }
                }
                m_memberNum--;
                GUIGlobalEvent.Instance().RemoveMyUnionMember(kickUid, m_memberNum, UNION_MEMBER_LIMIT);
                break;
            case EMobileUnionOpType.EUnionOpModifyApplyCond:
                // Caches the new condition only after the server confirms it.
                m_applyCond = (EUnionApplyCond)unionApplyCond;
                GUIGlobalEvent.Instance().RefreshUnionSetting(unionApplyCond);
                break;
            case EMobileUnionOpType.EUnionOpModifyUnionDesc:
                // Updates the declaration on the view model built from the member list and
                // republishes it.
                m_uiUnionInfo.declaration = unionDesc;
                GUIGlobalEvent.Instance().RefreshMyUnionInfos(m_uiUnionInfo);
                break;
            case EMobileUnionOpType.EUnionOpQuit:
                // Clears the same state as disbanding, except m_mySimpleUnionInfo, and resets
                // m_inited so init queries fresh.
                GUIGlobalEvent.Instance().SetUnionType(false);
                GUIGlobalEvent.Instance().RefreshUnionCreateNeedInfo(CREATE_LEVEL, CREATE_VIP_LEVEL, CREATE_CRYSTAL);
                m_myUnionInfo = null;
                m_myMemberInfo = null;
                m_myMemberSimpleInfo = null;
                m_ubdDic.Clear();
                m_inited = false;
                MyPlayerInfo.Instance().UnionID = 0;
                break;
            // Recomputes the player's role with getIsElite and marks the target as leader, swaps
            // the target to index 0 and pushes all rows. It then queries self info again so the
            // cached owner and records follow the server.
            case EMobileUnionOpType.EUnionOpTransferOwnership:
                GUIGlobalEvent.Instance().UnionImpeachCallback(true);
                tempData = null;
                responeMemNum = m_uiMemberList.Count;
                cdrIndex = 0;
                for (int i = 0; i < responeMemNum; i++)
                {
                    tempData = m_uiMemberList[i];
                    if (tempData != null)
                    {
                        if (tempData.uid == m_myMemberInfo.simpleInfo.roleUID)
                        {
                            UnionMemberData.Union_Job union_job = getIsElite(m_myMemberInfo.simpleInfo);
                            tempData.unionJob = union_job;
                            this.m_jobType = union_job;
                        }
                        else if (tempData.uid == tgtRole.roleUID)
                        {
                            tempData.unionJob = UnionMemberData.Union_Job.CDR;
                            cdrIndex = i;
                        }
                    }
                }
                cdrData = m_uiMemberList[cdrIndex];
                temp = m_uiMemberList[0];
                m_uiMemberList[0] = cdrData;
                m_uiMemberList[cdrIndex] = temp;

                GUIGlobalEvent.Instance().AddMyUnionMember(m_uiMemberList.ToArray(), m_jobType, m_memberNum, UNION_MEMBER_LIMIT);
                HandleOnSelfUnionInfo();
                break;
            // 标记精英
            case EMobileUnionOpType.EUnionOpSetElite:
                // Each role change finds the target row by uid, sets the new role and notifies the
                // row's callback. Cancelling vice owner drops the member to ELITE, not NORMAL.
                UnionMemberData result = m_uiMemberList.Find(x => x.uid == tgtRole.roleUID);
                result.unionJob = UnionMemberData.Union_Job.ELITE;
                GUIGlobalEvent.Instance().MarkEliteMemberCallBack(tgtRole.roleUID, UnionMemberData.Union_Job.ELITE);
                break;
            case EMobileUnionOpType.EUnionOpCancelElite:
                UnionMemberData result11 = m_uiMemberList.Find(x => x.uid == tgtRole.roleUID);
                result11.unionJob = UnionMemberData.Union_Job.NORMAL;
                GUIGlobalEvent.Instance().MarkEliteMemberCallBack(tgtRole.roleUID, UnionMemberData.Union_Job.NORMAL);
                break;
            case EMobileUnionOpType.EUnionOpSetViceOwner:
                UnionMemberData result1 = m_uiMemberList.Find(x => x.uid == tgtRole.roleUID);
                result1.unionJob = UnionMemberData.Union_Job.VICE;
                GUIGlobalEvent.Instance().MarkEliteMemberCallBack(tgtRole.roleUID, UnionMemberData.Union_Job.VICE);
                break;
            case EMobileUnionOpType.EUnionOpCancelViceOwner:
                UnionMemberData result2 = m_uiMemberList.Find(x => x.uid == tgtRole.roleUID);
                result2.unionJob = UnionMemberData.Union_Job.ELITE;
                GUIGlobalEvent.Instance().MarkEliteMemberCallBack(tgtRole.roleUID, UnionMemberData.Union_Job.ELITE);
                break;
        }
    }

    /// <summary>
    /// Removes the first applicant with the given request id and tells the UI which uid to drop. An
    /// unknown id changes nothing.
    /// </summary>
    private void removeApplyItem(uint applyReqId)
    {
        int applyCount = m_uiApplyList.Count;
        UnionMemberData data = null;
        for (int i = 0; i < applyCount; i++)
        {
            data = m_uiApplyList[i];
            if (data != null)
            {
                if (data.applyRequestID == applyReqId)
                {
                    //取出数据
                    m_uiApplyList.RemoveAt(i);
                    GUIGlobalEvent.Instance().RemoveUnionApplyMember(data.uid);
                    break;
                }
            }
        }
    }

    private void HandleOnUnionDonateRst(int unionOpRst, uint unionID, MobileUnionMemberDetailInfo selfMemberInfo)
    {
        EMobileUnionRst rst = (EMobileUnionRst)unionOpRst;
        switch (rst)
        {
            case EMobileUnionRst.EMobileUnionDonateSucceed:
                // The member record is replaced by the server's copy. The union money is not taken
                // from the server: it grows locally by the configured gainMoney of the donation
                // picked in m_donateId. For example, 1000 plus a gainMoney of 50 gives 1050.
                this.m_myMemberInfo = selfMemberInfo;
                UnionDonationConfig donateType = UnionDonationConfigManager.Instance().GetUnionDonationConfigFromCSV(m_donateId);
                if (donateType == null)
                {
                    if (Logger.ms_bEnabled)
                    {
                        Logger.LogError("HandleOnUnionDonateRst udc is null:" + m_donateId);
                    }
                    return;
                }
                this.m_myUnionInfo.unionMoney += (uint)donateType.gainMoney;
                if (m_myMemberInfo == null)
                {
                    if (Logger.ms_bEnabled)
                    {
                        Logger.LogError("HandleOnUnionDonateRst myMemberInfo is null");
                    }
                    return;
                }
                GUIGlobalEvent.Instance().RefreshUnionDonateResInfo((int)this.m_myUnionInfo.unionMoney, this.m_myMemberInfo.donateTimeOfToday, 1, (int)this.m_myMemberInfo.roleContribution);
                Debug.Log(GetType() + "++++++++++++++++++++++++++++++" + Time.realtimeSinceStartup + " donateTimeOfToday" + (int)this.m_myMemberInfo.donateTimeOfToday);
                Debug.Log(GetType() + "====================== HandleOnUnionDonateRst ==========================" + "DonateSucceed!========================");
                break;
            default:
                Debug.Log(GetType() + "====================== HandleOnUnionDonateRst ==========================" + "DonateUnsucceed!======================");
                break;
        }
        Helper.ShowOpFeedback(unionOpRst);
    }

    private void HandleOnUnionShopInfo(int shopQryRst, uint unionID, MobileUnionShopInfo shopInfo)
    {
        EMobileUnionRst rst = (EMobileUnionRst)shopQryRst;
        switch (rst)
        {
            case EMobileUnionRst.EMobileUnionShopQrySucceed:
                // Stores the reply, then builds one UI item per server item with its array index
                // as uiIndex, refreshing each item on the screen as it is built.
                this.m_shopInfo = shopInfo;
                GUIGlobalEvent.Instance().RefreshUnionShopInfo((int)m_myMemberInfo.roleContribution, (uint)SHOP_REFRESH_TIME);
                int itemLen = shopInfo.unionShopItems.Length;
                m_uiShopItemList = new UnionItem[itemLen];
                UnionItem uiItem = null;
                for (int i = 0; i < itemLen; i++)
                {
                    uiItem = genUnionShopItem(shopInfo.unionShopItems[i], i);
                    m_uiShopItemList[i] = uiItem;
                    GUIGlobalEvent.Instance().RefreshUnionShopItem(uiItem);
                }
                break;
            default:
                Helper.ShowOpFeedback(shopQryRst);
                break;
        }
    }

    private UnionItem genUnionShopItem(MobileUnionShopItemInfo shopItem, int index)
    {
        UnionItem uiItem = new UnionItem();
        // Maps unit cost, stock and item config onto the UI item; the config is looked up by item
        // type id.
        uiItem.cost = (int)shopItem.needContribution;
        uiItem.count = (int)shopItem.itemNum;
        uiItem.uiIndex = index;
        ItemConfig item = ItemConfigManager.Instance().GetItemConfigFromCSV(shopItem.itemTypeID);
        uiItem.cfg = item;
        return uiItem;
    }

    private void HandleOnUnionShopBuyRst(int unionOpRst, MobileUnionShopItemInfo shopItemInfo)
    {
        //save shop item num
        EMobileUnionRst rst = (EMobileUnionRst)unionOpRst;
        switch (rst)
        {
            case EMobileUnionRst.EMobileUnionShopBuySucceed:
                // Applies the purchase locally: stock drops by the bought amount and contribution
                // by unit cost times amount. For example, stock 10, cost 20, amount 3 leaves stock
                // 7 and takes 60 contribution.
                MobileUnionShopItemInfo remoteItem = m_shopInfo.unionShopItems[m_curBuyItem.uiIndex];
                remoteItem.itemNum = remoteItem.itemNum - shopItemInfo.itemNum;
                m_myMemberInfo.roleContribution = m_myMemberInfo.roleContribution - shopItemInfo.needContribution * shopItemInfo.itemNum;
                UnionItem item = m_uiShopItemList[m_curBuyItem.uiIndex];
                item.count = (int)remoteItem.itemNum;
                GUIGlobalEvent.Instance().RefreshUnionShopItem(item);
                GUIGlobalEvent.Instance().RefreshUnionShopInfo((int)m_myMemberInfo.roleContribution, (uint)SHOP_REFRESH_TIME);
                break;
            default:
                break;
        }
        Helper.ShowOpFeedback(unionOpRst);
    }

    private void HandleOnBuyIntervalLimitMeet(UInt16 needBuyInterval)
    {
        // Any buy-interval limit from the server shows message 1002014; the interval value itself
        // is not used.
        Helper.showOpMsg(1002014);
    }

    private uint calcuShopNextRefreshTime()
    {
        DateTime now = DateTime.UtcNow;
        DateTime nextTime = TimeZone.CurrentTimeZone.ToLocalTime(new DateTime(now.Year, now.Month, now.Day, 21, 0, 0));
        uint resTime = (uint)((nextTime - now).TotalSeconds);
        if (resTime > 0)
        {
            return resTime;
        }
        else
        {
            return 24 * 60 * 60 + resTime;
        }
    }
    private void HandleOnBuffInfoUnionRes(GCBuffInfoOfUnionRes res)
    {
        // Records union research per blessing type. An existing entry keeps its activeID and gets
        // the new id, config, end time and IsActive; a new type is added. Buff ids missing from
        // the config are logged and skipped.
        for (int i = 0; i < res.buffInfoList.Length; i++)
        {
            if (res.buffInfoList[i].buffID != 0)
            {
                UnionBlessingConfig cfg = UnionBlessingConfigManager.Instance().GetUnionConfigByID(res.buffInfoList[i].buffID);
                if (cfg == null)
                {
                    if (Logger.ms_bEnabled)
                    {
                        Logger.LogError("公会祝福表中找不到祝福id:" + res.buffInfoList[i].buffID);
                    }
                    continue;
                }

                UnionBlessingData data = new UnionBlessingData();
                data.ubCfg = cfg;
                data.ubID = res.buffInfoList[i].buffID;
                data.EndTime = Helper.StandardTimeToDateTime(res.buffInfoList[i].endTime);
                data.IsResearched = true;

                if (m_ubdDic.ContainsKey(cfg.Benediction_type))
                {
                    m_ubdDic[cfg.Benediction_type].ubID = data.ubID;
                    m_ubdDic[cfg.Benediction_type].ubCfg = data.ubCfg;
                    m_ubdDic[cfg.Benediction_type].EndTime = data.EndTime;
                    m_ubdDic[cfg.Benediction_type].IsActive = data.IsActive;
                }
                else
                {
                    m_ubdDic.Add(cfg.Benediction_type, data);
                }
            }
        }

        // 返回buff信息后，间接的获取到主角拥有buff的情况
        CGBuffInfoOfUnionInPlayerReq req = new CGBuffInfoOfUnionInPlayerReq();
        // The player-level query is sent after every union blessing reply, so the two replies
        // always arrive as a pair.
        NetworkProxy.SendMsg(req);
    }

    private void HandleOnBuffInfoOfUnionInPlayerRes(GCBuffInfoOfUnionInPlayerRes res)
    {
        // Records the player's own buff per type. It sets activeID and end time, and marks the
        // buff active only while the current game time is before its end time. An existing entry
        // keeps its union-level fields.
        for (int i = 0; i < res.buffListInfo.Length; i++)
        {
            if (res.buffListInfo[i].buffInfo.buffID != 0)
            {
                UnionBlessingConfig cfg = UnionBlessingConfigManager.Instance().GetUnionConfigByID(res.buffListInfo[i].buffInfo.buffID);
                if (cfg == null)
                {
                    if (Logger.ms_bEnabled)
                    {
                        Logger.LogError("[BuffInfoOfUnionInPlayerRes]找不到配置 buffID:" + (int)res.buffListInfo[i].buffInfo.buffID);
                    }
                    continue;
                }

                UnionBlessingData data = new UnionBlessingData();
                data.ubCfg = cfg;
                data.activeID = res.buffListInfo[i].buffInfo.buffID;
                data.EndTime = Helper.StandardTimeToDateTime(res.buffListInfo[i].buffInfo.endTime);
                data.IsResearched = true;
                // 判断是否在有效期内
                if (GameInfo.Instance().CurrentTime >= data.EndTime)
                {
                    data.IsActive = false;
                }
                else
                {
                    data.IsActive = true;
                }

                if (m_ubdDic.ContainsKey(cfg.Benediction_type))
                {
                    m_ubdDic[cfg.Benediction_type].activeID = data.activeID;
                    m_ubdDic[cfg.Benediction_type].EndTime = data.EndTime;
                    m_ubdDic[cfg.Benediction_type].IsActive = data.IsActive;
                }
                else
                {
                    m_ubdDic.Add(cfg.Benediction_type, data);
                }
            }
        }
        List<UnionBlessingData> targetList = new List<UnionBlessingData>(); // 最终传递到UI显示的数据列表
        // Blessing types are numbered from 1 to UNION_BUFF_LEN. The UI gets one entry per type in
        // that order: the cached entry when it has a config, otherwise a default.
        for (int i = 1, length = UnionBlessingConfigManager.Instance().UNION_BUFF_LEN; i <= length; i++)
        {
            EBuffTypeInUnion type = (EBuffTypeInUnion)i;
            if (m_ubdDic.ContainsKey(type) && m_ubdDic[type].ubCfg != null) // 为本地有数据，传本地数据往上传递
            {
                targetList.Add(m_ubdDic[type]);
            }
            else // 为本地没数据，表示该类型表示没有研究，使用默认数据
            {
                // An unresearched type shows the first config of its type as inactive and not
                // researched. A type with no config at all is left out of the list.
                UnionBlessingConfig cfg = UnionBlessingConfigManager.Instance().GetUnionConfigFirstByType(type);
                if (cfg != null)
                {
                    UnionBlessingData data = new UnionBlessingData();
                    data.ubID = cfg.Benediction_ID;
                    data.ubCfg = cfg;
                    data.IsActive = false;
                    data.IsResearched = false;
                    targetList.Add(data);
                }
            }
        }

        GUIGlobalEvent.Instance().RefreshUnionBlessingData(targetList);
    }

    private void HandleOnActivityBuffOfUnionRes(GCActivityBuffOfUnionRes res)
    {
        EBuffOfUnionErrorCode errCode = (EBuffOfUnionErrorCode)res.result;
        // On success, blessing info is queried again, the contribution returned by the server is
        // applied and the bottom resource bar is refreshed. On failure, the error code is shown as
        // a message.
        if (errCode == EBuffOfUnionErrorCode.EBuffOfUnionErrorCode_SUCCESS)
        {
            HandleOnBuffInfoOfUnionReq();
            SetUnionContribution(res.unionContribution);
            RefreshUnionBotRes();
        }
        else
        {
            Helper.showOpMsg((int)errCode);
        }
    }

    private void HandleOnInventBuffOfUnionRes(GCInventBuffOfUnionRes res)
    {
        // Same flow as activation, except the server returns the union money, which replaces the
        // cached total.
        EBuffOfUnionErrorCode errCode = (EBuffOfUnionErrorCode)res.result;
        if (errCode == EBuffOfUnionErrorCode.EBuffOfUnionErrorCode_SUCCESS)
        {
            HandleOnBuffInfoOfUnionReq();
            SetUnionMoney(res.unionMoney);
            RefreshUnionBotRes();
        }
        else
        {
            Helper.showOpMsg((int)errCode);
        }
    }

    private void HandleOnLevelUpBuffOfUnionRes(GCLevelUpBuffOfUnionRes res)
    {
        EBuffOfUnionErrorCode errCode = (EBuffOfUnionErrorCode)res.result;
        if (errCode == EBuffOfUnionErrorCode.EBuffOfUnionErrorCode_SUCCESS)
        {
            HandleOnBuffInfoOfUnionReq();
            SetUnionMoney(res.unionMoney);
            RefreshUnionBotRes();
        }
        else
        {
            Helper.showOpMsg((int)errCode);
        }
    }

    private void RefreshUnionBotRes()
    {
        // Refreshes the bottom bar from the cached union money and the player's contribution.
        GUIGlobalEvent.Instance().RefreshUnionBotRes((int)m_myUnionInfo.unionMoney, (int)m_myMemberInfo.roleContribution);
    }

    private void HandleOnBuffOfUnionActivityRecordRes(GCBuffOfUnionActivityRecordRes res)
    {
        GUIGlobalEvent.Instance().RefreshUnionActivtyRecord(res.recordList);
    }

    private void HandleOnInventBuffOfUnionReq(int buffID)
    {
        CGInventBuffOfUnionReq req = new CGInventBuffOfUnionReq();
        // Buff ids are narrowed to UInt16 for the request, so the int passed in must fit that
        // range.
        req.buffID = (UInt16)buffID;
        req.unionID = m_myUnionInfo.simpleInfo.unionID;
        NetworkProxy.SendMsg(req);
    }

    private void HandleOnActivityBuffOfUnionReq(int buffID, Boolean isAll)
    {
        CGActivityBuffOfUnionReq req = new CGActivityBuffOfUnionReq();
        req.buffID = (UInt16)buffID;
        req.unionID = m_myUnionInfo.simpleInfo.unionID;
        req.roleUID = MyPlayerInfo.Instance().RoleID;
        // isAll is sent as isAllMember alongside the player's role id.
        req.isAllMember = isAll;
        NetworkProxy.SendMsg(req);
    }

    private void HandleOnLevelUpBuffOfUnionReq(int buffID)
    {
        CGLevelUpBuffOfUnionReq req = new CGLevelUpBuffOfUnionReq();
        req.buffID = (UInt16)buffID;
        req.unionID = m_myUnionInfo.simpleInfo.unionID;
        NetworkProxy.SendMsg(req);
    }

    public void HandleOnBuffInfoOfUnionReq()
    {
        // Public and guarded: it does nothing when the player is not in a union. Its reply starts
        // the union-then-player blessing chain.
        if (m_myUnionInfo != null)
        {
            CGBuffInfoOfUnionReq req = new CGBuffInfoOfUnionReq();
            req.unionID = m_myUnionInfo.simpleInfo.unionID;
            NetworkProxy.SendMsg(req);
        }
    }

    private void HandleOnBuffOfUnionActivityRecordReq()
    {
        CGBuffOfUnionActivityRecordReq req = new CGBuffOfUnionActivityRecordReq();
        req.unionID = m_myUnionInfo.simpleInfo.unionID;
        NetworkProxy.SendMsg(req, false, false);
    }
    #endregion

    /// <summary>
    /// 获取公会祝福影响数据字符串
    /// </summary>
    /// <param name="type">EBuffTypeInUnion</param>
    /// <returns>字符串</returns>
    public string GetUnionBuffEffectStr(EBuffTypeInUnion type)
    {
        string result = string.Empty;
        // Wraps the active effect as a bonus string. For example, an effect of 15 gives "(+15%)".
        // No active buff gives an empty string.
        int buffEffect = GetUnionBuffEffect(type);
        if (buffEffect != 0)
        {
            result = string.Format("({0}{1}%)", '+', buffEffect);
        }
        return result;
    }

    public string GetUnionBuffEffectFullStr(EBuffTypeInUnion type)
    {
        string result = string.Empty;
        // Builds name, level and effect from the active config. For example, a level-3 config with
        // effect 15 gives its name followed by "Lv3 +15%". No active buff gives an empty string.
        UnionBlessingConfig cfg = GetUnionBuffCfgActive(type);
        if (cfg != null)
        {
            result = string.Format("{0}Lv{1} +{2}%", cfg.Benediction_Name, cfg.Benediction_Lv, cfg.Effect);
        }
        return result;
    }

    public int GetUnionBuffEffect(EBuffTypeInUnion type)
    {
        UnionBlessingConfig cfg = GetUnionBuffCfgActive(type);
        if (cfg != null)
        {
            return (int)cfg.Effect;
        }
        return 0;
    }

    public UnionBlessingConfig GetUnionBuffCfgActive(EBuffTypeInUnion type)
    {
        // A config is returned only for an active buff, and it is looked up by the player-level
        // activeID, not the union research id ubID.
        if (m_ubdDic.ContainsKey(type))
        {
            UnionBlessingData bd = m_ubdDic[type];
            if (bd.IsActive)
            {
                UnionBlessingConfig cfg = UnionBlessingConfigManager.Instance().GetUnionConfigByID(bd.activeID);
                if (cfg != null)
                {
                    return cfg;
                }
            }
        }
        return null;
    }

    /// <summary>
    /// 获取buff的加成效果，百分比连乘
    /// </summary>
    public float GetUnionBuffEffectReal(EBuffTypeInUnion type)
    {
        // For example, an effect of 15 gives 1.15, and two such factors multiplied together give
        // 1.3225. No active buff gives 1.
        return 1 + (GetUnionBuffEffect(type) * 1.0f) / 100.0f;
    }

    /// <summary>
    /// 公会名缓存，键为公会ID，值为公会名
    /// </summary>
    private Dictionary<uint, string> _cacheUnionNames;

    /// <summary>
    /// 按公会ID获取公会名，本地无缓存时向服务器请求
    /// </summary>
    public void GetUnionName(uint unionId, Action<Dictionary<uint, string>> callback)
    {
        // A cache hit calls the callback right away with the whole dictionary. A null callback
        // always falls through to a server request.
        if (_cacheUnionNames != null && _cacheUnionNames.ContainsKey(unionId) && callback != null)
        {
            callback(_cacheUnionNames);
            return;
        }

        // Callbacks build up on the event and are called on every later name reply until
        // ClearGetUnionNameCallback removes them all.
        OnGetUnionNameDelegate += callback;

        NetworkProxy.SendFindUnionNameReq(unionId);
    }

    private event Action<Dictionary<uint, string>> OnGetUnionNameDelegate;

    /// <summary>
    /// 回执数据并设置缓存
    /// </summary>
    void UnionManager_OnFindUnionNameByUnionIDRes(FindUnionNameByUnionIDResStruct[] res)
    {
        if (_cacheUnionNames == null)
        {
            _cacheUnionNames = new Dictionary<uint, string>();
        }

        for (int i = 0; i < res.Length; i++)
        {
            // Existing names are never overwritten, so the first name stored for an id stays in
            // the cache.
            if (!_cacheUnionNames.ContainsKey(res[i].unionID))
            {
                _cacheUnionNames[res[i].unionID] = res[i].unionName;
            }
        }

        if (OnGetUnionNameDelegate != null)
        {
            // Every registered callback gets the full cache, not just the ids in this reply.
            OnGetUnionNameDelegate(_cacheUnionNames);
        }
    }

    /// <summary>
    /// 清理获取公会名字时的回调
    /// </summary>
    public void ClearGetUnionNameCallback()
    {
        // Removes every pending name callback at once, including ones whose reply has not arrived
        // yet.
        OnGetUnionNameDelegate = null;
    }
}
