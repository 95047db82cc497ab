using System;
using UnityEngine;
using Xunit;

public class ArtifactTests
{
    // A new role gets 15 goblin ears from the GM console (5 unlock the first artifact, 10
    // rank it up). The bag's artifact button opens the artifact screen with the server's state
    // (none yet: the list, the first artifact to unlock); its unlock button pays the bag's items
    // and the artifact's page shows its rank and first signet; the rank-up page's button ranks it
    // up; experience raises a signet a star (its bonus in percent, the experience taken from the
    // role's); a signet's slot lists the elements that fit it, and a tap sets one in it; closing
    // goes back to the bag.
    [Fact]
    public void ArtifactUnlocksAndRanksUpFromTheBag()
    {
        using (PlayerGame game = new PlayerGame("artifact-test-"))
        {
            game.ToCity("Arti");
            game.Run("gm @makeitem 4001 15 0");
            game.WaitFor(() => BagManager.Instance().getItemAllNum(4001) == 15, "the ears");

            game.Run("click UI Root/MenuMainUI/HeroIconBtn", "wait 10", "click UI Root/MenuBag/ArtifactButton");
            ArtifactSystemUI ui = ComponentSingleton<ArtifactSystemUI>.Ins;
            Assert.True(ui.IsShow);
            Assert.False(ComponentSingleton<BagUI>.Ins.IsShow);
            UIVisitor first = ui.m_accessor.m_Artifacts[0].GetComponent<UIVisitor>();
            game.WaitFor(() => MyPlayerInfo.Instance().m_CurArtifact != null && first.labels[0].text == "Holy Grail", "the artifact list");
            Assert.Equal(Vector3.zero, ui.m_accessor.m_ArtifactInsPanel.localPosition);

            game.Run("click " + PlayerPath.Of(first.buttons[0].gameObject));
            game.WaitFor(() => MyPlayerInfo.Instance().m_CurArtifact.artifactID == 1, "the unlock");
            Assert.Equal(Vector3.zero, ui.m_accessor.m_ArtifactInfoPanel.localPosition);
            Assert.Equal("1", ui.m_accessor.m_ArtifactLevelLabel.text);
            Assert.Equal("Signet of Power", ui.m_accessor.m_SignetNameLabel.text);
            Assert.Equal("0/5", ui.m_accessor.m_SliderLabel.text);
            game.WaitFor(() => BagManager.Instance().getItemAllNum(4001) == 10, "the ears paid");

            game.Run("click " + PlayerPath.Of(ui.m_accessor.m_RankUpUIBtn));
            Assert.Contains("Goblin Ear [ffecb4]10/10", ui.m_accessor.m_NeedLabel.text);
            game.Run("click " + PlayerPath.Of(ui.m_accessor.m_RankUpBtn));
            game.WaitFor(() => ui.m_accessor.m_currLabel.text == "2", "the rank-up");
            Assert.Equal("2", ui.m_accessor.m_ArtifactLevelLabel.text);
            Assert.Equal(0, BagManager.Instance().getItemAllNum(4001));

            // 50 experience from the GM console: the add-exp button (after its prompt) raises the
            // first signet a star, whose attack bonus reads its percent, for 5 of the role's 50.
            game.Run("click UI Root/MenuArtifactUI/closeRankupButton", "gm @makeitem 65530 50 0", "wait 60",
                "click UI Root/MenuArtifactUI/m_AddExpBtn", "wait 10", "click UI Root/MenuMSGBox/m_OkBtn");
            game.WaitFor(() => game.Show().Contains("UI Root/MenuArtifactUI/1/m_SignetInfoProfab(Clone)/properlabel: Attack +1%\n"), "the signet's star");

            // Two power elements from the GM console go to the element bag. The first signet's slot
            // lists them; a tap sets one in the signet.
            game.Run("gm @makeitem 5001 2 0");
            game.WaitFor(() => Array.Exists(BagManager.Instance().ElementCells, e => e != null && e.Count == 2), "the elements");
            game.Run("click " + PlayerPath.Of(ui.m_accessor.m_SignetSlots[0]));
            ArtifactSignetsBagUI elements = ComponentSingleton<ArtifactSignetsBagUI>.Ins;
            Assert.True(elements.IsShow);
            string row = PlayerPath.Of(elements.m_accessor.m_grid.gameObject) + "/Element00";
            Assert.Contains(row + "/labels0: [0098F9]Power Element[-]\n  " + row + "/labels1: x2\n", game.Show());
            game.Run("click " + row);
            game.WaitFor(() => game.Show().Contains(row + "/labels1: x1\n"), "the element set");
            Assert.Equal(5001u, MyPlayerInfo.Instance().m_CurArtifact.signetList[0].equipElementID);
            game.Run("click " + PlayerPath.Of(elements.GetWinObj()) + "/CloseBtn");

            // Its close button goes back to the bag.
            game.Run("click " + PlayerPath.Of(ui.GetWinObj()) + "/closeArtifactUIButton");
            Assert.False(ui.IsShow);
            Assert.True(ComponentSingleton<BagUI>.Ins.IsShow);
            game.Run("click UI Root/MenuCommon/BackIconBtn");
            game.WaitFor(() => game.Show().Contains("UI Root/MenuMainUI/m_refreshExpCtrl/m_ExpLabel: EXP 45[FFFF00]/100[-]"), "the role's experience less the signet's");
        }
    }
}
