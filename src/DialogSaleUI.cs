/*
 * Shows a sale dialog for one item. The caller passes a maximum count, the item and callbacks to
 * Create, which fills the icon, name and count display and disables the confirm button until the
 * price input holds only digits. The count is kept between 0 and that maximum by the CountValue
 * setter, which the add, minus and max handlers and a hold-to-repeat coroutine all go through.
 * Confirming passes the count and the parsed price to OnOk and, unless auto-close was turned off,
 * hides the dialog. SaleRestartUp locks the count buttons and prefills the price from existing
 * sale data.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using System.Collections;
using System.Text.RegularExpressions;
/// <summary>
/// Holds the widget references that DialogSaleUI drives; InitMenuProc looks it up on the menu
/// object.
/// </summary>
public class DialogSaleAccessor : UIAccessorBase
{
    public UISprite icon;
    public UISprite iconColorBG;
    public UILabel equipLevel;
    public UILabel itemName;
    public UILabel costPer;
    public UILabel count;
    public UILabel m_costTitle;
    public UILabel m_costLabel;
    /// <summary>
    /// Index 0 is the press target for repeated adding and index 1 for repeated subtracting, as
    /// wired in InitPressAddAndMinusEvent.
    /// </summary>
    public Collider[] m_colliders;
    public UIVisitor m_buyBtn;
    public UIInput m_input;
    public Transform m_showRoot;
    public UIButton m_AddBtn;
    public UIButton m_MinusBtn;
    public UIButton m_MaxBtn;
    public UILabel m_lblInfoMsg;
    public UILabel m_lblInfoMsg2;
    public UILabel m_lblInfoMsg3;
}
public class DialogSaleUI : UILogicBase<DialogSaleUI>
{
    public DialogSaleAccessor m_accessor;
    public System.Action<int, uint> OnOk;
    public System.Action OnCancel;
    /// <summary>
    /// When true, BuyButtonOnClick reports a count of 1 whatever count is selected.
    /// </summary>
    bool onlyOne;
    /// <summary>
    /// Upper bound for the selected count, set from the maximum passed to Create.
    /// </summary>
    int allCount;
    /// <summary>
    /// Holds the selected count behind CountValue; write it through CountValue so the range check
    /// and label refresh run.
    /// </summary>
    int curCost;
    string NormalColor = "[FFECB4]";
    string YellowColor = "[FFC766]";
    Collider m_buyBtnCollider;
    bool bAutoClose;
    /// <summary>
    /// Pressing and add are shared by both press handlers, so the latest press or release decides
    /// whether the repeat loop continues and in which direction.
    /// </summary>
    bool Pressing;
    bool add;
    bool mBuyBtnActive = true;
    protected override GUIMenuConfig.E_UINameType MyMenuType
    {
        get { return GUIMenuConfig.E_UINameType.MenuDialogSale; }
    }
    protected override void InitMenuProc()
    {
        base.InitMenuProc();
        if (null != uiCtrlObj)
        {
            m_accessor = uiCtrlObj.GetComponent<DialogSaleAccessor>();
        }
        // Each info label keeps its prefab text when its string table entry comes back null or
        // empty.
        string a = GUIHelper.ParseStringTable(1010503);
        if (!string.IsNullOrEmpty(a))
        {
            m_accessor.m_lblInfoMsg.text = a;
        }

        a = GUIHelper.ParseStringTable(1008011);
        if (!string.IsNullOrEmpty(a))
        {
            // Finds the first level from 0 to 19 whose TaxRevenue value is 0. For example, values
            // 5, 3 and 0 at levels 0 to 2 give vip = 2; if no level has 0, vip stays 0.
            int vip = 0;
            for (int i = 0; i < 20; i++)
            {
                if (VipPlusConfigManager.Instance().GetIntData(VipPlusConfig.Type.TaxRevenue, i) == 0)
                {
                    vip = i;
                    break;
                }
            }
            a = string.Format(a, vip);
            m_accessor.m_lblInfoMsg2.text = a;

            // The third label is only filled inside this branch, so it stays unchanged when the
            // second message is missing.
            uint tax = WorldParConfigManager.Instance().getParConfig(327).parValue;
            m_accessor.m_lblInfoMsg3.text = string.Format(GUIHelper.ParseStringTable(1008015), tax);
        }
        InitPressAddAndMinusEvent();
    }
    protected override void DestroyMenuProc()
    {
        m_buyBtnCollider = null;
        mBuyBtnActive = true;
        base.DestroyMenuProc();
    }
    void InitPressAddAndMinusEvent()
    {
        UIEventListener listener = UIEventListener.Get(m_accessor.m_colliders[0].gameObject);
        listener.onPress = AddPressEvent;

        listener = UIEventListener.Get(m_accessor.m_colliders[1].gameObject);
        listener.onPress = MinusPressEvent;

    }
    void AddPressEvent(GameObject go, bool isPress)
    {
        // A release sets Pressing to false, which ends any running repeat coroutine at its next
        // loop check.
        Pressing = isPress;
        add = true;
        if (isPress)
        {
            StartCoroutine(PressChangeCountValue());
        }
    }
    void MinusPressEvent(GameObject go, bool isPress)
    {
        Pressing = isPress;
        add = false;
        if (isPress)
        {
            StartCoroutine(PressChangeCountValue());
        }
    }
    /// <summary>
    /// After a 1 second hold, repeats the current add or subtract step every 0.1 seconds; a press
    /// released within the first second makes no step from this coroutine.
    /// </summary>
    IEnumerator PressChangeCountValue()
    {
        yield return new WaitForSeconds(1.0f);
        while (Pressing)
        {
            if (add)
            {
                AddBtnOnClick();
            }
            else
            {
                MinusBtnOnClick();
            }
            yield return new WaitForSeconds(0.1f);
        }
    }
    int CountValue
    {
        get
        {
            return curCost;
        }
        set
        {
            // Out-of-range values are ignored, so stepping past either end does nothing: with
            // allCount 5, CountValue++ at 5 leaves 5, and CountValue-- at 0 leaves 0.
            if (value >= 0 && value <= allCount)
            {
                curCost = value;
                CheckCount();
            }
        }
    }
    private void CreateBox(int _maxCount, UIItem item, System.Action<int, uint> onOk, System.Action onCancel = null)
    {
        if (item == null)
            return;
        Show();
        allCount = _maxCount;
        GUIHelper.FormatEquipView(m_accessor.icon, item, m_accessor.iconColorBG);
        int level = item.Level;
        string s = level > 0 ? "+" + level : string.Empty;
        m_accessor.itemName.text = item.GetItemName() + s;
        m_accessor.equipLevel.text = s;
        Color c;
        if (item.Cfg.type == (uint)UIItem.ItemType.ItEquipWeapon || item.Cfg.type == (uint)UIItem.ItemType.ItEquipArmor)
        {
            c = GUIHelper.GetQulityEquipColor((int)item.Cfg.quality);
        }
        else
        {
            c = Color.white;
        }
        this.OnOk = onOk;
        if (onCancel != null)
            this.OnCancel = onCancel;
        // Starts the count at 1; if the maximum is 0 the setter rejects this and the count keeps
        // whatever it held before.
        CountValue = 1;
        EventDelegate.Add(m_accessor.m_input.onChange, InputOnChange);

        // The confirm button stays disabled from here until InputOnChange sees a digits-only
        // price.
        GUIHelper.SetButtonActive(false, m_accessor.m_buyBtn.buttons[0]);
    }
    public void Create(int _maxCount, UIItem item, System.Action<int, uint> onOk, System.Action onCancel = null,bool autoClose = true)
    {
        if (item == null)
            return;
        bAutoClose = autoClose;

        CreateBox(_maxCount, item, onOk, onCancel);

        // Attaches press-to-show item details to the icon's parent, displayed under m_showRoot.
        PressShowItemInfo.Get(m_accessor.icon.transform.parent.gameObject, m_accessor.m_showRoot, item, m_accessor.icon.transform.parent.gameObject.GetComponent<Collider>(), 0);
    }

    public void SaleRestartUp(SaleItemData data)
    {
        // Disables the add, minus and max buttons so the count cannot change, then puts the stored
        // item price into the input.
        GUIHelper.SetButtonActive(false, m_accessor.m_AddBtn.GetComponents<UISprite>(), m_accessor.m_AddBtn.GetComponents<UILabel>(), m_accessor.m_AddBtn.GetComponent<BoxCollider>());
        GUIHelper.SetButtonActive(false, m_accessor.m_MinusBtn.GetComponents<UISprite>(), m_accessor.m_MinusBtn.GetComponents<UILabel>(), m_accessor.m_MinusBtn.GetComponent<BoxCollider>());
        GUIHelper.SetButtonActive(false, m_accessor.m_MaxBtn.GetComponents<UISprite>(), m_accessor.m_MaxBtn.GetComponents<UILabel>(), m_accessor.m_MaxBtn.GetComponent<BoxCollider>());
        m_accessor.m_input.value = data.itemPrice + "";                
    }

    void CheckCount()
    {
        // The buy button collider is cached on first use and cleared in DestroyMenuProc.
        if (m_buyBtnCollider == null)
            m_buyBtnCollider = m_accessor.m_buyBtn.GetComponent<Collider>();
        // Example: count 3 of 10 gives [FFECB4]3[-][FFC766]/10, so the count and the slash with
        // the maximum take different color tags.
        m_accessor.count.text = NormalColor + CountValue + "[-]" + YellowColor + "/" + allCount;
    }

    private void InputOnChange()
    {
        bool isok = false;
        try
        {
            // Requires one or more digits after trimming, so an empty or signed value keeps the
            // button disabled.
            Regex reg = new Regex("^\\d+$");
            if (reg.IsMatch(m_accessor.m_input.value.Trim()))
            {
                isok = true;
            }
        }
        catch (Exception e)
        {
            if (Logger.ms_bEnabled)  Logger.LogException(e);
        }
        GUIHelper.SetButtonActive(isok, m_accessor.m_buyBtn.buttons[0]);
    }

    void AddBtnOnClick()
    {
        CountValue++;
    }

    void MinusBtnOnClick()
    {
        CountValue--;
    }

    void MaxBtnOnClick()
    {
        CountValue = allCount;
    }

    private void BuyButtonOnClick()
    {
        int count = 0;
        if (onlyOne)
        {
            count = 1;
        }
        else
        {
            count = CountValue;
        }
        uint price;
        // The price is parsed from the raw input. A value that does not fit a uint skips OnOk, yet
        // the dialog still hides when bAutoClose is set.
        if (OnOk != null && uint.TryParse(m_accessor.m_input.value, out price))
            OnOk(count, price);

        if(bAutoClose)
            Hide();
    }

    private void BackBtnOnClick()
    {
        // OnCancel is only replaced when Create receives a non-null one, so an earlier callback
        // can run here.
        if (OnCancel != null)
            OnCancel();
        Hide();
    }
}
