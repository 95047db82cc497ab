using UnityEngine;


/// <summary>
/// Holds scene references for the main screen; it only exposes fields, so every link must be
/// assigned in the editor or by the owning UI logic before use.
/// </summary>
public class MainUIAccessor : UIAccessorBase
{
    /// <summary>
    /// 左下角操作杆
    /// </summary>
    public Transform m_NGUIJoystickPic;
    /// <summary>
    /// 左下角位置转换
    /// </summary>
    public Transform m_joystickTransform;
    /// <summary>
    /// Experience bar controller; it runs its own coroutines once enabled, so this field only gives
    /// the main screen a handle to call RefreshExp on.
    /// </summary>
    public RefreshExpCtrl m_refreshExpCtrl;
    /// <summary>
    /// 体力
    /// </summary>
    public UILabel m_AcitonPointLabel;
    /// <summary>
    /// Count label for action points; its parent object is held separately so the whole group can
    /// be shown or hidden.
    /// </summary>
    public UILabel m_ActionPointCountLabel;
    public GameObject ActionPointCountGo;
    /// <summary>
    /// 银币
    /// </summary>
    public UILabel m_cionLabel;
    /// <summary>
    /// 红水晶
    /// </summary>
    public UILabel m_redCrystalLabel;
    /// <summary>
    /// 蓝水晶
    /// </summary>
    public UILabel m_blueCrystalLabel;
    /// <summary>
    /// 战斗力
    /// </summary>
    public UILabel m_fightForceLabel;

    /// <summary>
    /// VIP badge root; the tip sprite below is a separate object so the red dot can change without
    /// touching the badge.
    /// </summary>
    public UISprite vipRoot;

    public UISprite vipTipSprite;

    /// <summary>
    /// 英雄图标
    /// </summary>
    public UISprite m_heroIconSprite;
    /// <summary>
    /// 级别
    /// </summary>
    public UILabel m_heroLevelLabel;
    /// <summary>
    /// 名称
    /// </summary>
    public UILabel m_heroNameLabel;
    /// <summary>
    /// Root of the city buttons; the right-hand menu has its own root so each side can be laid out
    /// or hidden independently.
    /// </summary>
    public Transform m_CityRoot;
    /// <summary>
    /// 右侧菜单
    /// </summary>
    public Transform m_rightCityRoot;
    /// <summary>
    /// 邮件
    /// </summary>
    public Transform m_mailBtn;
    /// <summary>
    /// Red-dot sprites like this are toggled on their own, apart from the buttons they sit on.
    /// </summary>
    public UISprite m_mailTip;
    /// <summary>
    /// 排行榜
    /// </summary>
    public UISprite m_rankTip;
    public UISprite m_dailyMissionTip;
    /// <summary>
    /// 签到系统提示
    /// </summary>
    public UISprite m_signSysTip;
    public UISprite m_dailytaskTip;
    /// <summary>
    /// Shows a count on the daily task entry, next to its red-dot sprite.
    /// </summary>
    public UILabel m_dailytaskDiceCount;
    public UISprite m_AchievementTip;
    public UISprite m_RoutineTasksTip;
    public UISprite m_SettingTips;
    public Transform m_dialogRoot;
    public Transform m_fightEvaluationBtn;
    public UILabel m_lblFightEvaluationPercent;
    /// <summary>
    /// Legacy particle renderer used for the fight evaluation effect.
    /// </summary>
    public ParticleRenderer m_fightEvaluationRender;
    public Transform m_missionNPCRoot;
    public UISprite m_npc;
    public UILabel m_npcLabel;
    /// <summary>
    /// Collider for the active mission entry; turning it off blocks presses without hiding the NPC
    /// art.
    /// </summary>
    public BoxCollider m_activeMissionCollider;
    public Transform m_resourcesRoot;
    public Transform m_missionRoot;
    public Transform m_forceRoot;
    public UILabel m_serverLabel;

    public Transform m_activityBtn;
    public UILabel m_apTime;
    /// <summary>
    /// Grid of time-limited buttons; entries come and go, while the fixed grid below keeps a steady
    /// set.
    /// </summary>
    public UIGridEx m_limitedTimeBtnGrid;
    public UIGrid m_fixedBtnGrid;

    public Transform m_rapidEquipRoot;

    /// <summary>
    /// Visitor object holding the world boss entry's labels and sprites.
    /// </summary>
    public UIVisitor m_worldBossVisitor;

    public UISprite totalTipSprite;

    public Transform m_skipNewbie;

    /*******新的手机的UI*********/
    public Transform m_dailyTaskBtn;
    /// <summary>
    /// Online rewards button and its tip are GameObjects, so they are switched with SetActive
    /// rather than through Transform helpers.
    /// </summary>
    public GameObject m_onlineRewardsBtn;
    public GameObject m_onlineRewardsTips;

    public Transform m_ForceRankBtn;
    public Transform m_SignInBtn;
    public Transform m_PrizeBtn;
    public Transform m_MallBtn;

    public Transform m_scoopMineBtn;

    public GameObject RoutineTasksBtn;

