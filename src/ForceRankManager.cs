/*
 * Keeps the data behind the ranking screen: force, level and union lists requested on entry, plus
 * wing, pet, artifact and gold lists requested on demand, and details of the players the user
 * inspects. Server responses arrive through GlobalEvent handlers subscribed in OnEnter. They are
 * stored per page, merged when the last page arrives and pushed to the UI through GUIGlobalEvent,
 * while UI actions arrive through GUIGlobalEventHandler. The local player is spliced into the
 * force and level lists and is identified by the rank value _specilRank. CloseUI clears the caches
 * and calls OnExit, which removes the subscriptions and hides the view.
 */
using System.Collections.Generic;
using UnityEngine;
using System;
public class ForceRankManager : ICommonManager
{
    /// <summary>
    /// Rank value that marks the local player. The entry spliced into the force and level lists
    /// carries it, it is the own rank when the player is not placed, and a first-time self rank
    /// above 100 is replaced by it.
    /// </summary>
    public const uint _specilRank = 998;

    private static ForceRankManager _instance = null;
    /// <summary>
    /// Creates the instance lazily on the first call; the constructor sends a network request, so
    /// that first call has this side effect.
    /// </summary>
    public static ForceRankManager Instance()
    {
        if (_instance == null)
        {
            _instance = new ForceRankManager();
        }
        return _instance;
    }
    /// <summary>
    /// Asks the server for the local player's detail info and subscribes SetMyArtifact, which fills
    /// SignetList and ArtifactData for when the user inspects themself. This subscription is
    /// separate from those made in OnEnter and OnExit does not remove it.
    /// </summary>
    public ForceRankManager()
    {
        //请求玩家output信息
        NetworkProxy.SendMsg(new CGGetFriendDetailInfoReq()
        {
            targetId = MyPlayerInfo.Instance().RoleID
        });
        GlobalEvent.Instance().OnGCGetFriendDetailInfoRstDelegate += SetMyArtifact;
    }
    /// <summary>
    /// Raw force pages keyed by page index; a repeated page index replaces the earlier page.
    /// </summary>
    private Dictionary<int, FightingRankListItem[]> _forceRanks;
    /// <summary>
    /// Merged force list with the local player inserted, capped at 100 entries after insertion;
    /// used for VIP requests and for rank-to-role lookups.
    /// </summary>
    private List<FightingRankListItem> _arrangeForce;

    /// <summary>
    /// Wing, pet, artifact and gold lists keyed by the int value of NewRankListType; each incoming
    /// page is appended to the list for its type.
    /// </summary>
    private Dictionary<int, List<NewRankListItemStruct>> _rankListDic;
    /// <summary>
    /// Local player's own rank per NewRankListType, written by SetNewRankSelf and read by Toggle.
    /// </summary>
    private Dictionary<int, uint> _rankSelfDic;

    private uint artifactForceValue = 0;

    //包含各个系统数据的 信息
    Dictionary<ulong, RemotePlayerInfo> _allRankPlayerInfo;
    /// <summary>
    /// Artifact signet data per role id, stored next to _allRankPlayerInfo by SetFightInfo;
    /// LookForPlayerInfo uses the cache only when both dictionaries hold the role.
    /// </summary>
    Dictionary<ulong, RemotePlayerArtifactSignetList> _allRankPlayerArtifact;


    private Dictionary<int, LevelRankListItem[]> _levelRanks;
    private List<LevelRankListItem> _arrangeLevel;
    /// <summary>
    /// Own positions shown by Toggle: 1-based when placed, _specilRank when not placed, and 0 when
    /// the merged list had no other entries.
    /// </summary>
    private int _forceMeRank;
    private int _levelMeRank;
    private int _unionMeRank;

