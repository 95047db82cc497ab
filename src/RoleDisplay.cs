/*
 * Builds display-only player models for UI screens such as create, select, temple, rankings,
 * friends, login, wing preview and pets. Each RoleDisplay adds itself to a static list, subscribes
 * to GamePlayEvent.OnPlayerCreated, and asks ActorHelper to spawn a LocalPlayerUI actor with gear
 * paths taken from a RoleDisplayConfig. The spawned actor is picked up through the event instead
 * of a return value. HandlerOnPlayerCreated matches it by RoleID, binds wing and artifact, stores
 * it and unsubscribes. The actor's onInitEnd then calls AddModleToUI, which hands the model to the
 * UI or destroys it, and PlayShowAnim plays the show animation with voice, sound and effect. Clear
 * or DeleteRoleModel removes the display from the list and the event.
 */
using System.Collections.Generic;
using UnityEngine;
using System;
using System.IO;

/// <summary>
/// 用于主界面的展示角色
/// </summary>
public class RoleDisplay
{
    /// <summary>
    /// Every constructed display stays here until Clear removes it. HandlerOnPlayerCreated scans it
    /// so that two displays do not attach to the same actor.
    /// </summary>
    public static List<RoleDisplay> s_RoleDisplaies = new List<RoleDisplay>();

    public ulong uid;
    public int mJobID;

    private LocalPlayerUI m_Actor;
    public LocalPlayerUI Actor { get { return m_Actor; } }

    /// <summary>
    /// The config passed to CreateActor. PlayShowAnim writes animation, idle, voice and effect
    /// lists into this same object when they are missing, and for Selected on every call.
    /// </summary>
    RoleDisplayConfig rdc = null;
    /// <summary>
    /// Set by the role-id constructor for ids 1 to 4 only. Other ids and the parameterless
    /// constructor leave it null, so no login sound plays.
    /// </summary>
    private string m_strSFX;

    //create role UI
    private static uint _CreateActorId = 5000;
    //character select actor id
    private static uint _SelectedActorId = 10000;
    //for avatar temple system
    private static uint _TempleActorId = 15000u;
    //勇士之路
    private static uint _ForceRankActorId = 20000;
    //好友
    private static uint _GoodFriendsActorId = 25000;
    //签到
    private static uint _TotalLoginActorId = 30000;
    //翅膀预览
    private static uint _WingPreviewActorId = 35000;
    //宠物展示
    private static uint _PetActorId = 40000;
    // 本服竞技
    private static uint _LocalPvpRank = 45000;

    System.Random random = null;

    /// <summary>
    /// Set in CreateActor; it picks the branches for spawning, placement, layer and animation.
    /// </summary>
    private RoleUI.DisplayType displayType;

    private VFX m_VFX;
    private AudioObject m_Voice;
    private AudioObject m_SFX;
    private bool m_bHided = false;

    /// <summary>
    /// Setting either value shows or hides the model, releases the current effect and fades out
    /// voice and sound. Showing again only replays showidle for Selected; it does not restart the
    /// random show animation.
    /// </summary>
    public bool Hided
    {
        set
        {
            m_bHided = value;
            if (m_Actor != null)
                m_Actor.gameObject.SetActive(!value);

            if (m_VFX)
                VFXPool.Instance().ReleaseVFX(m_VFX);

            if (m_Voice)
                m_Voice.FadeOut(0.01f);

            if (m_SFX)
                m_SFX.FadeOut(0.01f);

            if (!m_bHided)
            {
                if (displayType == RoleUI.DisplayType.Selected && m_Actor != null && m_Actor.AnimationProxy != null)
                {
                    m_Actor.AnimationProxy.PlayAnimation("showidle");
                }
            }
        }
    }

    ActorStateDisplay m_StateDisplay;

    /// <summary>
    /// 正在播放展示动作
    /// </summary>
    public bool IsShowing()
    {
        // The Display state is looked up on the first call once an actor exists, then cached.
        // Until the actor exists this returns false.
        if (m_StateDisplay == null && m_Actor != null)
            m_StateDisplay = m_Actor.GetState(EActorState.Display) as ActorStateDisplay;

        if (m_StateDisplay != null)
            return m_StateDisplay.IsShowing;
        else
            return false;
    }

