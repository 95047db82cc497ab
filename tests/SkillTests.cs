using System;
using UnityEngine;
using Xunit;

public class SkillTests
{
    const string Skill = "UI Root/MenuSkill/";

    static string Label(string path)
    {
        GameObject go = PlayerHost.Find(path);
        return go != null ? go.GetComponent<UILabel>().text : null;
    }

    static string SlotBackground(int slot)
    {
        return ComponentSingleton<SkillUI>.Ins.m_accessor.m_equipSkillBg[slot].spriteName;
    }

    // A level 3 role (the experience from the GM console) has three points; the skill page
    // lists the warrior's skills and the points the server gives; the passive tab shows a tap on
    // the warrior's passive skill, Iron Skin, and its upgrade button learns it for a point; a click
    // chooses Whirlwind, the upgrade button spends the other points on it (after its confirmation;
    // the second names it by its level 2 row, 40003), and a drag puts it into the first skill slot,
    // as the server's replies say. Then, with no point left, the upgrade sends nothing; the
    // upgraded skill dragged from its slot to another changes slots, and dragged back onto the
    // skill list comes off.
    [Fact]
    public void SkillIsUpgradedAndPutIntoASlot()
    {
        using (PlayerGame g = new PlayerGame("skill-test-"))
        {
            g.ToCity("Skill" + Guid.NewGuid().ToString("N").Substring(0, 4));
            g.Run("gm @makeitem 65530 500 0", "wait 30");
            g.Run("click UI Root/MenuMainUI/HeroIconBtn", "wait 30", "click UI Root/MenuCommon/m_ButtonEx/Common_02");
            g.WaitFor(() => Label(Skill + "PlayerSkillPoint") == "3", "the skill page");
            g.Run("click " + Skill + "PassiveBtn", "click " + Skill + "PassiveSkill1Btn", "wait 10");
            Assert.Equal("Iron Skin", Label(Skill + "m_lblPsiName"));
            Assert.Equal("Level 0", Label(Skill + "PassiveSkill1Btn/labels0"));
            g.Run("click " + Skill + "PassiveSkillUpdateBtn");
            g.WaitFor(() => Label(Skill + "PlayerSkillPoint") == "2", "Iron Skin learnt");
            Assert.Equal("Level 1", Label(Skill + "PassiveSkill1Btn/labels0"));
            g.Run("click " + Skill + "ActiveBtn");
            g.Run("click " + Skill + "ActiveGroupTransform/Skill1", "wait 10");
            Assert.Equal("Whirlwind", Label(Skill + "m_lblAsiName"));
            g.Run("click " + Skill + "ActiveSkillUpdateBtn", "wait 10", "click UI Root/MenuMSGBox/Ok");
            g.WaitFor(() => Label(Skill + "PlayerSkillPoint") == "1", "the upgrade");
            g.Run("click " + Skill + "ActiveSkillUpdateBtn", "wait 10", "click UI Root/MenuMSGBox/Ok");
            g.WaitFor(() => Label(Skill + "PlayerSkillPoint") == "0", "the second upgrade");
            Assert.Equal(2, SkillManager.Instance().skillList[1].skillPoint);

            g.Run("drag " + Skill + "ActiveGroupTransform/Skill1 " + Skill + "UseSkillTransform/Slot0");
            g.WaitFor(() => SkillManager.Instance().EquipedSkills[0] == 40003u, "Whirlwind in slot 0");
            g.Wait(30);
            Assert.Equal("jinenengdi2", SlotBackground(0));
            Assert.Same(SkillManager.Instance().skillList[1], ComponentSingleton<SkillUI>.Ins.m_SkillEquipHandler.GetSkillInfo(0));

            g.Run("click " + Skill + "ActiveSkillUpdateBtn", "wait 30");
            Assert.Equal("0", Label(Skill + "PlayerSkillPoint"));
            Assert.Equal(2, SkillManager.Instance().skillList[1].skillPoint);

            g.Run("drag " + Skill + "UseSkillTransform/Slot0 " + Skill + "UseSkillTransform/Slot2");
            g.WaitFor(() => SkillManager.Instance().EquipedSkills[2] == 40003u, "Whirlwind in slot 2");
            Assert.Equal(0u, SkillManager.Instance().EquipedSkills[0]);
            g.Wait(30);
            Assert.Equal("jinengdi", SlotBackground(0));
            Assert.Equal("jinenengdi2", SlotBackground(2));

            g.Run("drag " + Skill + "UseSkillTransform/Slot2 " + Skill + "ActiveGroupTransform/Skill0");
            g.WaitFor(() => SkillManager.Instance().EquipedSkills[2] == 0u, "Whirlwind off");
            Assert.Equal("jinengdi", SlotBackground(2));
            Assert.Null(ComponentSingleton<SkillUI>.Ins.m_SkillEquipHandler.GetSkillInfo(2));

            // The reset button with no reset scroll offers to buy one from the mall.
            g.Run("click " + Skill + "ClearPointBtn", "wait 10");
            Assert.Contains("UI Root/MenuMSGBox/m_MsgLabel: Buy 1 Reset Scroll to reset the skill points?\n", g.Show());
        }
    }

    // Page 2, bought for 100 blue crystals, left for page 1 and chosen again switches with no
    // second price; a reset takes the one Reset Scroll, so the next press offers to buy one.
    [Fact]
    public void OpenedPage2IsEnteredAgainAndTheResetUsesUpTheScroll()
    {
        using (PlayerGame g = new PlayerGame("skill-test-"))
        {
            g.ToCity("Page" + Guid.NewGuid().ToString("N").Substring(0, 4));
            g.Run("gm @makeitem 65530 500 0", "wait 10", "gm @makeitem 65534 150 0", "wait 10", "gm @makeitem 135 1 5", "wait 30");
            g.Run("click UI Root/MenuMainUI/HeroIconBtn", "wait 30", "click UI Root/MenuCommon/m_ButtonEx/Common_02");
            g.WaitFor(() => Label(Skill + "PlayerSkillPoint") == "3", "the skill page");
            g.Run("click " + Skill + "ActiveGroupTransform/Skill0", "click " + Skill + "ActiveSkillUpdateBtn", "wait 10", "click UI Root/MenuMSGBox/Ok");
            g.WaitFor(() => Label(Skill + "PlayerSkillPoint") == "2", "Slash learnt");
            g.Run("click " + Skill + "SkillScheme2", "wait 10", "click UI Root/MenuMSGBox/Ok");
            g.WaitFor(() => Label(Skill + "PlayerSkillPoint") == "3", "page 2");
            g.Run("click " + Skill + "SkillScheme1");
            g.WaitFor(() => Label(Skill + "PlayerSkillPoint") == "2", "page 1");
            g.Run("click " + Skill + "SkillScheme2");
            g.WaitFor(() => Label(Skill + "PlayerSkillPoint") == "3", "page 2 again");

            g.Run("click " + Skill + "SkillScheme1");
            g.WaitFor(() => Label(Skill + "PlayerSkillPoint") == "2", "page 1 again");
            g.Run("click " + Skill + "ClearPointBtn", "wait 10", "click UI Root/MenuMSGBox/Ok");
            g.WaitFor(() => Label(Skill + "PlayerSkillPoint") == "3", "the reset");
            g.Run("click " + Skill + "ClearPointBtn", "wait 10");
            Assert.Contains("UI Root/MenuMSGBox/m_MsgLabel: Buy 1 Reset Scroll to reset the skill points?\n", g.Show());
        }
    }
}
