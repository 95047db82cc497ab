/*
 * Displays one quick-equip candidate at a time under the main UI and sends the player's choice
 * back to RapidEquipManager through global events. ShowRapidEquip, subscribed in InitMenuProc,
 * stores the EquipPower and fills the labels, icon and effects. The equip button then raises
 * RapidEquipReq, while closing or declining the bind prompt raises RapidEquipShowNext so the
 * manager offers the next candidate. After a successful equip the manager may call
 * HandleEquipAnim, which plays a fly-out animation before hiding the panel and running its
 * callback.
 */
using System.Collections;
using UnityEngine;

public class RapidEquipUI : UILogicBase<RapidEquipUI>
{
    public RapidEquipUIAccessor m_accessor;
    private EquipPower m_equipPower;
    private GameObject lineGo;

    #region 初始化相关
    override protected GUIMenuConfig.E_UINameType MyMenuType
    {
        get { return GUIMenuConfig.E_UINameType.MenuRapidEquip; }
    }

    /// <summary>
    /// The panel is neither modal nor registered in the UI list.
    /// </summary>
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

    override protected void InitMenuProc()
    {
        base.InitMenuProc();

        GUIGlobalEvent.Instance().OnRapidEquipShowUI += new GUIGlobalEvent.RapidEquipShowUIDelegate(ShowRapidEquip);
        GUIGlobalEvent.Instance().OnRapidEquipSetButtonActive += new GUIGlobalEvent.RapidEquipSetButtonActiveDelegae(RapidEquipUI_OnRapidEquipSetButtonActive);

        if (uiCtrlObj != null)
        {
            m_accessor = uiCtrlObj.GetComponent<RapidEquipUIAccessor>();
        }
        InitUIData();
    }

    override protected void DestroyMenuProc()
    {
        // Unsubscribes the same handlers added in InitMenuProc before the base teardown.
        GUIGlobalEvent.Instance().OnRapidEquipShowUI -= new GUIGlobalEvent.RapidEquipShowUIDelegate(ShowRapidEquip);
        GUIGlobalEvent.Instance().OnRapidEquipSetButtonActive -= new GUIGlobalEvent.RapidEquipSetButtonActiveDelegae(RapidEquipUI_OnRapidEquipSetButtonActive);
        DestroyUIData();
        base.DestroyMenuProc();
    }
 
    #endregion

    private void InitUIData()
    {

    }

    private void DestroyUIData()
    {
        // Cleared so that the next panel lifetime creates the line effect again.
        lineGo = null;
    }


    private void BtnCloseOnClick(GameObject go)
    {
        // ShowNextWithoutEquip hides again; that call is what also asks the manager for the next
        // candidate.
        Hide(true);
        ShowNextWithoutEquip();
    }

    /// <summary>
    /// 穿上新装备
    /// </summary>
    private void BtnEquipOnClick(GameObject go)
    {
        // Relies on ShowRapidEquip having set m_equipPower first. The button is switched off at
        // once and comes back on only when a new candidate is shown without FromEquipBtn, or
        // through the SetButtonActive event.
        UIItem equip = m_equipPower.equipInBag;
        SetButtonActive(false, m_accessor.m_btnRapidEquip);
        if (equip != null)
        {
            // 绑定时给出提示
            if (equip.IsBind == false)
            {
                // An unbound item gets a bind confirmation unless the player chose to ignore that
                // prompt. OK sends the request and Cancel skips to the next candidate; already
                // bound items are sent directly.
                if (!MSGBoxUI.IsIgnore(E_CLI_STREN_MSG.WILL_BIND.ToString()))
                {
                    Helper.ShowOpMsgWithOkAndCancelIgnore(1004018, () =>
                    {
                        SendEquipReqToServer(equip);
                    },
                        () =>
                        {
                            ShowNextWithoutEquip();
                        },
                        E_CLI_STREN_MSG.WILL_BIND.ToString());
                }
                else
                {
                    SendEquipReqToServer(equip);
                }
                
            }
            else
            {
                SendEquipReqToServer(equip);
            }
        }
    }

    private void SendEquipReqToServer(UIItem equip)
    {
        // Only raises the event; RapidEquipManager turns it into the bag-to-equip move.
        GUIGlobalEvent.Instance().RapidEquipReq(equip);
    }

