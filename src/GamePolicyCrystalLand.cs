/*
 * Runs the crystal-gathering battle mode: it spawns players and crystals, assigns team IDs from
 * each player's PVP mode and union, and keeps friend/enemy arrows, HUD frames and gather states in
 * step with server messages. OnEnter subscribes the six event handlers, resets the team counter
 * and builds the crystals from CrystalLandInfo, and OnExit unsubscribes the same handlers and
 * clears the gatherable registry. Player creation callbacks route through _AssignTeamID and then
 * _CreatePVPArrowAndHUD, which colours each actor against the local player's team. Player-info
 * messages drive gathering states and mode switches, and union names are fetched on demand and
 * cached in a static table.
 */
using UnityEngine;
using System.Collections.Generic;


public class GamePolicyCrystalLand : GamePolicyBase
{

    public const string PVP_ARROW_NAME = "PVP_ARROW";
    List<stLine> m_listLine = new List<stLine>();
    
    /// <summary>
    /// Maps each union to the one team ID handed out for it, so every member of a union lands on
    /// the same team; cleared on each OnEnter.
    /// </summary>
    Dictionary<uint/*UnionID*/, int/*TeamID*/> m_dictUnionTeam = new Dictionary<uint, int>();
    /// <summary>
    /// Next free team ID. It starts at 2 because team 1 is what _AssignTeamID returns for the
    /// no-PVP mode, so the counted teams never collide with it.
    /// </summary>
    int m_iMaxTeamID = 2;
    /// <summary>
    /// Actors whose union name was requested from the server but not yet received, paired with the
    /// PlayerInfo to use when the reply arrives.
    /// </summary>
    Dictionary<Actor, PlayerInfo> m_dictNoUnionNameActor = new Dictionary<Actor, PlayerInfo>();
    /// <summary>
    /// Scratch list for entries to drop from m_dictNoUnionNameActor, because that dictionary cannot
    /// be changed while it is being enumerated.
    /// </summary>
    List<Actor> m_listToRemoveFromNoUnionName = new List<Actor>();

    public GamePolicyCrystalLand(LevelConfig cfg) : base(cfg)
    {
    }
    static public List<GatherableItem> m_GatherItem = null;
    /// <summary>
    /// Union ID to name cache. It is static and OnExit does not clear it, so names fetched in one
    /// session are reused in later ones.
    /// </summary>
    static Dictionary<uint, string> ms_dictUnionName = new Dictionary<uint, string>();
    public override void OnEnter()
    {
        base.OnEnter();

        GamePlayEvent.Instance().OnCrystalGatherCrystalInfo += GamePolicyCrystalLand_OnCrystalGatherCrystalInfo;
        GamePlayEvent.Instance().OnCrystalGatherPlayerInfo += GamePolicyCrystalLand_OnCrystalGatherPlayerInfo;
        GUIGlobalEventHandler.Instance().OnStartCollectCrystalLandInBattleDelegate += GamePolicyCrystalLand_OnStartCollectCrystalLandInBattleDelegate;
        GUIGlobalEventHandler.Instance().OnCrystalLandInBattleChangeModeDelegate += GamePolicyCrystalLand_OnCrystalLandInBattleChangeModeDelegate;
        GlobalEvent.Instance().OnFindUnionNameByUnionIDRes += GamePolicyCrystalLand_OnFindUnionNameByUnionIDRes;
		GamePlayEvent.Instance().OnWorldBossIssueSkill += HandleOnCrystalGatherBossIssueSkill;

        // Team assignment restarts for this session, so union-to-team mappings from a previous
        // visit do not carry over.
        m_dictUnionTeam.Clear();
        m_iMaxTeamID = 2;

        // The local player starts in union mode before any actor is created, so the first
        // _AssignTeamID call for the local player uses the union branch.
        MyPlayerInfo.Instance().PVPMode = ECrystalGatherMode.ECGM_UNION;
        _CreateCrystals();
    }

	/// <summary>
	/// Makes a boss actor cast when the server says so; the slot number is passed straight through
	/// as the skill ID, and unknown actor IDs are ignored.
	/// </summary>
	void HandleOnCrystalGatherBossIssueSkill(uint uiActorID, uint uiSkillSlot)
	{
		Actor kActor = ActorManager.Instance().FindActor(uiActorID);
		if(!kActor)
		{
			return;
		}
		UseSkillParam param= new UseSkillParam(-1, null, 0, true);
		param.iSkillID = (int)uiSkillSlot;
		kActor.ChangeState(EActorState.Skill, param);
	}

