/*
 * An equipment body slot that accepts dragged items and asks the player to confirm before an
 * unbound item is equipped. It also keeps its icon, enhance-level label and line effect in step
 * with the item it holds. Replace and CanReplace forward to the GUIEquipmentHandler in
 * m_EquipmentHander, passing this slot's type. OnDrop and Drop share one confirmation flow driven
 * by the ignore and revert flags, and they re-enter themselves from the dialog callbacks.
 * SlotUpdate refreshes visuals only when the level or the item changes, and empty necklace and
 * ring slots show a hint when pressed.
 */
using UnityEngine;
using System;

public class GUIEquipmentSlot : ItemSlot
{
    /// <summary>
    /// With no handler, Replace returns null and CanReplace refuses every item.
    /// </summary>
    public GUIEquipmentHandler m_EquipmentHander = null;

    public E_UI_ITEMS_EQUIP m_EquipmentSlotType;
    public UILabel m_level;// for enhance level
    public UISprite m_SlotBG;
    public GameObject m_lineAnim;

    protected override DragItemBase Replace(DragItemBase item)
    {
        return m_EquipmentHander != null ? m_EquipmentHander.Replace(m_EquipmentSlotType, item as UIItem) : null;
    }
    /// <summary>
    /// The cancel branch of the bind dialog sets this flag; the next CanReplace call clears it and
    /// refuses that once.
    /// </summary>
    private bool revert = false;
    protected override bool CanReplace(DragItemBase item)
    {
        if(revert)
        {
            revert = false;
            return false;
        }
        return m_EquipmentHander != null ? m_EquipmentHander.CanReplace(m_EquipmentSlotType, item as UIItem) : false;
    }

    /// <summary>
    /// True while a bind confirmation is pending, so the re-issued OnDrop or Drop skips the dialog
    /// and goes on to the base drop.
    /// </summary>
    private bool ignore = false;
    protected override bool OnDrop(GameObject go)
    {//和背包的装备拖到身体上
        // The source item comes from the shared static last-pressed slot. A press on a
        // GUIItemBKGSlot clears that slot, so drops started there stop here.
        if (GUIDragSlotBase.s_lastGUIItemSlot == null)
        {
            return false;
        }

        DragItemBase item = GUIDragSlotBase.s_lastGUIItemSlot.m_item;
        UIItem uiitem = item as UIItem;
        if (uiitem == null || uiitem.Cfg.type > (uint)E_ITEM_MAINTYPE.EQUIP || uiitem.Cfg.type == (uint)E_ITEM_MAINTYPE.INVALID)
        {
            return false;
        }
        // Uses the current player's job and level, not the values stored in the handler.
        if (!uiitem.JobCanEquip(MyPlayerInfo.Instance().JobType, MyPlayerInfo.Instance().Level, true))
        {
            return false;
        }
        // For an unbound item outside a guide, and unless the player chose to ignore this message,
        // the drop pauses: ignore is set, the dialog opens and false is returned. OK re-runs
        // OnDrop with ignore already true, so it reaches base.OnDrop. Cancel sets revert first, so
        // the next CanReplace refuses.
        if (item != null && !((UIItem)item).IsBind && !TSingleton<GuideHandler>.Instance().InGuide &&
            !MSGBoxUI.IsIgnore(E_CLI_STREN_MSG.WILL_BIND.ToString()) && !ignore)
        {
            ignore = true;
            Helper.ShowOpMsgWithOkAndCancelIgnore(1004018, () =>
            {
                OnDrop(go);
            }, () =>
            {
                revert = true;
                OnDrop(go);
            }, E_CLI_STREN_MSG.WILL_BIND.ToString(), null);
            return false;
        }
        // Cleared here so that the next separate drop asks again.
        ignore = false;
        return base.OnDrop(go);

    }

