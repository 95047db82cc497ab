using UnityEngine;

/// <summary>
/// The pet screen: its pages (main, training, soul, plunder, revenge) switch on the pet buttons'
/// event, which the page buttons raise. A card's tap opens its pet's training, where a soul button
/// trains it; a card's battle button or a pet dropped on a battle slot puts it into battle.
/// Soul fragments are named by tier and letter: ids 0-2 are the low tier, 3-6 the middle,
/// 7 and up the high tier.
/// </summary>
public class PetUI : UILogicBase<PetUI>
{
    public enum EButtonType
    {
        Main,
        Train,
        Soul,
        Rob,
        Revenge,
    }

    private static readonly int[] SOUL_TIER_START = { 0, 3, 7 };

    public PetAccessor m_accessor;

    // The main page's pet cards, one a pet (by uiIndex), and the revenge page's rows.
    private PetInfoElement[] m_petElements;
    private UIVisitor[] m_revengeRows;
    private PetEquipSlotHandler m_slotHandler;
    // The pet the training page trains.
    private DragonData m_trainPet;

    protected override GUIMenuConfig.E_UINameType MyMenuType
    {
        get { return GUIMenuConfig.E_UINameType.MenuPet; }
    }

    protected override bool GameCameraMark
    {
        get { return true; }
    }

    /// <summary>
    /// Tier names, by E_DragonSoulType.
    /// </summary>
    public static string[] soulNames
    {
        get
        {
            return new string[]
            {
                GUIHelper.ParseStringTable(1050861),
                GUIHelper.ParseStringTable(1050638),
                GUIHelper.ParseStringTable(1050639),
            };
        }
    }

    /// <summary>
    /// The fragment's letter within its tier, e.g. id 4 is the middle tier's "B".
    /// </summary>
    public static string GetNumSpriteName(E_DragonSoulType type, int soulFragmentId)
    {
        int offset = soulFragmentId - SOUL_TIER_START[(int)type];
        return ((char)('A' + Mathf.Max(offset, 0))).ToString();
    }

    public static string GetSoulChipSprite(E_DragonSoulType type)
    {
        return "longhunsuipian" + ((int)type + 1);
    }

    protected override void InitMenuProc()
    {
        base.InitMenuProc();
        if (uiCtrlObj != null)
        {
            m_accessor = uiCtrlObj.GetComponent<PetAccessor>();
        }
        m_petElements = m_accessor.m_root_petMain.GetComponentsInChildren<PetInfoElement>(true);
        for (int i = 0; i < m_petElements.Length; i++)
        {
            m_petElements[i].evolutionBtnOnClick = OnPetCardButton;
            m_petElements[i].activeBattleOnClick = OnPetCardBattle;
            m_petElements[i].onClickEvent = OnPetCardClick;
            GUIHelper.ShowActive(m_petElements[i].transform, false);
        }
        m_revengeRows = m_accessor.m_root_pet_revenge.GetComponentsInChildren<UIVisitor>(true);
        // The battle slots, and the hidden slot that a pet dragged from its card comes from.
        m_slotHandler = new PetEquipSlotHandler();
        for (int i = 0; i < m_accessor.m_petEquipSlots.Length; i++)
        {
            m_slotHandler.AddEquipSlot((E_PetEquipSlotType)(i + 1), m_accessor.m_petEquipSlots[i]);
        }
        m_slotHandler.AddEquipSlot(E_PetEquipSlotType.Virtual, PetInfoElement.SVirtualPetSlot);
        m_slotHandler.OnChangeAction = OnBattleSlotChange;
        m_slotHandler.OnTakeDownPetEvent = OnTakeDownPet;
        GUIGlobalEvent ge = GUIGlobalEvent.Instance();
        ge.OnClickPetUIBtn += ShowPage;
        ge.OnRefreshDragonMainInfo += ShowPet;
        ge.OnPetLevelUpRst += ShowPet;
        ge.OnRefreshDragonTrain += ShowTrain;
        ge.OnRefreshDragonSoul += ShowSouls;
        ge.OnRefreshPetBattleSlot += ShowBattleSlots;
        ge.OnInitPetRevengeList += ShowRevengeList;
        ShowPage(EButtonType.Main);
    }

