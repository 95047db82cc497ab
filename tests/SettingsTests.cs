using System;
using UnityEngine;
using Xunit;

public class SettingsTests
{
    const string Setting = "UI Root/MenuSetting";

    // In the city, the main screen's settings button opens the settings screen with the
    // switches kept on the device; a switch click stores its new state, a suggestion reaches the
    // game server, which answers it, and log-out restarts at the login screen. The rating button
    // opens the share screen in rating mode, the world map's help button the help screen with the
    // tables' topics, the lottery box's help button the probability screen with the pet paper's rows.
    [Fact]
    public void SettingsHelpProbabilityAndShareOpenFromTheCity()
    {
        using (PlayerGame g = new PlayerGame("settings-test-"))
        {
            g.ToCity("Setter");
            g.Run("click UI Root/MenuMainUI/SettingBt", "wait 5");
            UISlider sound = PlayerHost.Find(Setting + "/soundSlider").GetComponent<UISlider>();
            Assert.Equal(1f, sound.value);
            g.Run("click " + Setting + "/soundEvent");
            Assert.Equal(0f, sound.value);
            Assert.Equal(0, PlayerPrefs.GetInt("SettingSound", 1));

            // An empty suggestion sends nothing; a typed one reaches the server and the input empties.
            int sent;
            lock (SettingsHandlers.Feedback)
                sent = SettingsHandlers.Feedback.Count;
            g.Run("click " + Setting + "/Submit", "wait 30");
            lock (SettingsHandlers.Feedback)
                Assert.Equal(sent, SettingsHandlers.Feedback.Count);
            string idea = "More maps " + Guid.NewGuid().ToString("N");
            g.Run("type " + Setting + "/Input " + idea, "click " + Setting + "/Submit", "wait 30");
            Assert.Equal(string.Empty, PlayerHost.Find(Setting + "/Input").GetComponent<UIInput>().value);
            lock (SettingsHandlers.Feedback)
                Assert.Contains(SettingsHandlers.Feedback, f => f.EndsWith(": " + idea));
            g.Run("click " + Setting + "/Close", "wait 10");

            // Rating: the share screen in rating mode with the share table's text; rating sends the
            // five-star report and closes it.
            g.Run("click UI Root/MenuMainUI/Evaluation", "wait 5");
            Assert.Contains("UI Root/MenuShareInfo/m_EvaluationInfo: Enjoying the adventure? Give us five stars!", g.Show());
            g.Run("click UI Root/MenuShareInfo/Evaluation", "wait 5");
            Assert.True(MyPlayerInfo.Instance().IsEvaluation);
            Assert.DoesNotContain("screen UI Root/MenuShareInfo", g.Show());

            // Help: the world map's help button opens the help screen with the help table's
            // topics; a topic shows its text.
            g.Run("click UI Root/MenuMainUI/MapButton", "wait 30", "click UI Root/MenuBigWorld/m_helpButtonRoot/HelpButton(Clone)", "wait 5");
            Assert.Contains("UI Root/MenuHelp/m_menuTableEx/m_itemPrototype[1]/labels0: Pets", g.Show());
            g.Run("click UI Root/MenuHelp/m_menuTableEx/m_itemPrototype[1]", "wait 5");
            Assert.Contains("Pets fight at your side.", PlayerHost.Find("UI Root/MenuHelp/m_lblContent").GetComponent<UILabel>().text);
            g.Run("click UI Root/MenuHelp/BtnClose", "click UI Root/MenuBigWorld/BackButton", "wait 30");

            // Probability: the lottery box's help button lists the pet paper's items and chances.
            g.Run("click UI Root/MenuMainUI/ValueableBoxBtn", "wait 30", "click UI Root/MenuLotteryBoxUI/HelpButton", "wait 5");
            string rows = g.Show();
            Assert.Contains("UI Root/MenuShowProbability/m_itemWrapAssist/0/labels0: Healing Potion\n", rows);
            Assert.Contains("UI Root/MenuShowProbability/m_itemWrapAssist/0/labels1: 5\n", rows);
            Assert.Contains("UI Root/MenuShowProbability/m_itemWrapAssist/0/labels2: 909‰\n", rows);
            Assert.Contains("UI Root/MenuShowProbability/m_itemWrapAssist/1/", rows);
            g.Run("click UI Root/MenuShowProbability/BtnClose", "click UI Root/MenuLotteryBoxUI/exitLotteryUI", "wait 10");

            // The settings screen's log-out button restarts the game at the login screen.
            g.Run("click UI Root/MenuMainUI/SettingBt", "wait 5", "click " + Setting + "/btn_logout");
            g.WaitFor(() => CityGame.InState(EGameState.Login) && PlayerHost.Find("UI Root/MenuLogin/inputUI_currServer") != null, "the login screen");
        }
    }
}