    /// <summary>
    /// Ignored until the actor has been created.
    /// </summary>
    public Quaternion Rotation
    {
        set
        {
            if (m_Actor != null)
            {
                m_Actor.transform.localRotation = value;
            }
        }
    }

    /// <summary>
    /// Only registers and subscribes. No model is spawned until the public CreateActor is called.
    /// </summary>
    public RoleDisplay()
    {
        s_RoleDisplaies.Add(this);
        GamePlayEvent.Instance().OnPlayerCreated += HandlerOnPlayerCreated;
    }

    // for character select
    public RoleDisplay(ulong actorID, RoleUI.DisplayType type)
    {
        // Registration and subscription come before CreateActor, so the handler is already
        // attached when the model is requested.
        s_RoleDisplaies.Add(this);
        GamePlayEvent.Instance().OnPlayerCreated += HandlerOnPlayerCreated;

        CreateActor(actorID, type);

        //character >> 1, 2, 3 , 4 
        //sound sources :dl_zs dl_lr,dl_fs,dl_ck
        if (actorID == 1)
            m_strSFX = "dl_zs";
        else if (actorID == 2)
            m_strSFX = "dl_lr";
        else if (actorID == 3)
            m_strSFX = "dl_fs";
        else if (actorID == 4)
            m_strSFX = "dl_ck";
    }

    /// <summary>
    /// Maps the role id to a job with GetJobID, then looks up the config with GetRoleID(job). For
    /// example, role 3 gives job 2 and config 3, and roles 4 and 7 both give job 4 and config 7.
    /// Job 0 means an unknown role, and no model is created.
    /// </summary>
    private void CreateActor(ulong roleID, RoleUI.DisplayType type)
    {
        // 决定创建哪个角色
        int jobID = GetJobID((int)roleID);
        if (jobID == 0)
            return;

        RoleDisplayConfig rdc = RoleDisplayConfigManager.Instance().GetDisplayConfigFromCSV(GetRoleID(jobID));
        CreateActor(jobID, roleID, rdc, type);
    }

