using System;
using UnityEngine;
using Xunit;

public class PetTests
{
    const string Pet = "UI Root/MenuPet/";
    const string Card0 = Pet + "m_root_petMain/PetInfoElement0";
    const string Card1 = Pet + "m_root_petMain/PetInfoElement1";

    static string Label(string path)
    {
        GameObject go = PlayerHost.Find(path);
        return go != null ? go.GetComponent<UILabel>().text : null;
    }

    /// <summary>A new role in the city, its pet screen open from the hero icon's frame.</summary>
    static PlayerGame OpenPets(string prefix)
    {
        PlayerGame g = new PlayerGame(prefix);
        g.ToCity("Pet" + Guid.NewGuid().ToString("N").Substring(0, 4));
        g.Run("click UI Root/MenuMainUI/HeroIconBtn", "wait 60", "click UI Root/MenuCommon/m_ButtonEx/Common_01");
        g.WaitFor(() => Label(Card0 + "/m_viewName") == "Little Dragon", "the pet cards");
        return g;
    }

    // The card's button activates the pet; a tap on the card opens its training, where a
    // soul trains it to the next level; the card's battle button puts it into the first battle
    // slot; the card's button evolves it; the revenge page button opens the revenge page.
    [Fact]
    public void PetIsActivatedTrainedSentToBattleEvolvedAndRevengeOpens()
    {
        using (PlayerGame g = OpenPets("pet-test-"))
        {
            Assert.Equal("0/5", Label(Card0 + "/m_LockCost"));
            g.Run("click " + Card0 + "/m_evolutionBtn");
            g.WaitFor(() => Label(Card0 + "/m_viewLevel") == "Lv.1", "the activated pet");

            g.Run("click " + Card0, "wait 5");
            Assert.True(PlayerHost.Find(Pet + "m_evolutionRoot") != null);
            Assert.Null(PlayerHost.Find(Card0));
            Assert.Equal("Little Dragon", Label(Pet + "m_mypetVisitor/labels0"));
            g.Run("click " + Pet + "m_evolutionRoot/LowSoulBtn");
            g.WaitFor(() => Label(Pet + "m_mypetVisitor/labels1") == "Lv.2", "the trained pet");
            Assert.EndsWith(" x2", Label(Pet + "m_dragonSoulLabels0"));

            g.Run("click " + Pet + "MainBtn", "wait 5", "click " + Card0 + "/m_UnLockRoot/BattleBtn");
            g.WaitFor(() => Label(Pet + "m_petEquipSlots0/m_petLevel") == "Lv.2", "the pet in the first battle slot");
            Assert.True(PlayerHost.Find(Card0).GetComponent<PetInfoElement>().m_lblBattleActive.enabled);

            g.Run("click " + Card0 + "/m_evolutionBtn");
            g.WaitFor(() => Label(Card0 + "/m_lblRank") == "+1", "the evolved pet");

            g.Run("click " + Pet + "RevengeBtn", "wait 30");
            Assert.NotNull(PlayerHost.Find(Pet + "m_root_pet_revenge"));
            Assert.Null(PlayerHost.Find(Pet + "m_root_petMain"));
        }
    }

    // The second pet alone in battle, in the first slot: the back button leaves the pet screen.
    [Fact]
    public void PetAloneInTheFirstSlotLeaves()
    {
        using (PlayerGame g = OpenPets("pet-back-test-"))
        {
            g.Run("click " + Card1 + "/m_evolutionBtn");
            g.WaitFor(() => Label(Card1 + "/m_viewLevel") == "Lv.1", "the second pet activated");
            g.Run("click " + Card1 + "/m_UnLockRoot/BattleBtn");
            g.WaitFor(() => PlayerHost.Find(Pet + "m_petEquipSlots0").GetComponent<PetEquipSlot>().RealItem != null, "the pet in the first slot");
            g.Run("click UI Root/MenuCommon/BackIconBtn", "wait 30");
            Assert.DoesNotContain("screen UI Root/MenuPet", g.Show());
        }
    }

    // Two pets in battle change places when one is dragged onto the other's slot; training past
    // the last level of the pet table and a second evolution past the evolution table are refused
    // with the client's text for it.
    [Fact]
    public void DroppedPetChangesPlacesAndTopsAreRefused()
    {
        using (PlayerGame g = OpenPets("pet-drop-test-"))
        {
            g.Run("click " + Card0 + "/m_evolutionBtn", "wait 30", "click " + Card1 + "/m_evolutionBtn");
            g.WaitFor(() => Label(Card1 + "/m_viewLevel") == "Lv.1", "the second pet activated");
            g.Run("click " + Card0 + "/m_UnLockRoot/BattleBtn", "wait 30", "click " + Card1 + "/m_UnLockRoot/BattleBtn");
            g.WaitFor(() => PlayerHost.Find(Pet + "m_petEquipSlots1").GetComponent<PetEquipSlot>().RealItem != null, "both pets in battle");
            Assert.Equal("Little Dragon", PetManager.Instance().ActivePet.cfg.name);

            g.Run("drag " + Pet + "m_petEquipSlots0 " + Pet + "m_petEquipSlots1", "wait 30");
            Assert.Equal("Frost Dragon", PlayerHost.Find(Pet + "m_petEquipSlots0").GetComponent<PetEquipSlot>().RealItem.cfg.name);
            Assert.Equal("Little Dragon", PlayerHost.Find(Pet + "m_petEquipSlots1").GetComponent<PetEquipSlot>().RealItem.cfg.name);
            Assert.Equal("Frost Dragon", PetManager.Instance().ActivePet.cfg.name);

            g.Run("click " + Card0, "wait 5", "click " + Pet + "m_evolutionRoot/LowSoulBtn");
            g.WaitFor(() => Label(Pet + "m_mypetVisitor/labels1") == "Lv.2", "the trained pet");
            g.Run("click " + Pet + "m_evolutionRoot/LowSoulBtn", "wait 30");
            Assert.Equal("Lv.2", Label(Pet + "m_mypetVisitor/labels1"));
            Assert.Contains("UI Root/MenuMSGBox/m_MsgLabel: The pet is at its highest level.", g.Show());
            g.Run("click UI Root/MenuMSGBox/m_OkBtn");
            Assert.EndsWith(" x2", Label(Pet + "m_dragonSoulLabels0"));

            g.Run("click " + Pet + "MainBtn", "wait 5", "click " + Card0 + "/m_evolutionBtn");
            g.WaitFor(() => Label(Card0 + "/m_lblRank") == "+1", "the evolved pet");
            g.Run("click " + Card0 + "/m_evolutionBtn");
            g.WaitFor(() => g.Show().Contains("UI Root/MenuHintBox/m_MSGLabel: The pet is at its highest level."), "the refusal");
            Assert.Equal("+1", Label(Card0 + "/m_lblRank"));
        }
    }
}
