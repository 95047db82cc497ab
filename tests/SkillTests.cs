using System;
using System.Collections.Generic;
using System.IO;
using System.Threading;
using UnityEngine;
using Xunit;
using static CityGame;

public class SkillTests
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

    // Job 12: in the city the skill button opens the skill page; SkillManager asks the server for
    // both pages and the screen shows the job's skills and points; the upgrade button spends a
    // point on Whirlwind and an equip puts it in a slot, as the server's replies say.
    [Fact]
    public void SkillPageLearnsAndEquips()
    {
        ServerStub server = new ServerStub();
        server.Start(0, 0);
        try
        {
            Boot(server, "skill-test-");
            FramesUntil(EGameState.Login);
            GUIGlobalEventHandler.Instance().StartBtnOnClick("newbie" + Guid.NewGuid().ToString("N").Substring(0, 8), "pw");
            FramesUntil(EGameState.SelectRole);

            GUIGlobalEventHandler.Instance().EnterNewBieGuide((int)E_JOB_TYPE.WARRIOR);
            FramesUntil(EGameState.Play);
            Frames(60);

            foreach (Monster m in new List<Monster>(ActorManager.Instance().Monsters.Values))
                m.SubtractHP(null, m.ActorData.MaxHP);
            Frames(60);
            GUIGlobalEventHandler.Instance().LevelClearingGetRewards();
            Frames(60);

            GUIGlobalEventHandler.Instance().CreateName("Hero" + Guid.NewGuid().ToString("N").Substring(0, 4));
            FramesUntil(EGameState.City);
            Frames(30);
            Helper.QuickOpenMenu(E_COMMON_UI.SKILL);
            Frames(60);
            SkillUI ui = ComponentSingleton<SkillUI>.Ins;
            SkillManager sm = SkillManager.Instance();
            Assert.True(ui.IsShow);
            Assert.Equal("Whirlwind", sm.skillList[1].cfg.Name);
            Assert.Equal(1, sm.RemainPoint);
            Assert.Equal("1", ui.m_accessor.PlayerSkillPoint.text);

            GUIGlobalEventHandler.Instance().RequestSkillUpgrade(1);
            Frames(30);
            Assert.Equal(1, sm.skillList[1].skillPoint);
            Assert.Equal("0", ui.m_accessor.PlayerSkillPoint.text);

            GUIGlobalEventHandler.Instance().RequestEquipSkill(1, 0);
            Frames(30);
            Assert.Equal(40002u, sm.EquipedSkills[0]);
            Assert.Same(sm.skillList[1], ui.m_SkillEquipHandler.GetSkillInfo(0));

            // The page closes again, as the frame's close does, leaving no page open for later tests.
            CommonUIManager.Instance().ClearCurManager();
            Assert.False(ui.IsShow);
        }
        finally
        {
            server.Stop();
        }
    }
}
