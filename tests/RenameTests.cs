using System;
using Xunit;

public class RenameTests
{
    const string Rename = "UI Root/MenuModifyRoleNameUI";

    // The GM console's renaming card, used from the bag, opens the renaming screen. The role's own
    // name is taken (as a new role's would be): the server refuses it, the screen stays and the card
    // is kept. A free name, confirmed, renames the role on the server, uses the card and closes the
    // screen; back on the main screen the hero shows the new name.
    [Fact]
    public void RenamingCardRenamesTheRole()
    {
        using (PlayerGame g = new PlayerGame("rename-"))
        {
            string id = Guid.NewGuid().ToString("N").Substring(0, 6), name = "Old" + id, renamed = "New" + id;
            g.ToCity(name);
            g.Run("gm @makeitem 391 1 5");
            g.WaitFor(() => BagManager.Instance().bagCells[5] != null, "the card");
            g.Run("click UI Root/MenuMainUI/HeroIconBtn", "wait 10", "click UI Root/MenuBag/m_bagTableEx/norbag_05", "wait 10", "click UI Root/MenuBag/UsePropsBtn");
            Assert.Contains("screen " + Rename, g.Show());

            g.Run("type " + Rename + "/m_nameInput " + name, "click " + Rename + "/OkBtn", "wait 2");
            Assert.Contains("UI Root/MenuMSGBox/m_MsgLabel: Change your name to this? The renaming card will be used.", g.Show());
            g.Run("click UI Root/MenuMSGBox/m_OkBtn");
            g.WaitFor(() => g.Show().Contains("UI Root/MenuMSGBox/m_MsgLabel: This name is already taken."), "the refusal");
            Assert.Contains("screen " + Rename, g.Show());
            Assert.Equal(1, BagManager.Instance().bagCells[5].Count);

            g.Run("click UI Root/MenuMSGBox/m_OkBtn", "type " + Rename + "/m_nameInput " + renamed, "click " + Rename + "/OkBtn", "wait 2", "click UI Root/MenuMSGBox/m_OkBtn");
            g.WaitFor(() => !g.Show().Contains("screen " + Rename), "the renaming");
            Assert.Null(BagManager.Instance().bagCells[5]);
            Assert.Equal(renamed, g.Role(renamed).Name);

            g.Run("click UI Root/MenuCommon/BackIconBtn", "wait 10");
            Assert.Contains("UI Root/MenuMainUI/m_heroNameLabel: " + renamed + "\n", g.Show());
        }
    }
}