    /// <summary>
    /// 创建展示角色
    /// </summary>
    /// <param name="jobID"></param>
    /// <param name="ulRoleID"></param>
    /// <param name="config"></param>
    /// <param name="type"></param>
    public void CreateActor(int jobID, ulong ulRoleID, RoleDisplayConfig config, RoleUI.DisplayType type)
    {
        // uid is compared later with the created actor's RoleID in HandlerOnPlayerCreated to claim
        // the right model.
        uid = ulRoleID;
        mJobID = jobID;
        displayType = type;

        rdc = config;
        // A null config stores the fields but spawns no model.
        if (config != null)
        {
            // 获得角色的name
            string roleName = ActorHelper._GetRoleStrByJobID(jobID);

            // 构建装备列表
            List<string> _lstItemID = new List<string>();
            // Item paths and levels are parallel lists in the fixed order weapon, head, clothes,
            // gloves, shoes. Each slot adds exactly one path and one level, so the indices stay
            // aligned.
            List<int> _lstLevel = new List<int>();

            // A zero id uses the job's default part at level 1. A nonzero id whose avatar path is
            // null falls back to the default part but keeps the configured level.
            if (config.weaponID != 0)
            {
                string strWeaponResPath = config.GetWeaponAvatar();
                if (strWeaponResPath == null)
                {
                    strWeaponResPath = ActorHelper._GetDefaultAvatarPart(roleName, E_UI_ITEMS_EQUIP.Weapon);
                    if (Logger.ms_bEnabled)
                    {
                        Logger.LogWarning("Failed to find equip config:" + config.weaponID);
                    }
                }
                _lstItemID.Add(strWeaponResPath);
                _lstLevel.Add(config.weaponLevel);
            }
            else
            {
                _lstItemID.Add(ActorHelper._GetDefaultAvatarPart(roleName, E_UI_ITEMS_EQUIP.Weapon));
                _lstLevel.Add(1);
            }
            if (config.headID != 0)
            {
                string strHeadResPath = config.GetHeadAvatar();
                if (strHeadResPath == null)
                {
                    strHeadResPath = ActorHelper._GetDefaultAvatarPart(roleName, E_UI_ITEMS_EQUIP.Head);
                    if (Logger.ms_bEnabled)
                    {
                        Logger.LogWarning("Failed to find equip config:" + config.headID);
                    }
                }
                _lstItemID.Add(strHeadResPath);
                _lstLevel.Add(config.headLevel);
            }
            else
            {
                _lstItemID.Add(ActorHelper._GetDefaultAvatarPart(roleName, E_UI_ITEMS_EQUIP.Head));
                _lstLevel.Add(1);
            }
            if (config.clothID != 0)
            {
                string strClothResPath = config.GetClothAvatar();
                if (strClothResPath == null)
                {
                    strClothResPath = ActorHelper._GetDefaultAvatarPart(roleName, E_UI_ITEMS_EQUIP.Clothes);
                    if (Logger.ms_bEnabled)
                    {
                        Logger.LogWarning("Failed to find equip config:" + config.clothID);
                    }
                }
                _lstItemID.Add(strClothResPath);
                _lstLevel.Add(config.clothLevel);
            }
            else
            {
                _lstItemID.Add(ActorHelper._GetDefaultAvatarPart(roleName, E_UI_ITEMS_EQUIP.Clothes));
                _lstLevel.Add(1);
            }
            if (config.glovesID != 0)
            {
                string strGlovesResPath = config.GetGlovesAvatar();
                if (strGlovesResPath == null)
                {
                    strGlovesResPath = ActorHelper._GetDefaultAvatarPart(roleName, E_UI_ITEMS_EQUIP.Gloves);
                    if (Logger.ms_bEnabled)
                    {
                        Logger.LogWarning("Failed to find equip config:" + config.glovesID);
                    }
                }
                _lstItemID.Add(strGlovesResPath);
                _lstLevel.Add(config.glovesLevel);
            }
            else
            {
                _lstItemID.Add(ActorHelper._GetDefaultAvatarPart(roleName, E_UI_ITEMS_EQUIP.Gloves));
                _lstLevel.Add(1);
            }
            if (config.shoesID != 0)
            {
                string strShoesResPath = config.GetShoesAvatar();
                if (strShoesResPath == null)
                {
                    strShoesResPath = ActorHelper._GetDefaultAvatarPart(roleName, E_UI_ITEMS_EQUIP.Shoes);
                    if (Logger.ms_bEnabled)
                    {
                        Logger.LogWarning("Failed to find equip config:" + config.shoesID);
                    }
                }
                _lstItemID.Add(strShoesResPath);
                _lstLevel.Add(config.shoesLevel);
            }
            else
            {
                _lstItemID.Add(ActorHelper._GetDefaultAvatarPart(roleName, E_UI_ITEMS_EQUIP.Shoes));
                _lstLevel.Add(1);
            }

            // Temple passes the job's first city idle animation and uses the role id itself as the
            // actor id. All other types take a fresh id from CreateActorId.
            if (type == RoleUI.DisplayType.Temple)
            {
                // These two lookups exist only to read CityIdleAnims[0], so the job and actor
                // configs must resolve and that array must be non-empty.
                JobConfig _jobCfg = JobConfigManager.Instance().GetJobConfigFromCSV(jobID);
                ActorConfig _actorConfig = ActorConfigManager.Instance().GetActorConfig(_jobCfg.ActorCfgID);


                if (ulRoleID == 0)
                {
                    ActorHelper.CreateDisplayActor(jobID, (uint)ulRoleID, ulRoleID,
                new Vector3(0, 0, 0), _lstItemID, _lstLevel, Quaternion.identity, "LocalPlayerUI", _actorConfig.CityIdleAnims[0]);
                }
                else
                {
                    ActorHelper.CreateDisplayActor(jobID, (uint)ulRoleID, ulRoleID,
                                new Vector3(0, 0, 0), _lstItemID, _lstLevel, Quaternion.identity, "LocalPlayerUI", _actorConfig.CityIdleAnims[0]);
                }
            }
            else
            {
                uint actorID = CreateActorId(type);
                ActorHelper.CreateDisplayActor(jobID, actorID, ulRoleID,
                    new Vector3(0, 0, 0), _lstItemID, _lstLevel, Quaternion.identity, "LocalPlayerUI");
            }
        }
    }

