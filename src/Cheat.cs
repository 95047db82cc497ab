/*
 * Provides an in-game debug console drawn with Unity's immediate-mode GUI. Text typed into a box
 * at the bottom-left of the screen is run when Enter is clicked: CheckCode strips the text and
 * dispatches it by name to one of many actions against the network proxy, the actor manager, UI
 * singletons and rendering settings. Text starting with '@' goes instead to AnayazeCode, which
 * splits on spaces and either runs a local UI test or forwards the whole string as chat. The
 * one-key upgrade path there drives the OneKeyUpdateIE coroutine, which builds ids from
 * GetHighestEquip and GetEquipPercentBiggerThan100 and sends paced chat commands. The object
 * persists across scene loads and F1 toggles it in Update, while coroutines feed shared state back
 * to the GUI, such as m_strPing beside the button and the static ms_FontMeshs list walked by
 * _ChangeText.
 */
using UnityEngine;
using System.Collections;
using System.Text.RegularExpressions;
using System.Collections.Generic;
using System;

/// <summary>
/// Unity calls Awake, OnGUI and Update on this component; command handling happens inside OnGUI and
/// runs only on the GUI event in which the Enter button reports a click.
/// </summary>
public class Cheat : MonoBehaviour
{

    /// <summary>
    /// Console text, bound two-way to the text area on every OnGUI pass. CheckCode rewrites it in
    /// place when it strips spaces, ')' and newlines, so after a command runs the box shows the
    /// cleaned form.
    /// </summary>
    string m_cheatCode = string.Empty;

    /// <summary>
    /// Flipped by F1 in Update. While it is true, OnGUI returns before drawing, which hides the
    /// console without disabling the component or its coroutines.
    /// </summary>
    bool m_keycode_closeCheat = false;

    /// <summary>
    /// Ping text refreshed once a second by _GetPing. It stays null until ShowPing has been run,
    /// and OnGUI draws the extra field only when it is non-null.
    /// </summary>
    string m_strPing = null;

    /// <summary>
    /// Font mesh created by TestCustomFontColor and later rewritten by ChangeCustomFont, which
    /// checks it for null in case that command has not been run yet.
    /// </summary>
    CustomFontMesh mf;

    void Awake()
    {
        // Keeps the console alive across scene loads, so its text, toggle flag and any coroutines
        // started on it carry on through level changes.
        DontDestroyOnLoad(gameObject);
    }

    /// <summary>
    /// Static list that each FontMesh run extends by 100 meshes and that _ChangeText walks. Nothing
    /// in this class removes entries from it.
    /// </summary>
    static List<CustomFontMesh> ms_FontMeshs = new List<CustomFontMesh>();

    void OnGUI()
    {
        // Both the global show switch and the F1 flag must allow the console. Returning here,
        // before any Begin call, keeps the group and layout Begin/End pairs below balanced.
        if (Defines.CHEAT_SHOW == false || m_keycode_closeCheat == true)
            return;
        // Row height is one twentieth of the screen height in integer pixels. On a 1080-pixel
        // screen that is 54, so the group spans y 1026 to 1080 and is 300 pixels wide.
        int space = Screen.height / 20;

        // The group rectangle sits flush with the bottom-left corner, and controls laid out past
        // its 300-pixel width are clipped by the group.
        GUI.BeginGroup(new Rect(0, Screen.height - space, 300, space));
        GUILayout.BeginHorizontal();
        // TextArea returns the edited text, and assigning it back is what keeps typed input
        // between frames. A text area accepts Enter as a newline, which is why CheckCode strips
        // "\n".
        m_cheatCode = GUILayout.TextArea(m_cheatCode, GUILayout.MinWidth(150f), GUILayout.MinHeight(space));
        // The button reports true only on the GUI event that completes the click, so a command
        // runs once per click and not once per frame.
        bool btnClicked = GUILayout.Button("Enter", GUILayout.MinHeight(space));
        // The ping field is read-only in effect, because its return value is discarded and
        // m_strPing is replaced on _GetPing's next tick.
        if (m_strPing != null)
            GUILayout.TextField(m_strPing);
        GUILayout.EndHorizontal();
        GUI.EndGroup();

        // The click is acted on only after EndGroup, so the layout calls are closed before any
        // command code runs.
        if (btnClicked)
        {
            // Blank input is ignored, which also keeps the m_cheatCode[0] read in CheckCode in
            // range.
            if (string.IsNullOrEmpty(m_cheatCode))
                return;
            CheckCode();
        }
    }

    void Update()
    {
        // GetKeyDown is true only in the frame the key goes down, so holding F1 flips the flag
        // once.
        if (Input.GetKeyDown(KeyCode.F1))
        {
            m_keycode_closeCheat = !m_keycode_closeCheat;
        }
    }

