using System;
using System.IO;
using System.Threading;
using UnityEngine;
using Xunit;
using static CityGame;

public class SignTests
{
    // Job 28: in the city, the main screen's sign-in button opens the sign-in screen with the
    // server's state; its sign button takes today's gift and the screen marks the day; its close
    // button closes it. The total-login button opens the calendar with the day to take, its button
    // takes it and the next day shows. The online reward is claimed and the next stage shows.
    [Fact]
    public void SignInFromTheCity()
    {
        SignHandlers.OnlineSeconds = 0;
        ServerStub server = new ServerStub();
        server.Start(0, 0);
        try
        {
            Boot(server, "sign-test-");
            FramesUntil(() => InState(EGameState.Login));
            GUIGlobalEventHandler.Instance().StartBtnOnClick("sign" + Guid.NewGuid().ToString("N").Substring(0, 8), "pw");
            FramesUntil(() => InState(EGameState.SelectRole));
            GUIGlobalEventHandler.Instance().EnterNewBieGuide((int)E_JOB_TYPE.WARRIOR);
            FramesUntil(() => InState(EGameState.Play));
            Frames(60);
            foreach (Monster m in new System.Collections.Generic.List<Monster>(ActorManager.Instance().Monsters.Values))
                m.SubtractHP(null, m.ActorData.MaxHP);
            Frames(60);
            GUIGlobalEventHandler.Instance().LevelClearingGetRewards();
            Frames(60);
            GUIGlobalEventHandler.Instance().CreateName("Sign" + Guid.NewGuid().ToString("N").Substring(0, 4));
            FramesUntil(() => InState(EGameState.City));
            Frames(60);

            ComponentSingleton<MainUI>.Ins.gameObject.SendMessage("SignSysBtnOnClick");
            SignSysUI ui = ComponentSingleton<SignSysUI>.Ins;
            FramesUntil(() => ui.IsShow && ui._accessor.titile.text == "Days signed in this month: 0");
            Assert.False(ui._accessor.items[0].okSprite.enabled);
            Assert.Equal("qdfangkuang2", ui._accessor.items[0].selectSprite.spriteName);

            ui.gameObject.SendMessage("SignOnClick");
            FramesUntil(() => ui._accessor.titile.text == "Days signed in this month: 1");
            Assert.True(ui._accessor.items[0].okSprite.enabled);
            Assert.Equal("qdfangkuang", ui._accessor.items[0].selectSprite.spriteName);

            ui.gameObject.SendMessage("CloseOnClick");
            Assert.False(ui.IsShow);

            ComponentSingleton<MainUI>.Ins.gameObject.SendMessage("TotalLoginBtnOnClick");
            TotalLoginUI total = ComponentSingleton<TotalLoginUI>.Ins;
            FramesUntil(() => total.IsShow && total.m_accessor.GiftDesLabel.text == "1");
            Assert.Equal("1", total.m_accessor.LoginDesLabel.text);
            Assert.True(total.m_accessor.GetButton.isEnabled);
            total.gameObject.SendMessage("GetButtonOnClick");
            FramesUntil(() => total.m_accessor.GiftDesLabel.text == "2");
            Assert.False(total.m_accessor.GetButton.isEnabled);
            total.gameObject.SendMessage("CloseOnClick");
            Assert.False(total.IsShow);

            // The main screen's online reward button (the stand-in's stage is ready at once here)
            // opens the reward screen, whose button claims it; the next stage comes back.
            GUIHelper.OpenAndRefreshMainUI(false);
            UIVisitor online = ComponentSingleton<MainUI>.Ins.m_accessor.m_onlineRewardsBtn.GetComponent<UIVisitor>();
            FramesUntil(() => online.gameObject.activeSelf && online.sprites[0].spriteName == "gift01" && online.sprites[1].enabled);
            UIEventListener.Get(online.gameObject).onClick(online.gameObject);
            Assert.True(ComponentSingleton<RewarUI>.Ins.IsShow);
            ComponentSingleton<RewarUI>.Ins.gameObject.SendMessage("GetOnClick");
            FramesUntil(() => online.sprites[0].spriteName == "gift02");
        }
        finally
        {
            server.Stop();
            SignHandlers.OnlineSeconds = 300;
        }
    }
}
