using System;
using System.IO;
using System.Threading;
using UnityEngine;
using Xunit;
using static CityGame;

public class MayaTests
{
    // Job 16: in the city the frame's Maya page asks the server for the six limb groups; the
    // screen builds the body parts with their energy holes (the head's open at level 1, the
    // chest's at 30); a tap on the head's first hole and its break button break the stone with the
    // role's knowledge and a Maya stone: the hole gets a quality (its roll cost shows) and 5 of 100 knowledge go.
    [Fact]
    public void MayaShowsTheBodyPartsAndAHole()
    {
        ServerStub server = new ServerStub();
        server.Start(0, 0);
        // The role's knowledge and Maya stones, kept by the server and sent with its details.
        GameRole role = null;
        Action<GameConnection, byte[]> create = server.Game.Handlers[CGCreateRole.wCmd];
        server.Game.Handlers[CGCreateRole.wCmd] = (c, m) =>
        {
            create(c, m);
            lock (c.World.Lock)
            {
                role = c.Account.Roles[c.Account.Roles.Count - 1];
                role.Knowledge = 100;
                role.Bags[(int)BagType.Bag_Normal] = new System.Collections.Generic.List<ItemInMsg_CSharp> { new ItemInMsg_CSharp { itemUID = 701, itemType = 12009, itemDurableOrNum = 5 } };
            }
        };
        try
        {
            Boot(server, "maya-test-");
            FramesUntil(() => InState(EGameState.Login));
            GUIGlobalEventHandler.Instance().StartBtnOnClick("maya" + Guid.NewGuid().ToString("N").Substring(0, 8), "pw");
            FramesUntil(() => InState(EGameState.SelectRole));
            GUIGlobalEventHandler.Instance().EnterNewBieGuide((int)E_JOB_TYPE.WARRIOR);
            FramesUntil(() => InState(EGameState.Play));
            Frames(60);
            foreach (Monster m in new System.Collections.Generic.List<Monster>(ActorManager.Instance().Monsters.Values))
                m.SubtractHP(null, m.ActorData.MaxHP);
            Frames(60);
            GUIGlobalEventHandler.Instance().LevelClearingGetRewards();
            Frames(60);
            GUIGlobalEventHandler.Instance().CreateName("Maya" + Guid.NewGuid().ToString("N").Substring(0, 4));
            FramesUntil(() => InState(EGameState.City));
            Frames(60);

            Helper.QuickOpenMenu(E_COMMON_UI.MAYA);
            MayaUI ui = ComponentSingleton<MayaUI>.Ins;
            FramesUntil(() => ui.IsShow && ui.m_accessor != null && ui.m_accessor.m_bodyPartsEx.transform.childCount > 6);
            MayaVisitor head = Array.Find(ui.m_accessor.m_bodyPartsEx.GetComponentsInChildren<MayaVisitor>(true), v => v.Index == 0 && v.m_energyHoleTrans != null && v.mTrans.parent == ui.m_accessor.m_bodyPartsEx.transform);
            MayaVisitor[] holes = head.m_energyHoleTrans.GetComponentsInChildren<MayaVisitor>(true);
            Assert.False(holes[0].sprites[3].enabled);
            Assert.True(holes[5].labels[2].enabled);
            MayaVisitor chest = Array.Find(ui.m_accessor.m_tagEx.GetComponentsInChildren<MayaVisitor>(true), v => v.Index == 1 && v.mTrans.parent == ui.m_accessor.m_tagEx.transform);
            Assert.EndsWith("Lv30", chest.labels[1].text);

            UICamera.SimulateClick(holes[0].gameObject);
            ui.gameObject.SendMessage("BtnMayaBrokenOnClick");
            FramesUntil(() => MayaManager.Instance().AlreayUseUpateQualityNum == 1);
            Assert.Equal("95/5", ui.m_accessor.m_quality_lblSeeingNum.text);
            Assert.Contains(ui.m_accessor.m_right_property_explbl.text, new[] { "10", "20", "30", "40" });
            Assert.Equal(4, BagManager.Instance().getItemTotalNum(12009));

            CommonUIManager.Instance().ClearCurManager();
            Assert.False(ui.IsShow);
        }
        finally
        {
            server.Stop();
        }
    }
}
