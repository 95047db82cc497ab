/*
 * Runs the level map screen for the abyss mode. It builds one element per level from the scene,
 * fills each one from server-sent AbyssLevelData, and handles level, chest, refresh and wipe-out
 * clicks by sending requests through GUIGlobalEventHandler. InitMenuProc fetches the accessor,
 * calls PreInitData and subscribes to global events; DestroyMenuProc unsubscribes the same events
 * and then calls DestroyUIData to reset state. Level data arrive in HandlerInitAbyssLevelData,
 * which lays out every level through AddDataToLevel, makes the next unbeaten level the one that
 * opens on click, and plays the intro coroutines on the first arrival. Element and data lists are
 * indexed by level number from 1, and slot 0 is never laid out.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class AbyssUI : UILogicBase<AbyssUI>
{
    /// <summary>
    /// Fetched from uiCtrlObj in InitMenuProc; nearly every method reads its widgets, so nothing
    /// here can run before that assignment.
    /// </summary>
    public AbyssAccessor m_accessor;

    /// <summary>
    /// Only written by HandlerInitAbyssRefreshCount and reset to 0 in DestroyUIData.
    /// </summary>
    private int m_refreshCnt;                                   // 玩家剩余刷新次数
    /// <summary>
    /// Slot 0 holds null so that list index equals level number; PreInitData fills slots 1..n in
    /// child-hierarchy order.
    /// </summary>
    private List<AbyssLevelElement> m_lstLevelElement;          // 各层关卡信息列表
    /// <summary>
    /// Replaced wholesale on every HandlerInitAbyssLevelData call; lookups use the same level
    /// numbers as m_lstLevelElement.
    /// </summary>
    private List<AbyssLevelData> m_abyssLevelDatas = new List<AbyssLevelData>();   // AbyssUI控制数据，所有层包括已经打过的 关卡静态数据
    private AbyssLevelElement[] arrLevelElement;                // 关卡 list
    /// <summary>
    /// Level number of the highest passed level, or 0 when none is passed, so level
    /// levelIndexOfPassed + 1 is the current target.
    /// </summary>
    private int levelIndexOfPassed = -1;                        // 最新通关层
    /// <summary>
    /// Set by LevelOnClick and read by the level dialog, the buff purchase and EnterLevel to know
    /// which level is being entered.
    /// </summary>
    private int m_lastIndexLevel = -1;                          // 记录上一次点击打开层的数据
    /// <summary>
    /// Chest visitors in hierarchy order; InitAlphaAnimIE fades entries 0..14 alongside levels
    /// 1..15.
    /// </summary>
    private UIVisitor[] arrBoxVisitor;                          // 宝箱 遍历器数组
    /// <summary>
    /// Created once, on the first passed level with an unopened chest; destroyed after a reward
    /// request is sent.
    /// </summary>
    private GameObject flashBoxObj;                             // 宝箱闪光特效
    /// <summary>
    /// Set when a level click opens the info dialog; cleared on cancel, when the chest check blocks
    /// entry, or in DestroyUIData.
    /// </summary>
    private bool invoked;                                       // 防止重复点击关卡

    /// <summary>
    /// Chest icons are picked with level % 3, so levels 1, 2, 3 use entries 1, 2, 0 and the pattern
    /// repeats.
    /// </summary>
    private string[] m_chestIcons = { "BAOXIANG1", "BAOXIANG2", "BAOXIANG3" };	// 封印宝箱的icon
    private string[] m_chestIconsOpen = { "BAOXIANG1Open", "BAOXIANG2Open", "BAOXIANG3Open" };     // 打开宝箱的icon
    private string[] m_chestIconsOpened = { "BAOXIANG1Opened", "BAOXIANG2Opened", "BAOXIANG3Opened" };	// 已经领取宝箱的icon
    /// <summary>
    /// Indexed by GetBossTitleByName from the trailing digit of an icon name, digit 1 mapping to
    /// entry 0.
    /// </summary>
    private string[] m_bossTitles = new string[] {                                                  // boss称号
        GUIHelper.ParseStringTable(1050182),      // "原素王",  
		GUIHelper.ParseStringTable(1050183),      // "勇者王",
        GUIHelper.ParseStringTable(1050184),    // "黑暗神皇",
		GUIHelper.ParseStringTable(1050185),    // "龙王之尊",
        GUIHelper.ParseStringTable(1050186),      // "罗刹灭世天尊",
		GUIHelper.ParseStringTable(1050187)       // "原始灭世天尊",
    };
    /// <summary>
    /// Entry i - 1 is the local position of the passed-level icon of level i; AddDataToLevel reads
    /// it, so levels above the entry count would go out of range.
    /// </summary>
    Vector3[] m_vecFalg = new Vector3[] {                                                           // 各层旗子 regulation position
        new Vector3(-1.74f, 88f, 0f),
        new Vector3(-4.4f, 73.43f, 0f),
        new Vector3(16.3f, 115.2f, 0f),
        new Vector3(25.88f, 74f, 0f),
        new Vector3(16.44f, 78f, 0f),
        new Vector3(13.32f, 98.5f, 0f),
        new Vector3(12.6f, 79.71f, 0f),
        new Vector3(2.7f, -18.68f, 0f),
        new Vector3(14.9f, 128.27f, 0f),
        new Vector3(20f, 60f, 0f),
        new Vector3(4.53f, 66.18f, 0f),
        new Vector3(-3.5f, 87.19f, 0f),
        new Vector3(13.88f, 80f, 0f),
        new Vector3(5.91f, 77f, 0f),
        new Vector3(-2.6f, 75.7f, 0f)
    };

    /// <summary>
    /// Stays true until the first level data arrive, so the scroll and intro animation run once per
    /// opening; DestroyUIData sets it back.
    /// </summary>
    bool m_init = true;     // 是否第一次激活UI界面
    /// <summary>
    /// Progress seen on the previous data arrival; a change triggers the twist effect on the newly
    /// passed level.
    /// </summary>
    int _index = -1;        // 记录关卡进度

    /// <summary>
    /// Identifies this screen to the base menu class.
    /// </summary>
    protected override GUIMenuConfig.E_UINameType MyMenuType
    {
        get
        {
            return GUIMenuConfig.E_UINameType.MenuAbyss;
        }
    }
    /// <summary>
    /// Returns true for this screen; what the flag does is decided in the base class.
    /// </summary>
    protected override bool GameCameraMark
    {
        get
        {
            return true;
        }
    }

    /// <summary>
    /// Order matters here: the accessor must be fetched before PreInitData and the help button
    /// registration, both of which read it.
    /// </summary>
    protected override void InitMenuProc()
    {
        base.InitMenuProc();

        if (uiCtrlObj != null)
        {
            m_accessor = uiCtrlObj.GetComponent<AbyssAccessor>();
        }

        PreInitData();
        //设置界面
        GUIGlobalEvent.Instance().OnInitAbyssLevelData += HandlerInitAbyssLevelData;
        GUIGlobalEvent.Instance().OnInitAbyssRefreshCount += HandlerInitAbyssRefreshCount;
        GUIGlobalEvent.Instance().OnAbyssGetRewardRst += HandlerAbyssGetRewardRst;
        GUIGlobalEvent.Instance().OnRefreshFightForce += HandlerRefreshFightForce;
        GUIGlobalEvent.Instance().OnRefreshKnowledge += HandlerRefreshKnowledge;
        GUIGlobalEvent.Instance().OnRefreshBlueCrystal += HandlerRefreshBlueCrystal;
        GUIGlobalEvent.Instance().OnRefreshRedCrystal += HandlerRefreshRedCrystal;

        // Hooks the help button to the abyss help page, with offsets passed as given.
        GUIHelper.RegisterHelpButton(m_accessor.m_buttonHelpRoot, HelpUI.HelpMenuType.Abyss, 1, -20);

    }

    /// <summary>
    /// Unsubscribes before clearing data so that no handler can run against cleared lists.
    /// </summary>
    protected override void DestroyMenuProc()
    {
        //设置界面
        GUIGlobalEvent.Instance().OnInitAbyssLevelData -= HandlerInitAbyssLevelData;
        GUIGlobalEvent.Instance().OnInitAbyssRefreshCount -= HandlerInitAbyssRefreshCount;
        GUIGlobalEvent.Instance().OnAbyssGetRewardRst -= HandlerAbyssGetRewardRst;
        GUIGlobalEvent.Instance().OnRefreshFightForce -= HandlerRefreshFightForce;
        GUIGlobalEvent.Instance().OnRefreshKnowledge -= HandlerRefreshKnowledge;
        GUIGlobalEvent.Instance().OnRefreshBlueCrystal -= HandlerRefreshBlueCrystal;
        GUIGlobalEvent.Instance().OnRefreshRedCrystal -= HandlerRefreshRedCrystal;
        // 销毁数据
        DestroyUIData();

        base.DestroyMenuProc();
    }

    /// <summary>
    /// Sizes the scroll area to the screen, builds the 1-based level element list, fills the bottom
    /// labels, starts the refresh countdown, and hides panels when the intro animation will play.
    /// </summary>
    void PreInitData()
    {
        // The clip region and drag collider are 2 units wider than the real screen width and 640
        // high; on a 1136-wide screen both become 1138 by 640.
        float w = GUIHelper.GetRealScreenSize().x;
        m_accessor.m_scrollPanel.baseClipRegion = new Vector4(0f, 0f, w + 2f, 640f);
        m_accessor.m_boxCollider.size = new Vector3(w + 2f, 640f, 1f);

        // 配置各层 通关表现
        if (m_lstLevelElement == null)
        {
            m_lstLevelElement = new List<AbyssLevelElement>();
        }
        // Null placeholder at index 0 so element i is level i.
        m_lstLevelElement.Add(null);
        m_lstLevelElement.AddRange(m_accessor.m_levelRoot.GetComponentsInChildren<AbyssLevelElement>());

        // Both the element and its chest visitor get the level number; ChestOnClick and
        // ChestOnHint read the visitor's Index back to find the level data.
        for (int i = 1; i < m_lstLevelElement.Count; ++i)
        {
            m_lstLevelElement[i].Index = i;
            m_lstLevelElement[i].m_boxCollider.GetComponent<UIVisitor>().indexStr = "AbyssBox_";
            m_lstLevelElement[i].m_boxCollider.GetComponent<UIVisitor>().Index = i;
        }

        // 右下角label
        SetFightForce(MyPlayerInfo.Instance().ServerPower.ToString());
        SetKnowledge(MyPlayerInfo.Instance().MyAssetProperty.knowledge.ToString());
        m_accessor.m_lblCrystal.text = MyPlayerInfo.Instance().MyAssetProperty.blue_crystal.ToString();
        m_accessor.m_lblRedCrystal.text = MyPlayerInfo.Instance().MyAssetProperty.red_crystal.ToString();

        // Shows yesterday's highest fight value from AbyssLevelManager.
        m_accessor.m_lblCurrentForce.text = AbyssLevelManager.Instance().HighFightYesterday.ToString();

        // Counts down to the server refresh time shown as hours, minutes and seconds; when it
        // ends, new level data are requested from the server.
        TimeCoolDown label = TimeCoolDown.Begin(m_accessor.m_lblRefreshTime, Helper.EndTimeToTimeSpanSeconds(AbyssLevelManager.Instance().AbyssRefreshFightNumTime));
        label.mTimeType = TimeCoolDown.TimeType.FormatTimeSpanHMS;
        label.OnFinish = () =>
        {
            NetworkProxy.SendGetAbyssLevelReq();
        };
        // 宝箱遍历
        arrBoxVisitor = m_accessor.m_boxPanel.GetComponentsInChildren<UIVisitor>();

        // 动画
        if (IsUIAnimOpen)
        {
            m_accessor.m_mapBG.alpha = 0f;
            GUIHelper.HideTransform(m_accessor.m_levelPanel);
            GUIHelper.HideTransform(m_accessor.m_boxPanel);
            GUIHelper.HideTransform(m_accessor.m_chainPanel);
        }
        else
        {
            m_accessor.m_BigCollider.enabled = false;
        }


    }

    /// <summary>
    /// Returns the screen to its pre-open state: counters, data, element list and tip pools are
    /// emptied and flags reset, so a new opening runs PreInitData and the intro again.
    /// </summary>
    void DestroyUIData()
    {
        m_refreshCnt = 0;
        m_abyssLevelDatas.Clear();
        m_lstLevelElement.Clear();
        m_chestOnHintTrans.Clear();
        m_chestOnClickTrans.Clear();
        invoked = false;
        m_init = true;
        bTipShow = false;

    }

    /// <summary>
    /// Public switch for the full-screen collider that blocks input during the intro animation.
    /// </summary>
    public void EnableBigCollider(bool _enable)
    {
        m_accessor.m_BigCollider.enabled = _enable;
    }

    // 封印界面 填充每层达到后的 奖励签等
    void AddDataToLevel(AbyssLevelData data, int i)
    {
        AbyssLevelElement e = m_lstLevelElement[i];

        // 相关控件相关设置
        TweenPosition tween = e.m_levelIcon.GetComponent<TweenPosition>();
        // Stops any bobbing tween left from an earlier call; only the current level gets it back
        // later.
        if (tween != null) tween.enabled = false;
        // Disabled by default; only unbeaten levels re-enable it further down, with a hint-only
        // handler.
        e.m_LevelCollider.enabled = false;
        if (data.IsPassed)  // 已通关 根据是否大于不遇难关数量 进行不同显示
        {
            SetPassedIcon(e.m_levelIcon, i);
        }
        else
        {
            e.m_levelIcon.spriteName = "abyss_boss_icon";
        }
        e.m_lblBossName.text = data.Name;
        e.m_lblBossName.transform.localPosition = new Vector3(0f, -17f, 0f);
        e.m_lblBossName.overflowMethod = UILabel.Overflow.ShrinkContent;
        e.m_lblBossName.width = 110;
        e.m_lblBossName.spacingX = -1;
        e.m_lblNum.text = i.ToString();
        e.m_lblNum.transform.localPosition = new Vector3(-2f, 13f, 0f);
        // The current target level keeps its number color, which the caller later sets to gold;
        // every other level is white.
        if (i == levelIndexOfPassed + 1)
        {
            e.m_LevelCollider.center = new Vector3(0f, 0f, -5f);
        }
        else
        {
            e.m_lblNum.color = Color.white;
        }

        // Passed levels move the icon to its flag position, light the path dots and hide the
        // icon's children; unbeaten ones are tinted black with dim dots.
        if (data.IsPassed)
        {
            e.m_levelIcon.transform.localPosition = m_vecFalg[i - 1];
            e.m_levelIcon.MakePixelPerfect();
            LightLineDot(m_accessor.m_transLineDot[i - 1].transform, true);
            DisableChildren(e.m_levelIcon.transform, false);
        }
        else
        {
            e.m_levelIcon.color = Color.black;
            LightLineDot(m_accessor.m_transLineDot[i - 1].transform, false);
        }

        // 宝箱
        if (data.IsPassed)
        {
            // Three chest states: passed with reward taken shows the opened icon and accepts no
            // input, passed with reward pending opens the claim dialog on click, and unbeaten
            // shows the sealed icon with only a press tip.
            if (data.IsChestOpen)
            {
                e.m_boxCollider.enabled = false;
                e.m_boxSprite.spriteName = m_chestIconsOpened[i % 3];
            }
            else
            {
                e.m_boxCollider.enabled = true;
                GUIHelper.RegistButtonEvent(e.m_boxCollider.gameObject, new UIEventListener.VoidDelegate(ChestOnClick));
                // The claimable chest drops the press tip so that a press only runs ChestOnClick.
                UIEventListener.Get(e.m_boxCollider.gameObject).onPress -= ChestOnHint;
                e.m_boxSprite.spriteName = m_chestIconsOpen[i % 3];

                // Only the first pending chest met in ascending level order gets the flash; its
                // scale starts at zero and InitAlphaAnimIE grows it after the fade-in.
                if (flashBoxObj == null)
                {
                    flashBoxObj = GUIHelper.LoadGUIVFX("ui_flash_02");
                    flashBoxObj.transform.parent = e.m_boxCollider.transform;
                    flashBoxObj.transform.localPosition = Vector3.zero;
                    flashBoxObj.transform.localScale = Vector3.zero;
                    ParticleSystem particleSys = flashBoxObj.GetComponentInChildren<ParticleSystem>();
                    if (particleSys != null)
                    {
                        particleSys.simulationSpace = ParticleSystemSimulationSpace.Local;
                    }
                }

                e.m_boxCollider.GetComponent<UIEventListener>().sfxType = E_SfxType.jiangli_lingqu;
            }
        }
        else
        {
            e.m_boxCollider.enabled = true;
            e.m_boxSprite.spriteName = m_chestIcons[i % 3];

            e.m_LevelCollider.enabled = true;
            e.m_LevelCollider.center = new Vector3(0f, 0f, -5f);
            // Plain assignment replaces any earlier press handler, so repeated layout calls do not
            // stack hints.
            UIEventListener.Get(e.m_LevelCollider.gameObject).onPress = LevelOnHint;
            UIEventListener.Get(e.m_boxCollider.gameObject).onPress = ChestOnHint;
        }
        e.m_boxSprite.MakePixelPerfect();
    }

    /// <summary>
    /// Levels above the threshold from Helper.GetAbyssDontFightInLevel get "flag", the rest
    /// "passedIcon"; with a threshold of 5, level 6 shows the flag and level 5 does not.
    /// </summary>
    void SetPassedIcon(UISprite sp, int index)
    {
        if (index > Helper.GetAbyssDontFightInLevel())
        {
            sp.spriteName = "flag";
        }
        else
        {
            sp.spriteName = "passedIcon";
        }
    }

    /// <summary>
    /// Sets every direct child of root active or inactive; grandchildren follow through their
    /// parents.
    /// </summary>
    void DisableChildren(Transform root, bool enable)
    {
        for (int i = 0, cnt = root.childCount; i < cnt; ++i)
        {
            root.GetChild(i).gameObject.SetActive(enable);
        }
    }

    /// <summary>
    /// Switches every dot under root between the lit and the unlit sprite; each child must carry a
    /// UISprite.
    /// </summary>
    void LightLineDot(Transform root, bool hightlight)
    {
        for (int i = 0, cnt = root.childCount; i < cnt; ++i)
        {
            root.GetChild(i).GetComponent<UISprite>().spriteName = hightlight ? "guankadian2" : "guankadian1";
        }
    }

    /// <summary>
    /// Maps a refresh count to a crystal cost: 0 is free, then 10, 20 and 40, and any other value,
    /// including negatives, costs 100.
    /// </summary>
    int GetRefreshCrystal(int cnt)
    {
        switch (cnt)
        {
            case 0:
                return 0; // 第1次免费
            case 1:
                return 10;
            case 2:
                return 20;
            case 3:
                return 40;
            default:
                return 100; // 第5次后统一100
        }
    }

    /// <summary>
    /// The component lookup returns root itself as well as its descendants, so root is skipped to
    /// keep the container.
    /// </summary>
    void DeleteAllChildren(Transform root)
    {
        Transform[] rewardTrans = root.GetComponentsInChildren<Transform>();

        foreach (Transform t in rewardTrans)
        {
            if (t == root)
            {
                continue;
            }

            GameObject.Destroy(t.gameObject);
        }
    }

    // 检查是否全部通关
    bool IsAllLevelPassed()
    {
        foreach (AbyssLevelData d in m_abyssLevelDatas)
        {
            if (d != null && !d.IsPassed)
            {
                return false;
            }
        }
        return true;
    }

    /// <summary>
    /// Matching ignores case; any unknown name gives Vector3.zero.
    /// </summary>
    Vector3 GetIconPosByName(string _strIconName)
    {
        switch (_strIconName.ToLower())
        {
            case "icon1": return new Vector3(6f, 80f, 0f);
            case "icon2": return new Vector3(6f, 70f, 0f);
            case "icon3": return new Vector3(8f, 73f, 0f);
            case "icon4": return new Vector3(6f, 75f, 0f);
            case "icon5": return new Vector3(9f, 65f, 0f);
            case "icon6": return new Vector3(6f, 74f, 0f);
            default:
                return Vector3.zero;
        }
    }

    /// <summary>
    /// Subtracting the character code of '0' turns the last character into its digit, so "icon3"
    /// gives 3 and returns m_bossTitles[2]; a digit of 0 or above 6, or any non-digit, returns an
    /// empty string. The name must not be empty.
    /// </summary>
    string GetBossTitleByName(string _strIconName)
    {
        int index = _strIconName[_strIconName.Length - 1] - 0x30;   // char - 0x30 = int
        if (index >= 1 && index <= m_bossTitles.Length)
        {
            return m_bossTitles[index - 1];
        }
        return string.Empty;
    }

    #region EventHandler
    //监听服务器层级返回状态
    void HandlerInitAbyssLevelData(AbyssLevelData[] datas)
    {
        m_abyssLevelDatas.Clear();
        m_abyssLevelDatas.AddRange(datas);

        // 检查是否全部通过
        if (IsAllLevelPassed())
        {
            // When nothing is left to beat, the refresh button is disabled.
            GUIHelper.SetButtonActive(false, m_accessor.m_refreshBtn.GetComponent<UIButton>());
        }

        // The refresh button is hidden until the achievement named in the random config has been
        // earned.
        if (!AchievementManager.Instance().checkAchievementIsAchieved(AbyssLevelConfigManager.Instance().RandomConfig.AbyssAchievementID))
        {
            GUIHelper.ShowActive(m_accessor.m_refreshBtn, false);
        }
        #region 封印层配置
        // 选择最新的关卡
        AbyssLevelData d = m_abyssLevelDatas.FindLast(x => { return x != null && x.IsPassed == true; });
        if (d == null)
        {
            d = m_abyssLevelDatas[1];
            levelIndexOfPassed = 0;

        }
        else
        {
            levelIndexOfPassed = m_abyssLevelDatas.IndexOf(d);
        }

        // Runs before the current-level block below, which overrides the hint-only setup
        // AddDataToLevel gave that level.
        for (int i = 1; i < datas.Length; ++i)
        {
            AddDataToLevel(datas[i], i);
        }

        // 再设置 到达关卡 的 layout

        if (levelIndexOfPassed + 1 < m_lstLevelElement.Count)
        {

            AbyssLevelElement e = m_lstLevelElement[levelIndexOfPassed + 1];
            e.m_LevelCollider.enabled = true;
            // The target level is the only one whose collider opens the info dialog; its press
            // hint is removed so a press does not also show the boss tip.
            GUIHelper.RegistButtonEvent(e.m_LevelCollider.gameObject, new UIEventListener.VoidDelegate(LevelOnClick), true);
            UIEventListener.Get(e.m_LevelCollider.gameObject).onPress -= LevelOnHint;
            e.m_levelIcon.color = Color.white;
            e.m_lblNum.color = GUIHelper.MakeColor(0xff, 0xc7, 0x66);

            // The first time, a ping-pong tween is added that bobs the icon 10 units up from where
            // it stands; later calls just re-enable it after AddDataToLevel switched it off.
            TweenPosition tween = e.m_levelIcon.GetComponent<TweenPosition>();
            if (tween == null)
            {
                tween = e.m_levelIcon.gameObject.AddComponent<TweenPosition>();
                tween.style = UITweener.Style.PingPong;
                tween.from = e.m_levelIcon.transform.localPosition;
                tween.to = new Vector3(e.m_levelIcon.transform.localPosition.x, e.m_levelIcon.transform.localPosition.y + 10f, 0f);
                tween.PlayForward();
            }
            else
            {
                tween.enabled = true;
            }
        }

        // 重新定位到最新关卡的位置
        if (m_init)
        {
            MoveToView(levelIndexOfPassed);
        }
        else if (levelIndexOfPassed != _index && levelIndexOfPassed > 0)
        {
            // The icon is hidden while the twist effect plays and comes back in
            // NcOnEndAniFunction, which the curve animation calls by name on this object.
            UISprite sprite = m_lstLevelElement[levelIndexOfPassed].m_levelIcon;
            sprite.enabled = false;
            Transform _effTrans = GUIHelper.LoadGUIPrefab("Prefabs/VFX/ui/ui_twist").transform;
            NcCurveAnimation[] ncCurveArray = _effTrans.GetComponentsInChildren<NcCurveAnimation>();
            ncCurveArray[0].SetCallBackEndAnimation(this.gameObject);
            _effTrans.parent = sprite.transform;
            _effTrans.localPosition = sprite.transform.localPosition;
            _effTrans.localScale = new Vector3(50f, 50f, 50f);

            SetPassedIcon(sprite, levelIndexOfPassed);
            sprite.MakePixelPerfect();
            ncCurveArray[0].m_OnEndAniFunction = "NcOnEndAniFunction";

        }

        // Remembered so that the next arrival with the same progress does not replay the effect.
        _index = levelIndexOfPassed;

        // 播放动画
        if (m_init)
        {
            m_init = false;

            if (IsUIAnimOpen)
            {
                InitAlpha();
                PlayInitAlphaAnim(levelIndexOfPassed);
            }
            else
            {
                StartCoroutine(PlayNextLevelVFX());

            }
        }

        #endregion

    }

    /// <summary>
    /// Called by name from the twist effect's curve animation; the string set in
    /// HandlerInitAbyssLevelData must match this method name.
    /// </summary>
    private void NcOnEndAniFunction()
    {
        UISprite sprite = m_lstLevelElement[levelIndexOfPassed].m_levelIcon;
        sprite.enabled = true;
        // 对当前打过的旗子加动画
        if (levelIndexOfPassed == 8)
        {
            sprite.transform.localPosition = new Vector3(0, -16, 0);
        }
        else
        {
            UnityEngine.Animation an = sprite.GetComponent<UnityEngine.Animation>();
            // The flag clip is attached only the first time; on later calls the component is found
            // and nothing is added.
            if (an == null)
            {
                sprite.MakePixelPerfect();
                an = sprite.gameObject.AddComponent<UnityEngine.Animation>();
                an.AddClip(m_accessor.m_animClipflag, m_accessor.m_animClipflag.name);
            }
        }

    }
    void HandlerInitAbyssRefreshCount(int cnt)
    {
        m_refreshCnt = cnt;
    }

    /// <summary>
    /// Marks the chest as taken in local data only; the chest icon keeps its current sprite until
    /// the next layout.
    /// </summary>
    void HandlerAbyssGetRewardRst(int levelIndex)
    {
        m_abyssLevelDatas[levelIndex].IsChestOpen = true;
    }

    void HandlerRefreshFightForce(int force)
    {
        m_accessor.m_lblForce.text = force.ToString();
    }

    void HandlerRefreshKnowledge(uint knowledge)
    {
        SetKnowledge(knowledge.ToString());
    }

    void HandlerRefreshBlueCrystal(string crystal)
    {
        m_accessor.m_lblCrystal.text = crystal;
    }

    void HandlerRefreshRedCrystal(string crystal)
    {
        m_accessor.m_lblRedCrystal.text = crystal;
    }

    void SetKnowledge(string str)
    {
        m_accessor.m_lblExp.text = str;
    }

    void SetFightForce(string force)
    {
        m_accessor.m_lblForce.text = force;
    }
    #endregion

    #region PlayAnim
    /// <summary>
    /// Zeroes the alpha of every level element and chest at once, skipping the null slot 0, so the
    /// intro coroutines can fade them in.
    /// </summary>
    void InitAlpha()
    {
        foreach (AbyssLevelElement e in m_lstLevelElement)
        {
            if (e != null)
            {
                BattleHUDUI.AlphaGradual(e.transform, 0, 0);
            }
        }

        foreach (UIVisitor v in arrBoxVisitor)
        {
            if (v != null)
            {
                BattleHUDUI.AlphaGradual(v.transform, 0, 0);
            }
        }

        TweenAlpha.Begin(m_accessor.m_chainPanel.gameObject, 0, 0);
        TweenAlpha.Begin(m_accessor.m_GoOuter, 0, 0);
    }

    /// <summary>
    /// Progress 8 or more scrolls by +5, anything lower by -10; the same threshold of 8 chooses the
    /// intro path in PlayInitAlphaAnim.
    /// </summary>
    void MoveToView(int index)
    {
        if (index >= 8)
        {
            m_accessor.m_scrollView.Scroll(5f);
        }
        else
        {
            m_accessor.m_scrollView.Scroll(-10f);
            if (Logger.ms_bEnabled) Logger.Log("MoveToView " + m_accessor.m_scrollView.transform.localPosition);
        }
    }

    /// <summary>
    /// 动画 levelPanel, boxPanel chainPanel 全部动画
    /// </summary>
    /// <param name="index"></param>
    void PlayInitAlphaAnim(int index)
    {
        GUIHelper.ShowTransform(m_accessor.m_levelPanel);
        GUIHelper.ShowTransform(m_accessor.m_boxPanel);
        GUIHelper.ShowTransform(m_accessor.m_chainPanel);

        if (index >= 8)
        {
            m_accessor.m_mapBG.alpha = 1f;
            TweenAlpha.Begin(m_accessor.m_GoOuter, 0f, 1f);
            StartCoroutine(InitAlphaAnimIE());
        }
        else
        {
            StartCoroutine(MovePosBGIE());
        }
    }

    /// <summary>
    /// Waits GUIHelper.SPF × 10 seconds, shows the map, fades the outer frame in over 0.3 s, then
    /// plays the background tween from its start and waits for its full duration before fading in
    /// the levels.
    /// </summary>
    IEnumerator MovePosBGIE()
    {
        yield return new WaitForSeconds(GUIHelper.SPF * 10f);
        GUIHelper.HideTransform(m_accessor.m_TweenPosBG.transform);
        m_accessor.m_mapBG.alpha = 1f;
        TweenAlpha.Begin(m_accessor.m_GoOuter, 0.3f, 1f);
        yield return new WaitForSeconds(0.1f);
        m_accessor.m_TweenPosBG.ResetToBeginning();
        m_accessor.m_TweenPosBG.PlayForward();
        yield return new WaitForSeconds(m_accessor.m_TweenPosBG.duration);
        StartCoroutine(InitAlphaAnimIE());
    }

    /// <summary>
    /// Starts the fade of each of levels 1..15 and their chests over dur = SPF × 12 seconds, with
    /// each start dur / 12 = SPF seconds after the previous one, so the last begins 14 × SPF
    /// seconds in. This needs at least 15 level elements and 15 chest visitors.
    /// </summary>
    IEnumerator InitAlphaAnimIE()
    {
        float dur = GUIHelper.SPF * 12f;
        for (int i = 0; i < 15; ++i)
        {
            BattleHUDUI.AlphaGradual(m_lstLevelElement[i + 1].transform, dur, 1f);
            BattleHUDUI.AlphaGradual(arrBoxVisitor[i].transform, dur, 1f);
            yield return new WaitForSeconds(dur / 12f);
        }
        if (flashBoxObj != null)
        {
            // The flash was created at zero scale in AddDataToLevel so it stays invisible until
            // this point.
            flashBoxObj.transform.localScale = new Vector3(100f, 100f, 100f);
        }

        TweenAlpha.Begin(m_accessor.m_chainPanel.gameObject, dur, 1f);
        // Input stays blocked until the fades have been started.
        m_accessor.m_BigCollider.enabled = false;
        StartCoroutine(PlayNextLevelVFX());
    }

    /// <summary>
    /// Waits a frame, then puts a fire effect on the current level and plays a sound 0.5 s later;
    /// when every level is passed there is no next element and nothing plays.
    /// </summary>
    IEnumerator PlayNextLevelVFX()
    {
        yield return null;

        if (levelIndexOfPassed + 1 < m_lstLevelElement.Count)
        {
            AbyssLevelElement _lastAbyssNotNull = m_lstLevelElement[levelIndexOfPassed + 1];
            if (_lastAbyssNotNull != null)
            {
                GameObject fireObj = GUIHelper.PlayVFXByName("ui_fire_01", _lastAbyssNotNull.m_LevelCollider.transform, new Vector3(45f, 90f, 80f),
                    new Vector3(0f, 90f, 0f), 0f);
                MeshRenderer render = fireObj.GetComponentInChildren<MeshRenderer>();
                if (render != null)
                {
                    // Swaps the effect's material to an additive NGUI particle shader found by
                    // name.
                    render.material.shader = Shader.Find("Particles/AdditiveNGUI_50");
                }
                yield return new WaitForSeconds(0.5f);

                GUISFXHelper.PlaySFX(E_SfxType.chongwu_jinengshengji);
            }
        }
    }

    /// <summary>
    /// Fades the dialog parts in 0.1 s apart, each over 0.2 s; the revenge row is faded only when
    /// active, so the confirm button then follows the boss info directly.
    /// </summary>
    IEnumerator DlgLevelInfoAlphaAnim()
    {
        TweenAlpha.Begin(m_accessor.m_DlgLevelInfoBossPic.gameObject, 0.2f, 1f);
        yield return new WaitForSeconds(0.1f);
        BattleHUDUI.AlphaGradual(m_accessor.m_DlgLevelInfoHat, 0.2f, 1f);
        yield return new WaitForSeconds(0.1f);
        BattleHUDUI.AlphaGradual(m_accessor.m_DlgLevelInfoTitle, 0.2f, 1f);
        yield return new WaitForSeconds(0.1f);
        BattleHUDUI.AlphaGradual(m_accessor.m_DlgLevelInfoBossInfo, 0.2f, 1f);
        yield return new WaitForSeconds(0.1f);

        // 这时的个数，要根据复仇是否选择来算
        if (m_accessor.m_DlgLevelInfoRevenge.gameObject.activeSelf)
        {
            BattleHUDUI.AlphaGradual(m_accessor.m_DlgLevelInfoRevenge, 0.2f, 1f);
            yield return new WaitForSeconds(0.1f);
        }
        BattleHUDUI.AlphaGradual(m_accessor.m_DlgLevelInfoConfirmBtn, 0.2f, 1f);
    }

    /// <summary>
    /// Runs as the popup's scale-finish callback to start the staggered fade.
    /// </summary>
    void DlgLevelAnimCallBack()
    {
        StartCoroutine(DlgLevelInfoAlphaAnim());
    }

    /// <summary>
    /// Sets every dialog part to zero alpha so DlgLevelInfoAlphaAnim can fade them in after the
    /// popup has scaled up.
    /// </summary>
    void InitDlgLevelInfoAlpha()
    {
        BattleHUDUI.AlphaGradual(m_accessor.m_DlgLevelInfoBossPic, 0, 0);
        BattleHUDUI.AlphaGradual(m_accessor.m_DlgLevelInfoHat, 0, 0);
        BattleHUDUI.AlphaGradual(m_accessor.m_DlgLevelInfoTitle, 0, 0);
        BattleHUDUI.AlphaGradual(m_accessor.m_DlgLevelInfoBossInfo, 0, 0);
        BattleHUDUI.AlphaGradual(m_accessor.m_DlgLevelInfoRevenge, 0, 0);
        BattleHUDUI.AlphaGradual(m_accessor.m_DlgLevelInfoConfirmBtn, 0, 0);
    }

    /// <summary>
    /// Shows the level info dialog for m_lastIndexLevel, fills the count of the revenge item held
    /// and the revenge buff description, and with animation on scales it up from zero before fading
    /// its parts in.
    /// </summary>
    void PlayDlgLevelInfoAnim()
    {
        if (IsUIAnimOpen)
        {
            m_accessor.m_levelInfoDlg.localScale = Vector3.zero;
        }
        GUIHelper.ShowTransform(m_accessor.m_levelInfoDlg);
        //显示持有复仇个数
        if (m_abyssLevelDatas.Count > m_lastIndexLevel)
        {
            var levelData = m_abyssLevelDatas[m_lastIndexLevel];
            // A missing bag entry shows a count of 0.
            UIItem item = BagManager.Instance().getItem((uint)(levelData.RevengeID));
            if (item != null)
            {
                m_accessor.m_lblScrollCnt.text = item.Count.ToString();
            }
            else
            {
                m_accessor.m_lblScrollCnt.text = "0";
            }

            BuffConfig buffConfig = BuffConfigManager.Instance().GetBuffConfig(levelData.FightAgainBuff2);
            if (buffConfig != null)
            {
                m_accessor.m_spBuffIcon.spriteName = buffConfig.m_Icon;
                m_accessor.m_lblBuffDesc.text = buffConfig.m_strDesc;
            }

        }
        else
        {
            m_accessor.m_lblScrollCnt.text = "0";
        }
        m_accessor.m_dlgLevelInfoCollider.enabled = true;

        if (IsUIAnimOpen)
        {

            // The callback is assigned only while empty, so repeated openings do not replace it.
            if (m_accessor.m_poupUIAnim.m_ScaleOnFinish == null)
                m_accessor.m_poupUIAnim.m_ScaleOnFinish = DlgLevelAnimCallBack;

            InitDlgLevelInfoAlpha();
            m_accessor.m_poupUIAnim.PlayAnim(0f);
        }

    }

    #endregion

    #region OnClickAndOnHint
    /// <summary>
    /// Opens the info dialog for the clicked level. The invoked flag blocks further clicks until it
    /// is cancelled, refused, or the screen is reset; after EnterLevel it stays set.
    /// </summary>
    void LevelOnClick(GameObject go)
    {
        if (invoked)
        {
            return;
        }
        invoked = true;

        int iLevelIndex;
        // The collider sits two levels below the AbyssLevelElement in the hierarchy; a different
        // nesting would make this lookup return null.
        AbyssLevelElement e = go.transform.parent.parent.GetComponent<AbyssLevelElement>();
        if (e != null)
        {
            iLevelIndex = e.Index;
            m_lastIndexLevel = iLevelIndex;

            AbyssLevelData d;
            d = m_abyssLevelDatas[iLevelIndex];

            m_accessor.m_lblBossForce.text = d.BossForce.ToString();
            m_accessor.m_lblLevelName.text = d.Name;
            m_accessor.m_lblLevelContent.text = d.Desc;
            m_accessor.m_BossPic.spriteName = d.BossPic;
            m_accessor.m_BossPic.MakePixelPerfect();

            // 根据此三个特殊名字修改 boss图 
            if (d.BossPic == "M_scub_angel" || d.BossPic == "tianmo" || d.BossPic == "zhangyu")
            {
                m_accessor.m_BossPic.transform.localRotation = Quaternion.Euler(new Vector3(0f, 0f, 90f));
            }
            else
            {
                m_accessor.m_BossPic.transform.localRotation = Quaternion.identity;
            }

            m_accessor.m_lblBossTitle.text = "-" + d.Category + "-";

            AbyssLevelIndexConfig config = AbyssLevelConfigManager.Instance().GetAbyssLevelIndexConfig(iLevelIndex);
            // The VIP line is shown only when the level config gives a VIP level above zero.
            if (config != null && config.VipClear > 0)
            {
                m_accessor.m_lblVipInfo.text = string.Format(GUIHelper.ParseStringTable(1050188), config.VipClear); //string.Format("VIP{0}可以扫荡", config.VipClear);
            }
            else
            {
                m_accessor.m_lblVipInfo.text = string.Empty;
            }


            // Level 1 always opens; higher levels require every earlier chest to be taken,
            // otherwise a message is shown and the click lock is released.
            if (iLevelIndex == 1)
            {
                PlayDlgLevelInfoAnim();
            }
            else
            {
                // 判断之前是否已经把全部的箱子领取
                if (IsAllChestBoxOpen(iLevelIndex))
                {
                    PlayDlgLevelInfoAnim();
                }
                else
                {
                    Helper.showOpMsg(1013001);
                    invoked = false;
                }
            }
        }

    }

    /// <summary>
    /// Checks levels 1 to index - 1; for index 4 that is levels 1, 2 and 3, and for index 1 the
    /// loop is empty and returns true.
    /// </summary>
    bool IsAllChestBoxOpen(int index)
    {
        for (int i = 1; i < index; ++i)
        {
            if (!m_abyssLevelDatas[i].IsChestOpen)
            {
                return false;
            }
        }
        return true;
    }

    /// <summary>
    /// Level of the last clicked chest, read by BtnGetChestOKOnClick when it sends the reward
    /// request.
    /// </summary>
    int chestLevelIndex;
    /// <summary>
    /// Builds the reward popup for the chest's level. Grid offset and cell width depend on the
    /// reward count, so 4 rewards use offset -120 and width 95; a single reward only moves the grid
    /// and keeps the previous cell width.
    /// </summary>
    void ChestOnClick(GameObject go)
    {

        int iIndex;
        UIVisitor visitor = go.GetComponent<UIVisitor>();
        if (visitor != null)
        {
            iIndex = visitor.Index;
            chestLevelIndex = iIndex;

            List<STAwardIdNum> list = ConvertAwards(m_abyssLevelDatas[iIndex].Awards);
            // 调整大礼包窗口的宽度以及每个item的宽度，这与奖励种类数量减一有关
            if (list.Count == 3)
            {
                m_accessor.m_dlgGetChestEx.transform.localPosition = new Vector3(-108f, 40f, 0.0f);
                m_accessor.m_dlgGetChestEx.GetComponent<UIGrid>().cellWidth = 140;
            }
            else if (list.Count == 4)
            {
                m_accessor.m_dlgGetChestEx.transform.localPosition = new Vector3(-120f, 40f, 0.0f);
                m_accessor.m_dlgGetChestEx.GetComponent<UIGrid>().cellWidth = 95;
            }
            else if (list.Count == 5)
            {
                m_accessor.m_dlgGetChestEx.transform.localPosition = new Vector3(-150, 40f, 0.0f);
                m_accessor.m_dlgGetChestEx.GetComponent<UIGrid>().cellWidth = 92;
            }
            else if (list.Count == 2)
            {
                m_accessor.m_dlgGetChestEx.transform.localPosition = new Vector3(-30, 40f, 0.0f);
                m_accessor.m_dlgGetChestEx.GetComponent<UIGrid>().cellWidth = 140;
            }
            else if (list.Count == 1)
            {
                m_accessor.m_dlgGetChestEx.transform.localPosition = new Vector3(30, 40f, 0.0f);
            }

            // Uses the click pool, separate from the press tip's pool, so the two popups never
            // share rows.
            GenerateAwards(list, m_accessor.m_dlgGetChestEx.transform, m_accessor.m_dlgGetChestEx, m_chestOnClickTrans);
            m_accessor.m_dlgGetChestEx.GetComponent<UIGrid>().Reposition();
            GUIHelper.ShowTransform(m_accessor.m_dlgGetChest);
        }
    }

    /// <summary>
    /// Sends the claim for chestLevelIndex; local chest state changes only when
    /// HandlerAbyssGetRewardRst receives the result.
    /// </summary>
    void BtnGetChestOKOnClick(GameObject go)
    {
        GUIHelper.HideTransform(m_accessor.m_dlgGetChest);
        // 发送请求
        GUIGlobalEventHandler.Instance().RequestAbyssGetReward(chestLevelIndex);
        // 关掉UI中的闪光效果，不然会一直闪
        if (flashBoxObj != null)
        {
            Destroy(flashBoxObj);
        }
    }
    #endregion

    /// <summary>
    /// Enters the selected level without the revenge buff.
    /// </summary>
    void BtnConfirmOnClick()
    {
        EnterLevel(false);
    }

    //选择进入带Buff
    void BtnBuffOnClick()
    {

        if (m_abyssLevelDatas.Count > m_lastIndexLevel)
        {
            var levelData = m_abyssLevelDatas[m_lastIndexLevel];
            UIItem item = BagManager.Instance().getItem((uint)(levelData.RevengeID));
            if (item == null)
            {
                ItemMallConfig mallConfig = ItemMallConfigManager.Instance().GetItemMallConfigByBuyType(levelData.RevengeID);
                if (mallConfig != null)
                {
                    AutoBuyManager.Instance().autoBuyOne(1013024, 1, levelData.RevengeID, delegate() { EnterLevel(true); }, 0);
                }
                else
                {
                    Helper.showOpMsg(1013023);
                }

            }
            else
            {
                EnterLevel(true);
            }
        }
    }

    /// <summary>
    /// Closes the dialog and asks the server to enter m_lastIndexLevel; the invoked lock is not
    /// released here.
    /// </summary>
    void EnterLevel(bool addBuff)
    {
        GUIHelper.HideTransform(m_accessor.m_levelInfoDlg);
        m_accessor.m_dlgLevelInfoCollider.enabled = false;
        // 发送请求进入关卡
        GUIGlobalEventHandler.Instance().RequestAbyssEnterLevel(m_lastIndexLevel, addBuff);
    }

    /// <summary>
    /// Releases the click lock so another level can be opened.
    /// </summary>
    void BtnCancelOnClick()
    {
        GUIHelper.HideTransform(m_accessor.m_levelInfoDlg);
        m_accessor.m_dlgLevelInfoCollider.enabled = false;
        invoked = false;
    }

    void BackButtonOnClick()
    {
        GUIGlobalEventHandler.Instance().RequestAbyssCloseUI();
    }

    /// <summary>
    /// Refuses while the abyss cooldown is still running. Otherwise item 12046 must be in the bag:
    /// if present the refresh is requested at once, if absent a one-item auto-purchase is offered
    /// with the refresh as its callback, or a message is shown when the mall does not sell it.
    /// </summary>
    void RefreshButtonOnClick()
    {
        if (!TimeCoolDown.checkTimeSpanExceeded(TimeCoolDown.ETimeSpanCheckType.ABYSS, 0))
        {
            Helper.showOpMsg(1002014);
            return;
        }

        if (BagManager.Instance().getItem(12046) == null)
        {
            ItemMallConfig mallConfig = ItemMallConfigManager.Instance().GetItemMallConfigByBuyType(12046);
            if (mallConfig == null)
            {
                Helper.showOpMsg(1013021);
            }
            else
            {
                AutoBuyManager.Instance().autoBuyOne(1013022, 1,12046, BtnRefreshConfirmOnClick, 0);
            }
        }
        else
        {
            BtnRefreshConfirmOnClick();
        }
    }

    /// <summary>
    /// Without level data nothing is sent.
    /// </summary>
    void BtnRefreshConfirmOnClick()
    {
        if (m_abyssLevelDatas.Count == 0)
        {
            return;
        }

        GUIGlobalEventHandler.Instance().RequestAbyssRefresh();
    }

    void BtnRefreshCloseOnClick()
    {
        GUIHelper.HideTransform(m_accessor.m_dlgRefresh);
    }

    /// <summary>
    /// With no passed level the wipe-out is requested directly; otherwise the chest of the highest
    /// passed level must be taken first, or a message is shown.
    /// </summary>
    void WipeOutButtonOnClick()
    {
        if (m_abyssLevelDatas.Count == 0)
        {
            return;
        }
        AbyssLevelData d = m_abyssLevelDatas.FindLast(x => { return x != null && x.IsPassed == true; });
        if (d == null)
        {
            d = m_abyssLevelDatas[1];
            GUIGlobalEventHandler.Instance().RequestAbyssWipeOutLevel();
        }
        else
        {
            if (!d.IsChestOpen)
            {
                Helper.showOpMsg(1013002);
            }
            else
            {
                GUIGlobalEventHandler.Instance().RequestAbyssWipeOutLevel();
            }

        }
    }

    #region 宝箱 提示
    //bTipShow防止 高频购买
    bool bTipShow = false;
    /// <summary>
    /// Press handler for unbeaten levels: reparents the shared boss tip under the pressed collider
    /// and shows it with the level's boss text on press, then hides it on release.
    /// </summary>
    void LevelOnHint(GameObject go, bool state)
    {

        Transform tmpTrans = m_accessor.m_bossDescTipRoot;
        tmpTrans.parent = go.transform;
        tmpTrans.localScale = Vector3.one;

        AbyssLevelElement e = go.transform.parent.parent.GetComponent<AbyssLevelElement>();
        if (e != null)
        {
            int iLevelIndex = e.Index;
            if (state)  // 按下
            {
                AbyssLevelElement abyssLevelElement = m_lstLevelElement[iLevelIndex];
                //根据关卡判断长宽裁剪区域
                float localX = m_accessor.m_scrollPanel.transform.localPosition.x + abyssLevelElement.transform.localPosition.x;
                if (localX <= 0)
                {
                    tmpTrans.localPosition = new Vector3(200f, -100f, 0f);
                }
                else
                {
                    tmpTrans.localPosition = new Vector3(-200f, -100f, 0f);
                }
                if (abyssLevelElement.transform.localPosition.y < -150f)
                {
                    tmpTrans.localPosition = new Vector3(tmpTrans.localPosition.x, tmpTrans.localPosition.y + 100f, tmpTrans.localPosition.z);
                }

                // The text is filled inside the callback, after the tip has been activated.
                StartCoroutine(ChestTipAnim(tmpTrans.gameObject, true, delegate()
                {
                    AbyssLevelData data = m_abyssLevelDatas[iLevelIndex];
                    m_accessor.m_bossTip_bossName.text = data.Name;
                    m_accessor.m_bossTip_bossForce.text = data.BossForce.ToString();
                    m_accessor.m_bossTip_bossDesc.text = string.Format(GUIHelper.ParseStringTable(1050189), data.BossDesc);
                }));
            }
            else                // 抬起
            {
                StartCoroutine(ChestTipAnim(tmpTrans.gameObject, false));
            }
        }

    }

    /// <summary>
    /// Press handler for chests: reparents the shared reward tip under the chest, fills it from the
    /// level's awards on press and hides it on release.
    /// </summary>
    void ChestOnHint(GameObject go, bool state)
    {
        Transform tmpTrans = m_accessor.m_transChestTip;
        tmpTrans.parent = go.transform;
        UIVisitor visitor = go.GetComponent<UIVisitor>();
        if (visitor == null)
        {
            return;
        }

        AbyssAwards awards = m_abyssLevelDatas[visitor.Index].Awards;

        if (state)  // 按下
        {
            List<STAwardIdNum> list = ConvertAwards(awards);
            // The background is 60 wide plus 100 per reward; 3 rewards give 360.
            m_accessor.m_chestTipBg.width = 60 + list.Count * 100;
            GenerateAwards(list, m_accessor.m_chestTipEx.transform, m_accessor.m_chestTipEx, m_chestOnHintTrans);
            //根据当前宝箱所在层判断 显示 或 隐藏 向左或者向右面板显示超出边界
            var localX = m_accessor.m_scrollPanel.transform.localPosition.x + go.transform.localPosition.x;
            // A chest right of the panel centre puts the tip to its left at -(width - 80), so -280
            // for 3 rewards; otherwise it sits at +160. Chests lower than -180 have the tip moved
            // to y = 0.
            if (localX > 0)
            {
                tmpTrans.localPosition = new Vector3(-1 * (m_accessor.m_chestTipBg.width - 80), -60f, 0f);
            }
            else
            {
                tmpTrans.localPosition = new Vector3(160, -60f, 0f);
            }
            if (go.transform.localPosition.y < -180f)
            {
                tmpTrans.localPosition = new Vector3(tmpTrans.localPosition.x, 0, 0);
            }
            StartCoroutine(ChestTipAnim(tmpTrans.gameObject, state));
        }
        else                // 抬起
        {
            StartCoroutine(ChestTipAnim(tmpTrans.gameObject, state));
        }


    }

    /// <summary>
    /// Activates the tip, sets its alpha to 1 at once and runs the optional callback, or
    /// deactivates it; the flag is set and cleared within the same call, before the single yield.
    /// </summary>
    IEnumerator ChestTipAnim(GameObject _goChestTip, bool _bShow, System.Action _action = null)
    {

        if (bTipShow == false)
        {
            bTipShow = true;
            if (_bShow == true)
            {
                _goChestTip.SetActive(true);
                TweenAlpha.Begin(_goChestTip, 0, 1);
                if (_action != null)
                {
                    _action();
                }
            }
            else
            {
                _goChestTip.SetActive(false);
            }

            bTipShow = false;

            yield return null;
        }
    }

    #endregion

    #region Award
    /// <summary>
    /// One reward row: an item config ID and the count shown beside it.
    /// </summary>
    struct STAwardIdNum
    {
        public int ID;
        public int Num;
    }

    /// <summary>
    /// Row pools for the chest press tip and the chest claim popup; rows are created once and then
    /// reused across calls.
    /// </summary>
    List<Transform> m_chestOnHintTrans = new List<Transform>();
    List<Transform> m_chestOnClickTrans = new List<Transform>();

    /// <summary>
    /// Fills one row per reward, reusing pooled rows and adding new ones only when the pool is
    /// shorter than the list, then hides the extra rows. With 5 pooled rows and 3 rewards, rows 3
    /// and 4 are hidden.
    /// </summary>
    void GenerateAwards(List<STAwardIdNum> lstAward, Transform trans, UITableEX tableEx, List<Transform> transList)
    {
        int i = 0;
        int awardDatasCount = 0;
        Transform tmpTransform = null;
        for (i = 0; i < lstAward.Count; ++i)
        {
            if (transList.Count < i + 1)
            {
                tmpTransform = tableEx.Add(string.Empty, false, false);
                transList.Add(tmpTransform);
            }
            else
            {
                tmpTransform = transList[i];
                GUIHelper.ShowActive(tmpTransform, true);
            }
            UIVisitor tmpV = tmpTransform.GetComponent<UIVisitor>();
            ItemConfig tmpItem = ItemConfigManager.Instance().GetItemConfigFromCSV((uint)lstAward[i].ID);
            // A row whose ID has no item config is left active with whatever it showed before.
            if (tmpItem == null)
            {
                continue;
            }
            GUIHelper.FormatEquipView(tmpV.sprites[0], tmpItem, null, true);
            // The second sprite marks pet-chip items and is turned off for anything else.
            tmpV.sprites[1].enabled = GUIHelper.IsPetChip(tmpItem);
            tmpV.labels[0].text = lstAward[i].Num.ToString();
            tmpV.labels[1].text = GUIHelper.GetItemName(tmpItem);

        }

        // Asks the table to lay out its rows again now that their content has changed.
        tableEx.repositionNow = true;

        for (awardDatasCount = lstAward.Count; awardDatasCount < transList.Count; ++awardDatasCount)
        {
            if (transList[awardDatasCount] != null)
            {
                GUIHelper.ShowActive(transList[awardDatasCount], false);
            }
        }
    }

    /// <summary>
    /// Collects non-zero rewards in a fixed order: gold, Seeing, item, gem, extra item. Gold and
    /// Seeing use fixed IDs; the gem is included by a non-zero ID while the others need a non-zero
    /// count.
    /// </summary>
    List<STAwardIdNum> ConvertAwards(AbyssAwards awards)      // 提取非空奖励
    {
        List<STAwardIdNum> tmp = new List<STAwardIdNum>();

        // 箱子的奖励数量不为0才显示出来
        if (awards.Gold != 0)
        {
            tmp.Add(new STAwardIdNum { ID = 65535, Num = awards.Gold });
        }
        if (awards.Seeing != 0)
        {
            tmp.Add(new STAwardIdNum { ID = 65533, Num = awards.Seeing });
        }
        if (awards.ItemCount != 0)
        {
            tmp.Add(new STAwardIdNum { ID = awards.ItemID, Num = awards.ItemCount });
        }
        if (awards.GemID != 0)
        {
            tmp.Add(new STAwardIdNum { ID = awards.GemID, Num = awards.GemCount });
        }
        if (awards.Item1Num != 0)
        {
            tmp.Add(new STAwardIdNum { ID = awards.Item1ID, Num = awards.Item1Num });
        }
        return tmp;
    }

    #endregion
}
