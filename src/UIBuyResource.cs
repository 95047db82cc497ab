/*
 * Confirmation dialog for buying a resource. Create fills the icon, explanation and price texts
 * and stores the two callbacks. The OK and Cancel handlers run their callback if one is set, then
 * Hide(true). Create dereferences m_accessor, which is assigned in InitMenuProc, so it needs the
 * menu to be initialised first.
 */
using System;
using UnityEngine;

public class BuyResourceAccessor : UIAccessorBase
{
    public UILabel m_ExplainMsg;
    public UILabel m_PayInfo;
    public UISprite m_ResourceIcon;
}

public class BuyResourceUI : UILogicBase<BuyResourceUI>
{
    public BuyResourceAccessor m_accessor;
    public Action OnOk;
    public Action OnCancel;

    protected override GUIMenuConfig.E_UINameType MyMenuType
    {
        get { return GUIMenuConfig.E_UINameType.MenuBuyResource; }
    }

    protected override void InitMenuProc()
    {
        base.InitMenuProc();
        // Without a control object m_accessor stays unset, and a later Create would throw.
        if (uiCtrlObj != null)
        {
            m_accessor = uiCtrlObj.GetComponent<BuyResourceAccessor>();
        }
    }

    protected override void DestroyMenuProc()
    {
        base.DestroyMenuProc();
    }

    public void Create(string explainMsg, string buyInfo, UIAtlas atlas, string iconName, Action onOk, Action onCancel)
    {
        m_accessor.m_ResourceIcon.atlas = atlas;
        m_accessor.m_ResourceIcon.spriteName = iconName;
        // MakePixelPerfect runs after the atlas and sprite are set, so the icon takes the new
        // sprite's native size.
        m_accessor.m_ResourceIcon.MakePixelPerfect();

        m_accessor.m_ExplainMsg.text = explainMsg;
        m_accessor.m_PayInfo.text = buyInfo;
        OnOk = onOk;
        OnCancel = onCancel;
    }

    void OKBtnOnClick()
    {
        if (OnOk != null)
        {
            OnOk();
        }

        // The callback runs before the dialog hides, so it still sees the dialog open.
        Hide(true);
    }

    void CancelOnClick()
    {
        if (OnCancel != null)
        {
            OnCancel();
        }

        Hide(true);
    }

}
