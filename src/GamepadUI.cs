/*
 * Always-present gamepad layer that moves a simulated cursor from stick input. InitMenuProc places
 * the cursor and subscribes SimulateCursorMove to the cursor-move event. Each event moves the
 * cursor in NGUI local space, clamps it to the virtual screen, converts it to pixels and
 * broadcasts that screen position.
 */
using UnityEngine;

/// <summary>
/// 手柄-常驻页面
/// </summary>
public class GamepadUI : UILogicBase<GamepadUI>{
    public GamepadAccessor m_accessor;
    /// <summary>
    /// Gamepad可使用，其他页面必须判定此值
    /// </summary>
    protected override E_Gamepad_Type gamepadType
    {
        get
        {
            return E_Gamepad_Type.None;
        }
    }
    protected override GUIMenuConfig.E_UINameType MyMenuType
    {
        get
        {
            return GUIMenuConfig.E_UINameType.MenuGamepad;
        }
    }

    protected override bool NeedModal
    {
        get
        {
            return false;
        }
    }

    protected override bool NeedInUIList
    {
        get
        {
            return false;
        }
    }

    protected override void InitMenuProc()
    {
        base.InitMenuProc();
        if (uiCtrlObj != null)
        {
            m_accessor = uiCtrlObj.GetComponent<GamepadAccessor>();
        }
        UIPanel panel = m_accessor.GetComponent<UIPanel>();
        if (panel != null)
        {
            GUIHelper.SetSepicelDepth(m_accessor.transform, panel, (int)GUIDepth.Gamepad);
            GUIHelper.SetRenderQueue(panel, GUIMenuConfig.E_RenderQueueStartAt.Gamepad);
        }
        // amendPos is zero until ClampScreen first runs, so a first init centres the cursor; later
        // inits restore the last clamped position.
        m_accessor.m_simCursor.localPosition = amendPos;
        GUIGlobalEvent.Instance().OnSimulateCursorMove += SimulateCursorMove;
    }
    protected override void DestroyMenuProc()
    {
        base.DestroyMenuProc();
        GUIGlobalEvent.Instance().OnSimulateCursorMove -= SimulateCursorMove;
    }

    /// <summary>
    /// 根据手柄输入移动模拟光标
    /// </summary>
    private void SimulateCursorMove(float _x,float _y)
    {
        // Zero input after a position exists just rebroadcasts that position. Before that, zero
        // input still falls through, so a position is computed.
        if (_x == 0&&_y == 0 && simCursorPos!=Vector3.zero)
        {
            GUIGlobalEventHandler.Instance().SendSimCursorScreenPos(simCursorPos);
            return;
        }
        //NGUI坐标
        Vector3 simCursorLocalPos = m_accessor.m_simCursor.localPosition;
        // Speed is 300 local units per second, so full deflection at 0.02 s per frame moves the
        // cursor 6 units.
        simCursorLocalPos += new Vector3(_x * simMoveSpeed * RealTime.deltaTime, _y * simMoveSpeed * RealTime.deltaTime, 0);
        //限制在屏幕范围内移动
        simCursorLocalPos = ClampScreen(simCursorLocalPos);
        simCursorPos = CalulateNGUIPosToScreenPos(simCursorLocalPos);
        GUIGlobalEventHandler.Instance().SendSimCursorScreenPos(simCursorPos);
        m_accessor.m_simCursor.localPosition = simCursorLocalPos;
    }

    private Vector3 simCursorPos;

    private Vector3 amendPos;

    float simMoveSpeed = 300;
    /// <summary>
    /// 限制在屏幕范围内运动
    /// </summary>
    private Vector3 ClampScreen(Vector3 pos)
    {
        // Also stores the clamped position in amendPos for InitMenuProc. The range is centred on
        // zero and reaches half the virtual size each way.
        amendPos = pos;
        amendPos.x = Mathf.Clamp(pos.x,  MenuPlatform.Ins._virtualScreenWidth*-0.5f,   MenuPlatform.Ins._virtualScreenWidth*0.5f);
        amendPos.y = Mathf.Clamp(pos.y, MenuPlatform.Ins._virualScreeenHeight * -0.5f, MenuPlatform.Ins._virualScreeenHeight * 0.5f);
        return amendPos;
    }

    private Vector3 CalulateNGUIPosToScreenPos(Vector3 NGUIPos)
    {
        // Shifts the centred origin to the lower-left corner, then scales. With a virtual width of
        // 1280 on a 1920-pixel screen, local x 0 becomes 640 and then pixel 960.
        Vector3 orginealPos = NGUIPos + new Vector3(MenuPlatform.Ins._virtualScreenWidth*0.5f,MenuPlatform.Ins._virualScreeenHeight*0.5f,0);
        return new Vector3(Screen.width * orginealPos.x/ MenuPlatform.Ins._virtualScreenWidth, Screen.height * orginealPos.y / MenuPlatform.Ins._virualScreeenHeight, 0);
    }
}