    /// <summary>
    /// Runs one console command. Input starting with '@' is passed on untouched. Otherwise spaces,
    /// ')' and newlines are removed and the rest is split on '(', so "LevelUp(30)" becomes
    /// ["LevelUp", "30"]. Some branches compare the whole cleaned string and others only
    /// tmpCommand[0]. The first matching branch in the chain wins, and input that matches none does
    /// nothing.
    /// </summary>
    void CheckCode()
    {
        // This test runs before the stripping so that '@' commands keep their spaces, which
        // AnayazeCode uses as argument separators.
        if (m_cheatCode[0] == '@')
        {
            AnayazeCode(m_cheatCode);
            return;
        }

        // Worked example: " KillMonster( 12 )\n" becomes "KillMonster(12)\n", then
        // "KillMonster(12\n", then "KillMonster(12" after the three replacements.
        m_cheatCode = m_cheatCode.Replace(" ", string.Empty);
        m_cheatCode = m_cheatCode.Replace(")", string.Empty);
        m_cheatCode = m_cheatCode.Replace("\n", string.Empty);
        // The name lands at index 0 and any argument at index 1. "KillMonster(12" gives
        // ["KillMonster", "12"], "SetCameraTarget(" gives ["SetCameraTarget", ""], and "LevelUp"
        // gives a one-element array. Branches that read tmpCommand[1] without a length check
        // expect an argument to have been typed.
        string[] tmpCommand = m_cheatCode.Split('(');

        // Whole-string tests like this match only when no argument was typed. The empty-string
        // test can match input made only of spaces, ')' or newlines, because OnGUI checks for
        // emptiness before the stripping.
        if (m_cheatCode == "ReqEnterLevel" || m_cheatCode == string.Empty)
        {
            // Sends an enter request with a fixed first id, the fixed flags shown and normal
            // difficulty. EnterCopy further down makes the same call with a typed id.
            NetworkProxy.SendEnterCopyRequest(4, false, false, 0, false, false, false, 0, EMobileCopyDiffcult.ECopyDiffcultNormal);
        }
        else if (m_cheatCode == "ReqLeaveLevel")
        {
            NetworkProxy.SendLeaveCopyRequest();
        }
        else if (m_cheatCode == "Sucide")
        {
            // Uses GetLocalControlPlayer, whereas 0HP below uses LocalPlayer. MaxHP worth of HP is
            // removed and the Die state is then forced directly.
            Actor localPlayer = ActorManager.Instance().GetLocalControlPlayer();
            if (localPlayer != null)
            {
                localPlayer.SubtractHP(null, localPlayer.ActorData.MaxHP, -1, ECriticalType.None);
                localPlayer.ChangeState(EActorState.Die);
            }
        }
        else if (m_cheatCode == "0HP")
        {
            // Removes MaxHP worth of HP like Sucide, but forces no state change afterwards.
            Actor localPlayer = ActorManager.Instance().LocalPlayer;
            if (localPlayer != null)
            {
                localPlayer.SubtractHP(null, localPlayer.ActorData.MaxHP, -1, ECriticalType.None);
            }
        }
        else if (m_cheatCode == "Relife")
        {
            NetworkProxy.SendRebirthRequest(ERebirthType.E_REBIRTH_FREE);
        }
        else if (m_cheatCode == "WorldMapInit")
        {
            WorldMapManager.Instance().OnEnter();
        }
        else if (tmpCommand[0] == "KillMonster")
        {
            // Without an id nothing happens. uint.Parse throws on non-numeric or negative text,
            // and the exception propagates out of OnGUI.
            if (tmpCommand.Length > 1)
            {
                uint ID = uint.Parse(tmpCommand[1]);
                Monster monster = ActorManager.Instance().GetMonster(ID);
                if (monster != null)
                {
                    // Damage goes through BeAttacked with the local player as the attacker, not
                    // through SubtractHP as in the kill commands above.
                    monster.BeAttacked(ActorManager.Instance().LocalPlayer, 100000);
                }
            }
        }
        else if (tmpCommand[0] == "LevelUp")
        {
            // With no argument the level rises by one, so level 29 calls LevelUp(30). With an
            // argument the parsed level is passed as is, with no comparison against the current
            // level.
            if (tmpCommand.Length == 1)
            {
                Actor localPlayer = ActorManager.Instance().LocalPlayer;
                localPlayer.LevelUp(localPlayer.ActorData.Level + 1);
            }
            else
            {
                int targetLevel = int.Parse(tmpCommand[1]);
                Actor localPlayer = ActorManager.Instance().LocalPlayer;
                localPlayer.LevelUp(targetLevel);
            }
        }
        else if (m_cheatCode == "LevelDone")
        {
            // Fixed fight-end values are reported to the server first, and then the Play state is
            // told locally. The 'as' cast yields null if that state is not a GameStatePlay, which
            // the null check covers.
            NetworkProxy.SendCopyFightEnd(100, 200, 300, 400, 1000);
            GameStatePlay gameState = GameDirector.Instance().GetGameState(EGameState.Play) as GameStatePlay;
            if (gameState != null)
            {
                gameState.LeveDone();
            }
        }
        else if (tmpCommand[0] == "ReqTowerInfo")
        {
            NetworkProxy.SendGetTowerInfoReq();
        }
        else if (tmpCommand[0] == "EscortTest")
        {
            GlobalEvent.Instance().OpenEscortDartCarUI(true);
        }
        else if (tmpCommand[0] == "EscortTest1")
        {
            ComponentSingleton<EscortResultUI>.Ins.Show();
        }
        else if (tmpCommand[0] == "TowerPVE")
        {
            // Requests a PVE battle on the floor stored in the locally cached tower info.
            NetworkProxy.SendReqTowerBattlePVE(TowerInfo.Instance().LocalTowerInfo.uiPVEFloor);
        }
        else if (tmpCommand[0] == "FloorCleared")
        {
            int floor = int.Parse(tmpCommand[1]);
            // The parsed int is cast to uint without a check, so FloorCleared(-1) would send
            // 4294967295.
            NetworkProxy.SendCompleteFloorReq((uint)floor);
        }
        else if (tmpCommand[0] == "DeleteAllKey")
        {
            // Clears every locally stored preference, and the guest account entry named by
            // E_LOCAL_DATA is also deleted by key.
            PlayerPrefs.DeleteAll();
            PlayerPrefs.DeleteKey(E_LOCAL_DATA.guest_account.ToString());
        }
        else if (tmpCommand[0] == "TalkNPC")
        {
        }
        else if (tmpCommand[0] == "PathFinding")
        {
            uint npcID = uint.Parse(tmpCommand[1]);
            // Starts pathfinding to the NPC with the parsed id through the global event hub.
            GlobalEvent.Instance().PathFindingToNpc(npcID);
        }
        else if (tmpCommand[0] == "SetCameraTarget")
        {
            // The follow component is read from Camera.main itself here, whereas FollowCameraBack
            // reads it from the main camera's parent transform.
            TargetFollowCamera followCamera = Camera.main.GetComponent<TargetFollowCamera>();
            // "SetCameraTarget(" splits to an empty second element, which selects the local
            // player. A number selects the NPC with that config id. Both use the same player
            // camera offset and 0.3f.
            if (string.IsNullOrEmpty(tmpCommand[1]))
            {
                LocalPlayer localPlayer = ActorManager.Instance().LocalPlayer;
                followCamera.SetTarget(localPlayer.CamFocus, GamePlayConfig.PlayerCameraOffset, 0.3f);
            }
            else
            {
                Npc npc = ActorManager.Instance().GetNpcByNpcCfgID(uint.Parse(tmpCommand[1]));
                followCamera.SetTarget(npc.CamFocus, GamePlayConfig.PlayerCameraOffset, 0.3f);
            }
        }
        else if (tmpCommand[0] == "Portrait")
        {
            CameraHelper.CreatePortraitCamera(ActorManager.Instance().LocalPlayer, true);
        }
        else if (tmpCommand[0] == "HideArtworks")
        {
            // The "(Clone)" name is tried first because Instantiate appends it to spawned copies,
            // and the plain name covers an object placed in the scene. Only the first child is
            // toggled, and ShowArtworks below reverses it.
            GameObject artWorks = GameObject.Find("ArtWorks(Clone)");
            if (artWorks == null)
            {
                artWorks = GameObject.Find("ArtWorks");
            }
            if (artWorks != null)
            {
                artWorks.transform.GetChild(0).gameObject.SetActive(false);
            }
        }
        else if (tmpCommand[0] == "ShowArtworks")
        {
            GameObject artWorks = GameObject.Find("ArtWorks(Clone)");
            if (artWorks == null)
            {
                artWorks = GameObject.Find("ArtWorks");
            }
            if (artWorks != null)
            {
                artWorks.transform.GetChild(0).gameObject.SetActive(true);
            }
        }
        else if (tmpCommand[0] == "SetRenderEnabled")
        {
            // "0" deactivates the main camera's GameObject, and any other argument activates it.
            if (tmpCommand[1] == "0")
            {
                Camera.main.gameObject.SetActive(false);
            }
            else
            {
                Camera.main.gameObject.SetActive(true);
            }
        }
        else if (tmpCommand[0] == "ShakeCam")
        {
            LocalPlayer localPlayer = ActorManager.Instance().LocalPlayer;
            // The coroutine is started on the player, so it stops if the player object is
            // destroyed. TestFov below starts its coroutine on this persistent console instead.
            localPlayer.StartCoroutine(localPlayer.SK_ShakeCameraLeftRight(0.01f, 0.1f, 0.5f));
        }
        else if (tmpCommand[0] == "EXAnimation")
        {

        }
        else if (tmpCommand[0] == "KillAll")
        {
            // For every monster, HP drops by its current HP, the monster-dead and actor-dead
            // events are raised locally, and the death is reported to the server as credited to
            // the local player.
            foreach (Monster monster in ActorManager.Instance().Monsters.Values)
            {
                monster.SubtractHP(null, monster.ActorData.HP, -1);
                GamePlayEvent.Instance().MonsterDead(monster);
                GamePlayEvent.Instance().ActorDead(monster);
                NetworkProxy.SendActorDie(ActorManager.Instance().LocalPlayer, monster);
            }
        }
        else if (tmpCommand[0] == "BeginUnionBossFight")
        {
            GlobalEvent.Instance().UnionBossFightingRst(1, 1);
        }
        else if (tmpCommand[0] == "CreateMsgBox")
        {
            ComponentSingleton<MSGBoxUI>.Ins.CreateMsgBox(MSGBoxUI.MSGTYPE.OK_AND_CANCEL, "Hello world");
        }
        else if(tmpCommand[0] == "monstername")
        {
            // bool.TryParse accepts "true" or "false" in any letter case. Other text leaves the
            // flag unchanged, and the command name itself must be typed in lower case.
            bool value;
            if(tmpCommand.Length > 1)
            {
                if (bool.TryParse(tmpCommand[1], out value) == true)
                {
                    Defines.SHOW_MONSTER_NAME = value;
                }
            }
        }
        else if (tmpCommand[0] == "CloseMenus")
        {
            MenuPlatform.Ins.CloseAndCacheMenus();
        }
        else if (tmpCommand[0] == "Rage")
        {
            // Prefers LocalPlayer and falls back to the locally controlled player. Rage is set to
            // 100 on whichever one is found, and the EX button is activated in every case.
            if (ActorManager.Instance().LocalPlayer)
                ActorManager.Instance().LocalPlayer.ActorData.Rage = 100;
            else
            {
                var actor = ActorManager.Instance().GetLocalControlPlayer();
                if (actor)
                    actor.ActorData.Rage = 100;
            }
            GUIGlobalEvent.Instance().ActiveEXButton(true);
        }
        else if (tmpCommand[0] == "WorldBoss")
        {
            // Looks up the config for the current world boss id and spawns its boss locally at the
            // origin, turned 180 degrees about the vertical axis.
            WorldBossConfig _config = TSingleton<WorldBossConfigManager>.Instance().GetWorldBossConfig(GameInfo.Instance().WorldBossID);
            GamePlayEvent.Instance().SyncSpawnMonster(_config.BossMonsterID, 201, new Vector3(0, 0, 0), Quaternion.AngleAxis(180f, Vector3.up), 9999, 0, 0, false, 10000, 10000);
        }
        else if (tmpCommand[0] == "Ask")
        {
            // With no argument, question 1 is asked, and otherwise the parsed index is asked.
            if (tmpCommand.Length == 1)
            {
                GamePlayEvent.Instance().AskWorldBossQuestion(1);
            }
            else
            {
                int index = int.Parse(tmpCommand[1]);
                GamePlayEvent.Instance().AskWorldBossQuestion(index);
            }
        }
        else if (tmpCommand[0] == "Skill")
        {
            GamePlayEvent.Instance().WorldBossIssueSkill(0, 3);
        }
        else if (tmpCommand[0] == "Quit")
        {
            NetworkProxy.SendQuitGame();
        }
        else if (tmpCommand[0] == "GuideEnabled")
        {
            // Only "0" or "false", compared case-sensitively, disable guiding. Any other argument,
            // such as "False", enables it.
            if (tmpCommand[1] == "0" || tmpCommand[1] == "false")
            {
                TSingleton<GuideHandler>.Instance().Enabled = false;
                Logger.Log("Guide disabled.");
            }
            else
            {
                TSingleton<GuideHandler>.Instance().Enabled = true;
                Logger.Log("Guide enabled.");
            }
        }
        else if (tmpCommand[0] == "TestFov")
        {
            LocalPlayer localPlayer = ActorManager.Instance().LocalPlayer;
            // The FOV coroutine comes from the player but runs on this console object, so it keeps
            // running across scene loads.
            StartCoroutine(localPlayer.SK_ChangeCamFOV(25f, 0.25f, 0.1f));
        }
        else if (tmpCommand[0] == "SetGuide")
        {
            // The stored achieved id is one less than the typed value, so SetGuide(12) stores 11.
            // The per-role key "<RoleID>_guide" is then reset to 0 in PlayerPrefs, and the new id
            // is saved through GuideHelper.
            int achievedID = int.Parse(tmpCommand[1]);
            TSingleton<GuideHandler>.Instance().GuideAchievedID = achievedID - 1;

            string key = string.Format("{0}_guide", MyPlayerInfo.Instance().RoleID);
            PlayerPrefs.SetInt(key, 0);

            GuideHelper.SaveGuideInfo(TSingleton<GuideHandler>.Instance().GuideAchievedID);
        }
        else if (tmpCommand[0] == "TestCamAnim")
        {
            StartCoroutine(_Level.Instance().PlayCamAnim("xianzonglin02", 0f));
        }
        else if (tmpCommand[0] == "InputType")
        {
            // The typed number is cast straight to ELocalCtrlType, so it must equal one of that
            // enum's values to select a defined mode.
            ELocalCtrlType type = (ELocalCtrlType)(int.Parse(tmpCommand[1]));
            LocalPlayer localPlayer = ActorManager.Instance().LocalPlayer;
            localPlayer.SwitchCtrlType(type);
        }
        else if (tmpCommand[0] == "BossShow")
        {
            ComponentSingleton<BattleHUDUI>.Ins.ShowBossName("Boss名字", 2f);
        }
        else if (tmpCommand[0] == "Clone")
        {
            LocalPlayer localPlayer = ActorManager.Instance().LocalPlayer;
            StartCoroutine(localPlayer.SK_Clone());
        }
        else if (tmpCommand[0] == "SubMp")
        {
            // Removes MP through SubtractMP with a large fixed amount, the same -1 source argument
            // the HP calls use.
            ActorManager.Instance().LocalPlayer.SubtractMP(999999, -1);
        }
        else if (tmpCommand[0] == "Billboard")
        {
            LocalPlayer lp = ActorManager.Instance().LocalPlayer;
            // Plays the healing effect prefab at the local player's position and rotation, with 3
            // and true passed as its remaining arguments.
            BattleHelper.PlayVFX("Prefabs/VFX/common/hp_healing", 3, lp.Position, lp.Rotation, true);
        }
        else if (tmpCommand[0] == "PlayerLeave")
        {
            // The ids are copied out first, so that PlayerDisappear may change RemotePlayers
            // without breaking an enumeration over it.
            List<uint> idList = new List<uint>();
            foreach (RemotePlayer player in ActorManager.Instance().RemotePlayers.Values)
            {
                idList.Add(player.ID);
            }
            foreach (uint id in idList)
            {
                GamePlayEvent.Instance().PlayerDisappear(id);
            }
        }
        else if (tmpCommand[0] == "HurtAI")
        {
            foreach (RemotePlayer rp in ActorManager.Instance().RemotePlayers.Values)
            {
                // Only AI-controlled remote players are hurt, each down to 1 HP. For example, 500
                // HP has 499 subtracted.
                if (rp.PlayerType == EPlayerType.AIRemote)
                {
                    rp.SubtractHP(null, rp.ActorData.HP - 1);
                }
            }
        }
        else if (tmpCommand[0] == "LevelResult")
        {
            GlobalEvent.stLevelPrizeParam kLevelPrizeParam;
            // A default struct is passed by ref, so MobileCopyScore can read it and write results
            // back into kLevelPrizeParam.
            kLevelPrizeParam = new GlobalEvent.stLevelPrizeParam();

            GlobalEvent.Instance().MobileCopyScore(ref kLevelPrizeParam);
        }
        else if (tmpCommand[0] == "AddBuff")
        {
            int buffID = int.Parse(tmpCommand[1]);

            // The buff is added to every actor that CanBeEnemy reports as hostile to the locally
            // controlled player, with that player as the caster and -1 and -1f as the remaining
            // arguments.
            Actor caster = ActorManager.Instance().GetLocalControlPlayer();
            foreach (Actor actor in ActorManager.Instance().Actors)
            {
                if (BattleHelper.CanBeEnemy(caster, actor))
                {
                    actor.BuffHandler.AddBuff(buffID, caster, -1, -1f);
                }
            }
        }
        else if (tmpCommand[0] == "AbyssWin")
        {
            // Menus are closed and cached before the victory menu is shown, and the fight-end
            // animation is played last.
            MenuPlatform.Ins.CloseAndCacheMenus(true);
            ComponentSingleton<AbyssVectorUI>.Ins.Show();
            ComponentSingleton<AbyssVectorUI>.Ins.SetAbyssVectoryType(E_AbyssVectoryType.Win);
            BattleHelper.ShowFightEndAnim(true, true);
        }
        else if (tmpCommand[0] == "UnionBossWin")
        {
            // A positive argument shows the clearing menu with fixed boss-win data. Zero or a
            // negative value shows the failure menu. Both paths share one sample item built from
            // config 8241 at level 10 with a count of 9.
            bool showWin = int.Parse(tmpCommand[1]) > 0;
            UIItem item = new UIItem();
            item.Cfg = ItemConfigManager.Instance().GetItemConfigFromCSV(8241);
            item.Level = 10;
            item.Count = 9;
            if (showWin)
            {
                ComponentSingleton<LevelClearingUI>.Ins.Show();
                GUIGlobalEvent.Instance().SetBossWinDatas(1, 1,2, 1, 1, item);
            }
            else
            {
                ComponentSingleton<LevelFailureUI>.Ins.Show();
                GUIGlobalEvent.Instance().SetBossFairlureInfo(LevelFailureUI.EType.BOSS, new LevelFailureUI.BossFailureData(){rank = 1, hurtExpReward = 1, hurtReward = 1, answerReward = item});
            }

        }
        else if (tmpCommand[0] == "dungeonboss")
        {
            bool showWin = int.Parse(tmpCommand[1]) > 0;
            if (showWin)
            {
            }
            else
            {
                ComponentSingleton<LevelFailureUI>.Ins.Show();
                // Failure is shown with the DUNGEON type and null data.
                GUIGlobalEvent.Instance().SetBossFairlureInfo(LevelFailureUI.EType.DUNGEON, null);
            }
        }
        else if (tmpCommand[0] == "WorldBossWin")
        {
            bool showWin = int.Parse(tmpCommand[1]) > 0;
            UIItem item = new UIItem();
            item.Cfg = ItemConfigManager.Instance().GetItemConfigFromCSV(8241);
            item.Level = 10;
            item.Count = 9;
            if (showWin)
            {
                ComponentSingleton<LevelClearingUI>.Ins.Show();
                // Unlike UnionBossWin, the win path here also sets the coin and experience union
                // buff effects to 1f.
                GUIGlobalEvent.Instance().SetBossWinDatas(1, 10000, 2234234, 1, 0, item);
                GUIGlobalEvent.Instance().SetUnionBuffEffect(EBuffTypeInUnion.EBuffType_WorldBossCopy_COIN, 1f);
                GUIGlobalEvent.Instance().SetUnionBuffEffect(EBuffTypeInUnion.EBuffType_WorldBossCopy_EXP, 1f);
            }
            else
            {
                ComponentSingleton<LevelFailureUI>.Ins.Show();
                GUIGlobalEvent.Instance().SetBossFairlureInfo(LevelFailureUI.EType.BOSS, new LevelFailureUI.BossFailureData(){rank = 1, hurtExpReward = 1, hurtReward = 1, answerReward = item});
            }
        }
        else if (tmpCommand[0] == "devilwin")
        {
            ComponentSingleton<LevelClearingUI>.Ins.Show();
            // Three award entries are filled with fixed item ids and amounts and passed with 10 as
            // the first argument, and then the coin buff effect is set.
            LevelClearingAward[] awards = new LevelClearingAward[]{new LevelClearingAward(),new LevelClearingAward(),new LevelClearingAward()};
            awards[0].itemID = 65535;
            awards[0].reward = 12345678;
            awards[1].itemID = 65530;
            awards[1].reward = 2345678;
            awards[2].itemID = 65534;
            awards[2].reward = 100000;
            GUIGlobalEvent.Instance().SetDevilSquareWinAward(10, awards);
            GUIGlobalEvent.Instance().SetUnionBuffEffect(EBuffTypeInUnion.EBuffType_DevilSquare_Coin, 1f);
        }
        else if (tmpCommand[0] == "equipboss")
        {
            ComponentSingleton<LevelClearingUI>.Ins.Show();
            // Builds clearing data with fixed experience, coin and maximum-hit values and pushes
            // it to the clearing menu that was just shown.
            LevelPVEClearingData data = new LevelPVEClearingData();
            data.exp = 10000;
            data.coin = 20000;
            data.maxHit = 5;
            GUIGlobalEvent.Instance().SetLevelClearingDatas(data);
        }
        else if (tmpCommand[0] == "NewbieDecDragHint")
        {
            // This branch and NewbieEquipWeaponHint build identical parameters except for
            // equipRegion, which picks the hint area.
            NewbieParms dragHintParms = new NewbieParms();
            dragHintParms.targetName = "test";
            dragHintParms.clickType = NewbieUI.E_ClickType.Button;
            dragHintParms.operaionMode = NewbieUI.E_OperationMode.Drag;
            dragHintParms.dir = NewbieUI.E_ArrowDir.LeftDown;
            dragHintParms.msg = "this is a test";
            dragHintParms.size = Vector2.zero;
            dragHintParms._offset = Vector2.zero;
            dragHintParms.frameOffset = Vector2.zero;
            dragHintParms.callback = null;
            dragHintParms.equipRegion = NewbieUI.E_EquipRegion.DecDragHint;
            ComponentSingleton<NewbieUI>.Ins.CreateArrowBox(dragHintParms);
        }
        else if (tmpCommand[0] == "NewbieEquipWeaponHint")
        {
            NewbieParms dragHintParms = new NewbieParms();
            dragHintParms.targetName = "test";
            dragHintParms.clickType = NewbieUI.E_ClickType.Button;
            dragHintParms.operaionMode = NewbieUI.E_OperationMode.Drag;
            dragHintParms.dir = NewbieUI.E_ArrowDir.LeftDown;
            dragHintParms.msg = "this is a test";
            dragHintParms.size = Vector2.zero;
            dragHintParms._offset = Vector2.zero;
            dragHintParms.frameOffset = Vector2.zero;
            dragHintParms.callback = null;
            dragHintParms.equipRegion = NewbieUI.E_EquipRegion.EquipWeaponDragHint;
            ComponentSingleton<NewbieUI>.Ins.CreateArrowBox(dragHintParms);
        }
        else if (tmpCommand[0] == "NpcMove")
        {
            // The NPC with the parsed id is sent toward the local player's current position at its
            // own speed. A missing NPC is skipped.
            Npc npc = ActorManager.Instance().GetNpc(uint.Parse(tmpCommand[1]));
            if(npc != null)
            {
                npc.ActorEvent.RequestMoveToTarget(ActorManager.Instance().LocalPlayer.Position, npc.Speed, -1);
            }
        }
        else if (tmpCommand[0] == "LoadingUI")
        {
            ComponentSingleton<LoadingUI>.Ins.Show();
        }
        else if (tmpCommand[0] == "UnionBossUI")
        {
            // A positive argument sets the win type and fills sample ranks, and anything else sets
            // the fail type. The loop fills slots 0 to 3 with ranks 1 to 4 and names "0" to "3",
            // and slot 5 gets rank 5 with 100 percent.
            bool showWin = int.Parse(tmpCommand[1]) > 0;
            if (showWin)
            {
                uint RosersonTotalDamage = 99999;
                ComponentSingleton<UnionBossVectoryUI>.Ins.SetUnionBoossVectoryType(E_UnionBoossVectoryType.Win);
                UnionBossRankData[] unionBossRankDatas = new UnionBossRankData[6];
                for (int i = 0; i < 4; i++)
                {
                    unionBossRankDatas[i] = new UnionBossRankData();
                    unionBossRankDatas[i].iRank = i + 1;
                    unionBossRankDatas[i].StrName = "" + i;
                    unionBossRankDatas[i].fDamage = 999;
                    unionBossRankDatas[i].fPercent = 20;
                }
                unionBossRankDatas[5] = new UnionBossRankData();
                unionBossRankDatas[5].iRank = 5;
                unionBossRankDatas[5].StrName = "" + 5;
                unionBossRankDatas[5].fDamage = 999;
                unionBossRankDatas[5].fPercent = 100;

                GUIGlobalEvent.Instance().RefreshUnionBossRankData(unionBossRankDatas);
            }
            else
            {
                ComponentSingleton<UnionBossVectoryUI>.Ins.SetUnionBoossVectoryType(E_UnionBoossVectoryType.Fail);
            }
        }
        else if (tmpCommand[0] == "CompPropSrv")
        {
            LocalPlayer player = ActorManager.Instance().LocalPlayer;
            
            // Requests property indices 0 through 15 inclusive, 16 requests for the local player.
            for (uint i = 0; i <= 15; ++i)
            {
                NetworkProxy.SendPropertyInfoReq(player.ID, i);
            }
        }
        else if (tmpCommand[0] == "PrintTeamateProp")
        {
            // 打印队友的属性值
            foreach (Actor actor in ActorManager.Instance().RemotePlayers.Values)
            {
                // Requests indices 0 through 18 inclusive, 19 requests for each remote player.
                for (uint i = 0; i <= 18; ++i)
                {
                    NetworkProxy.SendPropertyInfoReq(actor.ID, i);
                }
            }
        }
        else if (tmpCommand[0] == "Flash")
        {
            foreach (Monster monster in ActorManager.Instance().Monsters.Values)
            {
                // Calls SetEmissive on each monster's hit handler.
                monster.HitHandler.SetEmissive();
            }
        }
        else if (tmpCommand[0] == "ClearEquip")
        {
            // The coroutine runs on this persistent console with a null argument.
            StartCoroutine(_Level.Instance().RemoveNewbieEquipFromPlayer(null));
        }
        else if (tmpCommand[0] == "KillPet")
        {
            foreach (Pet pet in ActorManager.Instance().Pets.Values)
            {
                // Subtracts each pet's current HP with no attacker.
                pet.SubtractHP(null, pet.ActorData.HP);
            }
        }
        else if (tmpCommand[0] == "Exception")
        {
            GameObject temp = null;

            // Assigning through the null reference raises a NullReferenceException inside OnGUI,
            // which is how this command produces an exception.
            temp.name = "aaa";
        }
        else if (tmpCommand[0] == "Born")
        {
            // Forces the local player into the Born state, with true passed as the second
            // argument.
            ActorManager.Instance().LocalPlayer.ChangeState(EActorState.Born, true);
        }
        else if (tmpCommand[0] == "TestHintBoxExUI")
        {
            // Both buttons get a lambda that only prints through MonoBehaviour.print.
            ComponentSingleton<HintBoxExUI>.Ins.ShowHintBoxEx("提示提示提示", "确定", () =>
            {
                print("点击了确定");
            }, "取消", () =>
                {
                    print("点击了取消");
                });
        }
        else if (tmpCommand[0] == "PVP")
        {
            // Cached player info is cleared before the enter request is sent for id 6001.
            PlayerInfoManager.Instance().Clear();
            NetworkProxy.SendEnterCopyRequest(6001);
        }
        else if (tmpCommand[0] == "MineTest")
        {
            GUIGlobalEventHandler.Instance().OpenMineMenu();
        }
        else if (tmpCommand[0] == "BloodTest")
        {
            // "0" opens the blood castle menu and "4" hides its reward menu, while "1" and values
            // other than 0, 2 and 4 do nothing.
            if (tmpCommand[1] == "0")
            {
                GUIGlobalEventHandler.Instance().OpenBloodCastle();
            }
            else
            {
                if (tmpCommand[1] == "1")
                {
                }
                else
                {
                    if (tmpCommand[1] == "2")
                    {
                        BloodyCastleMatchPlayerInfo[] matchPlayerInfo = new BloodyCastleMatchPlayerInfo[3];
                        for (int i = 0; i < 3; i++)
                        {
                            matchPlayerInfo[i] = new BloodyCastleMatchPlayerInfo();
                        }
                        matchPlayerInfo[0].name = "快点";
                        matchPlayerInfo[0].level = 22;
                        matchPlayerInfo[0].job = (byte)2;
                        matchPlayerInfo[0].fightNum = 22341;

                        matchPlayerInfo[1].name = "快点d ";
                        matchPlayerInfo[1].level = 28;
                        matchPlayerInfo[1].job = (byte)1;
                        matchPlayerInfo[1].fightNum = 54341;

                        matchPlayerInfo[2].name = "快点sdewq";
                        matchPlayerInfo[2].level = 27;
                        matchPlayerInfo[2].job = (byte)2;
                        matchPlayerInfo[2].fightNum = 2341;
                    }
                    else
                    {
                        if (tmpCommand[1] == "4")
                        {
                            ComponentSingleton<BloodCastleRewardUI>.Ins.Hide(true);
                            
                        }
                    }
                }
            }
        }
        else if (tmpCommand[0] == "meiriqte")
        {
            // A response message is built locally with a fixed result code and handed to the
            // global handler as if it had come from the server.
            GCGetValuableBoxInDailyBoxRes res = new GCGetValuableBoxInDailyBoxRes();
            res.result = 54800;
            GlobalEvent.Instance().GetValuableBoxInDailyBoxRes(res);
        }
        else if (tmpCommand[0] == "GoldenTest")
        {
            GUIGlobalEventHandler.Instance().intoCastleUI(0);
        }
        else if (tmpCommand[0] == "PVPTest")
        {
            // Each argument value selects one arena UI step: 0 shows the menu, 9 hides it, 1
            // starts a match, 2 ends a match, 3 cancels it, 4 shows a reward screen with four
            // sample items, 5 shows the effect menu and 6 plays the "fight" effect. Other values
            // do nothing.
            if (tmpCommand[1] == "0")
            {
                ComponentSingleton<ArenaUI>.Ins.Show();
                ComponentSingleton<ArenaUI>.Ins.ShowArenaMainUI(false);
            }
            else
            {
                if (tmpCommand[1] == "9")
                {
                    ComponentSingleton<ArenaUI>.Ins.Hide(true);
                }
                else
                {
                    if (tmpCommand[1] == "1")
                    {
                        GUIGlobalEvent.Instance().RefreshPVPStartMatch();
                    }
                    else
                    {
                        if (tmpCommand[1] == "2")
                        {
                            GUIGlobalEvent.Instance().RefreshPVPMatchEnd(true, null);
                        }
                        else
                        {
                            if (tmpCommand[1] == "3")
                            {
                                GUIGlobalEvent.Instance().RefreshPVPCancelMatch();
                            }

                            else
                            {
                                if (tmpCommand[1] == "4")
                                {
                                    ComponentSingleton<RewarUI>.Ins.Show();
                                    UIItem[] items = new UIItem[4];

                                    UIItem UIItemOne = new UIItem();
                                    // Each ItemConfig is created fresh and given only an atlas and
                                    // an icon name, so the reward screen gets display data without
                                    // a config lookup.
                                    ItemConfig itemConfig = new ItemConfig();
                                    UIItemOne.Cfg = itemConfig;
                                    UIItemOne.Count = 120;
                                    UIItemOne.Cfg.icon_atlas = "ItemAtlasRef";
                                    UIItemOne.Cfg.icon = "zhufu_68";
                                    items[0] = UIItemOne;

                                    UIItem UIItemTwo = new UIItem();
                                    ItemConfig itemConfigTwo = new ItemConfig();
                                    UIItemTwo.Cfg = itemConfigTwo;
                                    UIItemTwo.Cfg.icon_atlas = "ItemAtlasRef";
                                    UIItemTwo.Cfg.icon = "jinbi_68";
                                    UIItemTwo.Count = 100;
                                    items[1] = UIItemTwo;

                                    UIItem UIItemThree = new UIItem();
                                    ItemConfig itemConfigThree = new ItemConfig();
                                    UIItemThree.Cfg = itemConfigThree;
                                    UIItemThree.Cfg.icon_atlas = "ItemAtlasRef";
                                    UIItemThree.Cfg.icon = "linghun_68";
                                    UIItemThree.Count = 10;
                                    items[2] = UIItemThree;

                                    UIItem UIItemFour = new UIItem();
                                    ItemConfig itemConfigfour = new ItemConfig();
                                    UIItemFour.Cfg = itemConfigfour;
                                    UIItemFour.Cfg.icon_atlas = "PetHeadAtlas_BagRef";
                                    UIItemFour.Cfg.icon = "bingge";
                                    UIItemFour.Count = 0;
                                    items[3] = UIItemFour;

                                    // The four sample items are passed along with fixed title and
                                    // description text and the PVP reward type.
                                    GUIGlobalEvent.Instance().RefreshPVPPrizes("第一赛季", "您在20-29组级别赛中积分为2000，排名第一。", items, RewarType.PVP);
                                }
                                else
                                {
                                    if (tmpCommand[1] == "5")
                                    {
                                        ComponentSingleton<ArenaFVXUI>.Ins.Show();
                                    }
                                    else
                                    {
                                        if (tmpCommand[1] == "6")
                                        {
                                            GUIGlobalEvent.Instance().PlayPvpuiFvx("fight", Vector3.one, Vector3.zero, 2f);
                                        }
                                    }

                                }
                            }
                        }
                    }
                }
            }
        }
        else if (tmpCommand[0] == "DT_Dice")
        {
            CGDiceReq req = new CGDiceReq();
            // The DT_ commands send a default-constructed request, except DT_GetValuabelBox, which
            // sets a round.
            NetworkProxy.SendMsg(req);
        }
        else if (tmpCommand[0] == "DT_GetTaskGift")
        {
            CGGetTaskGiftForDailytaskReq req = new CGGetTaskGiftForDailytaskReq();
            NetworkProxy.SendMsg(req);
        }
        else if (tmpCommand[0] == "DT_AbandonTask")
        {
            CGAbandonTaskReq req = new CGAbandonTaskReq();
            NetworkProxy.SendMsg(req);
        }
        else if (tmpCommand[0] == "DT_CompleteTask")
        {
            CGCompleteTaskRNReq req = new CGCompleteTaskRNReq();
            NetworkProxy.SendMsg(req);
        }
        else if (tmpCommand[0] == "DT_RanGridEvent")
        {
            CGGetRandGridAwardReq req = new CGGetRandGridAwardReq();
            NetworkProxy.SendMsg(req);
        }
        else if (tmpCommand[0] == "DT_GetValuabelBox")
        {
            int round = 0;
            // Non-numeric input skips the send. The unchecked cast turns a negative round such as
            // -1 into 4294967295.
            if (int.TryParse(tmpCommand[1], out round))
            {
                CGGetValuableBoxInDailyBoxReq req = new CGGetValuableBoxInDailyBoxReq()
                {
                    round = (uint)round,
                };
                NetworkProxy.SendMsg(req);
            }
        }
        else if (tmpCommand[0] == "elebagtext")
        {
            ComponentSingleton<ArtifactSignetsBagUI>.Ins.Show();
        }
        else if (tmpCommand[0] == "DT_RquestData")
        {
            CGGetDailyTaskListReq req = new CGGetDailyTaskListReq();
            NetworkProxy.SendMsg(req);
        }
        else if (tmpCommand[0] == "huanhuatest")
        {
            LocalPlayer localPlayer = ActorManager.Instance().LocalPlayer;
            // The local player is only checked for presence, and the shapeshift is created from
            // MyPlayerInfo with id 53.
            if (localPlayer != null)
                ActorHelper.CreateShapeshifting(MyPlayerInfo.Instance(), 53, "LocalPlayer");
        }
        else if (tmpCommand[0] == "jieshuhuanhua")
        {
            LocalPlayer localPlayer = ActorManager.Instance().LocalPlayer;
            if (localPlayer != null)
                ActorHelper.EndActorShapeshifting(localPlayer, "LocalPlayer");
        }
        else if (tmpCommand[0] == "TS_Chengjiu")
        {
            ComponentSingleton<AChievementUI>.Ins.Show();
        }
        else if (tmpCommand[0] == "SetRegion")
        {
            int skillID = int.Parse(tmpCommand[1]);
            // The parsed number is passed to SetCurrentRegion as a coroutine started on the _Level
            // instance, so it lives as long as that object.
            _Level.Instance().StartCoroutine(_Level.Instance().SetCurrentRegion(skillID));
        }
        else if (tmpCommand[0] == "SetHP")
        {
            // SetHP and SetMP write the data values directly instead of going through SubtractHP
            // or SubtractMP.
            ActorManager.Instance().LocalPlayer.ActorData.HP = int.Parse(tmpCommand[1]);
        }
        else if (tmpCommand[0] == "SetMP")
        {
            ActorManager.Instance().LocalPlayer.ActorData.MP = int.Parse(tmpCommand[1]);
        }
        else if (tmpCommand[0] == "FollowCameraBack")
        {
            // The follow component is looked up on the main camera's parent here, and the call is
            // skipped if it or the local player is missing.
            TargetFollowCamera camera = Camera.main.transform.parent.GetComponent<TargetFollowCamera>();
            LocalPlayer localPlayer = ActorManager.Instance().LocalPlayer;

            if (camera != null && localPlayer != null)
            {
                camera.SetBehindCamera(localPlayer.transform, 10f, 9f);
            }
        }
        else if (tmpCommand[0] == "SetFPS")
        {
            int fps = int.Parse(tmpCommand[1]);
            // Unity treats -1 as the platform's default frame rate.
            Application.targetFrameRate = fps;
        }
        else if (tmpCommand[0] == "TestCutscene")
        {
            FadingFontTypeParm fontType = new FadingFontTypeParm();
            fontType.fontColor = Color.white;
            fontType.msg = "你们妹子啊";
            ComponentSingleton<FadingUI>.Ins.ShowCutSceneBG(0.5f, 3f, fontType, 20);
            ComponentSingleton<FadingUI>.Ins.ScaleCutSceneBG(Vector3.one, new Vector3(1.2f, 1.2f, 1.2f), 3f);
        }
        else if (tmpCommand[0] == "BagFull")
        {
            // Looks up feedback text by category and id, and shows the hit message only when the
            // lookup returned a string.
            string msg = StringTable.GetString(EStrCategory.OperationFeedback, 1006006);
            if (msg != null)
                GUIGlobalEvent.Instance().SetBattleHit(msg);
        }
        else if (tmpCommand[0] == "TestRollingRandom")
        {
            RandGridForDailyTaskConfig randGridForDailyTaskConfig = DailyTasksConfigManager.Instance().GetRandGridForDailyTaskConfig(4);
            GUIGlobalEvent.Instance().SetDailyTaskRadomAward(randGridForDailyTaskConfig, 2);
        }
        else if (tmpCommand[0] == "ClearGetItem")
        {
            ComponentSingleton<GetItemUI>.Ins.ClearAllQueues();
        }
        else if (tmpCommand[0] == "HideHUD")
        {
            // "0" hides all battle HUDs, and any other argument shows them.
            if(tmpCommand[1] == "0")
            {
                GUIGlobalEvent.Instance().ShowAllBattleHUD(false);
            }
            else
            {
                GUIGlobalEvent.Instance().ShowAllBattleHUD(true);
            }
        }
        else if (tmpCommand[0] == "SummonMonster")
        {
            int mark = int.Parse(tmpCommand[1]);
            // The monster carrying the given mark is located, and more of its config id are
            // summoned on it, with 5, 9999 and the same mark passed on.
            Monster target = ActorManager.Instance().FindMonsterActorByMark(mark);
            if (target != null)
            {
                StartCoroutine(_Level.Instance().SummonOnTarget(target.MonsterCfg.ID, 5, 9999, mark, 1.0f, 1.0f, false, false));
            }
        }
        else if (tmpCommand[0] == "SetHurtRadius")
        {
            // "0" sets the "Bip01" weak point value to 0f on every monster, and any other argument
            // sets it to 1f. Each coroutine runs on this console.
            if(tmpCommand[1] == "0")
            {
                foreach(Monster monster in ActorManager.Instance().Monsters.Values)
                {
                    StartCoroutine(monster.AI_ChangeWeakPoint("Bip01", 0f));
                }
            }
            else
            {
                foreach(Monster monster in ActorManager.Instance().Monsters.Values)
                {
                    StartCoroutine(monster.AI_ChangeWeakPoint("Bip01", 1f));
                }
            }
        }
        else if (tmpCommand[0] == "Reconnect")
        {
            // A reconnect is started only when one is not already in progress.
            if (!TSingleton<Reconnector>.Instance().IsInConnect())
                TSingleton<Reconnector>.Instance().Reconnect();
        }
        else if (tmpCommand[0] == "TestLevelBeginAnim")
        {
            GUIGlobalEvent.Instance().PlayLevelBeginAnim("LevelBegin", "TestLevelBeginAnim");
        }
        else if (tmpCommand[0] == "TestMonsterCD")
        {
            GUIGlobalEvent.Instance().StartHeadTimeCountDown(Camera.main, (int)MyPlayerInfo.Instance().ID, ActorManager.Instance().LocalPlayer.transform, 10);
        }
        else if (tmpCommand[0] == "Patrol")
        {
            foreach (Monster monster in ActorManager.Instance().Monsters.Values)
            {
                // Three fixed points are added to each monster's patrol state, and the monster is
                // then switched to Patrol with 10f.
                ActorStatePatrol patrolState = monster.GetState(EActorState.Patrol) as ActorStatePatrol;
                patrolState.AddPatrolPoint(new Vector3(13.4f, -4.43f, 5.47f));
                patrolState.AddPatrolPoint(new Vector3(-0.11f, -1.83f, -2.05f));
                patrolState.AddPatrolPoint(new Vector3(4.6f, -1.83f, -5.15f));
                monster.ChangeState(EActorState.Patrol, 10f);
            }
        }
        else if (tmpCommand[0] == "TestLoading")
        {
            GameDirector.Instance().ChangeGameState(EGameState.Loading, 1401);
            GameDirector.Instance().ChangeGameState(EGameState.Loading, 1401);
        }
        else if (tmpCommand[0] == "ShowMSGBox")
        {
            Helper.ShowOpMsgWithOkAndCancel(100012);
        }
        else if (tmpCommand[0] == "SetStarCount")
        {
            // float.Parse follows the current culture's decimal separator, so "2.5" parses as
            // intended only where '.' is that separator.
            float count = float.Parse(tmpCommand[1]);
            GUIGlobalEvent.Instance().RefreshLevelStarCounter(count);
        }
        else if (tmpCommand[0] == "PrintRecRes")
        {

        }
        else if (tmpCommand[0] == "CloseAllMenu")
        {
            MenuPlatform.Ins.CloseAllMenu();
        }
        else if (tmpCommand[0] == "Reset")
        {
            GameDirector.Instance().Restart();
        }
        else if (tmpCommand[0] == "logon")// 打log
        {
            // logon and logoff flip the global logger flag, which OneKeyUpdateIE also reads before
            // writing its warnings.
            Logger.ms_bEnabled = true;
        }
        else if (tmpCommand[0] == "logoff")// 关闭log
        {
            Logger.ms_bEnabled = false;
        }
        else if (tmpCommand[0] == "songxinon")// 开启
        {
            // songxinon sets the user manager's Toggle flag, and songxinoff below clears it.
            TencentUserManager.Ins().Toggle = true;
        }
        else if (tmpCommand[0] == "songxinoff")// 关闭
        {
            TencentUserManager.Ins().Toggle = false;
        }
        else if (tmpCommand[0] == "LoadNoLevel")
        {
            GameDirector.Instance().ChangeGameState(EGameState.Loading, 1402);
        }
        else if (tmpCommand[0] == "SetVFXEnable")
        {
            // Any positive number enables effects, and zero or a negative value disables them.
            bool enable = int.Parse(tmpCommand[1]) > 0;
            GameInfo.Instance().VFXEnable = enable;
        }
        else if (tmpCommand[0] == "DevilSquare")
        {
            // Indices 0 to 2 send the info, fight and buy-times requests. Index 3 builds a
            // one-reward result locally and feeds it to the current game policy, but only when
            // that policy is the Devil Square one.
            int index = int.Parse(tmpCommand[1]);
            if (index == 0)
            {
               NetworkProxy.SendDevilSquareInfoReq();
            }
            else if (index == 1)
            {
               NetworkProxy.SendDevilSquareFightReq();
            }
            else if (index == 2)
            {
               NetworkProxy.SendDevilSquareBuyTimesReq();
            }
            else if (index == 3)
            {
                GamePolicyDevilSquare policy = GameStatePlay.Instance().GamePolicy as GamePolicyDevilSquare;
				if (policy != null)
				{
					GCMobileDevilSquareFightRewardRst respond = new GCMobileDevilSquareFightRewardRst();
	                respond.defeatWaves = 0;
	                respond.rewards = new DevilSquareRewardInfo[1];
	                respond.rollRewards = new DevilSquareRewardInfo[1];
	                DevilSquareRewardInfo[] rewards =  respond.rewards;
	                // The chained assignment puts one shared reward object into both arrays, so
	                // rewards[0] and rollRewards[0] are the same instance.
	                rewards[0] = respond.rollRewards[0] = new DevilSquareRewardInfo();
	                // A one-element int array defaults to holding index 0.
	                respond.rollRewardsGotIndices = new int[1];
					policy.GamePolicyDevilSquare_OnDevilSquareFightRewardRst(respond);

				}
            }
        }
        else if (tmpCommand[0] == "BulletTime")
        {
            // Any positive number turns bullet time on, and zero or a negative value turns it off.
            bool enable = int.Parse(tmpCommand[1]) > 0;
            BattleHelper.SetBulletTime(enable);
        }
        else if (tmpCommand[0] == "CastQuartz")
        {
            // Casts at the local player's transform with the player's id and name and a fixed 50,
            // using the main camera.
            GUIGlobalEvent.Instance().CastQuartz((int)MyPlayerInfo.Instance().ID, MyPlayerInfo.Instance().Name, 50, ActorManager.Instance().LocalPlayer.transform, Camera.main);
        }
        else if (tmpCommand[0] == "PlayWingActiveVFX")
        {
            // Plays the named effect under the bag menu's accessor transform, with the given
            // scale, position and 5f.
            GUIHelper.PlayVFXByName("ui_flash_12", ComponentSingleton<BagUI>.Ins.m_accessor.transform, new Vector3(400, 400, 1), new Vector3(67, 50, 0), 5f);
        }
        else if (tmpCommand[0] == "PetSoul")
        {
            Helper.PetSoulFight();
        }
        else if (tmpCommand[0] == "UnionFight")
        {
            CGMobileUnionFightReq req = new CGMobileUnionFightReq();
            NetworkProxy.SendMsg(req);
        }
        else if (tmpCommand[0] == "UFTest")
        {
            // Indices 0 to 2 send manor info, a bid and a bid-list request. Index 3 sends
            // fight-info requests for ids 1 through 9, nine in total.
            int index = int.Parse(tmpCommand[1]);
            if (index == 0)
            {
                NetworkProxy.SendUnionGetManorInfoReq();
            }
            else if (index == 1)
            {
                NetworkProxy.SendUnionBidReq(1, 100);
            }
            else if (index == 2)
            {
                NetworkProxy.SendUnionGetBidListReq(1);
            }
            else if (index == 3)
            {
                for (int i = 1; i <= 9; i++)
                {
                    NetworkProxy.SendUnionGetFightInfoReq(i);
                }
            }
        }
        else if (tmpCommand[0] == "OpenUnionManorFightUI")
        {
            ComponentSingleton<UnionManorFightUI>.Ins.Show();
        }
        else if (tmpCommand[0] == "OpenNewFunctionAnim")
        {
            // The guide button named by the argument is shown only while the main UI is shown and
            // active.
            if (ComponentSingleton<MainUI>.Ins.IsShowAndActive())
            {
                ComponentSingleton<MainUI>.Ins.ShowGuideButton(tmpCommand[1]);
            }
        }
        else if (tmpCommand[0] == "OpenNewLevelAnim")
        {
            ComponentSingleton<OpenNewLevelUI>.Ins.Play(1);
        }
        else if (tmpCommand[0] == "ShowGuideLog")
        {
            // A positive number enables guide logging, and zero or a negative value disables it.
            GuideHandler.ShowLogEnabled = int.Parse(tmpCommand[1]) > 0;
        }
        else if (tmpCommand[0] == "ActiveBattleHUD")
        {
            // "1" shows all battle HUDs and sets ACTIVE_BATTLE_HUD, while "0" hides them and
            // clears it. Both clear ACTIVE_BATTLE_BOTH and ACTIVE_MINE_HP and deactivate the main
            // UI window, which ActiveMainUI reactivates.
            if(tmpCommand.Length > 1 && tmpCommand[1] != null)
            {
                if(tmpCommand[1] == "1")
                {
                    Defines.ACTIVE_BATTLE_HUD = true;
                    Defines.ACTIVE_BATTLE_BOTH = false;
                    GUIGlobalEvent.Instance().ShowAllBattleHUD(true);
                    ComponentSingleton<MainUI>.Ins.GetWinObj().SetActive(false);
                    Defines.ACTIVE_MINE_HP = false;
                }
                else if(tmpCommand[1] == "0")
                {
                    GUIGlobalEvent.Instance().ShowAllBattleHUD(false);
                    Defines.ACTIVE_BATTLE_HUD = false;
                    Defines.ACTIVE_BATTLE_BOTH = false;
                    ComponentSingleton<MainUI>.Ins.GetWinObj().SetActive(false);
                    Defines.ACTIVE_MINE_HP = false;
                }
            }
        }
        else if (tmpCommand[0] == "ActiveMiddleHP")
        {
            Defines.ACTIVE_BATTLE_BOTH = true;
        }
        else if (tmpCommand[0] == "ActiveMainUI")
        {
            ComponentSingleton<MainUI>.Ins.GetWinObj().SetActive(true);
        }
        else if (tmpCommand[0] == "TryWingGuide")
        { 
            // The condition flag is set first, so the guide check that follows for the main menu
            // can pass.
            GuideHelper.MeetCondition = true;
            TSingleton<GuideHandler>.Instance().TryBeginNewGuide(GUIMenuConfig.E_UINameType.MenuMainUI); 
        }
        else if (tmpCommand[0] == "JudgeMainUIIsTopest")
        {
            Logger.Log("JudgeMainUIIsTopest : " + MenuPlatform.Ins.JudgeMainUIIsTopest());
        }
        else if (tmpCommand[0] == "TryQueue")
        {
            // SimServer injects a kick notification locally, as if the server had sent it, with a
            // fixed reason string.
            GCPlayerKicked notify = new GCPlayerKicked();
            notify.kickReason = "need queue";
            SimServer.Instance().SendMsg(notify);
        }
        else if (tmpCommand[0] == "ShowPing")
        {
            // Each run starts another endless _GetPing loop on this console, and all such loops
            // write m_strPing.
            StartCoroutine(_GetPing());
        }
        else if (tmpCommand[0] == "Night")
        {
            // Night and Day swap the light maps, light probes and fog color to the sets the level
            // object manager provides.
            Helper.ChangeLightMap(LevelObjectManager.GetNightLightMaps(), LevelObjectManager.GetNightLightProbes(), LevelObjectManager.GetNightFogColor());
        }
        else if (tmpCommand[0] == "Day")
        {
            Helper.ChangeLightMap(LevelObjectManager.GetDayLightMaps(), LevelObjectManager.GetDayLightProbes(), LevelObjectManager.GetDayFogColor());
        }
        else if (tmpCommand[0] == "Collider")
        {
            // The collider is logged only when the Unity object test finds one.
            Collider collider = ActorManager.Instance().LocalPlayer.collider;
            if(collider)
            {
                Logger.Log(collider.ToString());
            }
        }
        else if (tmpCommand[0] == "ChangeLogo")
        {
            // Only while the login menu is shown, the logo sprite alternates between two sprite
            // names on each run.
            if(ComponentSingleton<LoginUI>.Ins.IsShowAndActive())
            {
                GameObject logoObj = GameObject.Find("Logo_DF");
                if(logoObj != null)
                {
                    UISprite sprite = logoObj.GetComponent<UISprite>();
                    if(sprite.spriteName == "0002")
                        sprite.spriteName = "0003";
                    else
                        sprite.spriteName = "0002";
                }
            }
        }
        else if (tmpCommand[0] == "TestSystemBroadcast")
        {
            GC_Mobile_SystemBroadcast message = new GC_Mobile_SystemBroadcast();
            message.reasonType = 36;
            message.arg0 = "Test11";
            message.arg1 = string.Empty;
            message.arg2 = string.Empty;
            message.arg3 = string.Empty;
            message.arg4 = string.Empty;
            // TimeSpan(1, 1, 1) is 1 hour, 1 minute and 1 second, so sendTime is 3661.
            message.sendTime = (ulong)new System.TimeSpan(1,1,1).TotalSeconds;
            SimServer.Instance().SendMsg(message);
        }
        else if (tmpCommand[0] == "TestUnionManor")
        {
            GameInfo.Instance().BeforeBattlePage = GUIMenuConfig.E_UINameType.MenuUnion;

            // A sample notification with two union scores and a winning id is built and injected
            // through SimServer as if it had been received. The page to return to is set first.
            GCMobileUnionFightEndNtf ntf = new GCMobileUnionFightEndNtf();
            ntf.fightId = 0;
            ntf.manorId = 1;
            ntf.scones[0].totalScore = 10;
            ntf.scones[0].unionID = 1;
            ntf.scones[0].unionName = "AAA";
            ntf.scones[1].totalScore = 20;
            ntf.scones[1].unionID = 2;
            ntf.scones[1].unionName = "BBB";
            ntf.winUnionId = 100020;
            SimServer.Instance().SendMsg(ntf);
        }
        else if (tmpCommand[0] == "TestAnimBlock")
        {
            // Shows and hides the popup menu in the same call.
            ComponentSingleton<PopupUI>.Ins.Show();
            ComponentSingleton<PopupUI>.Ins.Hide(true);
        }
        else if (tmpCommand[0] == "TestUnionManorQuick")
        {
            GUIGlobalEvent.Instance().RefreshUnionBossQuickEnter(600000, MainUI.E_QUICK_ENTER_TYPE.UNION);
        }
        else if (tmpCommand[0] == "RegionEndFailed")
        {
            NetworkProxy.SendRegionEnd(999);
        }
        else if (tmpCommand[0] == "TestConflictMenu")
        {
            // Opens the clearing and rebirth menus one after the other.
            ComponentSingleton<LevelClearingUI>.Ins.Show();
            ComponentSingleton<RebornUI>.Ins.Show();
        }
        else if (tmpCommand[0] == "FightMirror")
        {
            Helper.FightMirror();
        }
        else if (tmpCommand[0] == "TeamInviteTest")
        {
            ComponentSingleton<TeamMatchUI>.Ins.Show();
        }
        else if(tmpCommand[0] == "FontMesh")
        {
            // Creates 100 billboard meshes under one new object, in two columns at x 0 and x 160.
            // Each column has 50 rows 20 units apart, from y 0 to y 980, and every mesh is added
            // to ms_FontMeshs for ChangeText.
            GameObject tester = new GameObject();
            for (int i = 0; i < 50; ++i)
            {
                CustomFontMesh mesh = GUIHelper.AttachMeshFontBillboard("骷髅勇士", tester.transform).GetComponent<CustomFontMesh>();
                mesh.transform.position = new Vector3(0, i * 20, 0);
                ms_FontMeshs.Add(mesh);
            }

            for (int i = 0; i < 50; ++i)
            {
                CustomFontMesh mesh = GUIHelper.AttachMeshFontBillboard("骷髅弓手", tester.transform).GetComponent<CustomFontMesh>();
                mesh.transform.position = new Vector3(160, i * 20, 0);
                ms_FontMeshs.Add(mesh);
            }
        }
        else if (tmpCommand[0] == "ChangeText")
        {
            // Gives every collected mesh a random name, one per frame.
            StartCoroutine(_ChangeText());
        }
        else if (tmpCommand[0] == "onevone")
        {
            // Shows the battle menu, switches it to the one-versus-one layout, builds that UI and
            // then shows the HUD.
            ComponentSingleton<MainBattleUI>.Ins.Show();
            ComponentSingleton<MainBattleUI>.Ins.SetCityOrBattle(MainBattleUI.E_MainUIType.OneVOne);
            ComponentSingleton<MainBattleUI>.Ins.CreateOneVOneUI();
            ComponentSingleton<BattleHUDUI>.Ins.Show();
        }
        else if (tmpCommand[0] == "buffdrop")
        {
            // Two items are dropped at the same screen position one after the other, from configs
            // 3001 and 3002 with a count of 1.
            ItemConfig iitem = ItemConfigManager.Instance().GetItemConfigFromCSV(3001);
            UIItem current = new UIItem { Cfg = iitem, Count = 1 };
            Vector3 pos = new Vector3(-340, 220, 0);
            GUIGlobalEvent.Instance().RefreshBuffDrop(current, pos);

            iitem = ItemConfigManager.Instance().GetItemConfigFromCSV(3002);
            current = new UIItem { Cfg = iitem, Count = 1 };
            GUIGlobalEvent.Instance().RefreshBuffDrop(current, pos);
        }
        else if (tmpCommand[0] == "unionmanorfightui")
        {
            ComponentSingleton<UnionManorFightUI>.Ins.Show();
        }
        else if (tmpCommand[0] == "LocalMonster")
        {
            // 在本地生成怪物队伍
            MonsterConfig MonsterCfg = MonsterConfigManager.Instance().GetMonsterConfigFromCSV(36117);
            ActorConfig ActorCfg = ActorConfigManager.Instance().GetActorConfig(MonsterCfg.ActorCfgID);

            UnityEngine.Object temp = null;

            // The prefab name is the last '/' segment of the configured path, so "A/B/Name" loads
            // "Name" from the prefab cache.
            string[] names = ActorCfg.Prefab.Split(new string[] { "/" }, StringSplitOptions.None);
            string LastName = names[names.Length - 1];

            temp = PrefabCache.Instance().LoadPrefab(LastName, E_LOADASSET_TYPE.UNKNOW);

            GameObject actorObj = Instantiate(temp) as GameObject;
            // The new object is put on layer 10 before the monster component is added.
            actorObj.layer = 10;

            LocalMonster monster = actorObj.AddComponent<LocalMonster>();
            monster.MonsterCfg = MonsterCfg;
            monster.ActorCfg = ActorCfg;
            // The id comes from the spawner's generator, and the HP values and flags below are set
            // before AddMonster registers the monster with the actor manager.
            monster.ID = MonsterSpawner.GenMonsterID();
            monster.ActorData.TeamID = 0;
            monster.InitPosition = Vector3.zero;
            monster.Region = 0;
            monster.Mark = 0;
            monster.InitCurrHP = 999999;
            monster.InitMaxHP = 999999;
            monster.Special = false;
            ActorManager.Instance().AddMonster(monster);
        }
        else if (tmpCommand[0] == "ReconnReset")
        {
            // Reconnect(false) is called now and again at the end of _DelayReset, with a game
            // restart in between.
            TSingleton<Reconnector>.Instance().Reconnect(false);
            StartCoroutine(_DelayReset());
        }
        else if (tmpCommand[0] == "EnterCopy")
        {
            int copyID = int.Parse(tmpCommand[1]);
            // The typed id is cast to uint and sent with the same fixed flags and difficulty as
            // ReqEnterLevel.
            NetworkProxy.SendEnterCopyRequest((uint)copyID, false, false, 0, false, false, false, 0, EMobileCopyDiffcult.ECopyDiffcultNormal);
        }
        else if (tmpCommand[0] == "TestPrivateChatVoice")
        {
            // Builds a private voice chat entry with fixed join-copy data, addressed to the
            // private chat target currently selected in the chat menu, and sends it.
            ChatData chatData = new ChatData();
            chatData.chatAdditionType = EChatAdditionTypeMobile.E_ADDITION_VOICE;
            chatData.type = GotyeHelper.ConvertToChatType(MUGotyeSendTarget.Private);
            chatData.cci = new CliChatInfo();
            chatData.cci.additionInfo1 = new CliChatInfo_JoinCopy();
            chatData.cci.additionInfo1.bigMapID = 123456;
            chatData.cci.additionInfo1.teamID = 10;
            chatData.receiver = ComponentSingleton<ChatUI>.Ins.GetCurPrivateName();
            chatData.receiverRoleID = ComponentSingleton<ChatUI>.Ins.GetCurPrivateRoleID();
            GUIGlobalEventHandler.Instance().SendChatInfo(chatData);
        }
        else if (tmpCommand[0] == "TestChatVoice")
        {
            MUChatManager.Instance().TestChatVoice();
        }
        else if (tmpCommand[0] == "ChangeLogGotye")
        {
            // Each run inverts the global chat log flag.
            Defines.GOTYE_LOG_ACTIVE = !Defines.GOTYE_LOG_ACTIVE;
        }
        else if (tmpCommand[0] == "TestCustomFontColor")
        {
            GameObject mMesh = new GameObject();
            // The mesh is kept in mf so that ChangeCustomFont can rewrite its text later.
            mf = GUIHelper.AttachMeshFont(mMesh.transform, CustomFontDrawCall.DepthType.Default, 0f, 16);
            mf.Text = "/u0024嘻嘻嘻/u0024\n哈哈哈[FF00FF]哈啊哈[-]";
        }
        else if (tmpCommand[0] == "TestCustomSpriteAnim")
        {
            GameObject testObj = new GameObject("SpriteAnim");
            // Creates a draw call for the given atlas, adds a sprite under a new object and
            // attaches an animation with the "bm 3_" prefix.
            CustomDrawCall callRender = CustomDrawCall.CreateCustomDrawCall("Maps/MapBossAtlas1Ref");
            CustomSprite sprite = callRender.CreateSprite(testObj.transform);
            CustomSpriteAnimation animation = sprite.gameObject.AddComponent<CustomSpriteAnimation>();
            animation.mPrefix = "bm 3_";
        }
        else if (tmpCommand[0] == "ChangeCustomFont")
        {
            if (mf != null)
            {
                mf.Text = "嘿嘿/u0024\n[FF00FF]哈啊哈[-]";
            }
        }
        else if (tmpCommand[0] == "GoldenCastle")
        {
            // A positive number marks the player as a guarder, and the city view is then shown.
            GameInfo.Instance().IsGoldenGuarder = int.Parse(tmpCommand[1]) > 0;
            GameStateCity.Instance().ShowGoldenCastleCity();
        }
        else if (tmpCommand[0] == "Cike")
        {
            // The argument text, after the spaces and parentheses have been stripped, is sent as
            // the role name with job type CIKE.
            NetworkProxy.SendCreateRole(tmpCommand[1], E_JOB_TYPE.CIKE);
        }
        else if (tmpCommand[0] == "leveluitest")
        {
            ComponentSingleton<LevelClearingUI>.Ins.Show();
            GUIGlobalEvent.Instance().SetBossWinDatas(1, 100, 2000, 2232, 1213, null, 5454);
        }
        else if (tmpCommand[0] == "TransTest")
        {
            // Values 0 to 6 each run one step, and any other value matches no case and does
            // nothing.
            switch (int.Parse(tmpCommand[1]))
            {
                case 0:
                    VariantManager.Instance().OnEnter();
                    NetworkProxy.SendCGTransInfoReq();
                    break;
                case 1:
                    GUIGlobalEventHandler.Instance().HandleSerTransOpRst(1, ETransOpType.ETransActive, 0);
                    break;
                case 2:
                    GUIGlobalEventHandler.Instance().HandleSerTransOpRst(1, ETransOpType.ETransUpgradeStar, 0);
                    break;
                case 3:
                    GUIGlobalEventHandler.Instance().HandleSerTransOpRst(1, ETransOpType.ETransUpgradeSkill, 1);
                    break;
                case 4:
                    GUIGlobalEventHandler.Instance().HandleSerTransOpRst(1, ETransOpType.ETransEquip, 0);
                    break;
                case 5:
                    VariantManager.Instance().RemoveVariant(ActorManager.Instance().LocalPlayer.ID);
                    break;
                case 6:
                    NetworkProxy.SendCGTaransToIllusion(null);
                    break;
            }
        }
        else if(tmpCommand[0] == "Regex")
        {
            // "{\d}" matches a single digit in braces, such as "{5}". In the sample strings it
            // finds no match in "{13}", "{-1}" or "{love}".
            Regex regex = new Regex("{\\d}", RegexOptions.ExplicitCapture);
            MatchCollection mc = regex.Matches("{13} 嘿嘿，怪物为{13}，技能为{-1}。");
            MatchCollection mc2 = regex.Matches("收到剩下{love}次祝福！");
            // Logs the description of each react skill config, rendered with the two given
            // arguments, whenever it is non-empty.
            foreach (ReactSkillConfig cfg in SkillConfigManager.Instance().ReactSkillConfigs.Values)
            {
                string value = GUIHelper.GetSkillDesc(cfg, "603115", "ff0000");
                if (!string.IsNullOrEmpty(value))
                {
                    Logger.Log(value);
                }
            }
        }
    }