	protected override void _ShowMainUI()
    {
        ComponentSingleton<MainBattleUI>.Ins.Show();
        ComponentSingleton<MainBattleUI>.Ins.SetCityOrBattle(MainBattleUI.E_MainUIType.CrystalLand);

        ComponentSingleton<BattleHUDUI>.Ins.Show();

        GUIGlobalEvent.Instance().SetAutoBtnState(false, GameInfo.Instance().AutoFightType);

        // The three line entries are built from string-table entries and start as Empty; the
        // player's current line is picked from this list below.
        m_listLine.Add(new stLine(1, GUIHelper.ParseStringTable(1050084), ELineState.Empty));
        m_listLine.Add(new stLine(2, GUIHelper.ParseStringTable(1050085), ELineState.Empty));
        m_listLine.Add(new stLine(3, GUIHelper.ParseStringTable(1050086), ELineState.Empty));

        GUIGlobalEvent.Instance().SetCrystalLandLeftTime((int)MyPlayerInfo.Instance().CrystalGatherLeftTimes);
        // Clamps the server line number to the list's range, so a value of 0 selects the first
        // entry and 5 selects the third, and the index below never leaves the list.
        int iPlayerLine = (int)Mathf.Clamp(MyPlayerInfo.Instance().Line, 1, m_listLine.Count);
        GUIGlobalEvent.Instance().SetCrystalLandInfo(m_listLine, m_listLine[iPlayerLine-1]);
    }

    public override void SpawnLoalPlayer()
    {
        // Picks one of the first six entry points at random, so LevelConfig.Entry must hold at
        // least six positions; the facing always uses the first yaw value.
        int entryIdx = UnityEngine.Random.Range(0, 6);
        ActorHelper.CreateLocalPlayer(MyPlayerInfo.Instance().ID, m_LevelConfig.Entry[entryIdx], Quaternion.AngleAxis(m_LevelConfig.EntryYaw[0], Vector3.up), "LocalPlayer");
    }


    public override void SpawnRemotePlayers()
    {
        // Players flagged as having left are skipped; robots get the AI prefab name, everyone else
        // the plain remote one, each at a random one of six entry points.
        foreach (var playerInfo in PlayerInfoManager.Instance().Dict.Values)
        {
            if (playerInfo.IsLeaved)
            {
                if (Logger.ms_bEnabled)
                    Logger.Log("Player is leave:" + playerInfo.ID);

                continue;
            }

			if(Logger.ms_bEnabled)
                   Logger.Log("Spawn remote player:" + playerInfo.ID);
            
            int entryIdx = UnityEngine.Random.Range(0, 6);
            ActorHelper.CreateRemotePlayer(playerInfo.ID, m_LevelConfig.Entry[entryIdx], Quaternion.identity, playerInfo.IsRobot ? "AIRemotePlayer" : "RemotePlayer",null);
        }
    }

    public override void OnLocalPlayerCreated(Actor actor, int iTeamID = -1)
    {
        // The incoming iTeamID is ignored and recomputed from the local player's PVP mode and
        // union before the base class applies it.
        iTeamID = _AssignTeamID(actor, MyPlayerInfo.Instance());

        base.OnLocalPlayerCreated(actor, iTeamID);

        _CreatePVPArrowAndHUD(actor, MyPlayerInfo.Instance());
    }

    public override void OnPlayerVariantCreated(Actor actor, int iTeamID = -1)
    {
        // Variants of the local player take the team that _AssignTeamID computes from the local
        // player's info; in ECGM_ANY mode each call hands out a fresh ID.
        iTeamID = _AssignTeamID(actor, MyPlayerInfo.Instance());

        base.OnPlayerVariantCreated(actor, iTeamID);

        _CreatePVPArrowAndHUD(actor, MyPlayerInfo.Instance());
    }

