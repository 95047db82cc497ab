using Xunit;

public class NoticeTests
{
    // The resource server's notice board shows on the login screen, a tab a notice with its
    // title and text; the popup's close button closes it.
    [Fact]
    public void NoticeOnTheLoginScreen()
    {
        using (PlayerGame g = new PlayerGame("notice-"))
        {
            g.WaitFor(() => PlayerHost.Find("UI Root/MenuPopup/m_titleLabel") != null, "the notice");
            string s = g.Show();
            Assert.Contains("UI Root/MenuPopup/m_tabGrid/Tab00/labels0: Notice", s);
            Assert.Contains("UI Root/MenuPopup/m_titleLabel: Welcome", s);
            Assert.Contains("UI Root/MenuPopup/m_contentLabel: The local test server is running.", s);

            g.Run("click UI Root/MenuPopup/CloseBtn", "wait 5");
            s = g.Show();
            Assert.DoesNotContain("screen UI Root/MenuPopup", s);
            Assert.Contains("screen UI Root/MenuLogin", s);
        }
    }
}