    private void ShowNextWithoutEquip()
    {
        Hide(true);
        GUIGlobalEvent.Instance().RapidEquipShowNext();
    }

    private void ShowRapidEquip(ERapidShowType showType, EquipPower ep)
    {
        m_equipPower = ep;
        // Each time a candidate is shown, the panel is reparented under the main UI's rapid-equip
        // root at a fixed offset.
        m_accessor.transform.parent = ComponentSingleton<MainUI>.Ins.m_accessor.m_rapidEquipRoot;
        m_accessor.transform.localScale = Vector3.one;
        m_accessor.transform.localPosition = new Vector3(-500, -259, 0);
        // Shows the candidate's total evaluation, not its gain over the equipped item.
        m_accessor.m_lblPowerSpan.text = ep.power.ToString();
        m_accessor.m_lblName.text = ep.equipInBag.GetItemName();
        m_accessor.m_lblName.color = GUIHelper.GetQulityEquipColor((int)ep.equipInBag.Cfg.quality);
        int equipLevel = ep.equipInBag.Level;
        // Enhancement level 0 shows no text, and level 3 shows +3.
        if (equipLevel == 0)
        {
            m_accessor.m_level.text = string.Empty;
        }
        else
        {
            m_accessor.m_level.text = "+" + equipLevel;
        }

        // After a FromEquipBtn show the equip button starts disabled; Direct and FromCloseBtn
        // shows enable it.
        if (showType == ERapidShowType.FromEquipBtn)
        {
            SetButtonActive(false, m_accessor.m_btnRapidEquip);
        }
        else
        {
            SetButtonActive(true, m_accessor.m_btnRapidEquip);
        }

        GUIHelper.FormatEquipView(m_accessor.m_icon, ep.equipInBag, m_accessor.m_iconBg);
        GUIHelper.PlayVFXByName("ui_flash_11", m_accessor.m_btnClose.parent, new Vector3(400, 400, 400), new Vector3(0, 60, 0), 2.0f);

        // The line effect is created only while lineGo is null, so later candidates in the same
        // panel lifetime keep the first one.
        if (ep.equipInBag.HasLineVFX && lineGo == null)
        {
            lineGo = ep.equipInBag.GetLineVFXGo(m_accessor.m_item, false, false);
        }
    }

    private void RapidEquipUI_OnRapidEquipSetButtonActive(bool active)
    {
        // Toggles both this panel's equip button and the main UI's matching button.
        SetButtonActive(active, m_accessor.m_btnRapidEquip);
        ComponentSingleton<MainUI>.Ins.MainUI_OnRapidEquipSetButtonActive(active);
    }

    /// <summary>
    /// 更新装备一键穿戴按钮
    /// </summary>
    public void SetButtonActive(bool active, Transform btn)
    {
        GUIHelper.SetButtonActive(active, btn.GetComponent<UIButton>());
    }

    public void HandleEquipAnim(System.Action action)
    {
        // The action runs after the animation, once the panel is hidden; a null action is allowed.
        StartCoroutine(PlayHideAnim(() =>
        {
            Hide(true);
            if (action != null)
            {
                action();
            }
        }));
    }

    IEnumerator PlayHideAnim(System.Action endCallback)
    {
        yield return new WaitForEndOfFrame();
        Transform par = m_accessor.m_btnClose.parent;
        var TopRight = m_accessor.transform.parent.parent.parent;
        // Sends the popup toward the point 583,320, expressed relative to the ancestor three
        // levels above the panel: with that ancestor at 100,20 the target is 483,300. A flash and
        // the swap sound mark the arrival after 0.7 s, and the callback runs 0.7 s after that.
        par.GetComponent<PopupUIAnim>().m_BasePosition.to = new Vector3(583 - TopRight.localPosition.x, 320 - TopRight.localPosition.y, 0);
        par.GetComponent<PopupUIAnim>().PlayAnim(0f);
        yield return new WaitForSeconds(0.7f);

        GUISFXHelper.PlaySFX(E_SfxType.huanzhuang);
        GUIHelper.PlayVFXByName("ui_flash_11", par.parent, new Vector3(400, 400, 400), new Vector3(583 - TopRight.localPosition.x, 320 - TopRight.localPosition.y, 0), 2.0f);
        yield return new WaitForSeconds(0.7f);

        if (endCallback != null)
        {
            endCallback();
        }
    }
}