    /// <summary>
    /// 每种都是递增的id，防止使用时候相撞
    /// </summary>
    /// <param name="dt"></param>
    /// <returns></returns>
    private uint CreateActorId(RoleUI.DisplayType dt)
    {
        // Each display type counts up from its own base: 5000, 10000 and so on up to 45000 in
        // steps of 5000. Ids from different screens cannot overlap until one type has used 5000
        // ids. Temple returns 15000 without advancing, and unlisted types share the Create
        // counter.
        switch (dt)
        {
            case RoleUI.DisplayType.Create: return _CreateActorId++;
            case RoleUI.DisplayType.Selected: return _SelectedActorId++;
            case RoleUI.DisplayType.Temple: return _TempleActorId;
            case RoleUI.DisplayType.ForceRank: return _ForceRankActorId++;
            case RoleUI.DisplayType.GoodFriends: return _GoodFriendsActorId++;
            case RoleUI.DisplayType.TotalLogin: return _TotalLoginActorId++;
            case RoleUI.DisplayType.WingPreview: return _WingPreviewActorId++;
            case RoleUI.DisplayType.Pet: return _PetActorId++;
            case RoleUI.DisplayType.LocalPvpRank: return _LocalPvpRank++;
            default: return _CreateActorId++;

        }

    }

    /// <summary>
    /// Roles 4 and 7 both map to job 4, and roles 2 and 3 swap. Any other id returns 0, which
    /// CreateActor treats as "create nothing".
    /// </summary>
    int GetJobID(int actorID)
    {
        switch (actorID)
        {
            case 1:
                return 1;
            case 2:
                return 3;
            case 3:
                return 2;
            case 4:
                return 4;
            case 7:
                return 4;
            default:
                return 0;
        }
    }

    /// <summary>
    /// Used to find config rows. Job 4 maps to 7, so GetRoleID(GetJobID(4)) is 7, not 4.
    /// </summary>
    int GetRoleID(int jobID)
    {
        switch (jobID)
        {
            case 1:
                return 1;
            case 2:
                return 3;
            case 3:
                return 2;
            case 4:
                return 7;
            default:
                return 0;
        }
    }

    private void HandlerOnPlayerCreated(Actor actor, bool bLocal)
    {
        // Only LocalUI players carrying this display's uid are accepted. Other creations are
        // ignored and the subscription stays in place.
        if (actor.PlayerType != EPlayerType.LocalUI)
            return;

        if (actor.RoleID != uid)
            return;

        // 有可能创建多份LocalPlayer
        RoleDisplay temp = s_RoleDisplaies.Find(x => x.Actor != null && x.Actor.RoleID == actor.RoleID);
        if (temp != null && displayType != RoleUI.DisplayType.GoodFriends)
            return;

        //翅膀特效
        if (rdc != null&&rdc.wingID!=0)
        {
            // A wing id whose config is found binds the wing and its dress, while an unknown wing
            // id unbinds. Without a wing id, a dress id alone binds with a null config; otherwise
            // any wing is removed.
            WingConfig wcfg = GuardianConfigManager.Instance().GetWingCFG(rdc.wingID);
            if (wcfg != null)
                ActorHelper.BindWing(actor, wcfg, rdc.WingDressID);
            else
                ActorHelper.UnbindWing(actor);
        }
        else if (rdc != null && rdc.WingDressID != 0)
        {
            ActorHelper.BindWing(actor, null, rdc.WingDressID);
        }
        else
        {
            ActorHelper.UnbindWing(actor);
        }

        if (displayType == RoleUI.DisplayType.Temple || displayType == RoleUI.DisplayType.ForceRank
            || displayType == RoleUI.DisplayType.TotalLogin || displayType == RoleUI.DisplayType.WingPreview
            || displayType == RoleUI.DisplayType.GoodFriends || displayType == RoleUI.DisplayType.Qualifying)
        {
            // For these display types, NGUITools.SetLayer moves the model and all its children to
            // layer 8.
            NGUITools.SetLayer(actor.gameObject, 8);
        }

        // AddModleToUI is hooked to onInitEnd so it runs once the actor finishes initialising.
        m_Actor = actor as LocalPlayerUI;
        m_Actor.onInitEnd = AddModleToUI;
        m_Actor.m_DisplayType = displayType;

        UnityEngine.NavMeshAgent _NavMeshAgent = m_Actor.transform.GetComponent<UnityEngine.NavMeshAgent>();
        // The display model is not meant to path-find, so its agent is turned off.
        if (_NavMeshAgent != null)
            _NavMeshAgent.enabled = false;

        //显示神器
        int artifactid = MyPlayerInfo.Instance().getArtifactid(actor.RoleID);
        // An artifact is shown only for a positive id. Its rank defaults to 1 when there is no
        // current artifact.
        if(artifactid>0)
        {
            int rank = 1;
            if(MyPlayerInfo.Instance().m_CurArtifact!=null)
                rank = MyPlayerInfo.Instance().m_CurArtifact.artifactRank;

            BattleHelper.addArtifacttoActor(actor,(uint)artifactid, rank);
        }

        // Unsubscribes after the first accepted actor, so each display claims one model.
        GamePlayEvent.Instance().OnPlayerCreated -= HandlerOnPlayerCreated;
    }

