using UnityEngine;

/// <summary>
/// A gem hole of the equipment on the forging page: locked or open, the gem type it takes, the gem
/// set in it; a gem of its type dropped on it asks its handler to inlay it.
/// </summary>
public class StrengthenGemSlot : ItemSlot
{
    public UISprite m_lockSprite;
    public UISprite m_typeSprite;

    public StrengthenGemHandler m_handler;
    public int m_slotIndex = -1;

    public bool IsUnLocked { get; private set; }
    public uint GemType { get; private set; }

    public override int SlotIndex
    {
        get { return m_slotIndex; }
    }

    /// <summary>
    /// hasGem keeps the item set on the slot before; without it the hole shows empty.
    /// </summary>
    public void SetSlot(bool unLocked, uint gemType, bool hasGem)
    {
        IsUnLocked = unLocked;
        GemType = gemType;
        if (!hasGem)
        {
            m_item = null;
        }
        m_lockSprite.enabled = !unLocked;
        m_typeSprite.enabled = unLocked && !hasGem;
    }

    /// <summary>
    /// Marks the hole a selected gem would go into.
    /// </summary>
    public void PlayIsMineVFX()
    {
        GUIHelper.PlayVFXByName("ui_flash07", transform, new Vector3(100f, 100f, 100f), Vector3.zero, 1f);
    }

    public bool Fits(UIItem gem)
    {
        return IsUnLocked && gem != null && gem.Cfg != null && gem.Cfg.sub_type == GemType;
    }

    protected override DragItemBase Replace(DragItemBase item)
    {
        UIItem gem = item as UIItem;
        if (m_handler != null)
        {
            m_handler.InlayGem(m_slotIndex, gem);
        }
        return RealItem;
    }

    protected override bool CanReplace(DragItemBase item)
    {
        return Fits(item as UIItem);
    }
}