    public override void OnRemoteVariantCreated(Actor actor, int iTeamID = -1)
    {
        RemotePlayer remote = actor as RemotePlayer;
        if (remote == null)
            return;

        // A non-clone takes its team from its own PlayerInfo; a clone copies its master's TeamID
        // so it fights on the master's side.
        if (actor.CloneMaster == null)
        {
            PlayerInfo info = PlayerInfoManager.Instance().GetPlayerInfo(actor.ID);
            // If the player is unknown or has left, the new actor is destroyed instead of being
            // given a team or HUD.
            if (info == null || info.IsLeaved == true)
            {
                MonoHelper.Destroy(remote.gameObject, 1);
                return;
            }

            iTeamID = _AssignTeamID(actor, info);

            base.OnRemoteVariantCreated(actor, iTeamID);

            _CreatePVPArrowAndHUD(actor, info);
        }
        else
        {
            // The master's info comes from MyPlayerInfo when the master is the local player, since
            // that player is looked up there rather than in PlayerInfoManager.
            PlayerInfo masterInfo = MyPlayerInfo.Instance();
            if (actor.CloneMaster.ID != MyPlayerInfo.Instance().ID)
            {
                masterInfo = PlayerInfoManager.Instance().GetPlayerInfo(actor.CloneMaster.ID);
            }

            if (masterInfo == null || masterInfo.IsLeaved == true)
            {
                GameObject.DestroyImmediate(actor.gameObject);
                return;
            }

            base.OnRemoteVariantCreated(actor, actor.CloneMaster.ActorData.TeamID);

            _CreatePVPArrowAndHUD(actor, masterInfo);
        }
    }

    public override void OnRemotePlayerCreated(Actor actor, int iTeamID = -1)
    {
        RemotePlayer remote = actor as RemotePlayer;
        if (remote == null)
            return;

        // Same flow as OnRemoteVariantCreated: own team for real players, master's team for
        // clones, and removal when the owning player is missing or has left.
        if (actor.CloneMaster == null)
        {
            PlayerInfo info = PlayerInfoManager.Instance().GetPlayerInfo(actor.ID);
            if (info == null || info.IsLeaved == true)
            {
                MonoHelper.Destroy(remote.gameObject, 1);
                return;
            }

            iTeamID = _AssignTeamID(actor, info);

            base.OnRemotePlayerCreated(actor, iTeamID);

            _CreatePVPArrowAndHUD(actor, info);
        }
        else
        {
            PlayerInfo masterInfo = MyPlayerInfo.Instance();
            if (actor.CloneMaster.ID != MyPlayerInfo.Instance().ID)
            {
                masterInfo = PlayerInfoManager.Instance().GetPlayerInfo(actor.CloneMaster.ID);
            }

            if (masterInfo == null || masterInfo.IsLeaved == true)
            {
                GameObject.DestroyImmediate(actor.gameObject);
                return;
            }

            base.OnRemotePlayerCreated(actor, actor.CloneMaster.ActorData.TeamID);

            _CreatePVPArrowAndHUD(actor, masterInfo);
        }
    }

    /// <summary>
    /// A pet without a master is removed; otherwise it joins its master's team and gets a HUD frame
    /// coloured against the local team.
    /// </summary>
    public override void OnPetInited(Actor actor)
    {
        Pet pet = actor as Pet;
        if (pet.Master == null)
        {
            ActorManager.Instance().RemovePet(pet.ID, true);
            return;
        }

        pet.ActorData.TeamID = pet.Master.ActorData.TeamID;
        _CreatePetHUD(pet);
    }
    
    static void _CreatePetHUD(Pet pet)
    {
        LocalPlayer localPlayer = ActorManager.Instance().LocalPlayer;
        // Falls back to team 1 when there is no local player, so colouring still resolves to
        // friend or enemy.
        int localTeamID = 1;
        if (localPlayer)
        {
            localTeamID = localPlayer.ActorData.TeamID;
        }

        bool isEnemy = pet.ActorData.TeamID == localTeamID ? false : true;
            // Pets of the local player are always shown as friends, whatever their team ID.
            if (pet.Master.PlayerType == EPlayerType.Local)
                isEnemy = false;

        GUIGlobalEvent.Instance().AddBattleHUD(Camera.main,
                                                pet.HeadTransform,
                                                pet.ID,
                                                isEnemy ? BattleHUDUI.E_HUDColor_Type.Red : BattleHUDUI.E_HUDColor_Type.Blue,
                                                BattleHUDUI.E_HUDFrame_Type.Pet,
                                                pet.PetCfg.name);
    }