    /// <summary>
    /// Routes the finished model by display type. Temple always goes to the UI. Create and Selected
    /// only take a position from config. ForceRank, GoodFriends, Qualifying, TotalLogin,
    /// WingPreview and LocalPvpRank go to the UI while their screen is shown and are destroyed
    /// otherwise. Pet has no branch and goes straight to the hide or animation step.
    /// </summary>
    public void AddModleToUI(Actor actor)
    {
        // 将已经创建好的玩家模型传递给UI界面进行展示
        if (displayType == RoleUI.DisplayType.Temple)
        {
            GUIGlobalEvent.Instance().CreateRoleModle(displayType, actor.RoleID, actor.gameObject);
        }
        else if (displayType == RoleUI.DisplayType.Create)
        {
            RoleDisplayConfig _roleDisplayConfig = RoleDisplayConfigManager.Instance().GetDisplayConfigFromCSV(GetRoleID(actor.JobCfg.JobID));
            actor.Position = _roleDisplayConfig.position;
        }
        else if (displayType == RoleUI.DisplayType.Selected)
        {
            // Selected uses a separate config row, found as
            // GetSelectedRoleDisplayConfig(GetRoleID(job)); for example, job 2 gives role 3 and
            // then row 6.
            RoleDisplayConfig _roleDisplayConfig = RoleDisplayConfigManager.Instance().GetDisplayConfigFromCSV(GetSelectedRoleDisplayConfig(GetRoleID(actor.JobCfg.JobID)));
            actor.Position = _roleDisplayConfig.position;
        }
        else if(displayType == RoleUI.DisplayType.ForceRank)
        {
            if(ComponentSingleton<ForceRankUI>.Ins.IsShow || ComponentSingleton<RoleInfoUI>.Ins.IsShow||ComponentSingleton<QualifyingUI>.Ins.IsShow)
                GUIGlobalEvent.Instance().CreateRoleModle(displayType, actor.RoleID, actor.gameObject);
            else
                UnityEngine.Object.Destroy(actor.gameObject);
        }
        else if(displayType == RoleUI.DisplayType.GoodFriends||displayType==RoleUI.DisplayType.Qualifying)
        {
            if (ComponentSingleton<ForceRankUI>.Ins.IsShow || ComponentSingleton<RoleInfoUI>.Ins.IsShow || ComponentSingleton<QualifyingUI>.Ins.IsShow)
                GUIGlobalEvent.Instance().CreateRoleModle(displayType, actor.RoleID, actor.gameObject);
            else
                UnityEngine.Object.Destroy(actor.gameObject);
        }
        else if(displayType == RoleUI.DisplayType.TotalLogin)
        {
            if (ComponentSingleton<TotalLoginUI>.Ins.IsShow)
                GUIGlobalEvent.Instance().CreateRoleModle(displayType, actor.RoleID, actor.gameObject);
            else
                UnityEngine.Object.Destroy(actor.gameObject);
        }
        else if(displayType == RoleUI.DisplayType.WingPreview)
        {
            if (ComponentSingleton<WingPreviewUI>.Ins.IsShow)
                GUIGlobalEvent.Instance().CreateRoleModle(displayType, actor.RoleID, actor.gameObject);
            else
                UnityEngine.Object.Destroy(actor.gameObject);
        }
        else if(displayType == RoleUI.DisplayType.LocalPvpRank)
        {
            if (ComponentSingleton<LocalPvpRankUI>.Ins.IsShow)
                GUIGlobalEvent.Instance().CreateRoleModle(displayType, actor.RoleID, actor.gameObject);
            else
                UnityEngine.Object.Destroy(actor.gameObject);
        }

        // Works on m_Actor, not the argument. A hidden display stays inactive; a visible one plays
        // the show animation with force set.
        if (m_bHided)
        {
            m_Actor.gameObject.SetActive(false);
        }
        else
        {
            PlayShowAnim(true);
        }
    }

