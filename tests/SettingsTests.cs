using System;
using System.IO;
using System.Threading;
using UnityEngine;
using Xunit;
using static CityGame;

public class SettingsTests
{
    static void Frames(int n)
    {
        for (int i = 0; i < n; i++)
        {
            EngineLoop.RunFrame(1f / 30f);
            Thread.Sleep(2);
        }
    }

    static void FramesUntil(EGameState state)
    {
        for (int i = 0; i < 3000 && (GameDirector.Instance() == null || GameDirector.Instance().CurGameState == null || GameDirector.Instance().CurGameState.GetGameState() != state); i++)
            Frames(1);
        Assert.Equal(state, GameDirector.Instance().CurGameState.GetGameState());
    }

    // Job 35: in the city, the main screen's settings button opens the settings screen with the
    // switches kept on the device; a switch click stores its new state, a suggestion reaches the
    // game server, which answers it, and log-out restarts at the login screen. The rating, help
    // and probability screens open from their callers and show what the tables hold.
    [Fact]
    public void SettingsHelpProbabilityAndShareOpenFromTheCity()
    {
        ServerStub server = new ServerStub();
        server.Start(0, 0);
        try
        {
            Boot(server, "settings-test-");
            FramesUntil(EGameState.Login);
            GUIGlobalEventHandler.Instance().StartBtnOnClick("set" + Guid.NewGuid().ToString("N").Substring(0, 8), "pw");
            FramesUntil(EGameState.SelectRole);
            GUIGlobalEventHandler.Instance().EnterNewBieGuide((int)E_JOB_TYPE.WARRIOR);
            FramesUntil(EGameState.Play);
            Frames(60);
            foreach (Monster m in new System.Collections.Generic.List<Monster>(ActorManager.Instance().Monsters.Values))
                m.SubtractHP(null, m.ActorData.MaxHP);
            Frames(60);
            GUIGlobalEventHandler.Instance().LevelClearingGetRewards();
            Frames(60);
            GUIGlobalEventHandler.Instance().CreateName("Set" + Guid.NewGuid().ToString("N").Substring(0, 4));
            FramesUntil(EGameState.City);
            Frames(30);

            // Settings: the main screen's button.
            ComponentSingleton<MainUI>.Ins.gameObject.SendMessage("SettingBtOnClick");
            Frames(5);
            SettingUI setting = ComponentSingleton<SettingUI>.Ins;
            Assert.True(setting.IsShow);
            SettingUIAccessor acc = setting.GetWinObj().GetComponentInChildren<SettingUIAccessor>();
            Assert.Equal(1f, acc.soundSlider.value);
            UICamera.SimulateClick(acc.soundEvent.gameObject);
            Assert.Equal(0f, acc.soundSlider.value);
            Assert.Equal(0, PlayerPrefs.GetInt("SettingSound", 1));

            string idea = "More maps " + Guid.NewGuid().ToString("N");
            acc.Input.value = idea;
            setting.SubmitOnClick();
            Frames(30);
            Assert.Equal(string.Empty, acc.Input.value);
            lock (SettingsHandlers.Feedback)
                Assert.Contains(SettingsHandlers.Feedback, f => f.EndsWith(": " + idea));

            // Rating: the main screen's button opens the share screen in rating mode with the
            // share table's text; rating sends the five-star report and closes it.
            ComponentSingleton<MainUI>.Ins.gameObject.SendMessage("EvaluationOnClick");
            ShareInfoUI share = ComponentSingleton<ShareInfoUI>.Ins;
            Assert.True(share.IsShow);
            Assert.Equal("Enjoying the adventure? Give us five stars!", share.m_UIAccessor.m_EvaluationInfo.text);
            share.gameObject.SendMessage("EvaluationOnClick");
            Assert.True(MyPlayerInfo.Instance().IsEvaluation);
            Assert.False(share.IsShow);

            // Help: a help button opens the help screen at its topic, with the topic's text.
            HelpButton help = GUIHelper.RegisterHelpButton(ComponentSingleton<MainUI>.Ins.transform, HelpUI.HelpMenuType.Pet);
            help.HelpButtonOnClick();
            Frames(5);
            HelpUIAccessor hacc = ComponentSingleton<HelpUI>.Ins.GetWinObj().GetComponentInChildren<HelpUIAccessor>();
            Assert.Contains("Pets fight at your side.", hacc.m_lblContent.text);

            // Probability: the lottery box's help button lists the pet paper's items and chances.
            ComponentSingleton<LotteryBoxUI>.Ins.gameObject.SendMessage("HelpButtonOnClick");
            Frames(5);
            ProbabilityShowUI prob = ComponentSingleton<ProbabilityShowUI>.Ins;
            Assert.True(prob.IsShow);
            Transform rows = prob.GetWinObj().GetComponentInChildren<ProbabilityShowUIAccessor>().m_itemWrapAssist.transform;
            UIVisitor first = rows.Find("0").GetComponent<UIVisitor>();
            Assert.Equal("Healing Potion", first.labels[0].text);
            Assert.Equal("5", first.labels[1].text);
            Assert.Equal("50‰", first.labels[2].text);
            Assert.NotNull(rows.Find("1"));

            // The settings screen's log-out button restarts the game at the login screen.
            setting.gameObject.SendMessage("btn_logoutOnClick");
            FramesUntil(EGameState.Login);
        }
        finally
        {
            server.Stop();
        }
    }
}
