/*
 * Drives the golden castle screen, which has an entry page, a peace-state panel and a war-state
 * panel, each shown by moving it to the origin and hidden by moving it to x = 2000. Global events
 * feed castle data, VIP levels, the king's union name and bomb results into the screen.
 * RefreshCastleDate caches that data and counts occupation days, then openCastleUI picks the panel
 * from the castle state and updatecastleinfo starts countdowns and refresh timers for it. Clicking
 * a guard opens a detail view with its skills and a rotatable 3D model. A lazily built dungeon
 * panel can be layered on top. InitMenuProc and DestroyMenuProc add and remove the same seven
 * event handlers.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class GoldenCastleUI : UILogicBase<GoldenCastleUI>
{
    public GoldenCastleAccessor m_accessor;
    private TimeCoolDown m_currTimeCoolDown;
    /// <summary>
    /// Exposes UIId, which tracks the page on show: 0 is the entry page, 1 the peace panel and 2
    /// the war panel. Other methods branch on this value.
    /// </summary>
    public int CurrUIindex
    {
        get { return UIId; }
        set { UIId = value; }
    }

    protected override GUIMenuConfig.E_UINameType MyMenuType
    {
        get
        {
            return GUIMenuConfig.E_UINameType.MenuGoldenCastle;
        }
    }

    protected override bool GameCameraMark
    {
        get { return true; }
    }
    /// <summary>
    /// Order matters here. The accessor must be fetched before any handler is wired. Every guard is
    /// snapped to its hidden pose so the first openCastleUI can animate it in. The cooldown lengths
    /// are read from world parameters before any cooldown check runs. The method ends by calling
    /// RefreshCastleDate, which draws the first page.
    /// </summary>
    protected override void InitMenuProc()
    {
        base.InitMenuProc();

        if (uiCtrlObj != null)
        {
            m_accessor = uiCtrlObj.GetComponent<GoldenCastleAccessor>();
        }

        // Every accessor member used from here on is dereferenced without a null check, so the
        // controller object must carry a GoldenCastleAccessor.
        UIEventListener.Get(m_accessor.openCastleBtn).onClick = intoCastleUIBtnOnClick;
        UIEventListener.Get(m_accessor.StartWarBtn).onClick = StartWarBtnOnClick;
        UIEventListener.Get(m_accessor.GoldenTreasureBtn).onClick = openGoldenTreasureBtnOnClick;
        UIEventListener.Get(m_accessor.CastleFeteBtn).onClick = openCastleFeteBtnOnClick;


        GUIGlobalEvent.Instance().OnGlobalCastleDateUpdate += RefreshCastleDate;
        GUIGlobalEvent.Instance().OnRoleVipInfoRstDelegate += RoleVipInfoRst;
        GlobalEvent.Instance().OnSetCastleKingName += setCastleKingname;
        GUIGlobalEvent.Instance().OnOpenDungeonUI += OpenDungeonUI;
        GUIGlobalEventHandler.Instance().OnOpenDungeonUIDirect += OpenDungeonUIDirect;
        GUIGlobalEventHandler.Instance().OnOpenCastleFeteDirect += OpenCastleFeteDirect;
        GUIGlobalEvent.Instance().OnsetGoldenHallThunderInfoRst += setGoldenHallThunderInfo;

        // Clearing the stored cooldown timer stops MatchBtn_TriggerCD from detaching a handler
        // from a timer left over from an earlier opening.
        btn_tcd = null;
        GUIHelper.RegisterHelpButton(m_accessor.m_helpButton, HelpUI.HelpMenuType.GoldTemple, 10, -10);
        for (int i = 0; i < m_accessor.m_AllGuards.sprites.Length; i++)
        {
            UIEventListener.Get(m_accessor.m_AllGuards.sprites[i].gameObject).onClick = GuardsOnClick;
            UIEventListener.Get(m_accessor.m_AllGuards.sprites[i].gameObject).onPress = GuardsOnPress;
            // With show false and a delay of 0, each guard is set to alpha 0 and scale 3 almost at
            // once. That is the starting pose for the show animation.
            StartCoroutine(showGuardsaim(false, m_accessor.m_AllGuards.sprites[i].gameObject, 0));
        }
        // These values replace the field defaults of 60 and 30. The first applies to guarders and
        // the second to attackers in IsInCD and RemainCDTime.
        Btn_CD1 = WorldParConfigManager.Instance().getParConfig(E_WORLD_PAR.GOLDENCASTLE_GUARD_CD).parValue;
        Btn_CD2 = WorldParConfigManager.Instance().getParConfig(E_WORLD_PAR.GOLDENCASTLE_ATTACK_CD).parValue;
        // The bomb button starts disabled. setGoldenHallThunderInfo enables it once thunder info
        // arrives and the player is allowed to use it.
        GUIHelper.SetButtonActive(false, m_accessor.m_BombBtnObj.GetComponent<UIButton>());
        if (GameInfo.Instance().IsGoldenGuarder)
        {
            
        }
        else
        {
             GUIHelper.ShowActive(m_accessor.m_BombBtnObj.transform, true);
             UIEventListener.Get(m_accessor.m_BombBtnObj).onClick = BombBtnOnClick;
             m_accessor.m_BombNumLabel.text = "0";
        }
        // Closing the guard detail view here moves it off screen and removes any leftover model
        // camera before the player sees the screen.
        ExitGuardsUIOnClick();
        SetEquipcastTip();
		RefreshCastleDate();
    }

    /// <summary>
    /// When show is true, the coroutine waits t seconds, fades the guard in and shrinks it from its
    /// hidden scale of 3 to 1. It then overshoots to 1.05 and settles back to 1, and after that
    /// fades in the name. For example, openCastleUI passes t = 0.05 × (i + 1), so guard 0 starts at
    /// 0.05 s and guard 5 at 0.3 s, which staggers the entries.
    /// </summary>
    IEnumerator showGuardsaim(bool show, GameObject obj, float t)
    {
        yield return new WaitForSeconds(t);
        if (show)
        {
            TweenAlpha.Begin(obj, 0.3f, 1f);
            TweenScale.Begin(obj, 0.2f, Vector3.one);
            yield return new WaitForSeconds(0.2f);
            TweenScale.Begin(obj, 0.08f, Vector3.one * 1.05f);
            yield return new WaitForSeconds(0.08f);
            TweenScale.Begin(obj, 0.08f, Vector3.one * 1);
            // sprites[0] is the press highlight that GuardsOnPress toggles. It is turned off so
            // the guard does not appear pressed after the animation.
            obj.GetComponent<Guardinfo>().sprites[0].enabled = false;
            yield return new WaitForSeconds(0.08f);
            TweenAlpha.Begin(obj.GetComponent<Guardinfo>().m_nameTF.gameObject, 0.5f, 1f);
        }
        else
        {
            TweenAlpha.Begin(obj, 0.01f, 0f);
            TweenScale.Begin(obj, 0.01f, Vector3.one*3);
            TweenAlpha.Begin(obj.GetComponent<Guardinfo>().m_nameTF.gameObject, 0.01f, 0f);
            obj.GetComponent<Guardinfo>().sprites[0].enabled = false;
        }
    }

    /// <summary>
    /// Resets instance state so the next opening behaves like a first opening, and detaches every
    /// handler added in InitMenuProc. StartCDTimes is static and is not cleared, so a running
    /// cooldown carries over when the screen is reopened.
    /// </summary>
    protected override void DestroyMenuProc()
    {
        CurrUIindex = 0;
        GUIGlobalEvent.Instance().OnGlobalCastleDateUpdate -= RefreshCastleDate;
        GUIGlobalEvent.Instance().OnRoleVipInfoRstDelegate -= RoleVipInfoRst;
        GlobalEvent.Instance().OnSetCastleKingName -= setCastleKingname;
        GUIGlobalEvent.Instance().OnOpenDungeonUI -= OpenDungeonUI;
        GUIGlobalEventHandler.Instance().OnOpenDungeonUIDirect -= OpenDungeonUIDirect;
        GUIGlobalEventHandler.Instance().OnOpenCastleFeteDirect -= OpenCastleFeteDirect; 
        GUIGlobalEvent.Instance().OnsetGoldenHallThunderInfoRst -= setGoldenHallThunderInfo;
        // Cancels any pending info request scheduled by updatecastleinfo, so that no request fires
        // after the screen is gone.
        if (IsInvoking("intoCastleInfo"))
        {
            CancelInvoke("intoCastleInfo");
        }
        TimeCoolDown.ClearTCDPool();
        isFirstOpen = true;
        roleVIPlevelMap.Clear();
        jungeonPanelIsShow = false;
        GuardsUIIshow = false;
    }

    /// <summary>
    /// The label shows canUseThunderTimes, not the bag count. The button is enabled only for
    /// non-guarders who hold at least one item with ID BOMB_ITEMID and still have uses left. For
    /// example, 3 items with 0 uses leaves the label at "0" and the button disabled. Damage lines
    /// are then rebuilt by showTextlist.
    /// </summary>
    void setGoldenHallThunderInfo(uint canUseThunderTimes,GoldenHallThunderDmgInfo[] thunderDmgInfo)
    {
        uint myBomdItemcout = (uint)BagManager.Instance().getItemNum(BOMB_ITEMID);
        m_accessor.m_BombNumLabel.text = string.Format("{0}", canUseThunderTimes);
        if (GameInfo.Instance().IsGoldenGuarder)
        {
            GUIHelper.SetButtonActive(false, m_accessor.m_BombBtnObj.GetComponent<UIButton>());
        }
        else
        {
            GUIHelper.SetButtonActive(true, m_accessor.m_BombBtnObj.GetComponent<UIButton>());
            if (myBomdItemcout <= 0 || canUseThunderTimes <= 0)
            {
                GUIHelper.SetButtonActive(false, m_accessor.m_BombBtnObj.GetComponent<UIButton>());
            }
        }
        StartCoroutine(showTextlist(thunderDmgInfo));
    }

    /// <summary>
    /// The only yield comes after the loop, so the whole list is rebuilt in the first step, which
    /// StartCoroutine runs at once. Each entry adds three lines: the name in orange, a fixed
    /// string, and the value with an optional crit string. The first entry with a zero UID or an
    /// empty name ends the list, so later entries are not shown.
    /// </summary>
    IEnumerator showTextlist(GoldenHallThunderDmgInfo[] thunderDmgInfo)
    {
        m_accessor.m_BombDataTextList.Clear();
        for (int i = 0; i < thunderDmgInfo.Length; i++ )
        {
            if (thunderDmgInfo[i].resInsUID <= 0 || string.IsNullOrEmpty(thunderDmgInfo[i].resInsName))
                break;
            m_accessor.m_BombDataTextList.Add(string.Format("[FF8A00]{0}[-]", thunderDmgInfo[i].resInsName));
            m_accessor.m_BombDataTextList.Add(GUIHelper.ParseStringTable(1050460));
            string cripStr = string.Empty;
            if (thunderDmgInfo[i].isCrit)
                cripStr = GUIHelper.ParseStringTable(1050461);
            m_accessor.m_BombDataTextList.Add(string.Format(GUIHelper.ParseStringTable(1050462),thunderDmgInfo[i].resValue,cripStr));
        }
        yield return new WaitForSeconds(0.001f);
    }

    /// <summary>
    /// Empty names are ignored, so the stored name is never cleared here. The name is always
    /// cached, but the labels are written only while the peace panel is up. Otherwise openCastleUI
    /// shows the cached name the next time it draws the peace panel.
    /// </summary>
    void setCastleKingname(string name)
    {
        if (string.IsNullOrEmpty(name))
            return;
        UnionOwnerName = name;
        if(UIId == 1)
        {
            var peaceUI = m_accessor.m_PeaceUI.GetComponent<UIVisitor>();
            peaceUI.labels[6].text = GUIHelper.ParseStringTable(1050463);
            peaceUI.labels[7].text = UnionOwnerName;
        }
    }

    /// <summary>
    /// Inserts or updates each role's VIP level, then redraws the rank panel with its current
    /// visibility. This completes the request made by OpenGoldenRankUI for ranked players whose
    /// level was unknown.
    /// </summary>
    void RoleVipInfoRst(List<RoleVipLvData > data)
    {
        foreach (var v in data)
        {
            if (roleVIPlevelMap.ContainsKey(v.roleUID))
                roleVIPlevelMap[v.roleUID] = (int)v.vipLv;
            else
            {
                roleVIPlevelMap.Add(v.roleUID, (int)v.vipLv);
            }
        }
        OpenGoldenRankUI(m_RankUIShow);
    }

    /// <summary>
    /// sprites[0] works as a press highlight. It is visible only while the finger or mouse is held
    /// down.
    /// </summary>
    private void GuardsOnPress(GameObject go,bool press)
    {
        Guardinfo visitor = go.GetComponent<Guardinfo>();
        if (visitor != null)
        {
            visitor.sprites[0].enabled = press;
        }
    }
    /// <summary>
    /// Clicks are ignored while the rank panel is open. The guard's indexStr is parsed into the
    /// index used by the next and previous buttons, so it must be a number. Any earlier cloned name
    /// object is destroyed before a new clone of this guard's name object is added under the
    /// current-name label.
    /// </summary>
    private void GuardsOnClick(GameObject go)
    {
        if (m_RankUIShow)
            return;
        Guardinfo visitor = go.GetComponent<Guardinfo>();
        if (visitor != null)
        {
            m_currShowGuardsindex = int.Parse(visitor.indexStr);
            showComboUI(visitor);
            if (m_GuarderNameGo != null)
            {
                Destroy(m_GuarderNameGo);
                m_GuarderNameGo = null;
            }
            m_GuarderNameGo = NGUITools.AddChild(m_accessor.m_CurrentGuardNameLaber.gameObject, visitor.m_nameTF.gameObject);
            ShowGuarderInfo(visitor);
        }
    }

    /// <summary>
    /// Wraps from 5 back to 0, so it cycles through the first six guard sprites in order.
    /// </summary>
    void toNextGuardButtonOnClick()
    {
        m_currShowGuardsindex++;
        if (m_currShowGuardsindex > 5)
            m_currShowGuardsindex = 0;
        GuardsOnClick(m_accessor.m_AllGuards.sprites[m_currShowGuardsindex].gameObject);
    }

    /// <summary>
    /// The mirror of toNextGuardButtonOnClick: it wraps from 0 back to 5.
    /// </summary>
    void toForwardGuardButtonOnClick()
    {
        m_currShowGuardsindex--;
        if (m_currShowGuardsindex < 0)
            m_currShowGuardsindex = 5;
        GuardsOnClick(m_accessor.m_AllGuards.sprites[m_currShowGuardsindex].gameObject);
    }


    /// <summary>
    /// roleOpenID is parsed as a monster config ID and must be numeric. Setting GuardsUIIshow makes
    /// ExitGoldenCastleUIOnClick close this view before it closes the whole screen.
    /// </summary>
    private void ShowGuarderInfo(Guardinfo visitor)
    {
        int roleID = int.Parse(visitor.roleOpenID);
        GuardsUIIshow = true;
        m_accessor.m_GuardsinfoUI.transform.localPosition = Vector3.zero;
        TweenAlpha.Begin(m_accessor.m_GuardsinfoUI, 0.5f, 1f);
        show3dModle(roleID);
    }



    /// <summary>
    /// Hides the detail view by moving it off screen. It destroys the model held by camera
    /// controller 0, which also unloads its cached asset, and then removes all model cameras.
    /// </summary>
    private void ExitGuardsUIOnClick()
    {
        GuardsUIIshow = false;
        m_accessor.m_GuardsinfoUI.transform.localPosition = new Vector3(2000, 0, 0);
        UIModleCameraController ctrl = UIModleCameraController.GetUIModleCameraCtr(0);
        if (ctrl != null && ctrl.MModleTrans != null)
        {
            destroyShowModel(ctrl.MModleTrans.gameObject);
        }
        UIModleCameraController.DestroyAllUIModleCamera();
    }
    /// <summary>
    /// 显示当前怪物模型
    /// </summary>
    /// <param name="roleID"></param>
    public void show3dModle(int roleID)
    {
        // Without a monster config there is no actor config to show, so the method logs the ID and
        // leaves the previous skills and model on screen.
        MonsterConfig mConfig = MonsterConfigManager.Instance().GetMonsterConfigFromCSV(roleID);
        if (mConfig == null)
        {
            Logger.LogError("无法找到守卫者 monster ID:" + roleID);
            return;
        }
        ActorConfig actorCfg = ActorConfigManager.Instance().GetActorConfig(mConfig.ActorCfgID);

        this.showSkillsinfoToUI(actorCfg);

        GameObject go = null;
        // When the prefab is not cached, it is loaded asynchronously and instantiated in the
        // callback; the cached path instantiates the cached asset.
        string rawName = AssetBundleHelper.getMonsterPrefabRawName(actorCfg.Prefab);
        go = AssetBundleHelper.getAsset(rawName, E_LOADASSET_TYPE.MONSTER) as GameObject;
        if (go == null)
        {
            string path = AssetBundleHelper.getMonsterLoadPathByRawName(rawName);
            string[] _prefabPaths = { path };
            // The callback reads the asset again after extraction and instantiates it there. This
            // means the model may be attached a frame or more after the click.
            AssetBundleHelper.extractLevelAssets(_prefabPaths, o =>
            {
                if (Logger.ms_bEnabled)
                {
                    Logger.Log("GoldenCastleUI rawName:" + rawName);
                }
                go = AssetBundleHelper.getAsset(rawName, E_LOADASSET_TYPE.MONSTER) as GameObject;
                GameObject go1 = GameObject.Instantiate(go) as GameObject;
                showGameobjto3dview(go1, actorCfg);
            });
        }
        else
        {
            showGameobjto3dview(GameObject.Instantiate(go) as GameObject, actorCfg);
        }
    }

    /// <summary>
    /// Puts the root and every child on layer 8. It then either swaps the model into an existing
    /// render-texture view or builds a new 1024×1024 view with model camera 0. The model is placed
    /// at (0, -2, 13) and turned 160° around Y.
    /// </summary>
    void showGameobjto3dview(GameObject go, ActorConfig actorCfg)
    {
        if (go == null)
        {
            string rawName = AssetBundleHelper.getMonsterPrefabRawName(actorCfg.Prefab);
            UnityEngine.Object o = AssetBundleHelper.getAsset(rawName, E_LOADASSET_TYPE.MONSTER);

            go = GameObject.Instantiate(o) as GameObject;
        }
        go.layer = 8;
        Transform[] ts = go.transform.GetComponentsInChildren<Transform>();
        foreach (Transform t in ts)
        {
            t.gameObject.layer = 8;
        }
        Vector3 modlePos = new Vector3(0F, -2.0f, 13);
        UIModleCameraController mctrl = UIModleCameraController.GetUIModleCameraCtr(0);
        if (m_accessor.m_ModleView.IsHasUITex() && mctrl != null)
        {
            if (mctrl.MModleTrans != null)
            {
                // The earlier model is destroyed before mCurObjCfg is reassigned below, so
                // destroyShowModel unloads the previous guard's prefab and not the new one.
                destroyShowModel(mctrl.MModleTrans.gameObject);
            }
            mctrl.AttachModle(go, modlePos, new Vector3(0, 160, 0), new Vector3(1, 1, 1));
        }
        else
        {
            GUIHelper.UIModleViewParm mparm = new GUIHelper.UIModleViewParm();
            mparm.modlecameraControllerIndex = 0;
            mparm.renderTexWidth = 1024;
            mparm.renderTexHeight = 1024;
            mparm.modle = go;
            mparm.modlePos = modlePos;
            mparm.modleRot = new Vector3(0, 160, 0);
            mparm.modleScale = new Vector3(1, 1, 1);
            mparm.cameraBgColor = GUIHelper.MakeColor(0, 0, 0, 255);
            mparm.modleview = m_accessor.m_ModleView;
            mparm.viewPlanePos = new Vector3(0, 53f, 0);
            mparm.viewPlaneDepth = 6;
            mparm.viewPlaneSize = new Vector2(456, 456);
            mparm.useRTT = true;
            GUIHelper.CreateUIModleView(mparm);
        }
        this.m_accessor.m_CurrentGuardNameLaber.text = string.Empty;
        this.mCurObjCfg = actorCfg;
        Animation anim = go.GetComponent<Animation>();
        if (anim != null)
        {
            // The first clip plays at once. The second is queued with CompleteOthers, so it starts
            // after the first finishes and the model settles into its idle loop.
            anim.CrossFadeQueued(actorCfg.CityIdleAnims[1], 0.3f, QueueMode.PlayNow);
            anim.CrossFadeQueued(actorCfg.IdleAnims[1], 0.3f, QueueMode.CompleteOthers);
        }
        // SpinWithMouse on the view, if present, is pointed at the new model so that dragging
        // rotates the guard just shown.
        SpinWithMouse spin = m_accessor.m_ModleView.GetComponent<SpinWithMouse>();
        if (spin != null)
        {
            spin.target = go.transform;
        }
    }

    /// <summary>
    /// Uses mCurObjCfg to find the prefab to unload, so it relies on showGameobjto3dview having set
    /// that field for the model being destroyed.
    /// </summary>
    void destroyShowModel(GameObject go)
    {
        Destroy(go);
        AssetBundleHelper.unloadCachedAssetByType(AssetBundleHelper.getMonsterPrefabRawName(mCurObjCfg.Prefab), E_LOADASSET_TYPE.MONSTER);
    }

    /// <summary>
    /// Scans skill slots until it meets an ID of 0 or a skill with no config. It keeps the first
    /// normal attack and the first burst skill, and collects every skill that is neither. Later
    /// normal or burst skills are dropped. For example, slots [normal, A, burst, B, C, D, 0] put A,
    /// B and C into views 0–2 and the burst into view 3. D and the normal attack are not shown.
    /// Views with no matching skill keep their earlier contents.
    /// </summary>
    void showSkillsinfoToUI(ActorConfig actorCfg)
    {
        UInt32 normalID = 0;
        List<UInt32> otherIDs = new List<UInt32>();
        UInt32 burstSkillID = 0;
        if (actorCfg == null)
            return;
        for (int i = 0; i < actorCfg.SkillSlots.Length; ++i)
        {
            UInt32 skillid = actorCfg.SkillSlots[i];
            if (skillid == 0)
                break;

            ReactSkillConfig skillCfg = SkillConfigManager.Instance().GetSkillConfig(skillid);
            if (skillCfg == null)
                break;

            if (skillCfg.IsNormalAttack && normalID == 0)
            {
                normalID = skillid;
            }
            else if (skillCfg.IsBurstSkill && burstSkillID == 0)
            {
                burstSkillID = skillid;
            }
            else if (!skillCfg.IsNormalAttack && !skillCfg.IsBurstSkill)
            {
                otherIDs.Add(skillid);
            }
        }

        if (otherIDs.Count > 0 && otherIDs[0] != 0)
        {
            ReactSkillConfig skillcfg = SkillConfigManager.Instance().GetSkillConfig(otherIDs[0]);
            if (skillcfg != null)
            {
                UIVisitor skillview = m_accessor.m_GuardSkills[0];
                skillview.sprites[0].atlas = GUIHelper.GetSkillAtlas(skillcfg.Icon);
                skillview.sprites[0].spriteName = skillcfg.Icon;
                skillview.labels[0].text = skillcfg.Name;
                skillview.labels[1].text = skillcfg.Desc;
            }
        }
        if (otherIDs.Count > 1 && otherIDs[1] != 0)
        {
            ReactSkillConfig skillcfg = SkillConfigManager.Instance().GetSkillConfig(otherIDs[1]);
            if (skillcfg != null)
            {
                UIVisitor skillview = m_accessor.m_GuardSkills[1];
                skillview.sprites[0].atlas = GUIHelper.GetSkillAtlas(skillcfg.Icon);
                skillview.sprites[0].spriteName = skillcfg.Icon;
                skillview.labels[0].text = skillcfg.Name;
                skillview.labels[1].text = skillcfg.Desc;
            }
        }

        if (otherIDs.Count > 2 && otherIDs[2] != 0)
        {
            ReactSkillConfig skillcfg = SkillConfigManager.Instance().GetSkillConfig(otherIDs[2]);
            if (skillcfg != null)
            {
                UIVisitor skillview = m_accessor.m_GuardSkills[2];
                skillview.sprites[0].atlas = GUIHelper.GetSkillAtlas(skillcfg.Icon);
                skillview.sprites[0].spriteName = skillcfg.Icon;
                skillview.labels[0].text = skillcfg.Name;
                skillview.labels[1].text = skillcfg.Desc;
            }
        }
        if (burstSkillID != 0)
        {
            ReactSkillConfig burstSkillCfg = SkillConfigManager.Instance().GetSkillConfig(burstSkillID);
            if (burstSkillCfg != null)
            {
                UIVisitor burstSkill = m_accessor.m_GuardSkills[3];
                burstSkill.sprites[0].atlas = GUIHelper.GetSkillAtlas(burstSkillCfg.Icon);
                burstSkill.sprites[0].spriteName = burstSkillCfg.Icon;
                burstSkill.labels[0].text = burstSkillCfg.Name;
                burstSkill.labels[1].text = burstSkillCfg.Desc;
            }
        }
    }

    /// <summary>
    /// Resets the scroll view to 0, then sets the two combo name sprites and two combo icons from
    /// the guard's atlas. Each sprite name is an attack name with "_1" added for the name art or
    /// "_2" for the icon. MakePixelPerfect resizes each sprite to its native size.
    /// </summary>
    private void showComboUI(Guardinfo visitor)
    {
        m_accessor.m_ScrollviewVertical.value = 0;
        m_accessor.m_nComboName1.atlas = visitor.icoatlas;
        m_accessor.m_nComboName1.spriteName = visitor.m_Normalattackname1 + "_1";
        m_accessor.m_nComboName1.MakePixelPerfect();
        m_accessor.m_nComboName2.atlas = visitor.icoatlas;
        m_accessor.m_nComboName2.spriteName = visitor.m_Normalattackname2 + "_1";
        m_accessor.m_nComboName2.MakePixelPerfect();
        m_accessor.m_nComboIco1.atlas = visitor.icoatlas;
        m_accessor.m_nComboIco1.spriteName = visitor.m_Normalattackname1 + "_2";
        m_accessor.m_nComboIco1.MakePixelPerfect();
        m_accessor.m_nComboIco2.atlas = visitor.icoatlas;
        m_accessor.m_nComboIco2.spriteName = visitor.m_Normalattackname2 + "_2";
        m_accessor.m_nComboIco2.MakePixelPerfect();
    }
    /// <summary>
    /// Stores the cooldown start as real time since startup, keyed by the local role ID. IsInCD and
    /// RemainCDTime measure against it.
    /// </summary>
    public void upDateCDStartTime()
    {
        StartCDTimes[MyPlayerInfo.Instance().RoleID] = Time.realtimeSinceStartup;
    }

    /// <summary>
    /// A role with no entry, or with a start value of 0 or less, counts as not cooling down.
    /// updatecastleinfo writes -1 for that purpose. For example, an attacker who started at 100 s
    /// checks at 115 s: 15 &lt; 30, so the result is true.
    /// </summary>
    public bool IsInCD
    {
        get
        {
            if (!StartCDTimes.ContainsKey(MyPlayerInfo.Instance().RoleID))
                return false;


            if (GameInfo.Instance().IsGoldenGuarder)
                return StartCDTimes[MyPlayerInfo.Instance().RoleID] > 0 && Time.realtimeSinceStartup - StartCDTimes[MyPlayerInfo.Instance().RoleID] < Btn_CD1;
            else
                return StartCDTimes[MyPlayerInfo.Instance().RoleID] > 0 && Time.realtimeSinceStartup - StartCDTimes[MyPlayerInfo.Instance().RoleID] < Btn_CD2;
        }
    }

    /// <summary>
    /// Truncates the elapsed time before subtracting it. With a 30 s cooldown and 15.7 s elapsed,
    /// the result is 30 − 15 = 15. Callers check IsInCD first, so elapsed time is below the
    /// cooldown length.
    /// </summary>
    public uint RemainCDTime
    {
        get
        {
            if (GameInfo.Instance().IsGoldenGuarder)
                return Btn_CD1 - (uint)(Time.realtimeSinceStartup - StartCDTimes[MyPlayerInfo.Instance().RoleID]);
            else
                return Btn_CD2 - (uint)(Time.realtimeSinceStartup - StartCDTimes[MyPlayerInfo.Instance().RoleID]);
        }
    }

    /// <summary>
    /// Shows the entry page with the guarding union's name after a fixed prefix string. UIId goes
    /// back to 0, so later data updates call this method again and not openCastleUI.
    /// </summary>
    private void initUI()
    {
        UIId = 0;
        if (GameInfo.Instance().GoldenHallInfo == null)
        {
            return;
        }
        var entyUI = m_accessor.m_EntyPage.GetComponent<UIVisitor>();
        if (entyUI != null)
        {
            entyUI.labels[0].text = GUIHelper.ParseStringTable(1050464) + m_GoldenHallInfo.goldenHallInfo.guardUnionName;
        }
        m_accessor.m_EntyPage.transform.localPosition = Vector3.zero;
    }

    /// <summary>
    /// Computes y × z^x by recursion, with one call per unit of x. For example, fvalue(3, 1.0, 0.9)
    /// = 0.729. For x of 0 or less it returns y unchanged.
    /// </summary>
    float fvalue(int x, float y, float z)
    {
        if (x > 0)
        {
            return fvalue(x - 1, y * z, z);
        }
        return y;
    }

    /// <summary>
    /// Reads the cached castle info, or fetches it from GameInfo when the cache is empty. If there
    /// is still none, the screen is hidden. On the first opening the entry page is moved away, the
    /// background is shown and the guards animate in. The state is then matched as a string: "0"
    /// selects the peace panel (UIId 1) and "1"–"3" select the war panel (UIId 2). Any other state
    /// leaves UIId and the panels as they were.
    /// </summary>
    public void openCastleUI()
    {

        if (m_GoldenHallInfo == null)
        {
            m_GoldenHallInfo = GameInfo.Instance().GoldenHallInfo;
        }

        if (m_GoldenHallInfo == null)
        {
            Hide(true);
            return;
        }

        if (isFirstOpen)
        {
            m_accessor.m_EntyPage.transform.localPosition = new Vector3(2000, 0, 0);
            m_accessor.m_UIBackground.transform.localPosition = Vector3.zero;
            for (int i = 0; i < m_accessor.m_AllGuards.sprites.Length; i++)
            {
                StartCoroutine(showGuardsaim(true, m_accessor.m_AllGuards.sprites[i].gameObject, 0.05f * (i + 1)));
            }
        }


        // The attenuation parameter is read as a whole percent and turned into a per-day factor.
        // For example, a = 90 with occupyDays = 3 gives fvalue = 0.729, so the label shows 72.
        int a = (int)WorldParConfigManager.Instance().getParConfig(E_WORLD_PAR.GOLDCASTLE_ATTENUATION).parValue;
        switch (m_GoldenHallInfo.goldenHallInfo.curState.ToString())
        {
            case "0":
                UIId = 1;
                var peaceUI = m_accessor.m_PeaceUI.GetComponent<UIVisitor>();
                if (peaceUI)
                {
                    if (string.IsNullOrEmpty(m_GoldenHallInfo.goldenHallInfo.guardUnionName))
                    {
                        peaceUI.labels[0].text = string.Empty;
                        peaceUI.labels[5].text = string.Empty;
                        peaceUI.labels[1].text = string.Empty;
                        peaceUI.labels[6].text = string.Empty;
                        peaceUI.labels[7].text = string.Empty;
                    }
                    else
                    {
                        // A change of guarding union triggers a lookup, and its name arrives later
                        // through setCastleKingname. If the ID is unchanged and a name is cached,
                        // the name is shown at once. If the ID is unchanged but no name is cached,
                        // the lookup is sent again.
                        if (UnionID != m_GoldenHallInfo.goldenHallInfo.guardUnionID)
                        {
                            UnionManager.Instance().HandleOnRequestFindUnion(m_GoldenHallInfo.goldenHallInfo.guardUnionID.ToString());
                            UnionID = m_GoldenHallInfo.goldenHallInfo.guardUnionID;
                        }
                        else if (!string.IsNullOrEmpty(UnionOwnerName))
                        {
                            peaceUI.labels[6].text = GUIHelper.ParseStringTable(1050463);
                            peaceUI.labels[7].text = UnionOwnerName;
                        }
                        else
                        {
                            UnionManager.Instance().HandleOnRequestFindUnion(m_GoldenHallInfo.goldenHallInfo.guardUnionID.ToString());
                        }
                        peaceUI.labels[5].text = GUIHelper.ParseStringTable(1050465);
                        peaceUI.labels[0].text = string.Format("【{0}】", m_GoldenHallInfo.goldenHallInfo.guardUnionName);
                        if (occupyDays > 0)
                        {
                            int c = (int)(fvalue(occupyDays, 1.0f, ((float)a) / 100) * 100);
                            peaceUI.labels[1].text = string.Format(GUIHelper.ParseStringTable(1050466), occupyDays, c);
                        }
                        else
                        {
                            peaceUI.labels[1].text = string.Empty;
                        }
                    }
                    
                }
                m_accessor.m_PeaceUI.transform.localPosition = Vector3.zero;
                m_accessor.m_OnWarUI.transform.localPosition = new Vector3(2000, 0, 0);
                // The peace state always closes the rank panel.
                m_RankUIShow = false;
                OpenGoldenRankUI(m_RankUIShow);
                break;
            case "1":
            case "2":
            case "3":
                UIId = 2;
                var onwarUI = m_accessor.m_OnWarUI.GetComponent<UIVisitor>();
                if(onwarUI)
                {
                    onwarUI.labels[0].text = m_GoldenHallInfo.goldenHallInfo.guardUnionName;
                    if (occupyDays > 0)
                    {
                        int c = (int)(fvalue(occupyDays, 1.0f, ((float)a) / 100) * 100);
                        onwarUI.labels[1].text = string.Format(GUIHelper.ParseStringTable(1050466), occupyDays,c);
                    }
                    else
                    {
                        onwarUI.labels[1].text = string.Empty;
                    }
                }
                // The slider takes the HP fraction and the label shows it as a percentage to two
                // decimals. For example, 750 of 1000 gives a value of 0.75 and the text "75.00%".
                // When the maximum is 0, the label is cleared to avoid a division by zero.
                if (m_GoldenHallInfo.goldenHallInfo.crystalHPMax > 0)
                {
                    float percent = (float)m_GoldenHallInfo.goldenHallInfo.crystalHP / (float)m_GoldenHallInfo.goldenHallInfo.crystalHPMax;
                    m_accessor.m_GoldenCentreHP.value = percent;

                    onwarUI.labels[3].text = (percent > 10000 ? 10000 : percent * 100).ToString("0.00") + "%";
                }
                else
                {
                    onwarUI.labels[3].text = string.Empty;
                }
                m_accessor.m_OnWarUI.transform.localPosition = Vector3.zero;
                m_accessor.m_PeaceUI.transform.localPosition = new Vector3(2000, 0, 0);
                // The first opening in a war state opens the rank panel and requests thunder info.
                // Later refreshes only redraw the rank panel if it is already open, so a panel the
                // player closed stays closed.
                if (isFirstOpen)
                {
                    m_RankUIShow = true;
                    OpenGoldenRankUI(m_RankUIShow);
                    GUIGlobalEventHandler.Instance().GetGoldenHallThunderInfo();
                }
                else if (m_RankUIShow )
                {
                    OpenGoldenRankUI(m_RankUIShow);
                }
                break;
            default:
                break;
        }
        isFirstOpen = false;

        updatecastleinfo();
    }


    /// <summary>
    /// Runs after openCastleUI has set UIId. On the peace panel it either shows a fixed text or
    /// counts down to stateEndTime, and it clears the local cooldown. On the war panel it counts
    /// down to the state end, schedules an info request and applies player caps and the cooldown to
    /// the join button.
    /// </summary>
    private void updatecastleinfo()
    {
        if (UIId == 1)
        {
            var peaceUI = m_accessor.m_PeaceUI.GetComponent<UIVisitor>();
            if (peaceUI)
            {
                bool isOpen = false;
                
                // isOpen is true from Tuesday or Saturday 20:00 until Wednesday or Sunday 20:00,
                // going by the game's clock. In that window, or when no union holds the castle,
                // the countdown gives way to a fixed text.
                DayOfWeek dw = GameInfo.Instance().CurrentWeek;
                if (dw == DayOfWeek.Tuesday ||dw == DayOfWeek.Saturday )
                {
                    int nowHour = GameInfo.Instance().CurrentTime.Hour;
                    if (nowHour >= 20)
                    {//20：00开战
                        isOpen = true;
                    }
                }
                else if (dw == DayOfWeek.Wednesday || dw == DayOfWeek.Sunday )
                {
                    int nowHour = GameInfo.Instance().CurrentTime.Hour;
                    if (nowHour < 20)
                    {//20：00开战
                        isOpen = true;
                    }
                }
                if (isOpen || m_GoldenHallInfo.goldenHallInfo.guardUnionID <= 0)
                {
                    peaceUI.labels[2].text = string.Empty;
                    peaceUI.labels[2].enabled = false;
                    peaceUI.labels[4].enabled = false;
                    peaceUI.labels[3].enabled = true;
                    peaceUI.labels[3].text = GUIHelper.ParseStringTable(1050467);
                }
                else
                {
                    peaceUI.labels[3].text = string.Empty;
                    peaceUI.labels[3].enabled = false;
                    peaceUI.labels[2].enabled = true;
                    peaceUI.labels[4].enabled = true;
                    uint ts = Helper.EndTimeToTimeSpanSeconds(m_GoldenHallInfo.goldenHallInfo.stateEndTime);
                    m_currTimeCoolDown = TimeCoolDown.Begin(peaceUI.labels[2], ts);
                    m_currTimeCoolDown.mTimeType = TimeCoolDown.TimeType.FormatTimeSpanHMS;
                    // When the peace countdown ends, the castle info is requested 3 s later.
                    // Cancelling first keeps at most one request pending.
                    m_currTimeCoolDown.OnFinish = () =>
                    {
                        if (IsInvoking("intoCastleInfo"))
                        {
                            CancelInvoke("intoCastleInfo");
                        }
                        Invoke("intoCastleInfo", 3.0f);
                    };
                }
                
            }
            // Writing -1 makes IsInCD false for this role, so cooldown from an earlier war does
            // not carry into the next one.
            StartCDTimes[MyPlayerInfo.Instance().RoleID] = -1;
        }
        else if (UIId == 2)
        {
            var onwarUI = m_accessor.m_OnWarUI.GetComponent<UIVisitor>();
            if (onwarUI)
            {

                uint ts = Helper.EndTimeToTimeSpanSeconds(m_GoldenHallInfo.goldenHallInfo.stateEndTime);
                m_currTimeCoolDown = TimeCoolDown.Begin(onwarUI.labels[5], ts);
                m_currTimeCoolDown.mTimeType = TimeCoolDown.TimeType.FormatTimeSpanMS;
                // The war countdown requests info as soon as it ends. The 5 s Invoke below also
                // requests it during the war, and each run of this method replaces that pending
                // request.
                m_currTimeCoolDown.OnFinish = () =>
                {
                    intoCastleInfo();
                };
                if (IsInvoking("intoCastleInfo"))
                {
                    CancelInvoke("intoCastleInfo");
                }
                Invoke("intoCastleInfo", 5.0f);
                if (GameInfo.Instance().IsGoldenGuarder)
                {
                    //守卫者
                    onwarUI.labels[1].text = string.Format(GUIHelper.ParseStringTable(1050468), m_GoldenHallInfo.goldenHallInfo.inFightingGuardNum);
                    // The join button is enabled while fewer than 50 guards, or fewer than 250
                    // attackers for non-guarders, are fighting. At or above the cap it is
                    // disabled.
                    if (m_GoldenHallInfo.goldenHallInfo.inFightingGuardNum < 50)
                        GUIHelper.SetButtonActive(true, onwarUI.buttons[0]);
                    else
                        GUIHelper.SetButtonActive(false, onwarUI.buttons[0]);
                }
                else
                {
                    onwarUI.labels[1].text = string.Format(GUIHelper.ParseStringTable(1050469), m_GoldenHallInfo.goldenHallInfo.inFightingAtkerNum);
                    if (m_GoldenHallInfo.goldenHallInfo.inFightingAtkerNum < 250)
                        GUIHelper.SetButtonActive(true, onwarUI.buttons[0]);
                    else
                        GUIHelper.SetButtonActive(false, onwarUI.buttons[0]);
                }
               
            }
            // While the cooldown runs, the join button switches to a countdown. Otherwise
            // labels[4] gets the fixed cooldown prefix text.
            if (IsInCD)
            {
                uint time = RemainCDTime;
                if (time > 0)
                {
                    this.MatchBtn_TriggerCD(time, onwarUI.buttons[0]);
                }
            }
            else
            {
                onwarUI.labels[4].text = GUIHelper.ParseStringTable(1050470);
            }
        }
    }

    /// <summary>
    /// Flips the arrow by mirroring its X scale, then either fills the panel and plays its tween
    /// forward or plays the tween in reverse. Up to 4 guard rows, 3 union rows and 3 attacker rows
    /// are filled. Rows whose name is empty are skipped and keep their old text. The UIDs of
    /// players with no known VIP level are requested in one batch, and RoleVipInfoRst later calls
    /// this method again to draw their badges.
    /// </summary>
    private void OpenGoldenRankUI(bool show)
    {
        m_accessor.rankinfojiantou.localScale = new Vector3(show == true ? -1 : 1, 1, 1);
        if (show)
        {
            List<ulong> noShowVip = new List<ulong>();

            ActivityFightInfo[] guardRank = m_GoldenHallInfo.goldenHallInfo.guardPlayerRankInfo;
            for (int i = 0; i < guardRank.Length && i < 4; i++)
            {
                if (guardRank[i].resInsName == string.Empty)
                    continue;
                m_accessor.m_Rank_guard.labels[i].text = string.Format(GUIHelper.ParseStringTable(1050471), guardRank[i].resInsName, guardRank[i].resValue);
                // A guard gets a badge only if the cached level is above 0. An existing badge is
                // relabelled and not created again.
                if (guardRank[i].resInsUID > 0 && roleVIPlevelMap.ContainsKey(guardRank[i].resInsUID))
                {
                    if (roleVIPlevelMap[guardRank[i].resInsUID] > 0)
                    {
                        if (m_accessor.m_Rank_guard.sprites[i].gameObject.GetComponentInChildren<VipImage>() == null)
                            VipManager.Instance().CreateVipImage(m_accessor.m_Rank_guard.sprites[i].gameObject, (uint)roleVIPlevelMap[guardRank[i].resInsUID], UIWidget.Pivot.Center, 10, VipImage.Type.v);
                        else
                        {
                            m_accessor.m_Rank_guard.sprites[i].gameObject.GetComponentInChildren<VipImage>().ChangeVipLevel((uint)roleVIPlevelMap[guardRank[i].resInsUID]);
                        }
                    }
                }
                else
                {
                    noShowVip.Add(guardRank[i].resInsUID);
                }
            }

            ActivityFightInfo[] ownerRank = m_GoldenHallInfo.goldenHallInfo.unionRankInfo;
            for (int i = 0; i < ownerRank.Length && i < 3; i++)
            {
                if (ownerRank[i].resInsName == string.Empty)
                    continue;
                // The percentage is capped at 10000 and then divided by 100. For example, 4567 is
                // shown as "45.67" and 12000 as "100.00".
                m_accessor.m_Rank_union.labels[i].text = string.Format("{0} {1} （{2}%）", ownerRank[i].resInsName, ownerRank[i].resValue, ((ownerRank[i].resPercent > 10000 ? 10000 : ownerRank[i].resPercent) / 100f).ToString("0.00"));
            }
            ActivityFightInfo[] atkerRanker = m_GoldenHallInfo.goldenHallInfo.atkPlayerRankInfo;
            for (int i = 0; i < atkerRanker.Length && i < 3; i++)
            {
                if (string.IsNullOrEmpty(atkerRanker[i].resInsName))
                    continue;
                m_accessor.m_Rank_Atker.labels[i].text = string.Format("{0} {1} （{2}%）", atkerRanker[i].resInsName, atkerRanker[i].resValue, ((atkerRanker[i].resPercent > 10000 ? 10000 : atkerRanker[i].resPercent) / 100f).ToString("0.00"));
                // Unlike the guard rows, an attacker with a known level gets a badge even when
                // that level is 0.
                if (atkerRanker[i].resInsUID > 0 && roleVIPlevelMap.ContainsKey(atkerRanker[i].resInsUID))
                {
                        if (m_accessor.m_Rank_Atker.sprites[i].gameObject.GetComponentInChildren<VipImage>() == null)
                            VipManager.Instance().CreateVipImage(m_accessor.m_Rank_Atker.sprites[i].gameObject, (uint)roleVIPlevelMap[atkerRanker[i].resInsUID], UIWidget.Pivot.Center, 10, VipImage.Type.v);
                        else
                        {
                            m_accessor.m_Rank_Atker.sprites[i].gameObject.GetComponentInChildren<VipImage>().ChangeVipLevel((uint)roleVIPlevelMap[atkerRanker[i].resInsUID]);
                        }
                }
                else
                {
                    noShowVip.Add(atkerRanker[i].resInsUID);
                }
            }
            m_accessor.m_rankrootTween.PlayForward();
            if (noShowVip.Count > 0)
                VipManager.Instance().RequestPlayerVipInfo(noShowVip.ToArray());
        }
        else
        {
            m_accessor.m_rankrootTween.PlayReverse();
        }
    }

    /// <summary>
    /// Counts whole days since the occupation start and truncates. For example, 2.9 days gives 2. A
    /// start time of 0 or less gives 0. Then it redraws the castle panel, or the entry page while
    /// UIId is 0.
    /// </summary>
    void RefreshCastleDate()
    {
        if (GameInfo.Instance().GoldenHallInfo == null)
            return;
        m_GoldenHallInfo = GameInfo.Instance().GoldenHallInfo;
        if (m_GoldenHallInfo.goldenHallInfo.occupyStTime <= 0)
        {
            occupyDays = 0;
        }
        else
        {
            DateTime dt = Helper.StandardTimeToDateTime((uint)m_GoldenHallInfo.goldenHallInfo.occupyStTime);
            occupyDays = (int)(GameInfo.Instance().CurrentTime - dt).TotalDays;
        }
        if (UIId != 0)
        {
            openCastleUI();
        }
        else
        {
            initUI();
        }
    }


    private GCGoldenHallInfoRst m_GoldenHallInfo;
    void intoCastleInfo()
    {
        GUIGlobalEventHandler.Instance().GetGoldenCastleInfo();
    }
    private void intoCastleUIBtnOnClick(GameObject go)
    {
        openCastleUI();
    }

    private void openGoldenTreasureBtnOnClick(GameObject go)
    {
        GUIGlobalEventHandler.Instance().openGoldenTreasureUI();
    }
    private void openCastleFeteBtnOnClick(GameObject go)
    {
        GUIGlobalEventHandler.Instance().openCastleFeteUI();
    }

    private void StartWarBtnOnClick(GameObject go)
    {
        GUIGlobalEventHandler.Instance().StartGoldenCastleWar();
    }

    float btnclicktime = 0;
    /// <summary>
    /// Lets a click through at most once per second of real time. A rejected click does not reset
    /// the timer.
    /// </summary>
    bool isBtnClick()
    {
        if (Time.realtimeSinceStartup - btnclicktime < 1)
            return false;
        btnclicktime = Time.realtimeSinceStartup;
        return true;
    }

    /// <summary>
    /// The button is disabled as soon as the bomb request is sent, and stays so until
    /// setGoldenHallThunderInfo enables it again.
    /// </summary>
    private void BombBtnOnClick(GameObject go)
    {
        if (!isBtnClick())
        {
            return;
        }
        GUIHelper.SetButtonActive(false, m_accessor.m_BombBtnObj.GetComponent<UIButton>());
        GUIGlobalEventHandler.Instance().UseOneBomb();
        playBoomvfx();
    }
    /// <summary>
    /// Plays a sound, two effects under the HP-shake object at scale 170 with X offsets 30 and 190,
    /// and then shakes that object.
    /// </summary>
    void playBoomvfx()
    {
        GUISFXHelper.PlaySFX("hongtianlei");
        GUIHelper.PlayVFXByName("ui_boom", m_accessor.m_GoldenBossHpShake.transform, new Vector3(170f, 170f, 170f), new Vector3(30f, 0f, 0), 0f);
        GUIHelper.PlayVFXByName("ui_flash_19", m_accessor.m_GoldenBossHpShake.transform, new Vector3(170f, 170f, 170f), new Vector3(190f, 0f, 0), 0f);
        m_accessor.m_GoldenBossHpShake.Shake();
    }

    /// <summary>
    /// Toggles the rank panel. OpenGoldenRankUI rebuilds its rows each time it is shown.
    /// </summary>
    private void OpenRankUIButtonOnClick()
    {
        m_RankUIShow = !m_RankUIShow;
        OpenGoldenRankUI(m_RankUIShow);
    }

    /// <summary>
    /// Closes one layer per call, in order: the dungeon panel first, then the guard detail view,
    /// and only then the whole screen.
    /// </summary>
    public void ExitGoldenCastleUIOnClick()
    {
        if (jungeonPanelIsShow)
        {
            closeDungeonBtnOnClick();
        }
        else if (GuardsUIIshow)
        {
            ExitGuardsUIOnClick();
        }
        else
        {
            Hide(true);
        }

    }

    /// <summary>
    /// The handler is detached from the previous timer so that its end does not re-enable the
    /// button. The visitor is taken from the first button passed in and kept after that. Its first
    /// button is disabled and a countdown of the given seconds runs on its first label, on a TCD
    /// object created under the name intoTCDGOName. TimeCoolDown.ClearTCDPool in DestroyMenuProc
    /// clears these.
    /// </summary>
    private void MatchBtn_TriggerCD(uint time, UIButton btn)
    {
        if (btn_tcd)
        {
            btn_tcd.OnFinish -= MatchBtn_CDEnd;
        }
        if (btn_visitor == null)
        {
            btn_visitor = btn.gameObject.GetComponent<UIVisitor>();
        }
        if (btn_visitor != null)
        {
            GUIHelper.SetButtonActive(false, btn_visitor.buttons[0]);
            btn_tcd = TimeCoolDown.Begin(TimeCoolDown.CreateTCDGameObjec(intoTCDGOName), btn_visitor.labels[0], time);
            btn_tcd.mTimeType = TimeCoolDown.TimeType.FormatCountDown;
            btn_tcd.coolTimePrefix = GUIHelper.ParseStringTable(1050470);
            btn_tcd.OnFinish = MatchBtn_CDEnd;
        }
    }
    /// <summary>
    /// Re-enables the join button once the countdown finishes and sets the timer's prefix to the
    /// cooldown prefix text again.
    /// </summary>
    private void MatchBtn_CDEnd()
    {
        if (btn_visitor != null)
        {
            GUIHelper.SetButtonActive(true, btn_visitor.buttons[0]);
            btn_tcd.coolTimePrefix = GUIHelper.ParseStringTable(1050470);
        }
    }

    /// <summary>
    /// Shows the sprite and countdown label only while NotificationManager reports time left,
    /// truncated to whole seconds. When the countdown ends, both are hidden.
    /// </summary>
    void SetEquipcastTip()
    {
        float cd = NotificationManager.Instance().EquipCastLeftTimeByProp;
        if (cd > 0)
        {
            m_accessor.hongdianSprite.enabled = true;
            m_accessor.daojishiLabel.enabled = true;
            TimeCoolDown tcd = TimeCoolDown.Begin(m_accessor.daojishiLabel, (uint)cd);
            tcd.mTimeType = TimeCoolDown.TimeType.FormatTimeSpanMS;
            tcd.OnFinish = () =>
            {
                m_accessor.hongdianSprite.enabled = false;
                m_accessor.daojishiLabel.enabled = false;
            };
        }
        else
        {
            m_accessor.hongdianSprite.enabled = false;
            m_accessor.daojishiLabel.enabled = false;
        }
    }


    /// <summary>
    /// Builds the dungeon panel on first use. It instantiates the prefab under the dungeon
    /// container at unit scale and adds a black background at about 71% alpha. It sends the panel's
    /// close event to closeDungeonBtnOnClick and sets the panel's depth one above the container's,
    /// so it draws on top. Later reads return the same instance.
    /// </summary>
    private DungeonUI JungeonUI
    {
        get
        {
            if (m_dungeonUI == null)
            {
                GameObject panel = GameObject.Instantiate(PrefabCache.Instance().LoadPrefab(GUIHelper.DUNGEON_PATH, E_LOADASSET_TYPE.UNKNOW)) as GameObject;
                panel.transform.parent = m_accessor.m_jungeonPanel;
                panel.transform.localPosition = Vector3.zero;
                panel.transform.localScale = Vector3.one;
                if (Logger.ms_bEnabled)
                {
                    Logger.Log("get JungeonUI go:" + panel);
                }

                UISprite bgSp = GUIHelper.CreateBlackBG(panel.transform);
                bgSp.alpha = 0.7137255f;

                m_dungeonUI = panel.GetComponent<DungeonUI>();
                if (Logger.ms_bEnabled)
                {
                    Logger.Log("get DungeonUI go:" + m_dungeonUI);
                }
                m_dungeonUI.OnCloseJungeon = () =>
                {
                    closeDungeonBtnOnClick();
                };
                m_dungeonUI.SetPanelDepth(m_accessor.m_jungeonPanel.GetComponent<UIPanel>().depth + 1);
                if (Logger.ms_bEnabled)
                {
                    Logger.Log("get DungeonUI end");
                }
            }
            return m_dungeonUI;
        }
    }

    private void dungeonBtnOnClick(GameObject go)
    {
        GUIGlobalEventHandler.Instance().RequestDungeonBossInfo();
    }


    /// <summary>
    /// Answers the boss info request sent by dungeonBtnOnClick. It marks the panel as shown, so
    /// that the exit button closes it first, and passes all arguments to DungeonUI.RefreshUI.
    /// </summary>
    private void OpenDungeonUI(bool isUnionOwner, int selfUnionID, int ownerUnionID, string ownerUnionName, bool isInFighting, List<DungeonBossData> bossList, bool isUnionBoss, int selfUnionMoney)
    {

        if (JungeonUI != null)
        {
            jungeonPanelIsShow = true;
            GUIHelper.ShowTransform(m_accessor.m_jungeonPanel);
        }
        else
        {
            Logger.LogError(GUIHelper.DUNGEON_PATH + "初始化失败！！！！！");
        }
        JungeonUI.RefreshUI(isUnionOwner, selfUnionID, ownerUnionID, ownerUnionName, isInFighting, bossList, isUnionBoss, selfUnionMoney);
    }
    private void OpenDungeonUIDirect()
    {
        dungeonBtnOnClick(null);
    }
    private void OpenCastleFeteDirect()
    {
        openCastleFeteBtnOnClick(null);
    }
    private void closeDungeonBtnOnClick()
    {
        jungeonPanelIsShow = false;
        GUIHelper.HideTransform(m_accessor.m_jungeonPanel);
    }

    /// <summary>
    /// Maps role UID to VIP level. RoleVipInfoRst fills it, OpenGoldenRankUI reads it, and
    /// DestroyMenuProc clears it.
    /// </summary>
    private Dictionary<ulong, int> roleVIPlevelMap = new Dictionary<ulong, int>();
    private uint Btn_CD1 = 60;
    private uint Btn_CD2 = 30;
    /// <summary>
    /// Static, so cooldown start times outlive this screen instance. Values of 0 or less count as
    /// no cooldown.
    /// </summary>
    private static Dictionary<ulong, float> StartCDTimes = new Dictionary<ulong, float>();
    UIVisitor btn_visitor;
    private TimeCoolDown btn_tcd;
    string intoTCDGOName = "intoBtnTriggerCD";
    int UIId;
    /// <summary>
    /// True until openCastleUI has run once. It gates the guard entry animation, the first rank
    /// panel opening and the thunder info request.
    /// </summary>
    private bool isFirstOpen = true;
    int occupyDays;
    int m_currShowGuardsindex = -1;
    ActorConfig mCurObjCfg;
    UInt32 UnionID;
    string UnionOwnerName = string.Empty;
    bool jungeonPanelIsShow = false;
    bool GuardsUIIshow = false;
    GameObject m_GuarderNameGo;
    /// <summary>
    /// The bag item counted by setGoldenHallThunderInfo. At least one must be held for the bomb
    /// button to be enabled.
    /// </summary>
    UInt32 BOMB_ITEMID = 12073;
	bool m_RankUIShow = false;
    private DungeonUI m_dungeonUI = null;
    static Dictionary<string, int> bpp;
}