    /// <summary>
    /// Set once the last force page and the last level page have been merged;
    /// SendPlayerVipInfoTogether waits for both.
    /// </summary>
    private bool _ForceTag;
    private bool _LevelTag;
    /// <summary>
    /// Subscribes all response and UI handlers, then sends the initial requests. Force-target and
    /// level-target detail responses both go to SetFightInfoPlus, which maps the rank back to a
    /// role id using the type passed with the response.
    /// </summary>
    public void OnEnter()
    {
        // 战力的两个消息不变
        GlobalEvent.Instance().OnFightingTargetInfoDelegate += SetFightInfoPlus;
        GlobalEvent.Instance().OnFightingRankListDelegate += SetFightingRankList;
        GlobalEvent.Instance().OnGCMobileNewRankSelfRankRstDelegate += SetNewRankSelf;
        GlobalEvent.Instance().OnGCMobileNewRankListRstDelegate += SetNewRankList;
        GlobalEvent.Instance().OnGCMobileLevelRankListRstDelegate += SetLevelInfo;
        GlobalEvent.Instance().OnGCMobileLevelRankListTargetInfoRstDelegate += SetFightInfoPlus;

        GUIGlobalEventHandler.Instance().OnLookForPlayerInfoDelegate += LookForPlayerInfo;
        GUIGlobalEventHandler.Instance().OnLookForPlayerEquipDelegate += LookForPlayerEquipPlus;
        GUIGlobalEventHandler.Instance().OnCloseForceRankUIDelegate += CloseUI;
        GUIGlobalEventHandler.Instance().OnForceLevelUIToggleDelegate += Toggle;
        GUIGlobalEventHandler.Instance().OnRankDataCheckDelegate += OnRankDataCheck;
        //工会
        GlobalEvent.Instance().OnGCMobileUnionRankListRstDelegate += SetUnionInfo;
        //和信息有关
        GlobalEvent.Instance().OnGCGetFriendDetailInfoRstDelegate += SetRoleInfoDetail;

        SendMsg();
    }
    /// <summary>
    /// Tab the user last chose; list and self-rank responses for other tabs are stored without
    /// refreshing the view.
    /// </summary>
    ForceRankManager.EType _curSelectType = EType.Force;
    /// <summary>
    /// Force, level and union data are requested on entry, so those tabs show at once. Wing, pet,
    /// artifact and gold show only if their list is cached. Otherwise the list is requested, and
    /// SetNewRankList refreshes the tab when the last page arrives and the type is still selected.
    /// </summary>
    void OnRankDataCheck(ForceRankManager.EType type)
    {
        _curSelectType = type;
        bool needShowUI = false;
        //data
        if (type == EType.Wing ||
            type == EType.Pet ||
            type == EType.Artifact||
            type == EType.Gold)
        {
            if (_rankListDic != null &&
                _rankListDic.ContainsKey((int)ConvertSeverType(type)))
            {
                needShowUI = true;
            }
        }
        else
        {
            needShowUI = true;
        }
        if (needShowUI)
        {
            GUIGlobalEvent.Instance().SetRankToggleRefreshDelegate(type);
            Toggle(type);
        }
        else
        {
            NetworkProxy.SendCGMobileNewRankListReq(ConvertSeverType(type));
        }
    }
    /// <summary>
    /// Maps the four on-demand tabs to their server list type; Force, Level and Union fall through
    /// to NewRankListType_Max.
    /// </summary>
    NewRankListType ConvertSeverType(EType type)
    {
        if (type == ForceRankManager.EType.Wing)
        {
            return NewRankListType.NewRankListType_Wing;
        }
        else if (type == ForceRankManager.EType.Pet)
        {
            return NewRankListType.NewRankListType_PetFight;
        }
        else if (type == ForceRankManager.EType.Artifact)
        {
            return NewRankListType.NewRankListType_Artifact;
        }
        else if (type == ForceRankManager.EType.Gold)
        {
            return NewRankListType.NewRankListType_Gold;
        }
        return NewRankListType.NewRankListType_Max;
    }
    /// <summary>
    /// Records the own rank for a list type. A first value above 100 is stored as _specilRank, so
    /// 250 becomes 998; a later value for the same type is stored as given. When the type matches
    /// the selected tab, Toggle refreshes the own-rank display.
    /// </summary>
    void SetNewRankSelf(int type, uint rank, uint rankValue)
    {
        if (_rankSelfDic == null)
        {
            _rankSelfDic = new Dictionary<int, uint>();
        }
        if (_rankSelfDic.ContainsKey(type))
        {
            _rankSelfDic[type] = rank;
        }
        else
        {
            if (rank > 100)
            {
                rank = _specilRank;
            }
            _rankSelfDic.Add(type, rank);
        }
        // For type 5 the rank value is kept as well and returned by GetArtifactForceValue.
        if(type == 5)
        {
            artifactForceValue = rankValue;
        }
        if ((int)ConvertSeverType(_curSelectType) == type)
        {
            Toggle(_curSelectType);
        }
    }
    public uint GetArtifactForceValue()
    {
        return artifactForceValue;
    }
    /// <summary>
    /// Removes the subscriptions made in OnEnter and hides ForceRankUI; CloseUI calls this after
    /// clearing the caches.
    /// </summary>
    public void OnExit()
    {
        GlobalEvent.Instance().OnFightingTargetInfoDelegate -= SetFightInfoPlus;
        GlobalEvent.Instance().OnFightingRankListDelegate -= SetFightingRankList;
        GlobalEvent.Instance().OnGCMobileNewRankListRstDelegate -= SetNewRankList;
        GlobalEvent.Instance().OnGCMobileNewRankSelfRankRstDelegate -= SetNewRankSelf;
        GlobalEvent.Instance().OnGCMobileLevelRankListRstDelegate -= SetLevelInfo;
        GlobalEvent.Instance().OnGCMobileLevelRankListTargetInfoRstDelegate -= SetFightInfoPlus;
        GUIGlobalEventHandler.Instance().OnLookForPlayerInfoDelegate -= LookForPlayerInfo;
        GUIGlobalEventHandler.Instance().OnLookForPlayerEquipDelegate -= LookForPlayerEquipPlus;
        GUIGlobalEventHandler.Instance().OnCloseForceRankUIDelegate -= CloseUI;
        GUIGlobalEventHandler.Instance().OnForceLevelUIToggleDelegate -= Toggle;
    //工会
        GUIGlobalEventHandler.Instance().OnRankDataCheckDelegate -= OnRankDataCheck;
        GlobalEvent.Instance().OnGCMobileUnionRankListRstDelegate -= SetUnionInfo;
        GlobalEvent.Instance().OnGCGetFriendDetailInfoRstDelegate -= SetRoleInfoDetail;
        ComponentSingleton<ForceRankUI>.Ins.Hide(true);
    }
    public void OnReset()
    {
    }
    /// <summary>
    /// Requests the force list, own force rank, level list and union list, then resets both
    /// completion flags so the VIP request waits for the new force and level pages.
    /// </summary>
    private void SendMsg()
    {
        NetworkProxy.SendFightingRankListReq();
        NetworkProxy.SendFightingSelfRankReq();
        NetworkProxy.SendCGMobileLevelRankListReq();
        NetworkProxy.SendCGMobileUnionRankListReq();
        //VIP信息要在这两种数据都请求回来后在统一发送请求
        _ForceTag = false;
        _LevelTag = false;
    }
    /// <summary>
    /// Appends each page to the list for its type, skipping entries whose id is 0. On the last page
    /// it sorts the whole list, requests VIP info for every id in it and publishes the list to the
    /// UI.
    /// </summary>
    void SetNewRankList(int type, int page, NewRankListItemStruct[] items, bool isEnd)
    {
        if (_rankListDic == null)
        {
            _rankListDic = new Dictionary<int, List<NewRankListItemStruct>>();
        }
        List<NewRankListItemStruct> curTypeList = null;
        if (_rankListDic.ContainsKey(type))
        {
            curTypeList = _rankListDic[type];
        }
        else
        {
            curTypeList = new List<NewRankListItemStruct>();
            _rankListDic.Add(type, curTypeList);
        }
        for (int i = 0; i < items.Length; ++i)
        {
            if (items[i].id == 0)
            {
                continue;
            }
            curTypeList.Add(items[i]);
        }
        if (isEnd)
        {
            // Sorts by rank ascending, so rank 1 comes first; List.Sort is not stable, so entries
            // with equal rank may change order.
            curTypeList.Sort(delegate(NewRankListItemStruct a, NewRankListItemStruct b)
            {
                //两个对象比较的结果有三种：大于，等于，小于
                if (a.rank > b.rank)
                {
                    return 1;
                }
                else if (a.rank == b.rank)
                {
                    return 0;
                }
                else
                    return -1;
            });

            List<ulong> ids = new List<ulong>();
            for (int i = 0; i < curTypeList.Count; ++i)
            {
                ids.Add(curTypeList[i].id);
            }
            //请求玩家VIP信息
            VipManager.Instance().RequestPlayerVipInfo(ids.ToArray());
            GUIGlobalEvent.Instance().SetRefreshNewRank(type, curTypeList);
            // Refreshes only the selected tab, so a late response for another tab does not switch
            // the view.
            if ((int)ConvertSeverType(_curSelectType) == type)
            {
                GUIGlobalEvent.Instance().SetRankToggleRefreshDelegate(_curSelectType);
            }
        }    
    }
    /// <summary>
    /// Shows the rank UI and stores pages by index. After the last page it rebuilds _arrangeForce
    /// from all stored entries except the local player and rank-0 entries. It then inserts the
    /// local player before the first entry whose fighting power is not above theirs.
    /// </summary>
    void SetFightingRankList(int iPageIndex, FightingRankListItem[] items, bool isEnd)
    {
        if (!ComponentSingleton<ForceRankUI>.Ins.IsShow)
        {
            ComponentSingleton<ForceRankUI>.Ins.Show();
        }
        if (_forceRanks == null)
        {
            _forceRanks = new Dictionary<int, FightingRankListItem[]>();
        }
        _forceRanks[iPageIndex] = items;
        if (!isEnd)
        {
            return;
        }
        //拼接自己到前1-100名
        MyPlayerInfo info = MyPlayerInfo.Instance();
        // The local entry carries _specilRank as its roleRank, so GetRoleIdByRoleRank finds it
        // when the UI asks about rank 998.
        FightingRankListItem me = new FightingRankListItem();
        me.roleId = info.RoleID;
        me.roleName = info.Name;
        me.roleLevel = (ushort)info.Level;
        me.roleClass = info.getRoleClass(info.RoleID);
        me.FightingCapable = (uint)info.ServerPower;
        me.roleRank = _specilRank;

        if (_arrangeForce == null)
        {
            _arrangeForce = new List<FightingRankListItem>();
        }
        _arrangeForce.Clear();
        // Pages are joined in dictionary enumeration order; the insertion below expects the result
        // ordered by fighting power, highest first.
        foreach (FightingRankListItem[] pageArray in _forceRanks.Values)
        {
            for (int i = 0; i < pageArray.Length; i++)
            {
                FightingRankListItem item = pageArray[i];
                if (item.roleId != info.RoleID && item.roleRank != 0)
                {
                    _arrangeForce.Add(item);
                }
            }
        }
        // With powers 500, 400, 300 and own power 350, the player is inserted at index 2 with own
        // rank 3. If own power is below every entry, nothing is inserted and the rank stays
        // _specilRank.
        _forceMeRank = (int)_specilRank;
        for (int i = 0; i < _arrangeForce.Count; i++)
        {
            if (_arrangeForce[i] != null && me.FightingCapable >= _arrangeForce[i].FightingCapable)
            {
                _forceMeRank = i + 1;
                _arrangeForce.Insert(i, me);
                // Inserting into a full list of 100 drops the last entry to keep the cap.
                if (_arrangeForce.Count > 100)
                {
                    _arrangeForce.RemoveAt(_arrangeForce.Count - 1);
                }
                break;
            }
        }
        // With no other entries the local player becomes the only row, and the own rank is
        // reported as 0.
        if (_arrangeForce.Count == 0)
        {
            _forceMeRank = 0;
            _arrangeForce.Add(me);
        }

        GUIGlobalEvent.Instance().SetRefreshFightingRanks(_arrangeForce);
        // Marks force data complete; VIP info is requested only once level data is complete as
        // well.
        _ForceTag = isEnd;
        //都请求回数据信息之后 请求VIP信息
        SendPlayerVipInfoTogether();
    }
    //点击玩家头像后候调用
    private void LookForPlayerInfo(ulong roleId,uint roleRank, EType type)
    {
        // Uses the cached detail when both info and artifact are held for the role, and requests
        // it otherwise. Force and level details are requested by rank, other types by role id
        // through the friend-detail request, whose reply reaches SetRoleInfoDetail. For the local
        // player (rank _specilRank) the detail is built from local data.
        Dictionary<ulong, RemotePlayerInfo> typeInfos = GetDic(type);
        if (typeInfos == null)
        {
            return;
        }
        // Stored before any request because SetRoleInfoDetail gets neither rank nor type from its
        // response and reads them from here.
        currentLookForRoleRank = roleRank;
        currentLookForType = type;
        if(typeInfos != null && 
            typeInfos.ContainsKey(roleId) &&
            _allRankPlayerArtifact != null &&
            _allRankPlayerArtifact.ContainsKey(roleId)
            )
        {
            SetFightInfo(roleId, roleRank, typeInfos[roleId],
            _allRankPlayerArtifact[roleId], type);
        }
        else
        {

            if (roleRank != _specilRank)
            {
                if (type == EType.Force)
                {
                    NetworkProxy.SendFightingTargetInfoReq(roleRank);
                }
                else if (EType.Level == type)
                {
                    NetworkProxy.SendCGMobileLevelRankListTargetInfoReq(roleRank);
                }
                else
                {
                    NetworkProxy.SendCGGetFriendDetailInfoReq(roleId);
                }

            }
            else
            {
                //自己
                RemotePlayerInfo output = new RemotePlayerInfo();
                // Own display data comes from MyPlayerInfo, the bag and the signet list fetched by
                // the constructor's request; nothing is sent to the server.
                MyPlayerInfo info = MyPlayerInfo.Instance();
                output.wingType = info.wingData.refWingData.wingType;
                output.wingDressID = (ushort)info.SuperWingID;
                output.playerEquip = BagManager.Instance().getAllEquip();
                output.playerRoleJob = (uint)info.JobType;
                output.roleUID = info.RoleID;
                output.titleID = (byte)info.TitleId;
                if (info.guardianData != null &&
                    info.guardianData.refData != null)
                {
                    output.guardianType = info.guardianData.refData.guardianType;
                }
                SetFightInfo(roleRank, roleRank, output, SignetList, type);
            }
        }
    }
    /// <summary>
    /// Used when the UI knows only a rank; does nothing if the rank maps to no role (id 0).
    /// </summary>
    private void LookForPlayerEquipPlus(uint roleRank,EType type)
    {
        ulong roleId = GetRoleIdByRoleRank(roleRank, type);
        if (roleId > 0)
        {
            LookForPlayerEquip(roleId, roleRank, type);
        }
    }
    /// <summary>
    /// Refreshes the equipment and artifact panels for a role. Cached equipment becomes an 8-slot
    /// UIItem array, and for the local player the bag's live equip cells replace it when present.
    /// An uncached local player is built from MyPlayerInfo, BagManager and the stored artifact
    /// data, and an uncached other player gets no refresh.
    /// </summary>
    private void LookForPlayerEquip(ulong roleId, uint roleRank, EType type)
    {
        Dictionary<ulong, RemotePlayerInfo> typeInfos = GetDic(type);
        if (typeInfos == null)
        {
            return;
        }
        if (typeInfos != null && typeInfos.ContainsKey(roleId))
        {
            RemotePlayerInfo info = typeInfos[roleId];
            UIItem[] items = new UIItem[8];
            ItemInMsg_CSharp[] players = info.playerEquip;
            for (int i = 0; i < players.Length; i++)
            {
                items[i] = GenUIItem(players[i], i);
            }
            UIItem[] mine = BagManager.Instance().equipCells;
            //如果是自己的话需要取实时装备
            if (roleRank == _specilRank && mine != null)
            {
                GUIGlobalEvent.Instance().SetRefreshPlayerEquip(info.roleUID, mine, info.guardianType, info.wingType, info.titleID);
            }
            else
            {
                GUIGlobalEvent.Instance().SetRefreshPlayerEquip(info.roleUID, items, info.guardianType, info.wingType, info.titleID);
            }
            // The artifact panel is refreshed only when signet data is cached for the role.
            if (_allRankPlayerArtifact != null && _allRankPlayerArtifact.ContainsKey(roleId))
            {
                GUIGlobalEvent.Instance().SetRefreshArtifact(info.artifactData, _allRankPlayerArtifact[roleId]);
            }
        }
        else if(roleRank == _specilRank)
        {
            //自己
            RemotePlayerInfo output = new RemotePlayerInfo();
            MyPlayerInfo info = MyPlayerInfo.Instance();
            output.wingType = info.wingData.refWingData.wingType;
            output.wingDressID = (ushort)info.SuperWingID;
            output.playerEquip = BagManager.Instance().getAllEquip();
            output.playerRoleJob = (uint)info.JobType;
            output.roleUID = info.RoleID;
            output.titleID = (byte)info.TitleId;
            if (info.guardianData != null &&
                info.guardianData.refData != null)
            {
                output.guardianType = info.guardianData.refData.guardianType;
            }
            output.artifactData = ArtifactData;

            UIItem[] items = new UIItem[8];
            ItemInMsg_CSharp[] players = output.playerEquip;
            for (int i = 0; i < players.Length; i++)
            {
                items[i] = GenUIItem(players[i], i);
            }
            GUIGlobalEvent.Instance().SetRefreshPlayerEquip(output.roleUID, items, output.guardianType, output.wingType, output.titleID);

            GUIGlobalEvent.Instance().SetRefreshArtifact(output.artifactData, SignetList);

        }
    }
    //创建一个战斗力的仅用来显示数据
    private UIItem GenUIItem(ItemInMsg_CSharp item,int idx)
    {
        // Builds a display-only equip item, using the slot index as its position in the EquipBlob
        // bag type.
        return BagManager.Instance().genUIItem(item, 0, (uint)idx, BagType.EquipBlob);
    }
    //关闭按钮
    private void CloseUI()
    {
        // Clears the cached lists, player details and role displays, zeroes the own ranks, then
        // calls OnExit, so reopening needs OnEnter to subscribe and request again.
        if (_forceRanks != null)
        {
            _forceRanks.Clear();
        }
        if (_arrangeForce != null)
        {
            _arrangeForce.Clear();
        }
        if (_allRankPlayerInfo != null)
        {
            _allRankPlayerInfo.Clear();
        }if (_allRankPlayerArtifact != null)
        {
            _allRankPlayerArtifact.Clear();
        }
        if (_levelRanks != null)
        {
            _levelRanks.Clear();
        }
        if (_arrangeLevel != null)
        {
            _arrangeLevel.Clear();
        }
        if( _rankListDic != null)
        {
            _rankListDic.Clear();
        }
        if (_rankSelfDic != null)
        {
            _rankSelfDic.Clear();
        }
        if (roleDisplayS != null)
        {
            for (int i = 0; i < roleDisplayS.Count; i++)
            {
                roleDisplayS[i].Clear();
            }
            roleDisplayS.Clear();
        }
        _levelMeRank = 0;
        _forceMeRank = 0;
        _unionMeRank = 0;
        this.OnExit();

       
    }
    /// <summary>
    /// Handles detail responses that carry a rank. The rank is mapped to a role id through the
    /// merged lists for the given type, and the response is dropped when no role matches.
    /// </summary>
    private void  SetFightInfoPlus(uint roleRank, RemotePlayerInfo info, RemotePlayerArtifactSignetList artifact, EType type)
    {
        ulong roleId= GetRoleIdByRoleRank(roleRank, type);
        if (roleId > 0)
        {
            SetFightInfo(roleId, roleRank, info, artifact, type);
        }
    }
    /// <summary>
    /// Caches detail and artifact data for the role, overwriting any earlier entry, then calls
    /// LookForPlayerEquip, which now finds the cache, to refresh the panels. It also builds a
    /// RoleDisplay from the weapon, head, front, gloves and footwear slots plus wing settings. Each
    /// call adds a new display to roleDisplayS, which CloseUI clears.
    /// </summary>
    private void SetFightInfo(ulong roleId, uint roleRank, RemotePlayerInfo info, RemotePlayerArtifactSignetList artifact, EType type)
    {        
        if (_allRankPlayerInfo == null)
        {
            _allRankPlayerInfo = new Dictionary<ulong, RemotePlayerInfo>();
        }
        if (_allRankPlayerArtifact == null)
        {
            _allRankPlayerArtifact = new Dictionary<ulong, RemotePlayerArtifactSignetList>();
        }
        _allRankPlayerInfo[roleId] = info; 
        _allRankPlayerArtifact[roleId] = artifact;
        LookForPlayerEquip(roleId,roleRank, type);     
        RoleDisplay roleDisplay = new RoleDisplay();
        RoleDisplayConfig displayConfig = new RoleDisplayConfig();
        // playerEquip must hold an entry at each of these EquipType indexes.
        ItemInMsg_CSharp weapon = info.playerEquip[(int)EquipType.weapon];
        displayConfig.weaponID = weapon.itemType;
        displayConfig.weaponLevel = weapon.itemLev;
        ItemInMsg_CSharp head = info.playerEquip[(int)EquipType.head];
        displayConfig.headID = head.itemType;
        displayConfig.headLevel = head.itemLev;
        ItemInMsg_CSharp cloth = info.playerEquip[(int)EquipType.front];
        displayConfig.clothID = cloth.itemType;
        displayConfig.clothLevel = cloth.itemLev;
        ItemInMsg_CSharp gloves = info.playerEquip[(int)EquipType.gloves];
        displayConfig.glovesID = gloves.itemType;
        displayConfig.glovesLevel = gloves.itemLev;
        ItemInMsg_CSharp shoes = info.playerEquip[(int)EquipType.footwear];
        displayConfig.shoesID = shoes.itemType;
        displayConfig.shoesLevel = shoes.itemLev;

        displayConfig.wingID = (int)info.wingType;
        displayConfig.WingDressID = (uint)info.wingDressID;

        roleDisplay.CreateActor((int)info.playerRoleJob + 1, info.roleUID, displayConfig, RoleUI.DisplayType.ForceRank);
        if (roleDisplayS == null)
        {
            roleDisplayS = new List<RoleDisplay>();
        }
        roleDisplayS.Add(roleDisplay);
        
        
    }
    
