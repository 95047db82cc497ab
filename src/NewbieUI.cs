using UnityEngine;
using System;
using System.Collections;

/// <summary>
/// The tutorial overlay. CreateArrowBox frames a widget found by name, points the arrow at it with
/// a hint and runs the step's callback when the widget is clicked; it fails (the caller retries)
/// while the widget does not exist yet. CurMenuType is the menu holding the guided widget, so the
/// guide hides (Hide(false)) and comes back with that menu. It also flies icons to new buttons
/// and skill slots.
/// </summary>
public class NewbieUI : UILogicBase<NewbieUI>
{
    public enum E_ClickType
    {
        Button,
        Area,
    }

    public enum E_OperationMode
    {
        Click,
        Drag,
    }

    /// <summary>
    /// Where the arrow sits relative to the guided widget (guide table column ArrowDirection).
    /// </summary>
    public enum E_ArrowDir
    {
        Up,
        Down,
        Left,
        Right,
        LeftUp,
        LeftDown,
        RightUp,
        RightDown,
    }

    /// <summary>
    /// Drag hints of the equipment tutorial.
    /// </summary>
    public enum E_EquipRegion
    {
        None,
        DecDragHint,
        EquipWeaponDragHint,
    }

    private const float ARROW_DISTANCE = 60f;
    private const float FLY_TIME = 0.5f;

    public NewbieUIAccessor m_accessor;

    private GUIMenuConfig.E_UINameType m_curMenuType = GUIMenuConfig.E_UINameType.Unknow;
    private NewbieParms m_parms;
    private GameObject m_target;

    protected override GUIMenuConfig.E_UINameType MyMenuType
    {
        get { return GUIMenuConfig.E_UINameType.MenuNewBie; }
    }

    protected override bool NeedInUIList
    {
        get { return false; }
    }

    public GUIMenuConfig.E_UINameType CurMenuType
    {
        get { return m_curMenuType; }
    }

    /// <summary>
    /// The guided menu is the city's main screen (else the battle's).
    /// </summary>
    public bool MainUIisCity { get; private set; }

    protected override void InitMenuProc()
    {
        base.InitMenuProc();
        if (uiCtrlObj != null)
        {
            m_accessor = uiCtrlObj.GetComponent<NewbieUIAccessor>();
        }
        GUIHelper.SetSepicelDepth(GetWinObj().transform, m_accessor.m_Panel, (int)GUIMenuConfig.TopMenuDepth.Newbie);
        GUIHelper.SetRenderQueue(m_accessor.m_Panel, GUIMenuConfig.E_RenderQueueStartAt.NewBie);
        m_accessor.m_FlyIcon.enabled = false;
    }

    protected override void DestroyMenuProc()
    {
        StopAllCoroutines();
        ReleaseTarget();
        m_parms = null;
        m_curMenuType = GUIMenuConfig.E_UINameType.Unknow;
        base.DestroyMenuProc();
    }

    public bool CreateArrowBox(NewbieParms parms)
    {
        GameObject target = string.IsNullOrEmpty(parms.targetName) ? null : GameObject.Find(parms.targetName);
        if (target == null)
        {
            return false;
        }
        if (!IsShowAndActive())
        {
            Show();
        }
        ReleaseTarget();
        m_parms = parms;
        m_target = target;
        m_curMenuType = MenuPlatform.Ins.GetMenuTypeOf(target.transform);
        MainUIisCity = GameStateCity.Instance() != null;

        Vector3 pos = uiCtrlObj.transform.InverseTransformPoint(target.transform.position);
        m_accessor.m_Frame.transform.localPosition = pos + new Vector3(parms.frameOffset.x, parms.frameOffset.y, 0f);
        m_accessor.m_Frame.width = (int)parms.size.x;
        m_accessor.m_Frame.height = (int)parms.size.y;
        m_accessor.m_Arrow.transform.localPosition = pos + ArrowOffset(parms.dir) + new Vector3(parms._offset.x, parms._offset.y, 0f);
        m_accessor.m_MsgLabel.text = parms.msg;

        UIEventListener.Get(target).onClick += OnTargetClick;
        return true;
    }

