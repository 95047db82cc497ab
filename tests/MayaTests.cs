using System;
using UnityEngine;
using Xunit;

public class MayaTests
{
    // A new role gets 500 knowledge (the item 65533 of rewards) and 6 Maya stones from the
    // GM console; the common page's Maya button asks the server for the six limb groups; the
    // screen builds the body parts with their energy holes (the head's open at level 1, the
    // chest's at 30); a tap on the head's first hole and its break button break the stone with the
    // role's knowledge and a Maya stone: the hole gets a quality (its roll cost shows) and 5 of 500
    // knowledge go. The head's other five holes broken, the part's bonus (Maya_mobile's Head: Life 10
    // at Green to 40 at Orange, the lowest quality of the six) shows in the left list. A roll holding
    // Critical, saved, shows in the left list as the roll showed it. The common page's back button
    // leaves it.
    [Fact]
    public void MayaShowsTheBodyPartsAndAHole()
    {
        using (PlayerGame game = new PlayerGame("maya-test-"))
        {
            game.ToCity("Mayan");
            game.Run("gm @makeitem 65533 500 0", "wait 2", "gm @makeitem 12009 6 0");
            game.WaitFor(() => MyPlayerInfo.Instance().MyAssetProperty.knowledge == 500 && BagManager.Instance().getItemTotalNum(12009) == 6, "the knowledge and stones");

            game.Run("click UI Root/MenuMainUI/HeroIconBtn", "wait 10", "click UI Root/MenuCommon/m_ButtonEx/Common_05");
            MayaUI ui = ComponentSingleton<MayaUI>.Ins;
            game.WaitFor(() => ui.IsShow && ui.m_accessor != null && ui.m_accessor.m_bodyPartsEx.transform.childCount > 6, "the body parts");
            Assert.Contains("UI Root/MenuMaya/m_leftTableEx/m_itemPrototype[0]/labels0: Hit\n", game.Show());
            MayaVisitor head = Array.Find(ui.m_accessor.m_bodyPartsEx.GetComponentsInChildren<MayaVisitor>(true), v => v.Index == 0 && v.m_energyHoleTrans != null && v.mTrans.parent == ui.m_accessor.m_bodyPartsEx.transform);
            MayaVisitor[] holes = head.m_energyHoleTrans.GetComponentsInChildren<MayaVisitor>(true);
            Assert.False(holes[0].sprites[3].enabled);
            Assert.True(holes[5].labels[2].enabled);
            MayaVisitor chest = Array.Find(ui.m_accessor.m_tagEx.GetComponentsInChildren<MayaVisitor>(true), v => v.Index == 1 && v.mTrans.parent == ui.m_accessor.m_tagEx.transform);
            Assert.EndsWith("Lv30", chest.labels[1].text);

            game.Run("click " + PlayerPath.Of(holes[0].gameObject), "click " + PlayerPath.Of(ui.GetWinObj()) + "/BtnMayaBroken");
            game.WaitFor(() => MayaManager.Instance().AlreayUseUpateQualityNum == 1, "the break");
            Assert.Equal("495/5", ui.m_accessor.m_quality_lblSeeingNum.text);
            Assert.Contains(ui.m_accessor.m_right_property_explbl.text, new[] { "10", "20", "30", "40" });
            Assert.Equal(5, BagManager.Instance().getItemTotalNum(12009));
            Assert.Matches(@"m_right_quality_collider/QualityRst: \w+ essence\n", game.Show());
            string[] qualities = { "Green", "Blue", "Purple", "Orange" };
            UILabel rst = ActorHelper.FindChild(ui.m_accessor.m_right_quality_collider.transform, "QualityRst").GetComponent<UILabel>();
            int lowest = Array.IndexOf(qualities, rst.text.Split(' ')[0]);
            for (int i = 1; i < 6; i++)
            {
                game.Run("click " + PlayerPath.Of(holes[i].gameObject), "click " + PlayerPath.Of(ui.GetWinObj()) + "/BtnMayaBroken");
                game.WaitFor(() => MayaManager.Instance().AlreayUseUpateQualityNum == i + 1, "the break");
                lowest = Math.Min(lowest, Array.IndexOf(qualities, rst.text.Split(' ')[0]));
            }
            Assert.Contains("UI Root/MenuMaya/m_leftTableEx/m_itemPrototype[5]/labels1: " + (10 * lowest + 10) + "\n", game.Show());
            // The attribute page's spin starts and stops: the screen stays to offer the roll again.
            string win = PlayerPath.Of(ui.GetWinObj());
            game.Run("click " + win + "/BtnProperty", "click " + win + "/BtnStart", "wait 30", "click " + win + "/BtnStart", "wait 90");
            Assert.Contains(win + "/m_right_property_btnlbl: Again", game.Show());
            // The roll gives three different attributes (a hole holds one of each type).
            MayaVisitor[] rolled = ui.m_accessor.m_dlg_visitor_to;
            Assert.Distinct(new[] { rolled[0].labels[0].text, rolled[1].labels[0].text, rolled[2].labels[0].text });
            for (int i = 0; i < 8 && Array.Find(rolled, v => v.labels[0].text == "Critical") == null; i++)
            {
                game.Run("click " + win + "/BtnStart", "wait 30", "click " + win + "/BtnStart", "wait 90");
            }
            string critical = Array.Find(rolled, v => v.labels[0].text == "Critical").labels[1].text.TrimStart('+');
            game.Run("click " + win + "/BtnDlgSave", "wait 60");
            Assert.Contains("UI Root/MenuMaya/m_leftTableEx/m_itemPrototype[4]/labels1: " + critical + "\n", game.Show());

            game.Run("click UI Root/MenuCommon/BackIconBtn");
            Assert.False(ui.IsShow);
        }
    }