    /// <summary>
    /// Temple never animates. Missing show lists are first copied from the Selected config row, so
    /// rdc must be non-null by the time this runs.
    /// </summary>
    public void PlayShowAnim(bool bForce = false)
    {
        if (displayType == RoleUI.DisplayType.Temple)
            return;

        if (rdc.showAnims == null)
        {
            RoleDisplayConfig _roleDisplayConfig = RoleDisplayConfigManager.Instance().GetDisplayConfigFromCSV(GetSelectedRoleDisplayConfig(GetRoleID(mJobID)));
            if (_roleDisplayConfig == null)
                return;

            rdc.showAnims = _roleDisplayConfig.showAnims;
            rdc.idleAnim = _roleDisplayConfig.idleAnim;
            rdc.showVoices = _roleDisplayConfig.showVoices;
            rdc.showVFX = _roleDisplayConfig.showVFX;
        }

        // ForceRank, GoodFriends, Qualifying and TotalLogin loop showidle and WingPreview loops
        // flyidle. All of these return without voice, sound or effect.
        if (displayType == RoleUI.DisplayType.ForceRank || displayType == RoleUI.DisplayType.GoodFriends||displayType==RoleUI.DisplayType.Qualifying)
        {
            if (m_Actor != null)
            {
                ActorStateDisplay.DisplayParam _param = new ActorStateDisplay.DisplayParam()
                {
                    anim = "showidle",
                    idleanim = "showidle",
                    force = true
                };
                m_Actor.ChangeState(EActorState.Display, _param);

                if (m_Actor.AnimationProxy != null)
                {
                    m_Actor.AnimationProxy.PlayAnimation("showidle");
                }
            }
            return;
        }
        else if(displayType == RoleUI.DisplayType.Selected)
        {
            // Selected refreshes rdc's lists from its config row on every call, then falls through
            // to the random show below.
            RoleDisplayConfig _roleDisplayConfig = RoleDisplayConfigManager.Instance().GetDisplayConfigFromCSV(GetSelectedRoleDisplayConfig(GetRoleID(mJobID)));
            if (_roleDisplayConfig == null)
                return;

            rdc.showAnims = _roleDisplayConfig.showAnims;
            rdc.idleAnim = _roleDisplayConfig.idleAnim;
            rdc.showVoices = _roleDisplayConfig.showVoices;
            rdc.showVFX = _roleDisplayConfig.showVFX;
        }
        else if(displayType==RoleUI.DisplayType.TotalLogin)
        {
            if (m_Actor != null)
            {
                ActorStateDisplay.DisplayParam _param = new ActorStateDisplay.DisplayParam()
                {
                    anim = "showidle",
                    idleanim = "showidle",
                    force = true
                };
                m_Actor.ChangeState(EActorState.Display, _param);

                if (m_Actor.AnimationProxy != null)
                {
                    m_Actor.AnimationProxy.PlayAnimation("showidle");
                }
            }
            return;
        }
        else if(displayType==RoleUI.DisplayType.WingPreview)
        {
            //翅膀预览强制播放飞行待机
            if (m_Actor != null)
            {
                ActorStateDisplay.DisplayParam _param = new ActorStateDisplay.DisplayParam()
                {
                    anim = "flyidle",
                    idleanim = "flyidle",
                    force = true
                };
                m_Actor.ChangeState(EActorState.Display, _param);

                if (m_Actor.AnimationProxy != null)
                {
                    m_Actor.AnimationProxy.PlayAnimation("flyidle");
                }
            }
            return;
        }

        string strVoice;
        string strVFX;
        // One random index is shared by the animation, voice and effect lists.
        string strAnimName = GetAnimName(out strVoice, out strVFX);

        if (!string.IsNullOrEmpty(strAnimName))
        {
            ActorStateDisplay.DisplayParam _param = new ActorStateDisplay.DisplayParam()
            {
                anim = strAnimName,
                idleanim = rdc.idleAnim,
                force = bForce
            };

            // Voice, sound and effect start only when the actor exists and the Display state
            // accepts the change.
            if(m_Actor&&m_Actor.ChangeState(EActorState.Display, _param))
            {
                if (!string.IsNullOrEmpty(strVoice))
                {
                    m_Voice= BattleHelper.PlayVoice(strVoice);
                }

                if (!string.IsNullOrEmpty(m_strSFX))
                {
                    //sfx
                    m_SFX= BattleHelper.PlaySFX(m_strSFX);
                }

                if (!string.IsNullOrEmpty(strVFX))
                {
                    // vfx
                    if (m_VFX != null)
                        VFXPool.Instance().ReleaseVFX(m_VFX);

                    m_VFX = BattleHelper.PlayVFX(strVFX, 5,
                        m_Actor.Position, m_Actor.Rotation, true);

                    if (m_VFX != null)
                    {
                        m_VFX.bUsePool = false;
                        m_VFX.Transform.parent = m_Actor.Transform;
                    }
                }
            }
        }
    }