    /// <summary>
    /// Builds the team-coloured arrow and HUD frame for a player and asks for the union name if it
    /// is not cached. It is called again after mode changes, so it first removes any arrow it made
    /// earlier.
    /// </summary>
    void _CreatePVPArrowAndHUD(Actor actor, PlayerInfo info)
    {
        // An old arrow is found by its fixed child name and returned to the VFX pool if it is a
        // pooled effect, or destroyed otherwise, so repeated calls do not stack arrows.
        Transform arrowtrans = actor.Transform.FindChild(PVP_ARROW_NAME);
        if (arrowtrans)
        {
            VFX exvfx = arrowtrans.GetComponent<VFX>();
            if (exvfx)
                TSingleton<VFXPool>.Instance().ReleaseVFX(exvfx, false);
            else
                GameObject.DestroyImmediate(arrowtrans.gameObject);
        }

        LocalPlayer localPlayer = ActorManager.Instance().LocalPlayer;
        int localTeamID = 1;
        if (localPlayer)
        {
            localTeamID = localPlayer.ActorData.TeamID;
        }

        string arrowPath = "Prefabs/VFX/common/pvp_jiantou_blue";
        bool isFriend = true;
        // Friend or enemy is decided only by comparing team IDs with the local player's team, so
        // the result changes whenever either side's team changes.
        if (actor.ActorData.TeamID != localTeamID)
        {
            arrowPath = "Prefabs/VFX/common/pvp_jiantou_red";
            isFriend = false;
        }

        // The arrow lives for float.MaxValue seconds and is parented to the actor so it follows
        // it; its name lets the next call find and replace it.
        VFX arrow = BattleHelper.PlayVFX(arrowPath, float.MaxValue, actor.Position, actor.Rotation);
        if (arrow != null)
        {
            arrow.Transform.parent = actor.transform;
            arrow.gameObject.name = PVP_ARROW_NAME;
        }

        GUIGlobalEvent.Instance().AddBattleHUD(Camera.main,
                                                actor.HeadTransform,
                                                actor.ID,
                                                isFriend ? BattleHUDUI.E_HUDColor_Type.Blue : BattleHUDUI.E_HUDColor_Type.Red,
                                                BattleHUDUI.E_HUDFrame_Type.Player,
                                                string.Empty);

        string unionName = string.Empty;
        // A union ID of 0 means no union and needs no name. For an uncached union a request is
        // sent and the actor is queued, so the tag is refreshed when the reply comes in.
        if (info.UnionID > 0)
        {
            if (ms_dictUnionName.ContainsKey(info.UnionID))
            {
                unionName = ms_dictUnionName[info.UnionID];
            }
            else
            {
                NetworkProxy.SendFindUnionNameReq(info.UnionID);
                m_dictNoUnionNameActor[actor] = info;
            }
        }

        GUIGlobalEvent.Instance().SetAddPlayerCrystalTag(actor.HeadTransform, info.PVPMode);

        // The player's pet, if any, has its HUD rebuilt too, since its colour depends on the same
        // team comparison.
        Pet pet = ActorManager.Instance().GetPetByMaster(actor);
        if (pet)
        {
            _CreatePetHUD(pet);
        }
    }

    /// <summary>
    /// Turns a player's PVP mode into a team ID. For example, starting from 2, a member of union 7
    /// gets 2, a member of union 9 gets 3, a player without a union gets 4, and the next member of
    /// union 7 gets 2 again.
    /// </summary>
    int _AssignTeamID(Actor actor, PlayerInfo info)
    {
        // Peaceful players all share team 1, so they count as friends of each other.
        if (info.PVPMode == ECrystalGatherMode.ECGM_NONE)
        {
            return 1;
        }
        else if (info.PVPMode == ECrystalGatherMode.ECGM_UNION)
        {
            if (info.UnionID == 0)
            {
                // A player with no union in union mode gets a team of their own, so no one else
                // counts as their friend.
                return m_iMaxTeamID++;
            }
            else
            {
                if (m_dictUnionTeam.ContainsKey(info.UnionID))
                {
                    return m_dictUnionTeam[info.UnionID];
                }
                else
                {
                    int iTeamID = m_iMaxTeamID++;
                    m_dictUnionTeam[info.UnionID] = iTeamID;

                    return iTeamID;
                }
            }
        }
        else if (info.PVPMode == ECrystalGatherMode.ECGM_ANY)
        {
            // In free-for-all mode every call takes a new ID, so each player ends up alone on a
            // team.
            return m_iMaxTeamID++;
        }

        // Any other mode value yields -1.
        return -1;
    }