    //点击等级排行UI
    private void SetLevelInfo(int iPageIndex, LevelRankListItem[] items, bool isEnd)
    {
        // Merges pages like SetFightingRankList, but inserts the local player before the first
        // entry with a lower level, or with the same level and no higher fighting power. With own
        // level 50 and power 1000 against (52, 800), (50, 1200), (50, 900), the player goes in at
        // index 2 with own rank 3.
        if (_levelRanks == null)
        {
            _levelRanks = new Dictionary<int, LevelRankListItem[]>();
        }
        _levelRanks[iPageIndex] = items;
        if (!isEnd)
        {
            return;
        }
        //拼接自己到前1-100名
        MyPlayerInfo info = MyPlayerInfo.Instance();
        LevelRankListItem me = new LevelRankListItem();
        me.roleId = info.RoleID;
        me.roleName = info.Name;
        me.roleLevel = (ushort)info.Level;
        me.roleClass = info.getRoleClass(info.RoleID);
        me.FightingCapable = (uint)info.ServerPower;
        me.roleRank = _specilRank;


        if (_arrangeLevel == null)
        {
            _arrangeLevel = new List<LevelRankListItem>();
        }
        _arrangeLevel.Clear();
        foreach (LevelRankListItem[] pageArray in _levelRanks.Values)
        {
            for (int i = 0; i < pageArray.Length; i++)
            {
                LevelRankListItem item = pageArray[i];
                if (item.roleId != info.RoleID && item.roleRank != 0)
                {
                    _arrangeLevel.Add(item);
                }
            }
        }
        _levelMeRank = (int)_specilRank;
        for (int i = 0; i < _arrangeLevel.Count; i++)
        {
            bool levelUpMe = me.roleLevel > _arrangeLevel[i].roleLevel;
            bool levelEqualBut = me.roleLevel == _arrangeLevel[i].roleLevel;
            bool numMoreMe = me.FightingCapable >= _arrangeLevel[i].FightingCapable;
            if (_arrangeLevel[i] != null)
            {
                if (levelUpMe || (levelEqualBut && numMoreMe))
                {
                    _levelMeRank = i + 1;
                    _arrangeLevel.Insert(i, me);
                    if (_arrangeLevel.Count > 100)
                    {
                        _arrangeLevel.RemoveAt(_arrangeLevel.Count - 1);
                    }
                    break;
                }
            }
        }
        if (_arrangeLevel.Count == 0)
        {
            _levelMeRank = 0;
            _arrangeLevel.Add(me);
        }

        GUIGlobalEvent.Instance().SetRefreshLevelRank(_arrangeLevel);
        // Marks level data complete for the combined VIP request.
        _LevelTag = isEnd;
        //都请求回数据信息之后 请求VIP信息
        SendPlayerVipInfoTogether();
    }

