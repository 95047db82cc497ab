using UnityEngine;

/// <summary>
/// The pet screen: its pages (main, training, soul, plunder, revenge) switch on the pet buttons'
/// event. Soul fragments are named by tier and letter: ids 0-2 are the low tier, 3-6 the middle,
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
        GUIGlobalEvent.Instance().OnClickPetUIBtn += ShowPage;
        ShowPage(EButtonType.Main);
    }

    protected override void DestroyMenuProc()
    {
        GUIGlobalEvent.Instance().OnClickPetUIBtn -= ShowPage;
        base.DestroyMenuProc();
    }

    private void ShowPage(EButtonType page)
    {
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
    /// The battle slots are filled from the first on, without gaps.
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
                maxIndex = Mathf.Max(maxIndex, pets[i].uiIndex);
            }
        }
        return maxIndex + 1 == placed;
    }
}