    // The head's six holes broken one by one, the part's bonus value (the lowest quality's
    // Life bonus) shows beside its name on the body part once the sixth hole has its quality.
    [Fact]
    public void HeadBonusValueShowsOnceAllSixHolesAreBroken()
    {
        using (PlayerGame game = new PlayerGame("maya-bonus-test-"))
        {
            game.ToCity("Mayan");
            game.Run("gm @makeitem 65533 500 0", "wait 2", "gm @makeitem 12009 6 0");
            game.WaitFor(() => MyPlayerInfo.Instance().MyAssetProperty.knowledge == 500 && BagManager.Instance().getItemTotalNum(12009) == 6, "the knowledge and stones");
            game.Run("click UI Root/MenuMainUI/HeroIconBtn", "wait 10", "click UI Root/MenuCommon/m_ButtonEx/Common_05");
            MayaUI ui = ComponentSingleton<MayaUI>.Ins;
            game.WaitFor(() => ui.IsShow && ui.m_accessor != null && ui.m_accessor.m_bodyPartsEx.transform.childCount > 6, "the body parts");
            Assert.Contains("UI Root/MenuMaya/m_bodyPartsEx/m_itemPrototype/labels1: Not active\n", game.Show());

            for (int i = 0; i < 6; i++)
            {
                game.Run("click UI Root/MenuMaya/m_bodyPartsEx/m_itemPrototype/m_energyHoleTrans/MayaVisitor" + i, "click UI Root/MenuMaya/BtnMayaBroken");
                game.WaitFor(() => MayaManager.Instance().AlreayUseUpateQualityNum == i + 1, "the break");
            }
            game.Wait(10);
            string shown = game.Show();
            Assert.Contains("UI Root/MenuMaya/m_bodyPartsEx/m_itemPrototype/labels1: Health\n", shown);
            Assert.Matches(@"UI Root/MenuMaya/m_bodyPartsEx/m_itemPrototype/labels2: \+(10|20|30|40)\n", shown);

            game.Run("click UI Root/MenuCommon/BackIconBtn");
            Assert.False(ui.IsShow);
        }
    }
}