    /// <summary>
    /// Union pages keyed by page index and their merged list; the local union is not inserted here
    /// but found by its id.
    /// </summary>
    Dictionary<int, UnionRankListItem[]> _unionRanks;
    List<UnionRankListItem> _arrangeUnion;
    /// <summary>
    /// Filled by SetMyArtifact from the constructor's detail request; used when the local player
    /// inspects themself.
    /// </summary>
    public RemotePlayerArtifactSignetList SignetList { get; private set; }

    public RemotePlayerArtifactData ArtifactData { get; private set; }

    /// <summary>
    /// Role displays created by SetFightInfo and cleared in CloseUI.
    /// </summary>
    private List<RoleDisplay> roleDisplayS;
    /// <summary>
    /// Tab and rank of the last inspected player, read by SetRoleInfoDetail.
    /// </summary>
    private EType currentLookForType;
    private uint currentLookForRoleRank;

    /// <summary>
    /// Ignores the type and returns the single shared info dictionary, created on first use, so it
    /// never returns null.
    /// </summary>
    private Dictionary<ulong, RemotePlayerInfo> GetDic(EType type)
    {
        if (_allRankPlayerInfo == null)
        {
            _allRankPlayerInfo = new Dictionary<ulong, RemotePlayerInfo>();
        }
        return _allRankPlayerInfo;
    }

