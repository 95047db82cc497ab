/*
 * Runs the city game mode. On entering, it subscribes to global GUI events, and on exit it
 * unsubscribes. Those handlers pause or resume the local player's input around modal menus and
 * chat, and re-sync the wing, pet and guardian after menus change. It spawns the local player at
 * the first entry point and spawns remote city players in staggered coroutines, cycling through
 * the entry points. SpawnRemotePlayers sets m_iRemoteCount, and Update and OnPlayerInited compare
 * it with the number of registered remote players to decide when loading is done: they hide the
 * loading screen and, in low-memory mode, release animation asset bundles.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

/// <summary>
///  小城玩法。
/// </summary>
public class GamePolicyCity : GamePolicyBase
{

    float m_fRemoteSpawnElapsed;

    /// <summary>
    /// Lets Update hide the UI loading screen only once per entry. OnEnter sets it back to true,
    /// and it is cleared after each hide.
    /// </summary>
    bool m_bHideOnce = true;

    /// <summary>
    /// Expected number of remote players. It stays -1 until SpawnRemotePlayers runs, and a
    /// collection Count can never be -1, so the "all remote players registered" checks cannot pass
    /// before spawning starts. It is set to 0 when remote players are hidden.
    /// </summary>
    int m_iRemoteCount = -1;

    /// <summary>
    /// Together with m_fOuterRadius, this gives the distance range from the world origin used by
    /// _RandomPosition (3 to 10 by default).
    /// </summary>
    float m_fInnerRadius = 3f;

    float m_fOuterRadius = 10f;

    public GamePolicyCity(LevelConfig cfg)
        : base(cfg)
    {
    }

    /// <summary>
    /// Every subscription made here is removed in OnExit. Without that, the singleton event handler
    /// would keep a reference to this policy and its handlers would still run after the city is
    /// left.
    /// </summary>
    public override void OnEnter()
    {
        base.OnEnter();

        GUIGlobalEventHandler.Instance().OnOpenMenuAndStopPlayerMoving += HandleOnOpenMenuAndStopPlayerMoving;
        GUIGlobalEventHandler.Instance().OnRevieceCloseMenuEnum += HandleOnRevieceCloseMenuEnum;
        GUIGlobalEventHandler.Instance().OnChatViewVisible += HandleOnChatViewVisible;
        // Re-arms the one-time loading-screen hide in Update for this new entry.
        m_bHideOnce = true;
    }

    /// <summary>
    /// When chat opens, this clears any current path-finding and pauses input so the player stops
    /// moving. When chat closes, it only resumes input.
    /// </summary>
    void HandleOnChatViewVisible(bool visible)
    {
        if (visible)
        {
            if (ActorManager.Instance().LocalPlayer)
            {
                TSingleton<TaskHandler>.Instance().ResetPathFinding();
                ActorManager.Instance().LocalPlayer.SetInputPaused(true);
            }
        }
        else
        {
            if (ActorManager.Instance().LocalPlayer)
            {
                ActorManager.Instance().LocalPlayer.SetInputPaused(false);
            }
        }
    }

    /// <summary>
    /// Lists the menus whose opening pauses local player input and whose closing resumes it. Any
    /// type not listed here, including MenuMainUI, returns false.
    /// </summary>
    public static bool IsModalUI(GUIMenuConfig.E_UINameType menuType)
    {
        return menuType == GUIMenuConfig.E_UINameType.MenuCommon
            || menuType == GUIMenuConfig.E_UINameType.MenuItemMall
            || menuType == GUIMenuConfig.E_UINameType.MenuBigWorld
            || menuType == GUIMenuConfig.E_UINameType.MenuMail
            || menuType == GUIMenuConfig.E_UINameType.MenuActivity
            || menuType == GUIMenuConfig.E_UINameType.MenuQualifying
            || menuType == GUIMenuConfig.E_UINameType.MenuTower
            || menuType == GUIMenuConfig.E_UINameType.MenuAbyss
            || menuType == GUIMenuConfig.E_UINameType.MenuWorldBoss
            || menuType == GUIMenuConfig.E_UINameType.MenuDailyMission
            || menuType == GUIMenuConfig.E_UINameType.MenuGoldenHand
            || menuType == GUIMenuConfig.E_UINameType.MenuSignSys
            || menuType == GUIMenuConfig.E_UINameType.MenuForceRank
            || menuType == GUIMenuConfig.E_UINameType.MenuFightEvaluation
            || menuType == GUIMenuConfig.E_UINameType.MenuScoopMine
            || menuType == GUIMenuConfig.E_UINameType.MenuTotalLogin
            || menuType == GUIMenuConfig.E_UINameType.MenuFriendRank
            || menuType == GUIMenuConfig.E_UINameType.MenuArenaPVP
            || menuType == GUIMenuConfig.E_UINameType.MenuLocalPvp
            || menuType == GUIMenuConfig.E_UINameType.MenuAchievement
            || menuType == GUIMenuConfig.E_UINameType.MenuUnion
            || menuType == GUIMenuConfig.E_UINameType.MenuSale
            || menuType == GUIMenuConfig.E_UINameType.MenuOpenActivity
            || menuType == GUIMenuConfig.E_UINameType.MenuShareInfo
            || menuType == GUIMenuConfig.E_UINameType.MenuMOLPay;
    }

    /// <summary>
    /// Opening a modal menu stops path-finding and pauses input. Opening the menu recorded as
    /// BeforeBattlePage resets that record to Unknow. Opening MenuMainUI applies a pending wing
    /// change.
    /// </summary>
    void HandleOnOpenMenuAndStopPlayerMoving(GUIMenuConfig.E_UINameType menuType)
    {
        if (IsModalUI(menuType) &&
            ActorManager.Instance().LocalPlayer)
        {
            TSingleton<TaskHandler>.Instance().ResetPathFinding();
            ActorManager.Instance().LocalPlayer.SetInputPaused(true);
        }
        if (GameInfo.Instance().BeforeBattlePage == menuType)
        {
            if (ComponentSingleton<LoadingUI>.Ins.LoadingType != LoadingUI.E_LOADING_TYPE.UI)
            {
            }
            GameInfo.Instance().BeforeBattlePage = GUIMenuConfig.E_UINameType.Unknow; //重置回去
        }

        if (menuType == GUIMenuConfig.E_UINameType.MenuMainUI)
        {
            if (WingDevilManager.Instance().wingIsChange)
            {
                PlayerInfo playerInfo = MyPlayerInfo.Instance();
                if (ActorManager.Instance().LocalPlayer && playerInfo.wingData != null)
                {
                    // Binds or unbinds the wing according to the isShow flag of the current wing
                    // data, so a change made in a menu appears once the main UI opens.
                    if (MyPlayerInfo.Instance().wingData.refWingData.isShow)
                        ActorHelper.BindWing(ActorManager.Instance().LocalPlayer, playerInfo.wingData.cfg, playerInfo.SuperWingID);
                    else
                        ActorHelper.UnbindWing(ActorManager.Instance().LocalPlayer);
                }
                // The flag is cleared even when there is no local player or no wing data, so a
                // skipped change is not retried the next time MenuMainUI opens.
                WingDevilManager.Instance().wingIsChange = false;
            }
        }
    }

    /// <summary>
    /// Mirrors the open handler. Closing a modal menu resumes input, closing MenuCommon re-checks
    /// the pet and guardian, and closing MenuMainUI empties the GetItemUI queues.
    /// </summary>
    void HandleOnRevieceCloseMenuEnum(GUIMenuConfig.E_UINameType menuType)
    {
        if (IsModalUI(menuType) &&
             ActorManager.Instance().LocalPlayer)
        {
            ActorManager.Instance().LocalPlayer.SetInputPaused(false);
        }
        if (menuType == GUIMenuConfig.E_UINameType.MenuCommon)
        {
            _CheckPet();
            _CheckGuardian();
        }

        if (menuType == GUIMenuConfig.E_UINameType.MenuMainUI)
        {
            ComponentSingleton<GetItemUI>.Ins.ClearAllQueues();
        }
    }

    /// <summary>
    /// If the player has pet data but no pet with that id is in ActorManager.Pets, the old pet is
    /// removed and the current one is spawned. If there is no pet data, any pet is removed. A pet
    /// that already matches is left alone.
    /// </summary>
    void _CheckPet()
    {
        if (MyPlayerInfo.Instance().PetData != null)
        {
            if (!ActorManager.Instance().Pets.ContainsKey(MyPlayerInfo.Instance().PetData.id))
            {
                ActorManager.Instance().RemovePetByMaster(ActorManager.Instance().LocalPlayer);
                _SpawnPet(ActorManager.Instance().LocalPlayer, MyPlayerInfo.Instance());
            }
        }
        else
        {
            ActorManager.Instance().RemovePetByMaster(ActorManager.Instance().LocalPlayer);
        }
    }

    /// <summary>
    /// Creates the guardian only when guardian data exists with a positive endAbsoluteTime.
    /// Otherwise it immediately destroys any guardian found for the local player. Nothing is done
    /// without both player info and a local player.
    /// </summary>
    void _CheckGuardian()
    {
        PlayerInfo pInfo = MyPlayerInfo.Instance();
        LocalPlayer master = ActorManager.Instance().LocalPlayer;

        if (pInfo == null || master == null)
            return;

        if (pInfo.guardianData != null && pInfo.guardianData.refData.endAbsoluteTime > 0u)
            ActorHelper.CreateGuardian(master, pInfo.guardianData);
        else
        {
            Guardian guardian = Guardian.FindByMaster(master);
            if (guardian != null)
                GameObject.DestroyImmediate((guardian as MonoBehaviour).gameObject);
        }
    }

    /// <summary>
    /// The empty body replaces the base _ShowMainUI, so nothing is shown from here in this mode.
    /// </summary>
    protected override void _ShowMainUI()
    {
    }

    public override void OnExit()
    {
        base.OnExit();
        GUIGlobalEventHandler.Instance().OnOpenMenuAndStopPlayerMoving -= HandleOnOpenMenuAndStopPlayerMoving;
        GUIGlobalEventHandler.Instance().OnRevieceCloseMenuEnum -= HandleOnRevieceCloseMenuEnum;
        GUIGlobalEventHandler.Instance().OnChatViewVisible -= HandleOnChatViewVisible;
    }

    /// <summary>
    /// Spawns at Entry[0], so the config needs at least one entry. The player is turned 180 degrees
    /// about Y, which makes them face -Z.
    /// </summary>
    public override void SpawnLoalPlayer()
    {
        ActorHelper.CreateLocalPlayer(MyPlayerInfo.Instance().ID, m_LevelConfig.Entry[0], Quaternion.AngleAxis(180f, Vector3.up), "LocalPlayer");
    }

    /// <summary>
    /// Waits two end-of-frame points and then fDelay seconds. It spawns only if the game is still
    /// in the City state, so players are not created after the city has been left. The prefab name
    /// depends on IsRobot.
    /// </summary>
    IEnumerator _DelaySpawnRemotePlayer(float fDelay, CityRemotePlayerInfo info, Vector3 v)
    {
        yield return new WaitForEndOfFrame();
        yield return new WaitForEndOfFrame();
        yield return new WaitForSeconds(fDelay);
        if (GameDirector.Instance().CurGameState.GetGameState() == EGameState.City)
        {
            ActorHelper.CreateCityRemotePlayer(info.ID, v, Quaternion.identity, info.IsRobot ? "AICityRemotePlayer" : "CityRemotePlayer");
        }

    }
    /// <summary>
    /// With remote players hidden, the count is 0, so the loading checks wait only for the local
    /// player.
    /// </summary>
    public override void SpawnRemotePlayers()
    {
        if (!TSingleton<ClientSpaceInfo>.Instance().IsShowRemotePlayer())
        {
            m_iRemoteCount = 0;
            return;
        }

        CityRemotePlayerInfo[] arrPlayers = CityRemotePlayerInfoManager.Instance().filterRemotePlayers();
        m_iRemoteCount = arrPlayers.Length;
        CityRemotePlayerInfo info = null;
        for (int i = 0; i < arrPlayers.Length; i++)
        {
            info = arrPlayers[i];
            // Every filtered player is marked as a robot, so every spawn here uses the
            // AICityRemotePlayer name.
            info.IsRobot = true;
            Quaternion rotation;
            // Spawn points cycle through the entries, which requires a non-empty Entry. Example
            // with 3 entries and i = 4: the player goes to Entry[1] after (4+1)*0.066 = 0.33
            // seconds.
            int iCircle = i % m_LevelConfig.Entry.Length;
            Vector3 v = m_LevelConfig.Entry[iCircle];
            GameDirector.Instance().StartCoroutine(_DelaySpawnRemotePlayer((i + 1) * 0.066f, info, v));
        }
    }

    /// <summary>
    /// Takes a random horizontal direction from x and z each in [-0.5, 0.5), normalizes it, and
    /// sets the rotation to face back toward the origin. It then scales the direction by a random
    /// distance between the inner and outer radius.
    /// </summary>
    protected Vector3 _RandomPosition(out Quaternion rotation)
    {

        Vector3 v = new Vector3(UnityEngine.Random.value - 0.5f, 0, UnityEngine.Random.value - 0.5f);
        v.Normalize();
        rotation = Quaternion.LookRotation(-v);
        v *= UnityEngine.Random.Range(m_fInnerRadius, m_fOuterRadius);
        return v;
    }

    /// <summary>
    /// Stores the actor as the manager's local player, puts it on team 1 (the same team as remote
    /// players and NPCs here), and spawns its pet.
    /// </summary>
    public override void OnLocalPlayerCreated(Actor actor, int iTeamID = -1)
    {
        ActorManager.Instance().LocalPlayer = actor as LocalPlayer;
        LocalPlayer localPlayer = ActorManager.Instance().LocalPlayer;
        localPlayer.ActorData.TeamID = 1;

        MyPlayerInfo myInfo = MyPlayerInfo.Instance();
        _SpawnPet(localPlayer, myInfo);
    }

    /// <summary>
    /// Actors that are not CityRemotePlayer are ignored. Registering with CityRemoteActorManager
    /// adds to the RemotePlayers count that is compared with m_iRemoteCount. The wing is bound only
    /// if the player info has wing data.
    /// </summary>
    public override void OnRemotePlayerCreated(Actor actor, int iTeamID = -1)
    {
        CityRemotePlayer remote = actor as CityRemotePlayer;

        if (remote == null)
        {
            return;
        }

        remote.ActorData.TeamID = 1;

        CityRemoteActorManager.Instance().AddRemotePlayer(remote);

        CityRemotePlayerInfo info = CityRemotePlayerInfoManager.Instance().GetPlayerInfo(actor.ID);
        if (info.wingData != null)
            ActorHelper.BindWing(actor, info.wingData.cfg, info.SuperWingID);

        _SpawnPet(remote, info);
    }

    public void OnNpcCreated(Actor actor)
    {
        actor.ActorData.TeamID = 1;
    }

    /// <summary>
    /// For the local player, this sets the city camera offset, creates input controllers, and
    /// attaches any shown wing, current artifact and active guardian. The guardian is skipped if
    /// one already exists. It also hides UILoadingUI if it is still waiting.
    /// </summary>
    public override void OnPlayerInited(Actor actor)
    {
        if (actor.PlayerType == EPlayerType.Local)
        {
            GameObject node = LevelObjectManager.Find("TargetFollowCameraNode");
            TargetFollowCamera camera = node.GetComponent<TargetFollowCamera>();
            if (camera != null)
                camera.Offset = GamePlayConfig.CityCameraOffset;

            InputSubject.Instance().CreateInputControllers();

            PlayerInfo myInfo = MyPlayerInfo.Instance();
            if (myInfo != null && myInfo.wingData != null && myInfo.wingData.refWingData.isShow)
                ActorHelper.BindWing(actor, myInfo.wingData.cfg, myInfo.SuperWingID);
            if (MyPlayerInfo.Instance().m_CurArtifact != null)
            {
                BattleHelper.addArtifacttoActor(actor, MyPlayerInfo.Instance().m_CurArtifact.artifactID, MyPlayerInfo.Instance().m_CurArtifact.artifactRank);
            }
            if (MyPlayerInfo.Instance().guardianData != null
                && MyPlayerInfo.Instance().guardianData.refData.endAbsoluteTime > 0u
                && Guardian.FindByMaster(actor) == null)
                ActorHelper.CreateGuardian(actor, MyPlayerInfo.Instance().guardianData);

            if (ActorHelper.WaitUIShowing)
            {
                ComponentSingleton<UILoadingUI>.Ins.Hide();
                ActorHelper.WaitUIShowing = false;
            }
        }

        // Runs for every initialized player in low-memory mode. It strips unused clips, then
        // releases animation bundles and clears the downloader only when ForceRankUI is not
        // showing, all expected remote players are registered, and the pack load percent is 0 or
        // 100.
        if (GameInfo.Instance().LowMemoryMode)
        {
            BattleHelper.RemoveUnusedClipInCity(actor.animation);
            if (!ComponentSingleton<ForceRankUI>.Ins.IsShowAndActive())
            {
                if (m_iRemoteCount == CityRemoteActorManager.Instance().RemotePlayers.Count)
                {
                    if (AssetBundleDownloader.Instance().getPackLoadPercent() == 0 ||
                        AssetBundleDownloader.Instance().getPackLoadPercent() == 100)
                    {
                        BattleHelper.ReleaseAssetBundleAnimations();
                        AssetBundleDownloader.Instance().clear();
                    }
                }
            }
        }
    }

    /// <summary>
    /// Accumulates the base elapsed time every frame. A UI-type loading screen, unless it came from
    /// MenuTower, is hidden once the local player exists and all expected remote players are
    /// registered, or as a fallback after more than 5 seconds.
    /// </summary>
    public override void Update()
    {
        m_fPolicyElapsed += Time.deltaTime;

        if (ComponentSingleton<LoadingUI>.Ins.IsShow &&
            m_bHideOnce &&
            ComponentSingleton<LoadingUI>.Ins.LoadingType == LoadingUI.E_LOADING_TYPE.UI &&
            GameInfo.Instance().BeforeBattlePage != GUIMenuConfig.E_UINameType.MenuTower)
        {
            if (ActorManager.Instance().LocalPlayer != null && m_iRemoteCount == CityRemoteActorManager.Instance().RemotePlayers.Count)
            {
                ComponentSingleton<LoadingUI>.Ins.Hide();
                m_bHideOnce = false;
            }

            if (m_fPolicyElapsed > 5)
            {
                ComponentSingleton<LoadingUI>.Ins.Hide();
                m_bHideOnce = false;
            }
        }
    }
}