    /// <summary>
    /// Reasons 0 and 1 create crystals (creation skips IDs already present) and reason 2 destroys
    /// the listed crystals; only the first validEleNum entries of the array are read.
    /// </summary>
    void GamePolicyCrystalLand_OnCrystalGatherCrystalInfo(GCCrystalGatherCrystalInfo msg)
    {
        for (int i = 0; i < msg.validEleNum; ++i)
        {
            CrystalGatherCrystalInfo info = msg.crystalArray[i];
            if (msg.notiReason == 1 || msg.notiReason == 0)
            {
                _CreateCrystal(info);
            }
            else if (msg.notiReason == 2)
            {
                // Unknown crystal IDs and registry entries whose object is already gone are
                // skipped.
                if (GatherableItem.ms_dictGatherableItems.ContainsKey(info.crystalInsID))
                {
                    GatherableItem item = GatherableItem.ms_dictGatherableItems[info.crystalInsID];
                    if (item)
                    {
                        item.DestroyMe();
                    }
                }
            }
        }
    }

    void GamePolicyCrystalLand_OnCrystalGatherPlayerInfo(GCCrystalGatherPlayerInfo msg)
    {
        // Applies a server update for one player: the gather state first, then a possible PVP mode
        // change with team reassignment, and finally the remaining gather count. Unknown actors
        // skip the state part, but the player's info is still updated.
        Actor actor = ActorManager.Instance().FindActor(msg.playerCrystalGatherInfo.playerID);
        if (actor)
        {
            // A target ID of 0 means the player has no gather target, which is handled in the else
            // branch below.
            if (msg.playerCrystalGatherInfo.crystalGatherTgtID != 0)
            {
                GatherableItem item = null;
                GatherableItem.ms_dictGatherableItems.TryGetValue(msg.playerCrystalGatherInfo.crystalGatherTgtID, out item);

                if (msg.notiReason == 1)        //gather
                {
                    // item comes from TryGetValue and may be null here, in which case the actor's
                    // own position is used instead of the crystal's.
                    actor.ChangeState(EActorState.Gather, new ActorStateGather.GatherParam(msg.playerCrystalGatherInfo.crystalGatherTgtID, msg.playerCrystalGatherInfo.crystalGatherLeftTick * MathConstant.kThousandthConvertRatio, item ? item.transform.position : actor.Position));

                    // Only the local player sees the countdown on the crystal, and only when the
                    // crystal exists on this client.
                    if (actor.PlayerType == EPlayerType.Local && item)
                    {
                        item.ShowGatherCountDown(msg.playerCrystalGatherInfo.crystalGatherLeftTick * MathConstant.kThousandthConvertRatio);
                    }

                    // Unity's NavMeshAgent treats a lower avoidancePriority as more important, so
                    // a gathering actor (40) is less likely to be pushed aside by moving ones
                    // (50).
                    actor.Locomotion.Agent.avoidancePriority = 40;
                }
                else if (msg.notiReason == 2)        // finish gather
                {
                    actor.ChangeState(EActorState.Move);

                    if (GatherableItem.ms_dictGatherableItems.ContainsKey(msg.playerCrystalGatherInfo.crystalGatherTgtID))
                    {
                        if (item)
                        {
                            item.DestroyMe();
                        }
                    }

                    actor.Locomotion.Agent.avoidancePriority = 50;
                }
				else if(msg.notiReason == 3)		// interupt gather
				{
					actor.ChangeState(EActorState.Move);
					
					if (item)
                    {
                        // The button is hidden and shown again for crystals still available or
                        // being gathered, so it is refreshed; any other state leaves it hidden.
                        if (item.m_state == GatherableItem.EState.GatherAvailable || item.m_state == GatherableItem.EState.IsGathering)
                        {
                            item.ShowGatherButton(false);
                            item.ShowGatherButton(true);
                        }
                        else
                        {
                            item.ShowGatherButton(false);
                        }

                    }
					actor.Locomotion.Agent.avoidancePriority = 50;
				}
            }
            else
            {
                if (actor.State == EActorState.Gather)      // actore is not collecting
                {
                    actor.ChangeState(EActorState.Move);
                }
                actor.Locomotion.Agent.avoidancePriority = 50;
            }
        }

        PlayerInfo info = null;
        if (MyPlayerInfo.Instance().ID == msg.playerCrystalGatherInfo.playerID)
        {
            info = MyPlayerInfo.Instance();

            // The server's line ID is clamped like in _ShowMainUI so the list index stays in
            // range.
            int iLine = (int)msg.playerCrystalGatherInfo.lineID;
            iLine = (int)Mathf.Clamp(iLine, 1, m_listLine.Count);
            GUIGlobalEvent.Instance().SetCrystalLandInfo(m_listLine, m_listLine[iLine-1]);
        }
        else
        {
            info = PlayerInfoManager.Instance().GetPlayerInfo(msg.playerCrystalGatherInfo.playerID);
        }

        // Team and visuals are rebuilt only when the reported mode differs from the stored one.
        // _AssignTeamID never reads its actor argument, so a missing actor still lets the mode be
        // stored.
        if (info != null && info.PVPMode != (ECrystalGatherMode)msg.playerCrystalGatherInfo.gatherMode)
        {
            info.PVPMode = (ECrystalGatherMode)msg.playerCrystalGatherInfo.gatherMode;

            int iTeamID = _AssignTeamID(actor, info);
            if (actor)
            {
                actor.SetTeamID(iTeamID);

                if (actor.PlayerType == EPlayerType.Local)
                {
                    // When the local player changes team, every remote player's friend or enemy
                    // colouring may change, so all of their arrows and HUDs are rebuilt.
                    foreach (RemotePlayer remote in ActorManager.Instance().RemotePlayers.Values)
                    {
                        PlayerInfo remoteinfo = PlayerInfoManager.Instance().GetPlayerInfo(remote.ID);
                        if (remoteinfo != null)
                            _CreatePVPArrowAndHUD(remote, remoteinfo);
                    }

                    // Background music follows the local player's new mode: peaceful, union or
                    // free-for-all.
                    if (info.PVPMode == ECrystalGatherMode.ECGM_NONE)
                    {
                        BattleHelper.PlayBGMusic("crystalpeace");
                    }
                    else if (info.PVPMode == ECrystalGatherMode.ECGM_UNION)
                    {
                        BattleHelper.PlayBGMusic("crystalteam");
                    }
                    else if (info.PVPMode == ECrystalGatherMode.ECGM_ANY)
                    {
                        BattleHelper.PlayBGMusic("crystalwar");
                    }
                }

                _CreatePVPArrowAndHUD(actor, info);
            }
        }

        if (info != null)
        {
            // The remaining gather count is stored for every known player, but only the local
            // player's value is pushed to the UI.
            info.CrystalGatherLeftTimes = msg.playerCrystalGatherInfo.crystalGatherLeftTimes;

            if (info.ID == MyPlayerInfo.Instance().ID)
            {
                GUIGlobalEvent.Instance().SetCrystalLandLeftTime((int)info.CrystalGatherLeftTimes);
            }
        }
    }

