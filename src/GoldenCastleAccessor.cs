/*
 * Declares widget holders for the golden castle screens and runs the castle result popup. On init,
 * GoldenCastleResultUI fetches its accessor and binds the first result button to leaving. It also
 * hides both win and lose roots and subscribes showResult to the castle result event;
 * DestroyMenuProc removes that subscription. showResult hides the main and battle HUD menus, blurs
 * the main camera, and picks the root and message from the player's side and the outcome. Leaving
 * sends the leave-copy request, then hides the menu.
 */
using UnityEngine;

public class GoldenCastleAccessor:UIAccessorBase {
    public GameObject m_EntyPage;

    //UI Widgets

    public GameObject m_UIBackground;

    public GameObject m_OnWarUI;
    public GameObject m_PeaceUI;

    public GameObject openCastleBtn;
    public GameObject StartWarBtn;
    public GameObject GoldenTreasureBtn;
    public GameObject CastleFeteBtn;
    public UISlider m_GoldenCentreHP;

    public UIVisitor m_Rank_guard;

    public UIVisitor m_Rank_Atker;

    public UIVisitor m_Rank_union;

    public Transform m_Rank_Pland;  //大排行榜面板

    public Transform m_helpButton; //帮助按钮

    public Transform rankinfojiantou; //大排行榜箭头

    public UIModleView m_ModleView;

    public TweenPosition m_rankrootTween;

    public UIVisitor m_AllGuards;

    public UITextList m_BombDataTextList;

    public GameObject m_BombBtnObj;

    public UILabel m_BombNumLabel;

    public GameObject m_GuardsinfoUI;

    public UILabel m_CurrentGuardNameLaber;

    public UIVisitor[] m_GuardSkills;
    public UISprite m_nComboName1;
    public UISprite m_nComboIco1;
    public UISprite m_nComboName2;
    public UISprite m_nComboIco2;
    public UIScrollBar m_ScrollviewVertical;    // 滚动条
    public UISprite hongdianSprite;     // 红点
    public UILabel  daojishiLabel;  // 倒计时倒计时到0的时候要自动关闭

    public Transform m_jungeonPanel;

    public TransformShake m_GoldenBossHpShake;
}

public class GoldenCastleResultAccessor : UIAccessorBase
{
    public UIVisitor m_ResultVisitor;

    public Transform winroot;

    public Transform losroot;
}
public class GoldenCastleResultUI : UILogicBase<GoldenCastleResultUI>
{
    public GoldenCastleResultAccessor m_accessor;
    
    protected override GUIMenuConfig.E_UINameType MyMenuType
    {
        get
        {
            return GUIMenuConfig.E_UINameType.MenuGoldenCastleResult;
        }
    }

    protected override void InitMenuProc()
    {
        base.InitMenuProc();

        if (uiCtrlObj != null)
        {
            // Fetched only when uiCtrlObj exists; the following lines read from it.
            m_accessor  = uiCtrlObj.GetComponent<GoldenCastleResultAccessor>();
        }

        // The first button of the result visitor is bound to leaving the copy.
        UIEventListener.Get(m_accessor.m_ResultVisitor.buttons[0].gameObject).onClick = exitLeaveCopy;

        GUIGlobalEvent.Instance().OnGlobalCastleshowResult += showResult;

        // Both roots start hidden, so nothing shows until showResult picks one.
        GUIHelper.ShowActive(m_accessor.winroot, false);
        GUIHelper.ShowActive(m_accessor.losroot, false);
    }

    protected override void DestroyMenuProc()
    {
        GUIGlobalEvent.Instance().OnGlobalCastleshowResult -= showResult;
    }

    void showResult(bool isGuardSucceed, string guardUnionName, uint UnionID)
    {
        // The main UI and battle HUD are hidden so the result view is shown on its own.
        if (ComponentSingleton<MainUI>.Ins.IsShow)
        {
            ComponentSingleton<MainUI>.Ins.Hide(true);
        }
        if (ComponentSingleton<BattleHUDUI>.Ins.IsShow)
        {
            ComponentSingleton<BattleHUDUI>.Ins.Hide(true);
        }

        Camera camera = Camera.main;
        if ((bool)camera)
        {
            // A BlurEffect with two iterations is added to the main camera each time a result
            // arrives.
            BlurEffect blur = camera.gameObject.AddComponent<BlurEffect>();
            blur.iterations = 2;
        }

        // For a guarding player a successful guard is a win; for everyone else the roots are
        // swapped. In every case labels[0] is written when winroot is shown and labels[1] when
        // losroot is shown.
        if (GameInfo.Instance().IsGoldenGuarder)
        {
            GUIHelper.ShowActive(m_accessor.winroot, isGuardSucceed);
            GUIHelper.ShowActive(m_accessor.losroot, isGuardSucceed == false);

            if (isGuardSucceed)
            {
                m_accessor.m_ResultVisitor.labels[0].text = string.Format(GUIHelper.ParseStringTable(1050454), guardUnionName);
            }
            else if (GameInfo.Instance().CurrentGoldenGuarderID == UnionID)//如果是守方换下去了
            {
                m_accessor.m_ResultVisitor.labels[1].text = string.Format(GUIHelper.ParseStringTable(1050455), guardUnionName);
            }
            else//如果是攻方换下去了
            {
                m_accessor.m_ResultVisitor.labels[1].text = string.Format(GUIHelper.ParseStringTable(1050456), guardUnionName);
                
            }
        }
        else
        {
            GUIHelper.ShowActive(m_accessor.winroot, isGuardSucceed == false);
            GUIHelper.ShowActive(m_accessor.losroot, isGuardSucceed);

            if (isGuardSucceed)
            {
                m_accessor.m_ResultVisitor.labels[1].text = string.Format(GUIHelper.ParseStringTable(1050457), guardUnionName);
            }
            else if (GameInfo.Instance().CurrentGoldenGuarderID == UnionID)//如果是守方换下去了
            {
                m_accessor.m_ResultVisitor.labels[0].text = string.Format(GUIHelper.ParseStringTable(1050458), guardUnionName);
                
            }
            else//如果是攻方换下去了
            {
                m_accessor.m_ResultVisitor.labels[0].text = string.Format(GUIHelper.ParseStringTable(1050459), guardUnionName);
                
            }
        }
    }

    void exitLeaveCopy(GameObject go)
    {
        // Sends the leave request before hiding the result menu.
        NetworkProxy.SendLeaveCopyRequest();

        Hide(true);
    }
}