    private static Vector3 ArrowOffset(E_ArrowDir dir)
    {
        float d = ARROW_DISTANCE;
        switch (dir)
        {
            case E_ArrowDir.Up: return new Vector3(0f, d, 0f);
            case E_ArrowDir.Down: return new Vector3(0f, -d, 0f);
            case E_ArrowDir.Left: return new Vector3(-d, 0f, 0f);
            case E_ArrowDir.Right: return new Vector3(d, 0f, 0f);
            case E_ArrowDir.LeftUp: return new Vector3(-d, d, 0f);
            case E_ArrowDir.LeftDown: return new Vector3(-d, -d, 0f);
            case E_ArrowDir.RightUp: return new Vector3(d, d, 0f);
            default: return new Vector3(d, -d, 0f);
        }
    }

    private void OnTargetClick(GameObject go)
    {
        NewbieParms parms = m_parms;
        ReleaseTarget();
        if (parms != null && parms.callback != null)
        {
            parms.callback();
        }
    }

    private void ReleaseTarget()
    {
        if (m_target != null)
        {
            UIEventListener.Get(m_target).onClick -= OnTargetClick;
        }
        m_target = null;
    }

    /// <summary>
    /// Keeps the overlay just above a screen of that panel depth and z (the loading screen).
    /// </summary>
    public void SetDepth(int depth, float z)
    {
        if (!IsShow)
        {
            return;
        }
        m_accessor.m_Panel.depth = depth + 1;
        Vector3 pos = GetWinObj().transform.localPosition;
        pos.z = z - 1f;
        GetWinObj().transform.localPosition = pos;
    }

    /// <summary>
    /// A newly opened button: its icon flies in from the centre (or appears on it), then action
    /// runs.
    /// </summary>
    public void PlayOpenNewFunctionAnim(Transform t, Action action, bool fly)
    {
        if (!IsShowAndActive())
        {
            Show();
        }
        Vector3 end = uiCtrlObj.transform.InverseTransformPoint(t.position);
        UISprite source = t.GetComponentInChildren<UISprite>();
        SetFlyIcon(source != null ? source.atlas : null, source != null ? source.spriteName : null);
        StartCoroutine(FlyIE(fly ? Vector3.zero : end, end, FLY_TIME, action));
    }

    public void CreateMoving(MainBattleUI.E_SkillSlotID eSkillType, string strIcon, Vector3 offset, Vector3 start, Vector3 end, Action<MainBattleUI.E_SkillSlotID> onEnd, float duration)
    {
        if (!IsShowAndActive())
        {
            Show();
        }
        SetFlyIcon(GUIHelper.GetSkillAtlas(strIcon), strIcon);
        StartCoroutine(FlyIE(start + offset, end + offset, duration, () =>
        {
            if (onEnd != null)
            {
                onEnd(eSkillType);
            }
        }));
    }

    /// <summary>
    /// Flies to the widget of that name; without it the icon just ends where it starts.
    /// </summary>
    public void CreateMoving(MainBattleUI.E_SkillSlotID eSkillType, string strIcon, string strTarget, Vector3 start, Action<MainBattleUI.E_SkillSlotID> onEnd, float duration)
    {
        if (!IsShowAndActive())
        {
            Show();
        }
        GameObject target = GameObject.Find(strTarget);
        Vector3 end = target != null ? uiCtrlObj.transform.InverseTransformPoint(target.transform.position) : start;
        CreateMoving(eSkillType, strIcon, Vector3.zero, start, end, onEnd, duration);
    }

    private void SetFlyIcon(UIAtlas atlas, string spriteName)
    {
        m_accessor.m_FlyIcon.atlas = atlas;
        m_accessor.m_FlyIcon.spriteName = spriteName;
        m_accessor.m_FlyIcon.enabled = true;
    }

    private IEnumerator FlyIE(Vector3 from, Vector3 to, float duration, Action onEnd)
    {
        Transform icon = m_accessor.m_FlyIcon.transform;
        icon.localPosition = from;
        TweenPosition tp = TweenPosition.Begin(icon.gameObject, duration, to);
        tp.from = from;
        yield return new WaitForSeconds(duration);
        if (m_accessor != null)
        {
            m_accessor.m_FlyIcon.enabled = false;
        }
        if (onEnd != null)
        {
            onEnd();
        }
    }
}