    /// <summary>
    /// Runs the same checks and confirmation flow as OnDrop, but takes the source item from the
    /// given slot instead of the static last slot.
    /// </summary>
    public override bool Drop(GUIDragSlotBase _dropSlot)
    {
        if (_dropSlot == null)
        {
            return false;
        }

        DragItemBase item = _dropSlot.m_item;
        UIItem uiitem = item as UIItem;
        if (uiitem == null || uiitem.Cfg.type > (uint)E_ITEM_MAINTYPE.EQUIP || uiitem.Cfg.type == (uint)E_ITEM_MAINTYPE.INVALID)
        {
            return false;
        }
        if (!uiitem.JobCanEquip(MyPlayerInfo.Instance().JobType, MyPlayerInfo.Instance().Level, true))
        {
            return false;
        }
        if (item != null && !((UIItem)item).IsBind && !TSingleton<GuideHandler>.Instance().InGuide &&
            !MSGBoxUI.IsIgnore(E_CLI_STREN_MSG.WILL_BIND.ToString()) && !ignore)
        {
            ignore = true;
            Helper.ShowOpMsgWithOkAndCancelIgnore(1004018, () =>
            {
                Drop(_dropSlot);
            }, () =>
            {
                revert = true;
                Drop(_dropSlot);
            }, E_CLI_STREN_MSG.WILL_BIND.ToString(), null);
            return false;
        }
        ignore = false;
        return base.Drop(_dropSlot);
    }

    protected override void OnSlotUpdate()
    {
        if (RealItem != null)
        {
            // The EQUIP region and the slot-type index mark the item as worn from this slot.
            RealItem.itemRegion = E_ITEMOP_REGION_CSharp.EQUIP;
            RealItem.Index = (int)m_EquipmentSlotType;
        }
        if (m_SlotBG != null)
        {
            // The slot background shows only while something is worn.
            m_SlotBG.enabled = RealItem != null;
        }
        base.OnSlotUpdate();
    }

    /// <summary>
    /// -1 means the label was never set. The first update therefore always writes it: with an item
    /// whose level isn't -1 the level differs, and when the slot is empty 0 differs from -1, which
    /// clears the label.
    /// </summary>
    private int lastLevel = -1;
    protected override void SlotUpdate()
    {
        if (m_level != null)
        {
            if (RealItem != null)
            {
                // The label and line effect refresh only when the level changes, for example after
                // enhancement from 3 to 4, not on every update.
                if (RealItem.Level != lastLevel)
                {
                    m_level.text = RealItem.GetLevelString();
                    lastLevel = RealItem.Level;
                    HandleVFXLine(true);
                }
            }
            else
            {
                // 0 marks the cleared empty state, so the label and effect reset once rather than
                // on every update.
                if (0 != lastLevel)
                {
                    lastLevel = 0;
                    m_level.text = string.Empty;
                    HandleVFXLine(false);
                }
            }
        }

        // Item changes are detected by reference against m_lastItem; OnSlotUpdate and the icon
        // refresh run only then.
        if (m_item != m_lastItem)
        {
            m_lastItem = m_item;
            OnSlotUpdate();

            if (m_Icon != null)
            {
                if (m_item == null || m_item.IconAtlas == null)
                {
                    m_Icon.enabled = false;
                }
                else
                {
                    m_Icon.enabled = true;
                    m_Icon.atlas = m_item.IconAtlas;
                    m_Icon.spriteName = m_item.IconName;
                    // Cloth icons are tilted 16 degrees about z and sized 50 by 80 instead of
                    // taking their native pixel size.
                    if (RealItem.Cfg.type == (int)E_ITEM_MAINTYPE.CLOTH)
                    {//时装特殊处理
                        Quaternion quaternion = new Quaternion();
                        quaternion.eulerAngles = new Vector3(0f, 0f, 16f);
                        m_Icon.transform.localRotation = quaternion;
                        m_Icon.width = 50;
                        m_Icon.height = 80;
                    }
                    else
                    {
                        m_Icon.MakePixelPerfect();
                    }
                }
            }
        }
    }