    /// <summary>
    /// Reapplies one property value on every frame, yielding first, for as long as the coroutine is
    /// kept running.
    /// </summary>
    IEnumerator _ContinueSetValue(Actor actor, E_PROPERTY_ITEM_TYPE eType, E_PROPERTY eProp, float fValue)
    {
        while (true)
        {
            yield return null;
            actor.Property.setProperty(eType, eProp, fValue, false);
        }
    }

    /// <summary>
    /// Waits a random 0 to 0.05 seconds, restarts the game, waits another 0 to 0.01 seconds and
    /// reconnects again.
    /// </summary>
    IEnumerator _DelayReset()
    {
        yield return new WaitForSeconds(UnityEngine.Random.Range(0f, 0.05f));

        GameDirector.Instance().Restart();

        yield return new WaitForSeconds(UnityEngine.Random.Range(0f, 0.01f));

        TSingleton<Reconnector>.Instance().Reconnect(false);
    }

    /// <summary>
    /// Renames one mesh per frame, so the 100 meshes from one FontMesh run take 100 frames.
    /// </summary>
    IEnumerator _ChangeText()
    {
        foreach (CustomFontMesh mesh in ms_FontMeshs)
        {
            yield return null;
            mesh.Text = RoleNameConfigManager.Instance().GetFemaleNameByRandom();
        }
    }