    public GameObject m_HyPerlinkEntrance;

    public GameObject TotalLoginBt;
    public UISprite TotalLoginTip;

    /// <summary>
    /// 神权遗迹的入口按钮
    /// </summary>
    public GameObject m_SacerdRuinsEntrance;

    /// <summary>
    /// 庄园的位置的按钮上面那个label
    /// </summary>
    public UILabel m_manorBtn_label;
    /// <summary>
    /// 翅膀活动
    /// </summary>
    public GameObject WingActiveBt;
    /// <summary>
    /// 翅膀活动剩余冷却时间
    /// </summary>
    public UILabel WingActiveCooldownLabel;

    /// <summary>
    /// Popup button and its red dot.
    /// </summary>
    public Transform m_popup_btn;
    public UISprite m_popup_tip;

    /// <summary>
    /// 左上角的抽屉
    /// </summary>
    public Transform m_TopLeft_Root;
    /// <summary>
    /// 黄金城战按钮
    /// </summary>
    public GameObject GoldenCastleBtn;
    /// <summary>
    /// 黄金城战的红点
    /// </summary>
    public UISprite m_GoldenCastleTip;
    /// <summary>
    /// 邀请好友及分享的Tip
    /// </summary>
    public UISprite InviteFriendsTip;

    /// <summary>
    /// 右边折叠出来的根节点
    /// </summary>
    public Transform m_TransRightFold;
    /// <summary>
    /// 右边折叠菜单的箭头
    /// </summary>
    public UISprite m_SpRightFoldArrow;

    /// <summary>
    /// 左边折叠出来的根节点
    /// </summary>
    public Transform m_TransLeftFold;
    /// <summary>
    /// 左边折叠菜单的箭头
    /// </summary>
    public UISprite m_SpLeftFoldArrow;

    /// <summary>
    /// 右边折叠叠菜单红点
    /// </summary>
    public UISprite m_SpRightFoldRedTip;
    /// <summary>
    /// 左边折叠菜单的红点
    /// </summary>
    public UISprite m_SpLeftFoldRedTip;


    //右边折叠菜单
    /// <summary>
    /// 右边折叠按钮
    /// </summary>
    public Transform m_TransRightFoldBtn;

    //左边折叠菜单
    /// <summary>
    /// 左边折叠按钮
    /// </summary>
    public Transform m_TransLeftFoldBtn;
    /// <summary>
    /// 联盟按钮
    /// </summary>
    public Transform UnionBtn;

    /// <summary>
    /// 商品按钮
    /// </summary>
    public Transform SaleBtn;

    /// <summary>
    /// Activity and guild manor battle entry buttons.
    /// </summary>
    public Transform ActivementBtn;
    
    public Transform UnionManorFightBtn;

    /// <summary>
    /// 装备升级提示的按钮
    /// </summary>
    public Transform EquipLevelTipBtn;
    /// <summary>
    /// 技能点提示的按钮
    /// </summary>
    public Transform SkillPointTipBtn;

    /// <summary>
    /// Centering grid for the main screen button row.
    /// </summary>
    public UIGridCenter m_gridCenter;
    /// <summary>
    /// 宝石镶嵌提示的按钮
    /// </summary>
    public Transform InlayTipBtn;
    /// <summary>
    /// 装备神殿提示的按钮
    /// </summary>
    public Transform EquipTempleTipBtn;

    //占星系统
    public Transform AstrologyTipBtn;

	//玛雅神殿TipBtn
	public Transform MayaTipBtn;

	//花圃猜测TipBtn
	public Transform GuardenTipBtn;


    /// <summary>
    /// First recharge and open-activity entries each carry their own red dot.
    /// </summary>
    public Transform FirstRechargeBtn;
    public UISprite m_openActivityRedPoint;
    public UISprite m_firstRechareRedPoint;
    //嘉年华移动到至尊追梦，旧入口不删除
    public UISprite m_carnivalRedPoint;
    /// <summary>
    /// Both carnival entries stay wired; each has its own button and red dot.
    /// </summary>
    public Transform CarnivalBtn;


    //至尊追梦入口
    public UISprite m_carnival2RedPoint;
    public Transform CarnivalBtn2;

        //全服抢购
    public Transform BuyLimitBtn;
    /// <summary>
    /// Countdown label for the server-wide limited purchase.
    /// </summary>
    public UILabel m_lblBuyLimitTimer;

    /// <summary>
    /// Gold tree and exchange are UIButtons, unlike most entries here, so their enabled state can
    /// be set directly.
    /// </summary>
    public UIButton GoldTreeBtn;
    public UISprite GoldTreeTipSprite;

    public UIButton ExchangeBtn;
    public UISprite ExchangeTipSprite;

    /// <summary>
    /// Second extended grid for time-limited buttons, separate from m_limitedTimeBtnGrid.
    /// </summary>
    public UIGridEx m_timeilimitGridEx;

   	public GameObject LotteryBoxBtn;

    /// <summary>
    /// Button next to the red crystal label.
    /// </summary>
    public Transform m_addRedCrystalBtn;

    public GameObject m_Evaluation;
}