    protected override void DestroyMenuProc()
    {
        GUIGlobalEvent ge = GUIGlobalEvent.Instance();
        ge.OnClickPetUIBtn -= ShowPage;
        ge.OnRefreshDragonMainInfo -= ShowPet;
        ge.OnPetLevelUpRst -= ShowPet;
        ge.OnRefreshDragonTrain -= ShowTrain;
        ge.OnRefreshDragonSoul -= ShowSouls;
        ge.OnRefreshPetBattleSlot -= ShowBattleSlots;
        ge.OnInitPetRevengeList -= ShowRevengeList;
        PetInfoElement.DestroyVirtualPetSlot();
        base.DestroyMenuProc();
    }

    /// <summary>
    /// A pet's card shows it (null: the manager only closes the detail view).
    /// </summary>
    private void ShowPet(DragonData data)
    {
        if (data == null || data.uiIndex < 0 || data.uiIndex >= m_petElements.Length)
        {
            return;
        }
        GUIHelper.ShowActive(m_petElements[data.uiIndex].transform, true);
        m_petElements[data.uiIndex].SetInfo(data);
        if (m_trainPet != null && m_trainPet.uiIndex == data.uiIndex)
        {
            ShowTrain(data, null);
        }
    }

    /// <summary>
    /// The training page: the pet's name and level.
    /// </summary>
    private void ShowTrain(DragonData data, DragonData next)
    {
        m_trainPet = data;
        m_accessor.m_mypetVisitor.labels[0].text = data.GetPetName();
        m_accessor.m_mypetVisitor.labels[1].text = data.GetLevelStr();
    }

    /// <summary>
    /// The souls of each tier that training spends.
    /// </summary>
    private void ShowSouls(int[] counts)
    {
        for (int i = 0; i < counts.Length && i < m_accessor.m_dragonSoulLabels.Length; i++)
        {
            m_accessor.m_dragonSoulLabels[i].text = soulNames[i] + " x" + counts[i];
        }
    }

    /// <summary>
    /// A tap on a card opens its pet's training.
    /// </summary>
    private void OnPetCardClick(PetInfoElement card)
    {
        if (card.PetData == null)
        {
            return;
        }
        ShowTrain(card.PetData, null);
        GUIGlobalEvent.Instance().ClickPetUIBtn(EButtonType.Train);
    }

    /// <summary>
    /// A locked card's button activates the pet, an active one's evolves it.
    /// </summary>
    private void OnPetCardButton(PetInfoElement card)
    {
        if (card.GetLock())
        {
            GUIGlobalEventHandler.Instance().RequestUnLockDragon(card.PetData);
        }
        else
        {
            GUIGlobalEventHandler.Instance().PetEvolutionRequest(card.PetData);
        }
    }

    private void OnPetCardBattle(PetInfoElement card)
    {
        GUIGlobalEventHandler.Instance().RequestActiveBattle(card.PetData);
    }

    /// <summary>
    /// A pet dropped on a battle slot: the slots as they now stand go to the manager.
    /// </summary>
    private void OnBattleSlotChange(PetEquipSlot dropped, PetEquipSlot from)
    {
        GUIGlobalEventHandler.Instance().RefreshLastPetEquipDatas(m_slotHandler.GetBattleList());
    }

    /// <summary>
    /// A pet taken down from its slot leaves the battle.
    /// </summary>
    private void OnTakeDownPet(E_PetEquipSlotType slot)
    {
        m_slotHandler.GetSlot(slot).m_item = null;
        GUIGlobalEventHandler.Instance().RefreshLastPetEquipDatas(m_slotHandler.GetBattleList());
    }

    /// <summary>
    /// The training page's soul buttons, one a tier: a soul trains the pet.
    /// </summary>
    private void LowSoulBtnOnClick(GameObject go)
    {
        TrainWithSoul(E_DragonSoulType.Unkown);
    }

    private void MiddleSoulBtnOnClick(GameObject go)
    {
        TrainWithSoul(E_DragonSoulType.Middle);
    }