    /// <summary>
    /// Leaves the static list, detaches onInitEnd so a later initialisation no longer calls
    /// AddModleToUI, and unsubscribes. The model itself is kept.
    /// </summary>
    public void Clear()
    {
        s_RoleDisplaies.Remove(this);
        if (m_Actor != null)
        {
            m_Actor.onInitEnd = null;
        }

        GamePlayEvent.Instance().OnPlayerCreated -= HandlerOnPlayerCreated;
    }

    public void DeleteRoleModel()
    {
        // Destroys the model if one exists, then clears the registrations in every case.
        if (Actor != null && Actor.gameObject != null)
        {
            UnityEngine.Object.Destroy(Actor.gameObject);

        }
        Clear();
    }

    /// <summary>
    /// Returns empty when there are no show animations. The voice and effect arrays may be null or
    /// shorter; for example, with 3 animations, 2 voices and index 2, no voice is returned.
    /// </summary>
    private string GetAnimName(out string strVoice, out string strVFX)
    {
        strVoice = null;
        strVFX = null;

        int iAnimCount = rdc.showAnims.Length;
        if (iAnimCount == 0)
            return string.Empty;

        // The integer Range excludes its upper bound, so the index runs from 0 to Length − 1.
        int iRand = UnityEngine.Random.Range(0, rdc.showAnims.Length);

        if (rdc.showVoices != null && rdc.showVoices.Length > iRand)
            strVoice = rdc.showVoices[iRand];

        if (rdc.showVFX != null && rdc.showVFX.Length > iRand)
            strVFX = rdc.showVFX[iRand];

        return rdc.showAnims[iRand];
    }

    private int GetRandom(int min, int max)
    {
        if (random == null)
        {
            random = new System.Random();
        }
        return random.Next(min, max);
    }

    /// <summary>
    /// Maps a role id to its Selected-screen config row: 1 to 4, 2 to 5, 3 to 6, 7 to 8. Unlisted
    /// ids give 0.
    /// </summary>
    private int GetSelectedRoleDisplayConfig(int roleID)
    {
        switch (roleID)
        {
            case 1:
                return 4;
            case 2:
                return 5;
            case 3:
                return 6;
            case 7:
                return 8;
            default:
                return 0;
        }
    }
}