    //装备线特效GameObject
    private void HandleVFXLine(bool show)
    {
        // The effect object is created on first need and then only toggled. An item type that
        // GUIHelper.IsEquip rejects leaves the effect in its current state.
        if (show && RealItem != null)
        {
            if (GUIHelper.IsEquip(RealItem.Cfg.type))
            {
                if (RealItem.HasLineVFX)
                {
                    if (m_lineAnim == null)
                    {
                        CreateLineAnim();
                    }
                    // Checked again because CreateLineAnim leaves it null for the None and Size
                    // slot types.
                    if (m_lineAnim != null)
                    {
                        m_lineAnim.SetActive(true);
                        RealItem.SetLineVFXGo(m_lineAnim);
                    }
                }
                else
                {
                    if (m_lineAnim != null)
                    {
                        m_lineAnim.SetActive(false);
                    }
                }
            }
        }
        else
        {
            if (m_lineAnim != null)
            {
                m_lineAnim.SetActive(false);
            }
        }
    }
    private void CreateLineAnim()
    {
        if (RealItem != null)
        {
            if (m_EquipmentSlotType == E_UI_ITEMS_EQUIP.None || m_EquipmentSlotType == E_UI_ITEMS_EQUIP.Size)
            {
                return;
            }
            m_lineAnim = RealItem.GetLineVFXGo(transform);
            if (m_EquipmentSlotType == E_UI_ITEMS_EQUIP.Clothes)
            {
                // Only clothes and the three accessory slots get a special scale; other slot types
                // keep the scale the object was created with.
                m_lineAnim.transform.localScale = GUIHelper.m_lineVFXRectScale;
            }
            else if (m_EquipmentSlotType == E_UI_ITEMS_EQUIP.Necklace ||
                     m_EquipmentSlotType == E_UI_ITEMS_EQUIP.RingLeft ||
                     m_EquipmentSlotType == E_UI_ITEMS_EQUIP.RingRight)
            {
                m_lineAnim.transform.localScale = GUIHelper.m_lineVFXAccessorScale;
            }
        }
    }
    public override int SlotIndex
    {
        get
        {
            return (int)m_EquipmentSlotType;
        }
    }

    public void InitPressEvent()
    {
        // Only necklace and ring slots get the empty-slot press hint.
        if (m_EquipmentSlotType == E_UI_ITEMS_EQUIP.Necklace ||
            m_EquipmentSlotType == E_UI_ITEMS_EQUIP.RingLeft ||
            m_EquipmentSlotType == E_UI_ITEMS_EQUIP.RingRight)
        {
            var press = PressHint.Get(this.gameObject, PressUpEvent, PressDownEvent);
            UIEventListener.Get(this.gameObject).onPress += (go, isPress) =>
            {
                // The hint reacts only while the slot is empty and no drag is in progress.
                if (RealItem == null && GUIDragSlotBase.s_DragItem == null)
                {
                    press.OnPressEvent(go, isPress);
                }
            };
        }
    }
    /// <summary>
    /// Shared across all equipment slots, so that with several touches only one slot drives the
    /// hint at a time.
    /// </summary>
    private static GUIEquipmentSlot s_CurPressEquipSlot = null;
    private bool ispressing = false;
    private void PressDownEvent()
    {
        // for touch scrren
        if (s_CurPressEquipSlot != null && s_CurPressEquipSlot != this)
        {
            return;
        }

        // Blocks repeat presses until the hint box ends and OnHintBoxEnd clears the flag.
        if (ispressing)
        {
            return;
        }
        ispressing = true;
        s_CurPressEquipSlot = this;
        if (RealItem == null)
        {
            int msgid = 1001009;
            string str = GUIHelper.ParseStringTable(msgid);
            if (str != null)
            {
                GUISFXHelper.PlaySFX(E_SfxType.Button_Common);
                ComponentSingleton<HintBoxUI>.Ins.CreateHintBox(str);
            }
            else
            {
                if (Logger.ms_bEnabled)
                {
                    Logger.LogWarning("Failed to find OpFeedback String by ID:" + msgid);
                }
                // When the text lookup fails, a box with the raw message id is shown instead.
                ComponentSingleton<HintBoxUI>.Ins.CreateHintBox("Result:" + msgid.ToString(),true);
            }
            ComponentSingleton<HintBoxUI>.Ins.OnHintBoxEnd = () =>
            {
                ispressing = false;
            };
        }
    }
    private void PressUpEvent()
    {
        if (RealItem == null)
        {
            if (!ispressing)
            {
                return;
            }
            //for touch screen
            if (s_CurPressEquipSlot != null && s_CurPressEquipSlot != this)
            {
                return;
            }
            // Releasing frees the shared slot and fades the hint out early instead of waiting for
            // it to end.
            s_CurPressEquipSlot = null;
            ComponentSingleton<HintBoxUI>.Ins.FadeOutManual();
        }
    }
}