    private void HighSoulBtnOnClick(GameObject go)
    {
        TrainWithSoul(E_DragonSoulType.High);
    }

    private void TrainWithSoul(E_DragonSoulType type)
    {
        if (m_trainPet != null)
        {
            GUIGlobalEventHandler.Instance().PetLevelUpRequest(m_trainPet, type);
        }
    }

    /// <summary>
    /// The page buttons.
    /// </summary>
    private void MainBtnOnClick(GameObject go)
    {
        GUIGlobalEvent.Instance().ClickPetUIBtn(EButtonType.Main);
    }

    private void TrainBtnOnClick(GameObject go)
    {
        GUIGlobalEvent.Instance().ClickPetUIBtn(EButtonType.Train);
    }

    private void SoulBtnOnClick(GameObject go)
    {
        GUIGlobalEvent.Instance().ClickPetUIBtn(EButtonType.Soul);
    }

    private void RevengeBtnOnClick(GameObject go)
    {
        GUIGlobalEvent.Instance().ClickPetUIBtn(EButtonType.Revenge);
    }

    /// <summary>
    /// The battle slots hold the fighting pets; the cards show which pets fight.
    /// </summary>
    private void ShowBattleSlots(PetEquipItem[] items)
    {
        for (int i = 0; i < m_accessor.m_petEquipSlots.Length; i++)
        {
            m_accessor.m_petEquipSlots[i].m_item = items != null && i < items.Length ? items[i] : null;
        }
        for (int i = 0; i < m_petElements.Length; i++)
        {
            if (m_petElements[i].PetData != null)
            {
                m_petElements[i].BattleActive = m_petElements[i].PetData.battleActive;
            }
        }
    }

    /// <summary>
    /// One row a role that robbed the player: its name, level and the fragment it took.
    /// </summary>
    private void ShowRevengeList(System.Collections.Generic.List<PetRevengeData> list)
    {
        for (int i = 0; i < m_revengeRows.Length; i++)
        {
            bool show = i < list.Count;
            GUIHelper.ShowActive(m_revengeRows[i].transform, show);
            if (show)
            {
                m_revengeRows[i].labels[0].text = list[i].targetName;
                m_revengeRows[i].labels[1].text = "Lv." + list[i].level;
                m_revengeRows[i].labels[2].text = soulNames[(int)list[i].soulType] + list[i].alphaNum + " x" + list[i].soulNum;
            }
        }
    }

    private void ShowPage(EButtonType page)
    {
        GUIGlobalEventHandler.Instance().NoticeLogicPetMenuChange(page);
        GUIHelper.ShowActive(m_accessor.m_root_petMain, page == EButtonType.Main);
        GUIHelper.ShowActive(m_accessor.m_evolutionRoot, page == EButtonType.Train);
        GUIHelper.ShowActive(m_accessor.m_root_dragonSoul, page == EButtonType.Soul);
        GUIHelper.ShowActive(m_accessor.m_root_robSoul, page == EButtonType.Rob);
        GUIHelper.ShowActive(m_accessor.m_root_pet_revenge, page == EButtonType.Revenge);
    }

    /// <summary>
    /// A pet the player has but that sits in no battle slot.
    /// </summary>
    public bool HasActivePetNotEquip()
    {
        PetOneData[] pets = PetManager.Instance().PetOneDataList;
        if (pets == null)
        {
            return false;
        }
        for (int i = 0; i < pets.Length; i++)
        {
            if (pets[i] != null && pets[i].uiIndex < 0)
            {
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// The battle slots (the list's places) are filled from the first on, without gaps.
    /// </summary>
    public bool IsEquipSlotOrder()
    {
        PetOneData[] pets = PetManager.Instance().PetOneDataList;
        if (pets == null)
        {
            return true;
        }
        int placed = 0;
        int maxIndex = -1;
        for (int i = 0; i < pets.Length; i++)
        {
            if (pets[i] != null && pets[i].uiIndex >= 0)
            {
                placed++;
                maxIndex = Mathf.Max(maxIndex, i);
            }
        }
        return maxIndex + 1 == placed;
    }
}