    /// <summary>
    /// Sends the own rank for the chosen tab to the UI. For wing, pet, artifact and gold nothing is
    /// sent until SetNewRankSelf has stored that type.
    /// </summary>
    private void Toggle(ForceRankManager.EType obj)
    {
        if (obj == ForceRankManager.EType.Force)
        {
            GUIGlobalEvent.Instance().SetShowSelfInfo(_forceMeRank, EType.Force);
        }
        else if (EType.Level == obj)
        {
            GUIGlobalEvent.Instance().SetShowSelfInfo(_levelMeRank, EType.Level);
        }
        else if (ForceRankManager.EType.Union == obj)
        {
            GUIGlobalEvent.Instance().SetShowSelfUnion(_unionMeRank);
        }
        else if (obj == ForceRankManager.EType.Wing)
        {
            if(_rankSelfDic != null &&
                _rankSelfDic.ContainsKey((int)NewRankListType.NewRankListType_Wing))
            GUIGlobalEvent.Instance().SetShowSelfInfo((int)_rankSelfDic[(int)NewRankListType.NewRankListType_Wing], EType.Wing);
        }
        else if (obj == ForceRankManager.EType.Pet)
        {
            if (_rankSelfDic != null &&
                _rankSelfDic.ContainsKey((int)NewRankListType.NewRankListType_PetFight))
            GUIGlobalEvent.Instance().SetShowSelfInfo((int)_rankSelfDic[(int)NewRankListType.NewRankListType_PetFight], EType.Pet);
        }
        else if (obj == ForceRankManager.EType.Artifact)
        {
            if (_rankSelfDic != null &&
                _rankSelfDic.ContainsKey((int)NewRankListType.NewRankListType_Artifact))
            GUIGlobalEvent.Instance().SetShowSelfInfo((int)_rankSelfDic[(int)NewRankListType.NewRankListType_Artifact], EType.Artifact);
        }else if( obj == ForceRankManager.EType.Gold)
        {
            if (_rankSelfDic != null &&
                _rankSelfDic.ContainsKey((int)NewRankListType.NewRankListType_Gold))
                GUIGlobalEvent.Instance().SetShowSelfInfo((int)_rankSelfDic[(int)NewRankListType.NewRankListType_Gold], EType.Gold);

        }
    }

