using System;
using System.IO;
using System.Threading;
using UnityEngine;
using Xunit;
using static CityGame;

public class PetTests
{
    // Job 13: in the city the frame's pet button opens the pet screen with the role's pets from
    // the server; a locked pet's card button activates it, it goes into battle, a soul trains it
    // to the next level and it evolves; the revenge page lists the role that robbed it.
    [Fact]
    public void PetsActivateFightTrainEvolveAndRevenge()
    {
        ServerStub server = new ServerStub();
        server.Start(0, 0);
        try
        {
            Boot(server, "pet-test-");
            FramesUntil(() => InState(EGameState.Login));
            GUIGlobalEventHandler.Instance().StartBtnOnClick("pet" + Guid.NewGuid().ToString("N").Substring(0, 8), "pw");
            FramesUntil(() => InState(EGameState.SelectRole));
            GUIGlobalEventHandler.Instance().EnterNewBieGuide((int)E_JOB_TYPE.WARRIOR);
            FramesUntil(() => InState(EGameState.Play));
            Frames(60);
            foreach (Monster m in new System.Collections.Generic.List<Monster>(ActorManager.Instance().Monsters.Values))
                m.SubtractHP(null, m.ActorData.MaxHP);
            Frames(60);
            GUIGlobalEventHandler.Instance().LevelClearingGetRewards();
            Frames(60);
            string roleName = "Pet" + Guid.NewGuid().ToString("N").Substring(0, 4);
            GUIGlobalEventHandler.Instance().CreateName(roleName);
            FramesUntil(() => InState(EGameState.City));
            Frames(60);

            Helper.QuickOpenMenu(E_COMMON_UI.PET);
            PetUI ui = ComponentSingleton<PetUI>.Ins;
            FramesUntil(() => ui.IsShow && ui.m_accessor != null);
            PetInfoElement card = ui.m_accessor.m_root_petMain.GetComponentsInChildren<PetInfoElement>(true)[0];
            FramesUntil(() => card.gameObject.activeSelf);
            Assert.Equal("Little Dragon", card.m_viewName.text);
            Assert.True(card.GetLock());

            UICamera.SimulateClick(card.m_evolutionBtn.gameObject);
            FramesUntil(() => !card.GetLock());
            Assert.Equal("Lv.1", card.m_viewLevel.text);

            GUIGlobalEventHandler.Instance().RequestActiveBattle(card.PetData);
            FramesUntil(() => PetManager.Instance().ActivePet != null);
            Assert.True(card.m_lblBattleActive.enabled);
            Assert.Same(card.PetData.PetEquipItem, ui.m_accessor.m_petEquipSlots[0].m_item);

            GUIGlobalEventHandler.Instance().PetLevelUpRequest(card.PetData, E_DragonSoulType.Unkown);
            FramesUntil(() => card.m_viewLevel.text == "Lv.2");
            Assert.Equal(PetHandlers.StartSouls - 1, PetManager.Instance().Souls[0]);
            Assert.Equal(2u, PetManager.Instance().ActivePet.cfg.level);

            UICamera.SimulateClick(card.m_evolutionBtn.gameObject);
            FramesUntil(() => card.m_lblRank.text == "+1");

            GameRole me = null;
            foreach (GameAccount a in server.Game.World.Accounts.Values)
                me = a.Roles.Find(r => r.Name == roleName) ?? me;
            PetHandlers.AddRevenge(server.Game, me, new GameRole { Name = "Robber", Level = 30, Job = (int)E_JOB_TYPE.ARCHER }, 1);
            GUIGlobalEvent.Instance().ClickPetUIBtn(PetUI.EButtonType.Revenge);
            UIVisitor row = ui.m_accessor.m_root_pet_revenge.GetComponentsInChildren<UIVisitor>(true)[0];
            FramesUntil(() => row.gameObject.activeSelf && row.labels[0].text == "Robber");
            Assert.Equal("Lv.30", row.labels[1].text);

            CommonUIManager.Instance().ClearCurManager();
            Assert.False(ui.IsShow);
        }
        finally
        {
            server.Stop();
        }
    }
}