    /// <summary>
    /// Polls the connection once a second without end. Ping and state are filled through ref, and
    /// only the ping is kept for OnGUI.
    /// </summary>
    IEnumerator _GetPing()
    {
        while (true)
        {
            yield return new WaitForSeconds(1f);
            uint uiPing = 0;
            uint uiState = 0;
            MComm.CommIns.GetConnStatus(ref uiPing, ref uiState);
            m_strPing = uiPing.ToString();
        }
    }

    void AnayazeCode(string code)
    {
        string[] sArray = code.Split(' ');
        if (sArray[0] == "@onekeyupdate")
        {
            // Three numeric arguments are read by position, and int.Parse throws on missing or
            // non-numeric values.
            int str_lv_num = int.Parse(sArray[1]);
            int str_from_num = int.Parse(sArray[2]);
            int quality = int.Parse(sArray[3]);

            // Job types outside 0 to 3 give -1, which ends the command without sending anything.
            int equipID = GetHighestEquip(MyPlayerInfo.Instance().JobType);
            if (equipID == -1)
            {
                return;
            }

            StartCoroutine(OneKeyUpdateIE(str_lv_num, str_from_num, equipID, quality));
        }
        else if (sArray[0] == "@ACPopup")
        {
            AchievementConfig config = new AchievementConfig();
            config.name = "战魂殿30级套装激活并强化至10级";
            config.icon = "chengjiu2";
            ComponentSingleton<ACPopupUI>.Ins.NoticeACPopup(config);

            AchievementConfig config2 = new AchievementConfig();
            config2.name = "战魂殿30级套装激活并强化至111级";
            config2.icon = "chengjiu2";
            ComponentSingleton<ACPopupUI>.Ins.NoticeACPopup(config2);

        }
        else if (sArray[0] == "@BeginCDUI")
        {
            ComponentSingleton<BeginCDUI>.Ins.Show();
        }
        else if (sArray[0] == "@EquipDecompose")
        {
            ComponentSingleton<EquipDecomposeUI>.Ins.Show();
            UIItem[] items = new UIItem[13];
            // Slots 0 to 11 get configs 12003 to 12014 with counts 1 to 12 and levels 0 to 11.
            // Slot 12 gets config 8143 at count 10 and level 10, 13 items in all.
            for (int i = 0; i < 12; i++)
            {
                uint cfgID = 12003;
                UIItem UIIitem = new UIItem();
                UIIitem.Cfg = ItemConfigManager.Instance().GetItemConfigFromCSV(cfgID + (uint)i);
                UIIitem.Count = i + 1;
                UIIitem.Level = i;
                items[i] = UIIitem;
            }
            UIItem item13 = new UIItem();
            item13.Cfg = ItemConfigManager.Instance().GetItemConfigFromCSV(8143);
            item13.Count = 10;
            item13.Level = 10;
            items[12] = item13;
            GUIGlobalEvent.Instance().EquipDecomposeRst(items);
        }
        else if (sArray[0] == "@Popup")
        {
            // Three popups are built, each with an index-suffixed title. With "1" only the first
            // is sent, flagged true. Any other second word sends all three, flagged false, and
            // with no second word the menu opens but no data is sent.
            PopupData[] datas = new PopupData[3];
            for (int i = 0; i < datas.Length; i++)
            {
                datas[i] = new PopupData() { m_sign = E_POPUP_PROMOTION_SIGN.ACTIVITY, m_btnTitle = "封测大礼包" + i, m_contentTitle = "封测大礼包人人有份" + i, m_contentList = new string[] { string.Empty, "[url=www.baidu.com]点击前往百度[/url]封测大礼包\n\n\n\n\n\n\n\n\n\n\n\n\n\n\n\n\n\n\n\n\n\n\n[url=www.baidu.com]www.baidu.com[/url]，人人有份[url=www.sohu.com]点击前往搜狐[/url]", string.Empty } };
            }

            ComponentSingleton<PopupUI>.Ins.Show();

            if (sArray.Length >= 2)
            {
                if (sArray[1] == "1")
                {
                    GUIGlobalEvent.Instance().PopupDataToUI(new PopupData[] { datas[0] }, null, true);
                }
                else
                {
                    GUIGlobalEvent.Instance().PopupDataToUI(datas, null, false);
                }
            }
        }
        else if (sArray[0] == "@ItemPopup" && sArray.Length >= 2)
        {
            // The fourth sample item uses config 65535 with a count of 65535.
            UIItem[] items = new UIItem[4];
            items[0] = new UIItem();
            items[0].Cfg = ItemConfigManager.Instance().GetItemConfigFromCSV(136);
            items[0].Count = 1;
            items[1] = new UIItem();
            items[1].Cfg = ItemConfigManager.Instance().GetItemConfigFromCSV(132);
            items[1].Count = 2;
            items[2] = new UIItem();
            items[2].Cfg = ItemConfigManager.Instance().GetItemConfigFromCSV(105);
            items[2].Count = 3;
            items[3] = new UIItem();
            items[3].Cfg = ItemConfigManager.Instance().GetItemConfigFromCSV(65535);
            items[3].Count = 65535;

            // "6" and "5" are separate if statements, so after handling them control still reaches
            // the "4" test and its else-if chain, which match neither value.
            if (sArray[1] == "6")
            {
                GUIGlobalEventHandler.Instance().GetItemPopupDatasHandler(new UIItem[] { items[0], items[1], items[2], items[3], items[0], items[1] });
            }
            if (sArray[1] == "5")
            {
                GUIGlobalEventHandler.Instance().GetItemPopupDatasHandler(new UIItem[] { items[0], items[1], items[2], items[3], items[0] });
            }
            if (sArray[1] == "4")
            {
                GUIGlobalEventHandler.Instance().GetItemPopupDatasHandler(items);
            }
            else if (sArray[1] == "1")
            {
                GUIGlobalEventHandler.Instance().GetItemPopupDatasHandler(new UIItem[] { items[3] });
            }
            else if (sArray[1] == "2")
            {
                GUIGlobalEventHandler.Instance().GetItemPopupDatasHandler(new UIItem[] { items[2], items[3] });
            }
            else if (sArray[1] == "3")
            {
                GUIGlobalEventHandler.Instance().GetItemPopupDatasHandler(new UIItem[] { items[1], items[2], items[3] });
            }
        }
        else if (sArray[0] == "@activity")
        {
            // The parsed number is passed to SetActiveBtnActive on the activity menu.
            ComponentSingleton<ActivityUI>.Ins.SetActiveBtnActive(int.Parse(sArray[1]));
        }
        else if (sArray[0] == "@devilsquarewin")
        {
            ComponentSingleton<LevelClearingUI>.Ins.Show();
        }
        else if (sArray[0] == "@SetBattleHit")
        {
            GUIGlobalEvent.Instance().SetBattleHit("升级进化升级进化升级进化");
        }
        else if (sArray[0] == "@printfe")
        {
            FightEvaluationManager.Instance().Print();
        }
        else
        {
            // Unrecognised '@' input is sent unchanged as a chat message, the same channel
            // OneKeyUpdateIE uses for its "@makeitem" and "@setequiplevel" lines.
            NetworkProxy.SendChat(code);
        }
    }