    //获取玩家ID
    private ulong GetRoleIdByRoleRank(uint roleRank, EType type)
    {
        // Returns 0 when no role matches, and callers treat 0 as not found. Force and level search
        // the merged lists by roleRank, and the on-demand types search their cached list by rank.
        // Union matches no branch and always yields 0.
        ulong roleId = 0;
        if (type == EType.Force)
        {
            if (_arrangeForce == null)
            {
                return roleId;
            }
            FightingRankListItem item = _arrangeForce.Find(x => x.roleRank == roleRank);
            if (item == null)
            {
               return roleId;
            }
            roleId = item.roleId;
        }
        else if (type == EType.Level)
        {
            if (_arrangeLevel == null)
            {
                return roleId;
            }
            LevelRankListItem item = _arrangeLevel.Find(x => x.roleRank == roleRank);
            if (item == null)
            {
                return roleId;
            }
            roleId = item.roleId;
        } else
        {
            List<NewRankListItemStruct> typeItems = null;
            if (type == EType.Wing)
            {
                typeItems = _rankListDic[(int)NewRankListType.NewRankListType_Wing];
            }
            else if (type == EType.Pet)
            {
                typeItems = _rankListDic[(int)NewRankListType.NewRankListType_PetFight];
            }
            else if (type == EType.Artifact)
            {
                typeItems = _rankListDic[
                    (int)NewRankListType.NewRankListType_Artifact];
            } else if (type == EType.Gold)
            {
                typeItems = _rankListDic[(int)NewRankListType.NewRankListType_Gold];
            }
            if( typeItems != null)
            {
                NewRankListItemStruct item = typeItems.Find(x => x.rank == roleRank);
                if (item == null)
                {
                    return roleId;
                }
                roleId = item.id;
            }
        }
        return roleId;
    }
    //发送玩家VIP信息
    private void SendPlayerVipInfoTogether()
    {
        // Runs only after both force and level lists have been merged since the last SendMsg. It
        // merges ids from both lists, skipping zero ids and duplicates, so a player in both lists
        // is requested once.
        if (_ForceTag && _LevelTag)
        {
            List<ulong> roleIds = new List<ulong>();
            if (_arrangeForce != null)
            {
                for (int i = 0; i < _arrangeForce.Count; i++)
                {
                    FightingRankListItem rank = _arrangeForce[i];
                    if (rank != null && rank.roleId != 0 && !roleIds.Contains(rank.roleId))
                    {
                        roleIds.Add(rank.roleId);
                    }
                }
            }
            if (_arrangeLevel != null)
            {
                for (int i = 0; i < _arrangeLevel.Count; i++)
                {
                    LevelRankListItem rank = _arrangeLevel[i];
                    if (rank != null && rank.roleId != 0 && !roleIds.Contains(rank.roleId))
                    {
                        roleIds.Add(rank.roleId);
                    }
                }
            }
            VipManager.Instance().RequestPlayerVipInfo(roleIds.ToArray());
        }
    }
    /// <summary>
    /// Stores union pages by index. After the last page it merges entries with a non-zero union id
    /// and takes the own union rank from the entry matching UnionManager's union id, keeping
    /// _specilRank when none matches.
    /// </summary>
    void SetUnionInfo(int iPageIndex, UnionRankListItem[] items, bool isEnd)
    {
        if (_unionRanks == null)
        {
            _unionRanks = new Dictionary<int, UnionRankListItem[]>();
        }
        _unionRanks[iPageIndex] = items;
        if (!isEnd)
        {
            return;
        }
        if(_arrangeUnion == null)
        {
            _arrangeUnion = new List<UnionRankListItem>();
        }
        _arrangeUnion.Clear();
        _unionMeRank = (int)_specilRank;
        foreach (UnionRankListItem[] pageArray in _unionRanks.Values)
        {
            for (int i = 0; i < pageArray.Length; i++)
            {
                UnionRankListItem item = pageArray[i];
                if (item != null && item.unionID != 0)
                {
                    if(
                        item.unionID == UnionManager.Instance().GetUnionID()
                        )
                    {
                        this._unionMeRank = (int)item.unionRank;
                    }
                    _arrangeUnion.Add(item);
                }
                
            }
        }
        GUIGlobalEvent.Instance().SetRefreshUnionRank(_arrangeUnion);
    }

    /// <summary>
    /// Completes a friend-detail request from LookForPlayerInfo using the rank and tab stored
    /// there, since this response carries neither.
    /// </summary>
    private void SetRoleInfoDetail(RemotePlayerInfo arg1, RemotePlayerArtifactSignetList arg2)
    {
        //设置角色基本信息
        SetFightInfo(arg1.roleUID, currentLookForRoleRank, arg1, arg2, currentLookForType);
    }
    //重新赋值
    private void SetMyArtifact(RemotePlayerInfo arg1, RemotePlayerArtifactSignetList arg2)
    {
        // Accepts only the local player's detail, so replies for inspected players do not
        // overwrite SignetList and ArtifactData.
        if (arg1.roleUID == MyPlayerInfo.Instance().RoleID)
        {
            SignetList = arg2;
            ArtifactData = arg1.artifactData;
        }
    }

    /// <summary>
    /// Tab kinds: Force, Level and Union are loaded on entry, while Wing, Pet, Artifact and Gold
    /// are loaded on demand through NewRankListType.
    /// </summary>
    public enum EType
    {
        Force = 0,
        Level = 1,
        Union = 2,
        Wing = 3,
        Pet = 4,
        Artifact = 5,
        Gold = 6,
    }
}
