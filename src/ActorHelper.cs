/*
 * Builds game actors from configuration and wires them up: monsters, NPCs, pets, local and remote
 * players and their shapeshifted variants, plus shadows, wings, guardians and equipment flow-light
 * materials. Player creation runs in two steps. CreateLocalPlayer, CreateRemotePlayer and the
 * similar methods collect avatar parts and levels slot by slot and call CreateAvatar, which stores
 * a stAvatarParam in ms_AvatarParams under the actor ID and starts an AvatarGenerator.
 * AvatarCreatedCallback later looks that entry up, adds the actor component, applies materials and
 * removes the entry. Non-player actors go through CreateActor, which instantiates a config prefab
 * and attaches a script named by string. Power state is shared through PowerSpan and LastPower:
 * RefreshPower writes them and RefreshPowerLastChange reads them.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Actor的辅助函数.
/// </summary>
public static class ActorHelper
{
    private static Dictionary<string, int> bev;

    /// <summary>
    /// Pending avatar builds, keyed by actor ID. CreateAvatar overwrites any entry with the same
    /// ID, and AvatarCreatedCallback removes the entry once the actor is set up. If two requests
    /// for one ID are pending, the first callback to arrive uses the newer parameters and the
    /// second finds no entry, so it destroys its object.
    /// </summary>
    private static Dictionary<uint, stAvatarParam> ms_AvatarParams = new Dictionary<uint, stAvatarParam>();

    /// <summary>
    /// Integer power change written by RefreshPower only when bNoticeUI is false.
    /// RefreshPowerLastChange queues a notice while this value is non-zero.
    /// </summary>
    public static int PowerSpan = 0;
    /// <summary>
    /// MyPlayerInfo's power value from before the latest RefreshPower. RefreshPowerLastChange uses
    /// it as the starting value of the change it shows.
    /// </summary>
    public static float LastPower = 0f;
    /// <summary>
    /// 创建Actor.
    /// </summary>
    /// <param name="iCfgID">配置表ID.</param>
    /// <param name="position">Position.</param>
    /// <param name="rotation">Rotation.</param>
    /// <param name="actorScript">需要添加的脚本名称</param>
    public static Actor CreateActor(int iCfgID, Vector3 position, Quaternion rotation, string actorScript)
    {
        // 根据配置信息加载角色预设资源，然后实例化出模型，然后根据传入的脚本名称添加角色脚本，
        // 如果需要扩展多个类来实现某种角色，可以添加一个继承的类，
        // 通过设置actorScript来替换为继承的类。
        ActorConfig cfg = ActorConfigManager.Instance().GetActorConfig(iCfgID);
        // A missing config or a missing prefab returns null, so every caller has to null-check the
        // result; the Create* wrappers below do so before they touch ActorCfg.
        if (cfg == null)
        {
            Logger.LogError("Fail to find actor config:" + iCfgID);
            return null;
        }

        GameObject pre = PrefabCache.Instance().LoadPrefab(cfg.Prefab, E_LOADASSET_TYPE.UNKNOW) as GameObject;
        if (pre == null)
        {
            Logger.LogError("Fail to find prefab:" + cfg.Prefab);
            return null;
        }

        // The copy is instantiated first and the script is looked up on it, so the cached prefab
        // itself never gets a component added.
        GameObject go = (GameObject)GameObject.Instantiate(pre, position, rotation);
        // A script of that name already on the prefab is reused; one is added only when none is
        // found. actorScript must name an Actor subclass, because the as-cast yields null for any
        // other component.
        Actor actor = go.GetComponent(actorScript) as Actor;
        if (actor == null)
        {
            actor = go.AddComponent(actorScript) as Actor;
        }
        // Assigned after the component exists, so the component's Awake, which Unity runs during
        // Instantiate or AddComponent, does not see ActorCfg yet; later startup code does.
        actor.ActorCfg = cfg;

        return actor;
    }


    static void _CreateDirectionArrow(Transform parent)
    {
        UnityEngine.Object dirArrowPre = Resources.Load(GamePlayConfig.DIRECTION_ARROW_MARK);
        if (dirArrowPre == null) return;
        GameObject go = (GameObject)GameObject.Instantiate(dirArrowPre, parent.position, parent.rotation);
        go.transform.parent = parent;
    }
    /// <summary>
    /// Public entry to _CreateShadow. Returns the new shadow object, or null when the shadow
    /// resource fails to load.
    /// </summary>
    public static GameObject CreateShadow(Transform t)
    {
        return _CreateShadow(t);
    }
    static GameObject _CreateShadow(Transform parent)
    {
        // Loaded from Resources on each call. A missing resource returns null before any existing
        // shadow is touched.
        UnityEngine.Object shadowPre = Resources.Load(GamePlayConfig.ACTOR_SHADOW);
        if (shadowPre == null) return null;
        
        // 清除先前的阴影
        ActorHelper.RemoveShadow(parent);

        // RemoveShadow only deactivates earlier shadow_plane children, so they stay under the
        // parent alongside this new one.
        GameObject go = (GameObject)GameObject.Instantiate(shadowPre);
        // The name must contain shadow_plane so that RemoveShadow and OpenShadow can find this
        // object later.
        go.name = "shadow_plane";
        go.transform.position = parent.position;
        // The world position is set before parenting, and parenting keeps world position. The
        // shadow therefore sits at the parent's origin and follows the parent from then on.
        go.transform.parent = parent;
        return go;
    }

    /// <summary>
    /// Hides rather than destroys: each direct child whose name contains shadow_plane is
    /// deactivated, and OpenShadow reverses this. Deeper descendants are not searched.
    /// </summary>
    public static void RemoveShadow(Transform parent)
    {        
        for (int i = 0; i < parent.childCount; ++i)
        {
            Transform tChild = parent.GetChild(i);
            if (tChild.gameObject.name.Contains("shadow_plane"))
            {
                tChild.gameObject.SetActive(false);
            }
        }
    }

    // 打开阴影
    public static void OpenShadow(Transform parent)
    {
        // Reactivates every direct shadow_plane child. This includes older shadows that
        // _CreateShadow hid when it made a replacement, so several can become visible at once.
        for (int i = 0; i < parent.childCount; i++)
        {
            Transform tChild = parent.GetChild(i);
            if (tChild.gameObject.name.Contains("shadow_plane"))
            {
                tChild.gameObject.SetActive(true);
            }
        }
    }

    #region CreateActor
    /// <summary>
    /// 创建怪物
    /// </summary>
    /// <param name="iCfgID">怪物配置ID</param>
    public static Monster CreateMonster(int iCfgID, Vector3 position, Quaternion rotation)
    {
        // The Monster script name is passed so that CreateActor attaches or reuses that component.
        // The cast gives null when creation fails, and then no shadow is made.
        Monster actor = CreateActor(iCfgID, position, rotation, "Monster") as Monster;
        if (actor != null)
        {
            // Whether a shadow is made is decided by the actor config, not by the caller.
            if (true == actor.ActorCfg.HaveShadow)
            {
                _CreateShadow(actor.transform);
            }
        }
        return actor;
    }


    /// <summary>
    /// 创建Npc
    /// </summary>
    /// <param name="iCfgID"></param>
    public static Npc CreateNpc(int iCfgID, Vector3 position, Quaternion rotation)
    {
        // Same flow as CreateMonster with the Npc script: null on failure, and a shadow only when
        // ActorCfg.HaveShadow is set.
        Npc npc = CreateActor(iCfgID, position, rotation, "Npc") as Npc;
        if (npc != null)
        {
            if (true == npc.ActorCfg.HaveShadow)
            {
                _CreateShadow(npc.transform);
                
            }
        }
        return npc;
    }

    /// <summary>
    /// 创建宠物
    /// </summary>
    /// <param name="iCfgID"></param>
    /// <returns></returns>
    public static Pet CreatePet(int iCfgID, Vector3 position, Quaternion rotation, uint evoLevel, uint groupId)
    {
        // Pets get no shadow here. Their look comes from the evolution flow light applied next.
        Pet actor = CreateActor(iCfgID, position, rotation, "Pet") as Pet;

        // CreateActor can return null, and then no flow light is applied.
        if (actor != null)
            PetFlowLight(actor.gameObject, evoLevel, groupId);

        return actor;
    }

    /// <summary>
    /// Takes the first direct child that has a SkinnedMeshRenderer and is not a bip-named child,
    /// then copies colours and texture from the pet evolution config onto all of that renderer's
    /// materials.
    /// </summary>
    private static void PetFlowLight(GameObject go, uint evoLevel, uint groupId)
    {
        SkinnedMeshRenderer smrPet = null;
        for (int i = 0; i < go.transform.childCount; i++)
        {
            // Children whose lower-cased name contains bip are skipped, so a renderer on such a
            // child is never chosen.
            if (go.transform.GetChild(i).name.ToLower().Contains("bip")) continue;

            smrPet = go.transform.GetChild(i).GetComponent<SkinnedMeshRenderer>();
            if (smrPet != null) break;
        }
        FlowLightConfig cfgAvatarFlowLight = null;
        PetEvolutionConfig petEvolutionCfg = null;


        // Looks up the pet's own group first and falls back to group 0 at the same evolution
        // level. For example, group 12 at level 3 with no entry retries group 0 at level 3.
        petEvolutionCfg = PetConfigManager.Instance().getEvolutionConfig(groupId, evoLevel);
        if (petEvolutionCfg == null)
        {
            petEvolutionCfg = PetConfigManager.Instance().getEvolutionConfig(0, evoLevel);
        }

        // Nothing is applied when either the renderer or the config is missing. The config lookups
        // above still run when only the renderer is missing.
        if (smrPet == null || petEvolutionCfg == null) return;

        // Only Param, the three colours and the texture are copied. LightFactor is never applied
        // because _ApplyPetFlowLightParam does not set _LightFactor.
        cfgAvatarFlowLight = new FlowLightConfig();
        cfgAvatarFlowLight.Param = petEvolutionCfg.Param;
        cfgAvatarFlowLight.FlowColor = petEvolutionCfg.FlowColor;
        cfgAvatarFlowLight.BaseColor = petEvolutionCfg.BaseColor;
        cfgAvatarFlowLight.RimColor = petEvolutionCfg.RimColor;
        cfgAvatarFlowLight.FlowTexture = petEvolutionCfg.FlowTexture;
        // Reading renderer.materials in Unity gives per-renderer material instances, so the change
        // affects this pet only. Each read of the property builds a new array.
        for (int i = 0; i < smrPet.materials.Length; i++)
        {
            Material m = smrPet.materials[i];
            _ApplyPetFlowLightParam(m, cfgAvatarFlowLight);
        }
    }

    private static void ApplyPetMaterial()
    {
    }

    #endregion


    #region CreateLocal/LocalMonster

    /// <summary>
    /// Same as CreatePet but with the LocalPet script. Flow light is applied only when creation
    /// succeeds.
    /// </summary>
    public static LocalPet CreateLocalPet(int iCfgID, Vector3 position, Quaternion rotation, uint evoLevel,uint groupId)
    {
        LocalPet actor = CreateActor(iCfgID, position, rotation, "LocalPet") as LocalPet;

        if (actor != null)
            PetFlowLight(actor.gameObject, evoLevel, groupId);

        return actor;

    }
    /// <summary>
    /// 创建本地操控怪物.
    /// </summary>
    /// <param name="iCfgID">配置表id.</param>
    public static LocalMonster CreateLocalMonster(int iCfgID, Vector3 position, Quaternion rotation)
    {
        // Mirrors CreateMonster with the LocalMonster script. The shadow again depends on
        // ActorCfg.HaveShadow.
        LocalMonster actor = CreateActor(iCfgID, position, rotation, "LocalMonster") as LocalMonster;
        if (actor != null)
        {
            if (true == actor.ActorCfg.HaveShadow)
            {
                _CreateShadow(actor.transform);
            }
        }
        return actor;
    }
    #endregion

    /// <summary>
    /// 通过方向向量计算yaw取值。
    /// </summary>
    public static ushort DirectionToUShortYaw(Vector3 direction)
    {
        // LookRotation turns the direction into a rotation facing it. A horizontal direction gives
        // a pure yaw, which the method below can encode without loss.
        Quaternion quat = Quaternion.LookRotation(direction);
        return RotationToUShortYaw(quat);
    }

    /// <summary>
    /// 通过Rotation计算ushort yaw
    /// </summary>
    /// <param name="rotation"></param>
    public static ushort RotationToUShortYaw(Quaternion rotation)
    {
        // Only the angle and the sign of the axis's y component are used, so any tilt about x or z
        // is folded into this single angle. The result is meaningful for pure yaw rotations.
        float rawAngle = 0;
        Vector3 rawAxis = Vector3.zero;
        rotation.ToAngleAxis(out rawAngle, out rawAxis);
        // ToAngleAxis returns an angle in 0..360 with an axis that may point down; for a -Y axis
        // the angle is mirrored into 0..360 about +Y.
        if (rawAxis.y < 0)
        {
            // For example, a rotation of 90 degrees about -Y becomes 270, the same heading as 270
            // degrees about +Y.
            rawAngle = 360 - rawAngle;
        }
        // Maps degrees onto the ushort range, e.g. 90 degrees about +Y gives 90/360*65535 = 16383.
        return (ushort)(rawAngle / 360 * 65535);
    }

    /// <summary>
    /// Depth-first pre-order search. It checks target itself first, then each child subtree in
    /// order, and returns the first Transform whose name matches exactly. A null target or no match
    /// gives null.
    /// </summary>
    public static Transform FindChild(Transform target, string name)
    {
        if (target == null)
        {
            return null;
        }

        if (target.name == name)
        {
            return target;
        }

        for (int i = 0; i < target.childCount; ++i)
        {
            Transform result = FindChild(target.GetChild(i), name);
            if (result != null)
            {
                return result;
            }
        }

        return null;
    }

    /// <summary>
    /// 计算等级大小
    /// </summary>
    public static int CalcLevelExp(int iLv)
    {
        // Delegates to ExpConfigManager for the experience value of level iLv.
        return ExpConfigManager.Instance().getLevelExp(iLv);
    }

    /// <summary>
    /// 通过角色类型 获取角色普通攻击skillId
    /// </summary>
    public static uint GetNormalAtkSkill(E_JOB_TYPE eType)
    {
        // Job types not listed below keep 0 as the skill ID.
        uint skillID = 0u;
        if (eType == E_JOB_TYPE.WARRIOR)
        {
            skillID = GamePlayConfig.W_NORMAL_AKT_SKILL;
        }
        else if (eType == E_JOB_TYPE.ARCHER)
        {
            skillID = GamePlayConfig.A_NORMAL_AKT_SKILL;
        }
        else if (eType == E_JOB_TYPE.MAGICIAN)
        {
            skillID = GamePlayConfig.M_NORMAL_AKT_SKILL;
        }
        else if (eType == E_JOB_TYPE.CIKE)
        {
            skillID = GamePlayConfig.C_NORMAL_AKT_SKILL;
        }
        return skillID;
    }

    /// <summary>
    /// A dress wing ID above 0 whose dress config is found takes priority and ignores cfg.
    /// Otherwise cfg.model is used, and the method logs and returns when cfg or its model is
    /// missing.
    /// </summary>
    public static void BindWing(Actor owner, WingConfig cfg, uint ShowDressWingid = 0)
    {
        // 时装翅膀
        if (ShowDressWingid > 0)
        {
            // An unknown dress ID falls through to the normal wing config instead of failing.
            DressConfig showDressCfg = DressConfigManager.Instance().getDressConfig(ShowDressWingid);
            if (showDressCfg != null)
            {
                BindWingToActor(owner, showDressCfg.model);
                return;
            }
        }

        if (cfg == null)
        {
            if (Logger.ms_bEnabled)
            {
                Logger.LogWarning("Failed to find wing config.");
            }
            return;
        }

        if (string.IsNullOrEmpty(cfg.model))
        {
            if (Logger.ms_bEnabled)
            {
                Logger.LogWarning("Failed to find wing model in wing config:" + cfg.id);
            }
            return;
        }

        BindWingToActor(owner, cfg.model);
    }

    /// <summary>
    /// Loads the prefab and finds wing_bone anywhere under the owner. It destroys whatever hangs
    /// there, then parents a new instance to the bone with a Wing component that points to the
    /// owner and that the owner points back to.
    /// </summary>
    private static void BindWingToActor(Actor owner, string modelname)
    {
        // load model from path
        GameObject go = PrefabCache.Instance().LoadPrefab(modelname, E_LOADASSET_TYPE.UNKNOW) as GameObject;
        if (go != null)
        {
            // The owner is checked only after the prefab load, so a null owner still triggers the
            // load but nothing is bound.
            if (owner == null || owner.Transform == null)
            {
                return;
            }

            // get main bone
            Transform tWingBone = FindChild(owner.Transform, "wing_bone");
            if (tWingBone != null)
            {
                // Destroy takes effect at the end of the frame. The children stay in place during
                // this loop, so indexing by i remains valid.
                for (int i = 0; i < tWingBone.childCount; ++i)
                {
                    Transform tChild = tWingBone.GetChild(i);
                    if (tChild)
                    {
                        UnityEngine.Object.Destroy(tChild.gameObject);
                    }
                }

                // instantiate and link to the bone
                GameObject goInstance = (GameObject)GameObject.Instantiate(go, tWingBone.position, tWingBone.rotation);
                if (goInstance)
                {
                    goInstance.transform.parent = tWingBone;
                    // Parenting keeps world scale by adjusting localScale. Resetting it to one
                    // makes the wing take on the bone's scale instead.
                    goInstance.transform.localScale = Vector3.one;
                    //update wing move speed radio
                    Wing newWing = goInstance.AddComponent<Wing>();
                    newWing.Owner = owner;
                    owner.Wing = newWing;
                    // Issued after owner.Wing is assigned, so the request runs with the new wing
                    // already in place.
                    owner.ActorEvent.RequestMove(Vector3.zero, owner.ActorData.Speed);
                }
            }
            else
            {
                if (tWingBone == null)
                {
                    if (Logger.ms_bEnabled)
                    {
                        Logger.LogWarning("Failed to find wing_bone to bind the wing");
                    }
                }
            }
        }
        else
        {
            if (Logger.ms_bEnabled)
            {
                Logger.LogWarning("Failed to find wing prefab:" + modelname);
            }
        }
    }

    /// <summary>
    /// Unlike BindWingToActor, owner is not null-checked here, so callers must pass a live actor.
    /// The wing reference and the animation follower are cleared before the move request at the
    /// end, so that request runs with no wing set.
    /// </summary>
    public static void UnbindWing(Actor owner)
    {
        Transform tWingBone = FindChild(owner.transform, "wing_bone");
        if (tWingBone != null)
        {
            for (int i = 0; i < tWingBone.childCount; ++i)
            {
                Transform tChild = tWingBone.GetChild(i);
                UnityEngine.Object.Destroy(tChild.gameObject);
            }
        }

        owner.Wing = null;

        if (owner.AnimationProxy != null)
        {
            owner.AnimationProxy.m_AnimFollower = null;
        }

        // wing unbinding update move speed radio
        owner.ActorEvent.RequestMove(Vector3.zero, owner.ActorData.Speed);
    }

    /// <summary>
    /// Destroys the guardian whose master is owner, if there is one. The destroy takes effect at
    /// the end of the frame.
    /// </summary>
    public static void closeGuardian(Actor owner)
    {
        Guardian guard = Guardian.FindByMaster(owner);
        if (guard != null)
        {
            GameObject.Destroy(guard.gameObject);
        }

    }

    /// <summary>
    /// A null guardian config returns before anything is destroyed, so any current guardian stays.
    /// Otherwise the existing guardian of this owner is destroyed before a new one is made.
    /// </summary>
    public static void CreateGuardian(Actor owner, GuardianClientData guardianData)
    {

        if (guardianData.cfg == null)
        {
            return;
        }

        Guardian guard = Guardian.FindByMaster(owner);

        if (guard != null)
        {
            GameObject.Destroy(guard.gameObject);
        }

        // load model from path
        GameObject go = PrefabCache.Instance().LoadPrefab(guardianData.cfg.model, E_LOADASSET_TYPE.UNKNOW) as GameObject;
        // owner.HeadTransform must be non-null whenever the prefab loads, because its position and
        // rotation place the new guardian.
        Transform tEffectBone = owner.HeadTransform;     //the place it shows
        if (go != null)
        {


            // instantiate and link to the bone
            GameObject goInstance = (GameObject)GameObject.Instantiate(go, tEffectBone.position, tEffectBone.rotation);
            // The guardian is not parented to the head. It only gets the owner as Master.
            Guardian addguard = goInstance.AddComponent<Guardian>();
            addguard.Master = owner;

        }
    }
    /// <summary>
    /// 创建Avatar.
    /// </summary>
    /// <param name="strRole">角色，目前包括w, m, a</param>
    /// <param name="arrParts">部件列表，剩余传入NULL.</param>
    /// <param name="arrPartLevels">各部件等级.</param>
    public static void CreateAvatar(uint uiActorID, string strRole, string[] arrParts, int[] arrPartLevels,
        Vector3 position, Quaternion rotation, string strComponent, 
        AvatarGenerator.AvatarGeneratedDelegate callback, ulong ulRoleID, 
        string strSpawnAnim = null, Actor cloneFrom = null, float fCloneDuration = 0f, float fCloneFactor = 0f)
    {
        // Packs every creation argument into a stAvatarParam, stores it under uiActorID and starts
        // generation. The callback must look the entry up again by the same ID, as
        // AvatarCreatedCallback does.
        stAvatarParam avatarParam = new stAvatarParam();
        avatarParam.uiActorID = uiActorID;
        avatarParam.ulRoleID = ulRoleID;
        avatarParam.strRole = strRole;
        avatarParam.arrParts = arrParts;
        avatarParam.arrPartLevels = arrPartLevels;
        avatarParam.position = position;
        avatarParam.rotation = rotation;
        avatarParam.strComponent = strComponent;
        avatarParam.strSpawnAnim = strSpawnAnim;
        // A new AvatarGenerator is made for each request, built for the role letter.
        avatarParam.generator = new AvatarGenerator(strRole);
        avatarParam.cloneFrom = cloneFrom;
        avatarParam.fCloneDuration = fCloneDuration;
        avatarParam.fCloneFactor = fCloneFactor;

        // Stored before generation starts, so a callback that fires during GenerateCharacter still
        // finds the entry.
        ms_AvatarParams[uiActorID] = avatarParam;

        avatarParam.generator.GenerateCharacter(uiActorID, arrParts, callback);
    }

    /// <summary>
    /// Set to true by CreateLocalPlayer when it shows the loading UI on entering a City level.
    /// Nothing in this class sets it back.
    /// </summary>
    public static bool WaitUIShowing
    {
        get;
        set;
    }

    #region     Shapeshifting

    /// <summary>
    /// Ends a shapeshift by hiding the current actor and rebuilding a normal player at the same
    /// position and rotation. isBeFromTrans is set first so the rebuilt actor can read it.
    /// </summary>
    public static void EndActorShapeshifting(Actor player, string strComponent = "LocalPlayer")
    {
        // Only the remote branch uses info. The local branch reads MyPlayerInfo instead.
        PlayerInfo info = PlayerInfoManager.Instance().GetPlayerInfo(player.ID);

        if (strComponent == "LocalPlayer")
        {
            // The local branch acts on ActorManager's LocalPlayer, not on the player argument. HP
            // and MP are saved to MyPlayerInfo before that actor is hidden.
            LocalPlayer ttt = ActorManager.Instance().LocalPlayer;
            MyPlayerInfo.Instance().CurrHP = (uint)ttt.ActorData.HP;
            MyPlayerInfo.Instance().CurrMP = (uint)ttt.ActorData.MP;
            ActorHelper.closeGuardian(ttt);
            ttt.gameObject.SetActive(false);
            MyPlayerInfo.Instance().isBeFromTrans = true;
            ActorHelper.CreateLocalPlayer(MyPlayerInfo.Instance().ID, ttt.Position, ttt.Rotation, "LocalPlayer");
        }
        else 
        {
            info.isBeFromTrans = true;
            ActorHelper.closeGuardian(player);
            player.gameObject.SetActive(false);
            // Position and rotation are read before the actor is removed from the manager on the
            // next lines.
            Vector3 position = player.Position;
            Quaternion rotation = player.Rotation;
            ActorManager.Instance().RemoveRemotePlayer(player.ID);
            // Robot players are rebuilt with the AIRemotePlayer script, all others with
            // RemotePlayer.
            CreateRemotePlayer(info.ID, position, rotation, info.IsRobot ? "AIRemotePlayer":"RemotePlayer");
        }
    }

    /// <summary>
    /// Does nothing in City levels, while the loading UI is shown, or for a null playerinfo.
    /// Otherwise it spawns the variant model and hands it to VariantCreatedCallback, which hides
    /// the source player and turns the model into a player actor.
    /// </summary>
    public static void CreateShapeshifting(PlayerInfo playerinfo, int ShapeshiftingType,string strComponent = "LocalPlayer",
        AvatarGenerator.AvatarGeneratedDelegate callback = null, string strSpawnAnim = null, Actor cloneFrom = null)
    {
        if (GameInfo.Instance().LevelType == ELevelType.City || ComponentSingleton<UILoadingUI>.Ins.IsShowAndActive())
        {
            return;
        }
        if (playerinfo == null)
        {
            return;
        }

        // 生成怪物
         GameObject go = SpawnGuardMonster(playerinfo);
        
        // SpawnGuardMonster returns null when a monster with this player's ID already exists or no
        // variant is known, and then nothing changes.
        if (go != null)
        {
            if(strComponent == "LocalPlayer")
            {
                // The cloneFrom argument is replaced by the current LocalPlayer. That player is
                // made Immortal and Unbeatable and switched to manual control before the callback
                // hides it.
                cloneFrom = ActorManager.Instance().LocalPlayer;
                ActorManager.Instance().LocalPlayer.Immortal = true;
                ActorManager.Instance().LocalPlayer.Unbeatable = true;
                ActorManager.Instance().LocalPlayer.SwitchCtrlType(ELocalCtrlType.Manual);
                MyPlayerInfo.Instance().CurrHP = (uint)cloneFrom.ActorData.HP;
                MyPlayerInfo.Instance().CurrMP = (uint)cloneFrom.ActorData.MP;
                VariantCreatedCallback<LocalPlayer>(playerinfo.ID, go, cloneFrom, true);
            }
            else
            {
                // Remote variants clone the registered remote player. If none is registered, the
                // callback logs and returns.
                cloneFrom = ActorManager.Instance().GetRemotePlayer(playerinfo.ID);
                VariantCreatedCallback<RemotePlayer>(playerinfo.ID, go, cloneFrom, false);
            }
        }
    }

    /// <summary>
    /// Turns the spawned model into a player actor of type T. It plays the transform effect at the
    /// source, removes the source's guardian and hides it, then adds T to go. Identity, team, HP
    /// and MP are copied from the source, while the actor config comes from the variant's monster
    /// config.
    /// </summary>
    public static void VariantCreatedCallback<T>(uint uiInstID, GameObject go, Actor CloneFrom, bool Local) where T : Actor
    {
        if (CloneFrom == null)
        {
            Logger.LogError("找不到幻化角色父对象 Actor ID:" + uiInstID);
            return;
        }

        BattleHelper.PlayVFX("Prefabs/VFX/common/bianshen_fx", 3f, CloneFrom.Position, CloneFrom.Rotation, true);

        ActorHelper.closeGuardian(CloneFrom);

        CloneFrom.gameObject.SetActive(false);

        Variantinfo info = VariantManager.Instance().GetVariant(CloneFrom.RoleID);
        // When no variant record is found, the source is already hidden and go stays without an
        // actor component.
        if (info == null)
        {
            return;
        }
        MonsterConfig cfg = MonsterConfigManager.Instance().GetMonsterConfigFromCSV((int)info.tgtinfo.tgtMonsterTypeID);
        if (cfg == null)
        {
            Logger.LogError("无法找到幻化模型 monster ID:" + GameInfo.Instance().GoldenHallInfo.guardCtrlMonsterTypeID);
            return;
        }
        ActorConfig actorCfg = ActorConfigManager.Instance().GetActorConfig(cfg.ActorCfgID);

        T Variant = (T)null;

        // Awake of the new T runs inside AddComponent, before any of the fields below are copied.
        Variant = go.AddComponent<T>();

        Variant.ActorCfg = actorCfg;
        Variant.JobCfg = CloneFrom.JobCfg;
        Variant.ID = CloneFrom.ID;
        Variant.RoleID = CloneFrom.RoleID;
        Variant.SpawnAnim = CloneFrom.SpawnAnim;
        Variant.ActorData.TeamID = CloneFrom.ActorData.TeamID;
        Variant.PlayerType = CloneFrom.PlayerType;
        Variant.ActorData.HP = CloneFrom.ActorData.HP;
        Variant.ActorData.MP = CloneFrom.ActorData.MP;
        // Set to false even though the local path made the source Unbeatable, so the variant can
        // take damage.
        Variant.Unbeatable = false;

        // The agent is switched off while the transform moves so it does not pull the model back
        // to its old navmesh position, then switched on again. go must carry a NavMeshAgent.
        NavMeshAgent agent = Variant.GetComponent<NavMeshAgent>();
        agent.enabled = false;
        Variant.transform.position = CloneFrom.Position;
        Variant.transform.localRotation = CloneFrom.Rotation;
        agent.enabled = true;

        // Runs for local variants as well, using the source's ID.
        ActorManager.Instance().RemoveRemotePlayer(CloneFrom.ID);

        // Both branches take isBeFromTrans from MyPlayerInfo. The local branch also carries
        // ClonedID over and requires the source to be a LocalPlayer. The bool passed to
        // PlayerVariantCreated tells whether the variant is local.
        if(Variant.PlayerType == EPlayerType.Local)
        {
            Variant.isBeFromTrans = MyPlayerInfo.Instance().isBeFromTrans;
            (Variant as LocalPlayer).ClonedID = (CloneFrom as LocalPlayer).ClonedID;
            GamePlayEvent.Instance().PlayerVariantCreated(Variant, true);
        }
        else
        {
            Variant.isBeFromTrans = MyPlayerInfo.Instance().isBeFromTrans;
            GamePlayEvent.Instance().PlayerVariantCreated(Variant, false);
        }
    }

    /// <summary>
    /// Instantiates the monster model named by the player's variant target. PrefabCache is tried
    /// with only the last path segment, so a Prefab of Monster/abc/xyz loads xyz. If that
    /// instantiation fails, the asset is fetched through AssetBundleHelper by the raw monster name
    /// instead.
    /// </summary>
    private static GameObject SpawnGuardMonster(PlayerInfo info)
    {
        // A monster already registered under the player's ID stops the spawn, and null is
        // returned.
        if (ActorManager.Instance().GetMonster(info.ID) != null)
        {
            return null;
        }

        Variantinfo variant = VariantManager.Instance().GetVariant(info.RoleID);
        if (variant == null)
            return null;

        MonsterConfig config = MonsterConfigManager.Instance().GetMonsterConfigFromCSV((int)variant.tgtinfo.tgtMonsterTypeID);
        if (config == null)
        {
            Logger.LogError("无法找到幻化模型 monster ID:" + GameInfo.Instance().GoldenHallInfo.guardCtrlMonsterTypeID);
            return null;
        }
        ActorConfig cfg = ActorConfigManager.Instance().GetActorConfig(config.ActorCfgID);
        UnityEngine.Object go = null;

        string[] strarr = cfg.Prefab.Split(new string[]{ "/" }, StringSplitOptions.None);
        string monsterstr = strarr[strarr.Length - 1];
        go = PrefabCache.Instance().LoadPrefab(monsterstr, E_LOADASSET_TYPE.UNKNOW);
        
        if (go == null)
        {
            Logger.LogError("Failed to find monster prefab:" + cfg.Prefab);
        }

        // 实际实例化一个怪物
        GameObject goInstance = null;
        // Instantiating a null object throws in Unity. The try turns a failed cache load into a
        // logged error and a null goInstance, which leads to the bundle fallback below.
        try
        {
            goInstance = (GameObject)GameObject.Instantiate(go);
        }
        catch (System.Exception ex)
        {
            Logger.LogError(ex.ToString());
        }
        if(goInstance == null)
        {
            string name = AssetBundleHelper.getMonsterPrefabRawName(cfg.Prefab);
            Logger.LogError("Policy GoldenCastle SpawnGuardMonster 5.0 pname:" + name);
            go = AssetBundleHelper.getAsset(name, E_LOADASSET_TYPE.MONSTER, null);
            Logger.LogError("Policy GoldenCastle SpawnGuardMonster 5.01 prefab:" + go);
            goInstance = (GameObject)GameObject.Instantiate(go);
            Logger.LogError("Policy GoldenCastle SpawnGuardMonster 5.1 go:" + goInstance);
        }
        // Layer 9 is the same layer AvatarCreatedCallback gives to generated player models.
        goInstance.layer = 9;

        return goInstance;
    }


    #endregion

    /// <summary>
    /// 创建本地玩家.
    /// </summary>
    public static void CreateLocalPlayer(uint uiActorID, Vector3 pos, Quaternion rot, string strComponent = "LocalPlayer",
                                string strSpawnAnim = null)
    {
        // The loading UI is shown and WaitUIShowing set only when entering a City level with the
        // LocalPlayer script while that UI is not already shown.
        if (GameInfo.Instance().LevelType == ELevelType.City &&
            ComponentSingleton<UILoadingUI>.Ins.IsShowAndActive() == false &&
            strComponent == "LocalPlayer")
        {
            ComponentSingleton<UILoadingUI>.Ins.Show();

            WaitUIShowing = true;
        }

        // Role letter comes from the job type, for example w for a warrior job.
        string strRole = _GetRoleStrByJobID(MyPlayerInfo.Instance().JobID);
        UIItem[] arrItems = BagManager.Instance().equipCells;
        List<string> listParts = new List<string>();
        List<int> listPartsLevels = new List<int>();

        // Walks equip slots 0 to 7 and keeps only the avatar slots, so parts and levels line up
        // index by index in slot order. Empty slots get the role's default part at level 1.
        for (int i = 0; i < 8; ++i)
        {
            if (false == _IsAvatarPart((E_UI_ITEMS_EQUIP)i))
                continue;

            // Equipped items come from the bag's equip cells. The part name is taken from the item
            // config and the level from the item itself.
            UIItem item = _FindItemByEquip(arrItems, (E_UI_ITEMS_EQUIP)i);
            if (item != null)
            {
                listParts.Add(item.Cfg.avatar_part);
                listPartsLevels.Add(item.Level);
            }
            else
            {
                listParts.Add(_GetDefaultAvatarPart(strRole, (E_UI_ITEMS_EQUIP)i));
                listPartsLevels.Add(1);
            }
        }

        // The actor only exists once the generator calls AvatarCreatedCallback<LocalPlayer>. The
        // role ID always comes from MyPlayerInfo, whatever uiActorID is.
        CreateAvatar(uiActorID, strRole, listParts.ToArray(), listPartsLevels.ToArray(), pos, rot,
            strComponent, AvatarCreatedCallback<LocalPlayer>, MyPlayerInfo.Instance().RoleID, strSpawnAnim);
    }

    /// <summary>
    /// Builds the same part list as CreateLocalPlayer but attaches LocalPlayerUI, takes the role ID
    /// from the caller and never shows the loading UI.
    /// </summary>
    public static void CreateLocalPlayerUI(uint uiActorID, ulong ulRoleID, Vector3 pos, Quaternion rot)
    {

        string strRole = _GetRoleStrByJobID(MyPlayerInfo.Instance().JobID);
        UIItem[] arrItems = BagManager.Instance().equipCells;
        List<string> listParts = new List<string>();
        List<int> listPartsLevels = new List<int>();

        for (int i = 0; i < 8; ++i)
        {
            if (false == _IsAvatarPart((E_UI_ITEMS_EQUIP)i))
                continue;

            UIItem item = _FindItemByEquip(arrItems, (E_UI_ITEMS_EQUIP)i);
            if (item != null)
            {
                listParts.Add(item.Cfg.avatar_part);
                listPartsLevels.Add(item.Level);
            }
            else
            {
                listParts.Add(_GetDefaultAvatarPart(strRole, (E_UI_ITEMS_EQUIP)i));
                listPartsLevels.Add(1);
            }
        }

        CreateAvatar(uiActorID, strRole, listParts.ToArray(), listPartsLevels.ToArray(), pos, rot,
            "LocalPlayerUI", AvatarCreatedCallback<LocalPlayerUI>, ulRoleID);
    }

    /// <summary>
    /// Uses the caller's parts and levels as given, with no slot filtering or defaults. The two
    /// lists must have matching lengths, because material setup reads the level at each part's
    /// index. A job type with no role letter returns without creating anything.
    /// </summary>
    public static void CreateDisplayActor(int jobID, uint uiActorID, ulong ulRoleID, Vector3 pos, List<string> arrParts, List<int> arrLevels, Quaternion rot,
                                string strComponent = "LocalPlayerUI", string strSpawnAnim = null)
    {
        string strRole = _GetRoleStrByJobID(jobID);
        if (string.IsNullOrEmpty(strRole))
        {
            return;
        }

        CreateAvatar(uiActorID, strRole, arrParts.ToArray(), arrLevels.ToArray(), pos, rot,
            strComponent, AvatarCreatedCallback<LocalPlayerUI>, ulRoleID, strSpawnAnim);
    }

    /// <summary>
    /// 创建远程玩家.
    /// </summary>
    public static void CreateRemotePlayer(uint uiActorID, Vector3 pos, Quaternion rot, string strComponent = "RemotePlayer",
        string strSpawnAnim = null, Actor cloneFrom = null, float fCloneDuration = 0f, float fCloneFactor = 0f)
    {
        // A player missing from PlayerInfoManager is logged and skipped.
        PlayerInfo info = PlayerInfoManager.Instance().GetPlayerInfo(uiActorID);
        if (info == null)
        {
            Logger.LogError("Failed to find remote player:" + uiActorID);
            return;
        }

        // An existing remote player with this ID is removed first, so re-creating it replaces the
        // old actor.
        if (ActorManager.Instance().GetRemotePlayer(uiActorID) != null)
        {
            ActorManager.Instance().RemoveRemotePlayer(uiActorID);
        }

        string strRole = _GetRoleStrByJobID(info.JobID);
        if (Logger.ms_bEnabled)
        {
            Logger.Log("Create RemotePlayer Jog:" + strRole + ",Name: " + info.Name);
        }

        List<string> listParts = new List<string>();
        List<int> listPartsLevels = new List<int>();

        for (int i = 0; i < 8; ++i)
        {
            if (false == _IsAvatarPart((E_UI_ITEMS_EQUIP)i))
                continue;

            // Remote equipment is matched through item configs. The part name comes from the
            // item's config and the level from itemLev.
            ItemInMsg_CSharp item = _FindItemByEquip(info.Equips, (E_UI_ITEMS_EQUIP)i);
            if (item != null)
            {
                ItemConfig itemConfig = ItemConfigManager.Instance().GetItemConfigFromCSV(item.itemType);
                listParts.Add(itemConfig.avatar_part);
                if (Logger.ms_bEnabled)
                {
                    Logger.Log(itemConfig.avatar_part);
                }
                listPartsLevels.Add((int)item.itemLev);
            }
            else
            {
                listParts.Add(_GetDefaultAvatarPart(strRole, (E_UI_ITEMS_EQUIP)i));
                listPartsLevels.Add(1);
            }
        }
        
        // Clone arguments are stored with the parameters. AvatarCreatedCallback sets CloneMaster
        // from them and makes the clone Unbeatable.
        CreateAvatar(uiActorID, strRole, listParts.ToArray(), listPartsLevels.ToArray(), pos, rot,
            strComponent, AvatarCreatedCallback<RemotePlayer>, info.RoleID, strSpawnAnim, cloneFrom, fCloneDuration, fCloneFactor);
    }

    /// <summary>
    /// Like CreateRemotePlayer, but reads CityRemotePlayerInfoManager, does not remove an existing
    /// actor first and passes role ID 0.
    /// </summary>
    public static void CreateCityRemotePlayer(uint uiActorID, Vector3 pos, Quaternion rot, string strComponent = "CityRemotePlayer")
    {
        CityRemotePlayerInfo info = CityRemotePlayerInfoManager.Instance().GetPlayerInfo(uiActorID);
        if (info == null)
        {
            Logger.LogError("Failed to find city remote player:" + uiActorID);
            return;
        }

        string strRole = _GetRoleStrByJobID(info.JobID);

        List<string> listParts = new List<string>();
        List<int> listPartsLevels = new List<int>();

        for (int i = 0; i < 8; ++i)
        {
            if (false == _IsAvatarPart((E_UI_ITEMS_EQUIP)i))
                continue;

            ItemInMsg_CSharp item = _FindItemByEquip(info.Equips, (E_UI_ITEMS_EQUIP)i);
            if (item != null)
            {
                ItemConfig itemConfig = ItemConfigManager.Instance().GetItemConfigFromCSV(item.itemType);
                listParts.Add(itemConfig.avatar_part);
                listPartsLevels.Add((int)item.itemLev);
            }
            else
            {
                listParts.Add(_GetDefaultAvatarPart(strRole, (E_UI_ITEMS_EQUIP)i));
                listPartsLevels.Add(1);
            }
        }
        
        CreateAvatar(uiActorID, strRole, listParts.ToArray(), listPartsLevels.ToArray(), pos, rot,
            strComponent, AvatarCreatedCallback<CityRemotePlayer>, 0);
    }

    /// <summary>
    /// 清空Avatar创建任务.
    /// </summary>
    public static void ClearAvatarCreationTask()
    {
        // After clearing, any generator callback still pending finds no entry, and
        // AvatarCreatedCallback destroys its object.
        ms_AvatarParams.Clear();
    }

    #region 内部函数.
    /// <summary>
    /// Linear scan that returns the first non-null item whose EquipSlot matches. A null array or no
    /// match gives null.
    /// </summary>
    private static UIItem _FindItemByEquip(UIItem[] arrItems, E_UI_ITEMS_EQUIP eEquip)
    {
        if (arrItems == null)
            return null;

        for (int i = 0; i < arrItems.Length; ++i)
        {
            if (arrItems[i] == null)
                continue;

            if (arrItems[i].EquipSlot == eEquip)
                return arrItems[i];
        }

        return null;
    }

    /// <summary>
    /// Resolves each item's slot through its config, passing the array index as the bag position.
    /// Returns the first match, or null.
    /// </summary>
    private static ItemInMsg_CSharp _FindItemByEquip(ItemInMsg_CSharp[] arrItems, E_UI_ITEMS_EQUIP eEquip)
    {
        if (arrItems == null)
            return null;

        for (int i = 0; i < arrItems.Length; ++i)
        {
            if (arrItems[i] == null)
                continue;


            ItemConfig cfg = ItemConfigManager.Instance().GetItemConfigFromCSV(arrItems[i].itemType);
            if (BagManager.GetItemEquipSlot(cfg, (uint)i, BagType.Bag_Normal) == eEquip)
                return arrItems[i];

        }

        return null;
    }

    /// <summary>
    /// Only these five slots carry a visible model part. Other equip slots are skipped when avatars
    /// are built.
    /// </summary>
    private static bool _IsAvatarPart(E_UI_ITEMS_EQUIP eEquip)
    {
        return eEquip == E_UI_ITEMS_EQUIP.Head || eEquip == E_UI_ITEMS_EQUIP.Clothes ||
            eEquip == E_UI_ITEMS_EQUIP.Gloves || eEquip == E_UI_ITEMS_EQUIP.Shoes ||
            eEquip == E_UI_ITEMS_EQUIP.Weapon;
    }

    /// <summary>
    /// Builds a default part name from the role letter; for example, role w with Clothes gives
    /// w_luomo-body, which GetSuitFromPart splits into w_luomo. Any other slot returns null.
    /// </summary>
    public static string _GetDefaultAvatarPart(string strRole, E_UI_ITEMS_EQUIP eEquip)
    {
        string str = null;
        switch (eEquip)
        {
            case E_UI_ITEMS_EQUIP.Head:
                str = strRole + "_luomo-head";
                break;

            case E_UI_ITEMS_EQUIP.Clothes:
                str = strRole + "_luomo-body";
                break;

            case E_UI_ITEMS_EQUIP.Gloves:
                str = strRole + "_luomo-arm";
                break;

            case E_UI_ITEMS_EQUIP.Shoes:
                str = strRole + "_luomo-shoes";
                break;

            case E_UI_ITEMS_EQUIP.Weapon:
                str = strRole + "_luomo-weapon";
                break;
        }
        return str;
    }

    /// <summary>
    /// Maps the job config's type to a one-letter role code, the reverse of _GetJobTypeByRoleStr.
    /// Other job types give null. The config is used without a null check, so iJobID must exist.
    /// </summary>
    public static string _GetRoleStrByJobID(int iJobID)
    {
        JobConfig cfg = JobConfigManager.Instance().GetJobConfigFromCSV(iJobID);

        string strRole = null;
        switch (cfg.JobType)
        {
            case E_JOB_TYPE.WARRIOR:
                strRole = "w";
                break;

            case E_JOB_TYPE.ARCHER:
                strRole = "a";
                break;

            case E_JOB_TYPE.MAGICIAN:
                strRole = "m";
                break;
            case E_JOB_TYPE.CIKE:
                strRole = "c";
                break;
        }
        return strRole;
    }

    /// <summary>
    /// Takes the segment after the first hyphen as the part kind and returns its configured
    /// effects. Body and head give one effect, shoes and arm give the left and right pair, and
    /// weapon gives one or two. A kind with nothing configured, or one not listed, returns null.
    /// </summary>
    private static stFlowLightVFX[] _GetFlowLightVFXByAvatarPart(FlowLightConfig cfg, string strAvatarPart)
    {
        stFlowLightVFX[] vfxs = null;

        // e.g.: "c_jdjz_01-head"
        string strAfterHyphen = strAvatarPart.Split('-')[1];
        switch (strAfterHyphen)
        {
            case "body":
                // e.g.: c_jdjz_01-body
                {
                    if (!string.IsNullOrEmpty(cfg.VFXBody.VFX))
                    {
                        vfxs = new stFlowLightVFX[1];
                        vfxs[0] = cfg.VFXBody;
                    }
                }
                break;

            case "shoes":
                // e.g.: c_dj_02-shoes
                {
                    // Only the left shoe effect is checked. The right one is returned alongside it
                    // as is.
                    if (!string.IsNullOrEmpty(cfg.VFXLShoe.VFX))
                    {
                        vfxs = new stFlowLightVFX[2];
                        vfxs[0] = cfg.VFXLShoe;
                        vfxs[1] = cfg.VFXRShoe;
                    }
                }
                break;

            case "arm":
                // e.g.: c_dj_02-arm
                {
                    if (!string.IsNullOrEmpty(cfg.VFXLHand.VFX))
                    {
                        vfxs = new stFlowLightVFX[2];
                        vfxs[0] = cfg.VFXLHand;
                        vfxs[1] = cfg.VFXRHand;
                    }
                }
                break;

            case "head":
                // e.g.: c_dj_02-head
                {
                    if (!string.IsNullOrEmpty(cfg.VFXHead.VFX))
                    {
                        vfxs = new stFlowLightVFX[1];
                        vfxs[0] = cfg.VFXHead;
                    }
                }
                break;

            case "weapon":
                // e.g.: c_dj_02-weapon
                {
                    // Two weapon effects are returned only when both are set, one when only the
                    // first is set. A second effect set without a first gives none.
                    if (!string.IsNullOrEmpty(cfg.VFXWeapon1.VFX) && !string.IsNullOrEmpty(cfg.VFXWeapon2.VFX))
                    {
                        vfxs = new stFlowLightVFX[2];
                        vfxs[0] = cfg.VFXWeapon1;
                        vfxs[1] = cfg.VFXWeapon2;
                    }
                    else if (!string.IsNullOrEmpty(cfg.VFXWeapon1.VFX))
                    {
                        vfxs = new stFlowLightVFX[1];
                        vfxs[0] = cfg.VFXWeapon1;
                    }
                }
                break;
        }

        return vfxs;
    }

    /// <summary>
    /// Returns the text before the first hyphen, so c_dj_02-arm gives c_dj_02. Null or empty input,
    /// or a name with no hyphen, gives null.
    /// </summary>
    private static string GetSuitFromPart(string strPart)
    {
        if (string.IsNullOrEmpty(strPart))
        {
            return null;
        }

        int iIndex = strPart.IndexOf('-');

        if (iIndex < 0)
        {
            return null;
        }

        return strPart.Substring(0, iIndex);
    }
    /// <summary>
    /// For each material on go's own SkinnedMeshRenderer, finds the first part whose name occurs in
    /// the material's lower-cased name. It then applies the flow light for that part's suit and
    /// level and spawns the part's effects on their bones. The renderer must be on go itself, not
    /// on a child.
    /// </summary>
    private static void _ApplyMaterialParams(GameObject go, ref stAvatarParam param)
    {
        SkinnedMeshRenderer smr = go.GetComponent<SkinnedMeshRenderer>();
        FlowLightConfig cfg = null;
        for (int m = 0; m < smr.materials.Length; m++)
        {
            Material mat = smr.materials[m];
            for (int i = 0; i < param.arrParts.Length; i++)
            {
                if (param.arrParts[i] == null) continue;


                // A substring test on the lower-cased material name, so part names must be lower
                // case to match. For example, the instance name c_dj_02-arm (Instance) contains
                // the part c_dj_02-arm.
                if (mat.name.ToLower().Contains(param.arrParts[i]))
                {
                    int iLevel = param.arrPartLevels[i];

                    string strSuit = GetSuitFromPart(param.arrParts[i]);
                    if (strSuit == null)
                    {
                        if (Logger.ms_bEnabled)
                        {
                            Logger.LogWarning("Failed to find suit from part:" + param.arrParts[i]);
                        }
                        continue;
                    }
                    // Looked up by suit and part level. On a miss it falls back to the role at
                    // level 1; for example, suit c_dj_02 at level 5 missing retries role c at
                    // level 1.
                    cfg = FlowLightConfigManager.Instance().GetFlowLightCfg(strSuit, iLevel);
                    if (cfg == null)
                    {
                        if (Logger.ms_bEnabled)
                        {
                            Logger.LogWarning("Failed to find Equip Flow Light: " + param.strRole + ", Level:" + iLevel);
                        }
                        cfg = FlowLightConfigManager.Instance().GetFlowLightCfg(param.strRole, 1);
                        if (cfg == null)
                        {
                            continue;
                        }
                    }


                    // When the fallback config was taken, it drives both the material and the
                    // effects.
                    _ApplyFlowLightParam(mat, cfg);
                    stFlowLightVFX[] fxs = _GetFlowLightVFXByAvatarPart(cfg, param.arrParts[i]);
                    if (fxs != null)
                    {
                        for (int n = 0; n < fxs.Length; ++n)
                        {
                            // An effect bone not found in the hierarchy falls back to the model
                            // root.
                            Transform tEffectBone = ActorHelper.FindChild(go.transform, fxs[n].Bone);
                            if (tEffectBone == null)
                            {
                                tEffectBone = go.transform;
                            }
                            // A float.MaxValue lifetime keeps the effect alive along with the
                            // model unless its lifetime is changed.
                            VFX vfx = BattleHelper.PlayVFX(fxs[n].VFX, float.MaxValue, tEffectBone.position, tEffectBone.rotation);
                            if (vfx != null)
                            {
                                vfx.Transform.parent = tEffectBone;
                            }
                        }
                    }
                    // Each material takes at most one part; the break stops the search after the
                    // first match.
                    break;
                }
            }
        }
    }

    /// <summary>
    /// Sets only the shader properties the material declares, so materials on other shaders are
    /// left alone. _FlowTex is loaded from Resources on every call and set even when the load
    /// returns null.
    /// </summary>
    private static void _ApplyFlowLightParam(Material m, FlowLightConfig cfg)
    {
        if (m.HasProperty("_FlowParam"))
        {
            m.SetVector("_FlowParam", cfg.Param);
        }
        if (m.HasProperty("_FlowColor"))
        {
            m.SetVector("_FlowColor", cfg.FlowColor);
        }
        if (m.HasProperty("_FlowBaseColor"))
        {
            m.SetVector("_FlowBaseColor", cfg.BaseColor);
        }
        if (m.HasProperty("_RimLightColor"))
        {
            m.SetVector("_RimLightColor", cfg.RimColor);
        }
        if (m.HasProperty("_LightFactor"))
        {
            m.SetFloat("_LightFactor", cfg.LightFactor);
        }
        if (m.HasProperty("_FlowTex"))
        {
            Texture2D tex = Resources.Load(cfg.FlowTexture) as Texture2D;
            m.SetTexture("_FlowTex", tex);
        }
    }


    /// <summary>
    /// Same as _ApplyFlowLightParam, but _LightFactor is not set.
    /// </summary>
    private static void _ApplyPetFlowLightParam(Material m, FlowLightConfig cfg)
    {
        if (m.HasProperty("_FlowParam"))
        {
            m.SetVector("_FlowParam", cfg.Param);
        }
        if (m.HasProperty("_FlowColor"))
        {
            m.SetVector("_FlowColor", cfg.FlowColor);
        }
        if (m.HasProperty("_FlowBaseColor"))
        {
            m.SetVector("_FlowBaseColor", cfg.BaseColor);
        }
        if (m.HasProperty("_RimLightColor"))
        {
            m.SetVector("_RimLightColor", cfg.RimColor);
        }
        if (m.HasProperty("_FlowTex"))
        {
            Texture2D tex = Resources.Load(cfg.FlowTexture) as Texture2D;
            m.SetTexture("_FlowTex", tex);
        }
    }

    /// <summary>
    /// Any other code, null included, falls back to WARRIOR.
    /// </summary>
    private static E_JOB_TYPE _GetJobTypeByRoleStr(string strRole)
    {
        switch (strRole)
        {
            case "w":
                return E_JOB_TYPE.WARRIOR;

            case "a":
                return E_JOB_TYPE.ARCHER;

            case "m":
                return E_JOB_TYPE.MAGICIAN;
            case "c":
                return E_JOB_TYPE.CIKE;
            default:
                return E_JOB_TYPE.WARRIOR;

        }
    }

    /// <summary>
    /// Completes a CreateAvatar request. With no stored entry, the generated object is destroyed.
    /// Otherwise it adds the stored component by name, copies config, IDs and spawn animation,
    /// places and scales the model, applies clone settings and materials, removes the entry, adds a
    /// shadow and fires PlayerCreated.
    /// </summary>
    public static void AvatarCreatedCallback<T>(uint uiInstID, GameObject go) where T : Actor
    {
        if (ms_AvatarParams.ContainsKey(uiInstID) == false)
        {
            UnityEngine.Object.Destroy(go);
            return;
        }

        // Layer 9, the same layer SpawnGuardMonster gives to variant models.
        go.layer = 9;
        stAvatarParam avatarParam = ms_AvatarParams[uiInstID];
        // The job config comes from the role letter, so all players of one job type get the same
        // JobConfig and ActorConfig here.
        JobConfig jobConfig = JobConfigManager.Instance().GetJobConfigByType(ActorHelper._GetJobTypeByRoleStr(avatarParam.strRole));
        // strComponent must name a script compatible with T; otherwise the cast yields null and
        // the lines below throw.
        T actor = go.AddComponent(avatarParam.strComponent) as T;
        actor.ActorCfg = ActorConfigManager.Instance().GetActorConfig(jobConfig.ActorCfgID);
        actor.JobCfg = jobConfig;
        actor.ID = uiInstID;
        actor.RoleID = avatarParam.ulRoleID;
        actor.SpawnAnim = avatarParam.strSpawnAnim;

        /// Quick Fix
        NavMeshAgent agent = actor.gameObject.GetComponent<NavMeshAgent>();
        // The agent is switched off during placement so it cannot snap the transform back. Unlike
        // in VariantCreatedCallback, the agent is optional here.
        if (agent != null)
        {
            agent.enabled = false;
        }
        actor.transform.position = avatarParam.position;
        actor.transform.rotation = avatarParam.rotation;
        /// Quick Fix.
        
        if (agent != null)
        {
            agent.enabled = true;
            // Very high acceleration, fast turning and zero stopping distance make the agent reach
            // speed almost at once and stop exactly on its target.
            agent.acceleration = 1000;
            agent.angularSpeed = 1440;
            agent.stoppingDistance = 0.0f;
        }

        /// 弓箭手的人物比大小有点小
        if (jobConfig.JobType == E_JOB_TYPE.ARCHER)
        {
            actor.transform.localScale = new Vector3(1.07f, 1.07f, 1.07f);
        }
        else if (jobConfig.JobType == E_JOB_TYPE.MAGICIAN)
        {
            actor.transform.localScale = new Vector3(1.06f, 1.06f, 1.06f);
        }

        // A non-null clone source makes this actor a clone that cannot be hit.
        actor.CloneMaster = avatarParam.cloneFrom;
        actor.CloneDuration = avatarParam.fCloneDuration;
        actor.CloneFactor = avatarParam.fCloneFactor;
        if (actor.CloneMaster != null)
        {
            actor.Unbeatable = true;
        }

        // Uses the stored parts and levels, and the entry is removed right after. Later callbacks
        // with this ID are therefore discarded.
        _ApplyMaterialParams(go, ref avatarParam);
        ms_AvatarParams.Remove(uiInstID);

        if (actor.ActorCfg.HaveShadow)
        {
            _CreateShadow(actor.transform);
        }

        // Whether the actor is local is decided by the component type actually added, not by the
        // strComponent string.
        bool bLocal = actor as LocalPlayer != null;

        // A local player takes MyPlayerInfo's ID over uiInstID when that ID is set. Other actors
        // read isBeFromTrans from their PlayerInfo, if they have one.
        if (bLocal && MyPlayerInfo.Instance().ID > 0)
        {
            actor.ID = MyPlayerInfo.Instance().ID;
            actor.isBeFromTrans = MyPlayerInfo.Instance().isBeFromTrans;
        }
        else
        {
            PlayerInfo info = PlayerInfoManager.Instance().GetPlayerInfo(actor.ID);
            if (info != null)
            {
                actor.isBeFromTrans = info.isBeFromTrans;
            }
        }

        // AlwaysAnimate keeps the animation running even when the model is off-screen.
        Animation anim = actor.gameObject.animation;
        if(anim)
        {
			anim.cullingType = AnimationCullingType.AlwaysAnimate;
        }
        GamePlayEvent.Instance().PlayerCreated(actor, bLocal);
        // Remote players that did not come from a transform are passed to VariantManager by ID
        // after creation.
        if (!bLocal)
            if (actor.isBeFromTrans == false)
                VariantManager.Instance().DetectionWaitintTrans(actor.ID);
    }



    #endregion

    #region


    // avatar 宠物

    public static void SpawnPet(Actor master, PlayerInfo playerInfo)
    {
        // Needs pet data and a master, and logs missing pet or actor configs. If the monster asset
        // is not loaded yet, the bundle is extracted and the pet is created in the completion
        // callback; otherwise it is created at once. Both paths set the same fields and register
        // the pet with ActorManager.
        if (playerInfo.PetData != null && master != null)
        {
            PetConfig cfg = playerInfo.PetData.cfg;
            if (cfg == null)
            {
                Logger.LogError("PetData have no pet config.");
                return;
            }

            ActorConfig actorCfg = ActorConfigManager.Instance().GetActorConfigFromCSV(cfg.actorCfgId);

            if (actorCfg == null)
            {
                Logger.LogError("Failed to find pet actor config.");
                return;
            }


            string pathname = AssetBundleHelper.getMonsterPrefabRawName(actorCfg.Prefab);
            UnityEngine.Object asset = null;
            asset = AssetBundleHelper.getAsset(pathname, E_LOADASSET_TYPE.MONSTER, null);

            // Computed before any loading, so a pet created after a bundle load appears where the
            // master stood at call time. Its rotation, however, is read from the master when the
            // load completes.
            Vector3 petPos = GetPetNewPos(master);

            // 资源未加载时 动态加载资源
            if (!asset)
            {
                if (master.transform == null)
                {
                    return;
                }

                AssetBundleHelper.extractLevelAssets(
                new string[] {AssetBundleHelper.getMonsterAssetbundlePath(actorCfg.Prefab)},
                  (object o) =>
                  {
                      // The master may have been destroyed while the bundle was loading.
                      if (master == null || master.transform == null)
                      {
                          return;
                      }
                      // 通过配置表生成Actor对象
                      Pet actor = CreatePet(cfg.actorCfgId, petPos, master.transform.rotation,
                          playerInfo.PetData.evoLevel, playerInfo.PetData.cfg.group_id);
                      if (actor == null)
                      {
                          return;
                      }
                      actor.PetCfg = cfg;
                      actor.Master = master;
                      actor.PetOneData = playerInfo.PetData;
                      actor.ID = playerInfo.PetInstID;

                      ActorManager.Instance().AddPet(actor);
                  }
                );
            }
            else
            {
                // 通过配置表生成Actor对象
                Pet actor = CreatePet(cfg.actorCfgId, petPos, master.transform.rotation,
                    playerInfo.PetData.evoLevel, playerInfo.PetData.cfg.group_id);
                if (actor == null)
                {
                    return;
                }
                actor.PetCfg = cfg;
                actor.Master = master;
                actor.PetOneData = playerInfo.PetData;
                actor.ID = playerInfo.PetInstID;

                ActorManager.Instance().AddPet(actor);
            }
        }
    }

    /// <summary>
    /// Tries points 0.75 units to the master's left, right, front and back, lifted by 0.05, in that
    /// order. It returns the navmesh point within 0.5 of the first one that hits. For example, a
    /// master at the origin facing +z tries (-0.75, 0.05, 0) first. With no hit it returns the
    /// master's position.
    /// </summary>
    public static Vector3 GetPetNewPos(Actor master)
    {
        if (master == null)
            return Vector3.zero;

        Vector3 masterPos = master.transform.position;
        masterPos.y += 0.05f;
        Vector3 right = masterPos + master.transform.right * 0.75f;
        Vector3 left = masterPos - master.transform.right * 0.75f;
        Vector3 front = masterPos + master.transform.forward * 0.75f;
        Vector3 back = masterPos - master.transform.forward * 0.75f;
        Vector3 newPos = master.transform.position;
        NavMeshHit navMeshHit;
        float range = 0.5f;
        // An area mask of -1 means all navmesh areas.
        if (NavMesh.SamplePosition(left, out navMeshHit, range, -1))
        {
            newPos = navMeshHit.position;
        }
        else if (NavMesh.SamplePosition(right, out navMeshHit, range, -1))
        {
            newPos = navMeshHit.position;
        }
        else if (NavMesh.SamplePosition(front, out navMeshHit, range, -1))
        {
            newPos = navMeshHit.position;
        }
        else if (NavMesh.SamplePosition(back, out navMeshHit, range, -1))
        {
            newPos = navMeshHit.position;
        }
        return newPos;
    }

    /// <summary>
    /// Removes only the first pet found for this master. The break ends the loop right after
    /// RemovePet, before the Pets values are enumerated again.
    /// </summary>
    public static void RemovePetByMaster(Actor master)
    {
        foreach (var pet in ActorManager.Instance().Pets.Values)
        {
            if (pet.Master == master)
            {
                GamePlayEvent.Instance().ActorDead(pet);
                ActorManager.Instance().RemovePet(pet.ID, true);
                break;
            }
        }
    }

    public static float SimpleDistance(Actor a, Actor b)
    {
        Vector3 v = a.Position - b.Position;
        return Mathf.Abs(v.x) + Mathf.Abs(v.y) + Mathf.Abs(v.z);
    }

    public static float SimpleVec3Distance(Vector3 a, Vector3 b)
    {
        Vector3 v = a - b;
        return Mathf.Abs(v.x) + Mathf.Abs(v.y) + Mathf.Abs(v.z);
    }

    #endregion
    /// <summary>
    /// Recomputes power as the player's value from its properties and skills, plus, when the player
    /// has pet data, each pet in PetManager's list. The result is stored in MyPlayerInfo, and the
    /// previous value is kept in LastPower.
    /// </summary>
    public static void RefreshPower(bool bNoticeUI = true)
    {
        uint[] powerSkills = SkillManager.Instance().skillsForPower;
        float newPower = PowerCalculator.CalculatePower(EActorType.Player, MyPlayerInfo.Instance().Property, powerSkills);

        if (MyPlayerInfo.Instance().PetData != null)
        {
            PetOneData[] listPetOneData = PetManager.Instance().PetOneDataList;
            if (listPetOneData != null)
            {
                PetOneData petOneData = null;
                float petPower = 0;
                for (int i = 0; i < listPetOneData.Length; ++i)
                {
                    petOneData = listPetOneData[i];
                    if (petOneData != null)
                    {
                        // Each pet is rated with two skills: its basic attack and its first
                        // learned skill, or the basic attack twice when it has no skill list.
                        powerSkills = new uint[2];
                        powerSkills[0] = petOneData.cfg.attack_id;

                        if (petOneData.skillCfgList != null)
                        {
                            powerSkills[1] = petOneData.skillCfgList[0].ID;
                        }
                        else
                        {
                            powerSkills[1] = petOneData.cfg.attack_id;
                        }
                        petPower = PowerCalculator.CalculatePower(EActorType.Pet, petOneData.property, powerSkills);
                        newPower += petPower;
                    }
                }
            }
        }

        LastPower = MyPlayerInfo.Instance().Power;
        // The change is truncated toward zero; for example, 1200.6 to 1350.2 gives 149.
        int powerChanged = (int)(newPower - MyPlayerInfo.Instance().Power);

        MyPlayerInfo.Instance().Power = newPower;
        if (Logger.ms_bEnabled)
        {
            Logger.Log("[RefreshPower] last:" + LastPower + " new:" + newPower);
        }

        // Written only when bNoticeUI is false. Calls with true leave the earlier PowerSpan in
        // place for RefreshPowerLastChange.
        if (!bNoticeUI)
        {
            PowerSpan = powerChanged;
        }

    }

    /// <summary>
    /// Compares the server value with the stored one and queues a change notice only when it
    /// changed, the game is initialised, the player is in the city and none of the listed UIs is
    /// shown; then it stores the value. Total max power is recalculated on any change while the
    /// main UI is shown, whether or not a notice was queued.
    /// </summary>
    public static void RefreshServerPower(int newPower)
    {
        int powerChanged = newPower - MyPlayerInfo.Instance().ServerPower;
        if (powerChanged != 0)
        {
            if (GameInfo.Instance().GameInited &&
                !ComponentSingleton<LoadingUI>.Ins.IsShow &&
                !ComponentSingleton<QualifyingUI>.Ins.IsShow &&
                MyPlayerInfo.Instance().IsInCity &&
                !ComponentSingleton<TeamMatchUI>.Ins.IsShow &&
                !ComponentSingleton<ArenaUI>.Ins.IsShow &&
                !ComponentSingleton<BloodCastleUI>.Ins.IsShow)
            {
                ComponentSingleton<GetItemUI>.Ins.AddForceQueue(MyPlayerInfo.Instance().ServerPower, newPower, string.Empty);
            }
        }

        MyPlayerInfo.Instance().ServerPower = newPower;

        if (powerChanged != 0 && ComponentSingleton<MainUI>.Ins.IsShow)
            FightEvaluationManager.Instance().CalculateTotalMaxPower();
    }

    /// <summary>
    /// Shows the change from LastPower to the current power, both truncated to int, when PowerSpan
    /// is non-zero. PowerSpan itself is not reset.
    /// </summary>
    public static void RefreshPowerLastChange()
    {
        if (PowerSpan != 0 && GameInfo.Instance().GameInited)
        {
            ComponentSingleton<GetItemUI>.Ins.AddForceQueue((int)LastPower, (int)MyPlayerInfo.Instance().Power, string.Empty);
        }
    }

    /// <summary>
    /// Only direct children named exactly vfx that have a VFX component get fLifetime set to 0.
    /// Nothing is destroyed here.
    /// </summary>
    public static void RemoveVFXChild(Transform t)
    {
        for (int i = 0; i < t.childCount; ++i)
        {
            Transform child = t.GetChild(i);
            if (child.name == "vfx")
            {
                VFX vfx = child.GetComponent<VFX>();
                if (vfx)
                {
                    vfx.fLifetime = 0f;
                }
            }
        }
    }

    /// <summary>
    /// A struct, so each read from ms_AvatarParams yields a copy. The arrays and object references
    /// inside a copy still point to the same instances.
    /// </summary>
    struct stAvatarParam
    {
        public uint uiActorID;
        public ulong ulRoleID;
        public string strRole;
        public string[] arrParts;
        public int[] arrPartLevels;
        public Vector3 position;
        public Quaternion rotation;
        public string strComponent;
        public AvatarGenerator generator;
        public string strSpawnAnim;
        public Actor cloneFrom;
        public float fCloneDuration;
        public float fCloneFactor;
        public AvatarGenerator.AvatarGeneratedDelegate callback;
    }
}