    /// <summary>
    /// Only asks the server to switch modes; the local mode actually changes when the server's
    /// player-info message comes back with the new gatherMode.
    /// </summary>
    void GamePolicyCrystalLand_OnCrystalLandInBattleChangeModeDelegate(ECrystalGatherMode obj)
    {
        if (MyPlayerInfo.Instance().PVPMode != obj)
        {
            NetworkProxy.SendSwitchCrystalPVPMode(obj);
        }
    }

    void GamePolicyCrystalLand_OnStartCollectCrystalLandInBattleDelegate(Transform obj)
    {
        // A gather request is only sent while the local player is in the Move state, so taps
        // during skills or an ongoing gather are ignored. The Gather state itself starts only when
        // the server replies.
        if (ActorManager.Instance().LocalPlayer.State != EActorState.Move)
        {
            return;
        }

        GatherableItem item = obj.gameObject.GetComponent<GatherableItem>();
        if (item)
        {
            Actor actor = ActorManager.Instance().LocalPlayer;
            if (actor)
            {
                NetworkProxy.SendGatherCrystalReq(item.ID, actor.Position);
            }
        }
    }

    /// <summary>
    /// Caches each returned union name and refreshes the crystal tag of waiting actors in that
    /// union. A union ID of 0 ends the scan, and entries after it are not read.
    /// </summary>
    void GamePolicyCrystalLand_OnFindUnionNameByUnionIDRes(FindUnionNameByUnionIDResStruct[] res)
    {
        for (int i = 0; i < res.Length; ++i)
        {
            if (res[i].unionID == 0)
                break;

            ms_dictUnionName[res[i].unionID] = res[i].unionName;

            foreach (var kvp in m_dictNoUnionNameActor)
            {
                Actor actor = kvp.Key;
                PlayerInfo info = kvp.Value;

                // Actors that were destroyed, or whose player info is gone or has left, are marked
                // for removal; the others stay queued even after their union's reply.
                if (actor == null || info == null || info.IsLeaved)
                {
                    m_listToRemoveFromNoUnionName.Add(actor);
                }
                else
                {
                    if (res[i].unionID == info.UnionID)
                    {
                        GUIGlobalEvent.Instance().SetAddPlayerCrystalTag(actor.HeadTransform, info.PVPMode);
                    }
                }
            }
        }

        // Removal happens after enumeration because changing the dictionary inside the foreach
        // above would throw.
        for (int i = 0; i < m_listToRemoveFromNoUnionName.Count; ++i)
        {
            Actor actor = m_listToRemoveFromNoUnionName[i];
            m_dictNoUnionNameActor.Remove(actor);
        }

        m_listToRemoveFromNoUnionName.Clear();
    }

