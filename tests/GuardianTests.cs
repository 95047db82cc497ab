using Xunit;

public class GuardianTests
{
    const string Bag = "UI Root/MenuBag";
    const string Page = Bag + "/m_GuardianRoot/DevilMenu(Clone)";

    // With two renewal books (the GM console's item maker), the bag's guardian button
    // opens the guardian page; its renew button uses a book and the server's term and first
    // guardian show on the bag; a swipe of the page to the next guardian chooses it.
    [Fact]
    public void GuardianRenewsAndChangesFromTheBag()
    {
        using (PlayerGame g = new PlayerGame("guardian-test-"))
        {
            g.ToCity("Guard");
            g.Run("gm @makeitem 12003 2 0");
            g.WaitFor(() => BagManager.Instance().getItemAllNum(12003) == 2, "the renewal books");
            g.Run("click UI Root/MenuMainUI/HeroIconBtn");
            g.WaitFor(() => g.Show().Contains("screen " + Bag), "the bag");
            g.Run("click " + Bag + "/PetBtn", "wait 30", "click " + Bag + "/UseGuardianAutoBtn");
            g.WaitFor(() => BagManager.Instance().getItemAllNum(12003) == 1 && MyPlayerInfo.Instance().guardianData.refData.guardianType == 1, "the renewal");
            string page = g.Show();
            Assert.Contains(Bag + "/m_devilDec: Life up by 5%.\n", page);
            Assert.Contains(Page + "/m_angleVisitor/labels0: Spirit\n", page);
            Assert.Contains(Page + "/m_devilVisitor/labels0: Imp\n", page);
            Assert.Equal("xiaoermo_68", PlayerHost.Find(Bag + "/m_devilIcon").GetComponent<UISprite>().spriteName);
            Assert.InRange(MyPlayerInfo.Instance().guardianData.refData.endAbsoluteTime, 86390u, 86400u);

            // A swipe from the second card to the first turns the page to it: it is chosen.
            g.Run("drag " + Page + "/m_devilVisitor " + Page + "/m_angleVisitor");
            g.WaitFor(() => g.Show().Contains(Bag + "/m_devilDec: Attack up by 5%.\n"), "the chosen guardian");
            Assert.Equal("xiaotianshi_68", PlayerHost.Find(Bag + "/m_devilIcon").GetComponent<UISprite>().spriteName);
        }
    }
}
