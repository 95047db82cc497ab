/*
 * Groups three sets of menu constants: render-queue start values for overlay UIs, an identifier
 * for every menu, and ranks for top-level menus. CommonUI returns MenuCommon from this set as its
 * menu type.
 */
using UnityEngine;

public class GUIMenuConfig
{
    
	/// <summary>
	/// Values rise with the layer, up to UILoading at 5200. NewBie, RoleTitleBox and GamePay share
	/// 4100, so turning 4100 back into a name yields just one of them.
	/// </summary>
	public enum E_RenderQueueStartAt
	{
		ChatUI = 3052,
		FightEvaluationUI = 3090,
        CostCrystal = 3100,
        ChatUI_Fight = 3200,
        GoldenHand   = 3900,
		Hyperlink		= 4000,//注意此处用于OpenActivity当中

        NewBie = 4100,//4800，改成4100，解决4900被覆盖
		RoleTitleBox	= 4100,//主界面相关UI继续增加，CommonUI是最上层，Hook到这个盘上

		GamePay		 = 4100,//4800，改成4100，解决4900被覆盖
		MOLPay		 = 4150,
		Popup		 = 4200,
		LodingUI	 = 4900,
		HintAndMSGBox = 5000,
		VipShow		 = 5050,
		ACPopup		= 5100,
		Gamepad		 = 5150,
		UILoading	 = 5200,//最高层
	}
    //关于base UI重构新加的ui用到的depth和按钮响应
    public enum E_UINameType
    {
        Unknow = -1,//保留值
        /// <summary>
        /// Values after MenuLogin are implicit (MenuRole 1, MenuMainUI 2, MenuCommon 3, MenuBag 4),
        /// so inserting or moving a member shifts every value after it.
        /// </summary>
        MenuLogin = 0,//登录页面
        MenuRole,//创建角色页面
        MenuMainUI,//主界面
        MenuCommon,
        MenuBag,

        MenuStrengthen,
        MenuPet,
        MenuSale,
        MenuSkill,
        MenuAstrology,
        MenuUnion,
        MenuUnionBuyItem,
        MenuBigWorld,
        MenuReborn,
        MenuLevelClearing,
        MenuLevelFailure,
        MenuMSGBox,
        MenuBattleHUD,
        MenuBuyResource,
        MenuMail,
        MenuTower,
        MenuTowerHUD,

        MenuTeamMatch,
        MenuDialog,//对话提示
        MenuDialogSale,//NPC售卖界面提示
        MenuNPCBillboard,
        MenuMaya,

        MenuLoading,
        MenuAbyss,
        MenuQualifying,

        MenuAbyssVectory,//深渊界面
        MenuUnionBossVectory,//公会boss奖励界面

        MenuItemMall,//道具商城
        MenuChat,
        MenuFading,
        MenuEquipTemple, //装备系统界面
        MenuHintBox,

        MenuCreateName,
        MenuWorldBoss,
        MenuNewBie,
        MenuAnnouncement,
        MenuQTE,
        MenuCostCrystal,
        MenuSetting,
        MenuSceneTextureUI,//2.0背景离屏渲染系统的载体ui
        MenuGetItem,
        MenuActivity,
        MenuUILoading,
        MenuSmashGlass,
        MenuDailyMission,
        MenuGoldenHand,
        MenuForceRank,
        MenuHelp,
        MenuQTELate,
        MenuActionPointBox,
        MenuAutoPVP,
        MenuSignSys,
        MenuRapidEquip,
        MenuDailyTasks,
        MenuFightEvaluation,
        MenuArenaPVP,
        MenuPopup,
        MenuArenaRank,
        MenuRewardUI,
        BuyChallengeUI,
        MenuAchievement,
        MenuLevelUpHint,
        MenuACPopup,
        MenuBeginCD,
        MenuEquipDecompose,
        MenuArenaFVXUI,
        MenuItemPopup,
        MenuVip,
        MenuHintBoxEx,
        MenuDevilSquareEntrance,
        MenuDevilSquareLottery,
        MenuScoopMine,
        MenuOpenNewLevel,
        MenuBloodCastle,
        MenuTotalLogin,
        MenuUnionManorFight,
        MenuBloodCastleReward,
        MenuLevelFailHint,
        MenuUnionManorWaiting,
        MenuWingPreview,
        MenuHyperlinkBox,
        MenuFriendRank,
        MenuGuardianChange,
        MenuGoldenCastle,
        MenuRoleInfo,
        MenuGoldenCastleResult,
        MenuEquipCast,
        MenuGoldStore,
        MenuOpenActivity,
        MenuGamePayUI,
        MenuVipShow,
        MenuCarnival,
        MenuRoutineTasks,     
        MenuBuyLimit,
		MenuGamepad,
		MenuLotteryBoxUI,
        MenuMainBattle,
        MenuEscortUI,          
        MenuClearingDraw,
        MenuEscortResultUI,
        MenuPropCheck,
        MenuSupplicationUI,
        MenuGoldTree,
        MenuCrystalConvert,
        MenuExchangeInMainUI,
        MenuLocalPvp,
        MenuPvpEntrance,
        MenuLocalPvpRank,
        MenuCrystalLand,
        MenuArtifactUI,
        MenuSignetsbagUI,
        MenuSpeedySweep,
        MenuSweepReward,
        MenuRoleAttributes,
        MenuRoleTitle,
        MenuNewbieSkillAnimUI,
        MenuSuperWing,
        MenuRoleTitleBox,
        MenuShareInfo,
        MenuTransSystemUI,
        MenuSacredRuins,
        MenuSacredRuinsBattleStatistic,
        MenuModifyRoleNameUI,
        MenuRoleTitleHint,
        MenuPlayGuide,
        MenuMOLPay,
        /// <summary>
        /// Last member; new identifiers appended after it keep all existing values unchanged.
        /// </summary>
        MenuShowProbability
    }

    public enum TopMenuDepth                        //这些数值来自原先设计的顶层UI的深度值
    {
        /// <summary>
        /// Ranks jump from Popup at 9 to LoadingDepth at 13, leaving 10 to 12 unused. The order
        /// does not fully match E_RenderQueueStartAt: RoleTitleBox sits below LodingUI in the
        /// render queue but ranks above LoadingDepth here.
        /// </summary>
        Unknow = 0,                         //保留
        CostCrystalDepth = 1,       //为保持运行时不改变，将元宝界面深度设置在此
        GoldenHand = 2,
        AnnoucementDepth = 3,
        Hyperlink		 = 4,		//注意此处用于OpenActivity当中
		ShareInfo		 = 5,
        Newbie = 6,
        GamePay = 7,
        MOLPay = 8,
        Popup = 9,

		LoadingDepth  = 13,
		HintAndTipDepth  = 14,//Win32下把提示上置
		VipShow		 = 15,
		GetItemDepth  = 16,
		RoleTitleBox	 = 17,
		ACPopup		= 18,
		Gamepad			 = 19,
		/// <summary>
		/// Highest rank, matching UILoading as the top render-queue value.
		/// </summary>
		UILoadingDepth = 20,//最高层
    }
}