    public void _CreateCrystals()
    {
        foreach (CrystalGatherCrystalInfo info in TSingleton<CrystalLandInfo>.Instance().m_dictCrystalInfo.Values)
        {
            _CreateCrystal(info);
        }
    }

    /// <summary>
    /// Spawns one crystal from its server description. Crystal IDs already in
    /// GatherableItem.ms_dictGatherableItems are skipped, so repeated create messages and the
    /// initial build do not duplicate crystals.
    /// </summary>
    static void _CreateCrystal(CrystalGatherCrystalInfo info)
    {
        if (GatherableItem.ms_dictGatherableItems.ContainsKey(info.crystalInsID))
        {
            return;
        }

        ItemConfig config = ItemConfigManager.Instance().GetItemConfigFromCSV(info.crystalTypeID);
        // A missing item config or prefab logs an error and skips this crystal without stopping
        // the others.
        if (config == null)
        {
            Logger.LogError("Failed to find crystalTypeID:" + info.crystalTypeID);
            return;
        }

        UnityEngine.Object prefab = PrefabCache.Instance().LoadPrefab(config.drop_model, E_LOADASSET_TYPE.UNKNOW);
        if (!prefab)
        {
            Logger.LogError("Failed to load prefab:" + config.drop_model);
            return;
        }

        // Server positions are in hundredths of a unit, so an intX of 1250 becomes 12.5; each
        // crystal also gets a random yaw between 0 and 360 degrees.
        Vector3 pos = new Vector3((float)info.dropPos.intX * 0.01f, (float)info.dropPos.intY * 0.01f, (float)info.dropPos.intZ * 0.01f);
        GameObject go = GameObject.Instantiate(prefab, pos, UnityEngine.Quaternion.AngleAxis(Random.Range(0, 360.0f), Vector3.up)) as GameObject;

        GatherableItem gatherItem = go.GetComponent<GatherableItem>();
        // Prefabs lacking a GatherableItem component get one added, so every spawned crystal
        // carries its config and server ID.
        if (gatherItem == null)
        {
            gatherItem = go.AddComponent<GatherableItem>();
        }

        gatherItem.m_Config = config;
        gatherItem.ID = info.crystalInsID;
    }

    void Update()
    {
    }

    public override void OnExit()
    {
        // Removes the same six handlers that OnEnter added, so a later visit does not run them
        // twice.
        GamePlayEvent.Instance().OnCrystalGatherCrystalInfo -= GamePolicyCrystalLand_OnCrystalGatherCrystalInfo;
        GamePlayEvent.Instance().OnCrystalGatherPlayerInfo -= GamePolicyCrystalLand_OnCrystalGatherPlayerInfo;
        GUIGlobalEventHandler.Instance().OnStartCollectCrystalLandInBattleDelegate -= GamePolicyCrystalLand_OnStartCollectCrystalLandInBattleDelegate;
        GUIGlobalEventHandler.Instance().OnCrystalLandInBattleChangeModeDelegate -= GamePolicyCrystalLand_OnCrystalLandInBattleChangeModeDelegate;
        GlobalEvent.Instance().OnFindUnionNameByUnionIDRes -= GamePolicyCrystalLand_OnFindUnionNameByUnionIDRes;
		GamePlayEvent.Instance().OnWorldBossIssueSkill -= HandleOnCrystalGatherBossIssueSkill;


        // Clears the static crystal registry so crystal IDs from this session are not treated as
        // already spawned on the next visit.
        GatherableItem.ms_dictGatherableItems.Clear();
        m_GatherItem = null;
    }
}