    /// <summary>
    /// Runs five rounds, with count going from 0 to 4. Each round sends a make-item line, waits 2
    /// seconds, sends a set-level line and waits 2 more seconds, so a full run takes about 20
    /// seconds.
    /// </summary>
    IEnumerator OneKeyUpdateIE(int level, int index, int equipID, int quality)
    {
        int count = 0;
        while (count <= 4)
        {
            int _equipID = 0;
            if (level > 100)
            {
                // Above level 100 the id is built from parts. Level 110, job 1 and quality 3 on
                // the first round give 11000 + 300 + 30 + 1 = 11331.
                _equipID = level * 100 + GetEquipPercentBiggerThan100(MyPlayerInfo.Instance().JobType) + quality * 10 + count + 1;
            }
            else
            {
                // At level 100 or below the id is offset from the job's highest id. Job 2 (8241),
                // level 80 and quality 3 on the first round give 8241 - 2000 + 0 - 10 = 6231.
                _equipID = equipID - 100 * (100 - level) + count;
                _equipID -= (4 - quality) * 10;
                // At level 20, jobs 0 to 2 with quality 1 to 4 replace the formula with a fixed
                // base plus count. Job 0, quality 2 on the fourth round gives 9916 + 3 = 9919.
                // Other jobs or qualities keep the formula result.
                if (level == 20)
                {
                    if (MyPlayerInfo.Instance().JobType == 0)
                    {
                        if (quality == 4)
                        {
                            _equipID = 9926 + count;
                        }
                        else if (quality == 3)
                        {
                            _equipID = 9921 + count;
                        }
                        else if (quality == 2)
                        {
                            _equipID = 9916 + count;
                        }
                        else if (quality == 1)
                        {
                            _equipID = 9911 + count;
                        }
                    }
                    else if (MyPlayerInfo.Instance().JobType == 1)
                    {
                        if (quality == 4)
                        {
                            _equipID = 9726 + count;
                        }
                        else if (quality == 3)
                        {
                            _equipID = 9721 + count;
                        }
                        else if (quality == 2)
                        {
                            _equipID = 9716 + count;
                        }
                        else if (quality == 1)
                        {
                            _equipID = 9711 + count;
                        }
                    }
                    else if (MyPlayerInfo.Instance().JobType == 2)
                    {
                        if (quality == 4)
                        {
                            _equipID = 9826 + count;
                        }
                        else if (quality == 3)
                        {
                            _equipID = 9821 + count;
                        }
                        else if (quality == 2)
                        {
                            _equipID = 9816 + count;
                        }
                        else if (quality == 1)
                        {
                            _equipID = 9811 + count;
                        }
                    }
                }

            }
            // Each item goes to slot index + count, so start index 5 fills slots 5 to 9.
            string cmd = string.Format("@makeitem {0} 1 {1}", _equipID, index + count);
            Logger.Log(cmd);

            NetworkProxy.SendChat(cmd);

            if (Logger.ms_bEnabled)
            {
                Logger.LogWarning(Time.realtimeSinceStartup + " " + cmd);
            }

            yield return new WaitForSeconds(2.0f);

            // Sets the slot that was just filled to level 13.
            cmd = string.Format("@setequiplevel {0} {1}", index + count, 13);//强化装备
            NetworkProxy.SendChat(cmd);

            if (Logger.ms_bEnabled)
            {
                Logger.LogWarning(Time.realtimeSinceStartup + " " + cmd);
            }

            yield return new WaitForSeconds(2.0f);

            ++count;
        }
    }

    /// <summary>
    /// Maps job types 0 to 3 to fixed equipment ids and returns -1 for anything else, which
    /// AnayazeCode treats as a reason to stop.
    /// </summary>
    int GetHighestEquip(int jobyType)
    {
        if (jobyType == 0)
        {
            return 8141;
        }
        else if (jobyType == 1)
        {
            return 8341;
        }
        else if (jobyType == 2)
        {
            return 8241;
        }
        else if (jobyType == 3)
        {
            return 8441;
        }
        return -1;
    }

    /// <summary>
    /// Returns the job offset used in the above-100 formula: 100 for job 0, 300 for job 1, 200 for
    /// job 2 and 0 for any other job.
    /// </summary>
    int GetEquipPercentBiggerThan100(int jobType)
    {
        if (jobType == 0)
        {
            return 100;
        }
        else if (jobType == 1)
        {
            return 300;
        }
        else if (jobType == 2)
        {
            return 200;
        }
        return 0;
    }
}
