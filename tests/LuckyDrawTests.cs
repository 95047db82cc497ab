using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using UnityEngine;
using Xunit;
using static CityGame;

public class LuckyDrawTests
{
    static T[] Rows<T>(Transform table) where T : Component
    {
        return table.GetComponentsInChildren<T>().Where(v => v.transform.parent == table).ToArray();
    }

    // Job 29: the role starts with 100 crystals and 1000 gold. The main screen's money tree button
    // opens the tree (10 crystals a shake); a shake pays out 5 to 20 crystals and the winner is
    // listed when the tree opens again. The add-coin button opens the golden hand with 5 uses, the
    // first free: it gives 1010 gold and the next use costs 10 crystals. The treasure box button
    // opens the lottery box: its first single draw is free, the next costs 10 crystals. The common
    // frame's prayer tab opens supplication: a prayer costs 1000 gold, the next 2000.
    [Fact]
    public void LuckyDrawsPayOut()
    {
        ServerStub server = new ServerStub();
        server.Start(0, 0);
        // The role the server keeps: its crystals and gold are checked there (a process that ran
        // earlier games applies the client's money events once a game).
        GameRole role = null;
        Action<GameConnection, byte[]> create = server.Game.Handlers[CGCreateRole.wCmd];
        server.Game.Handlers[CGCreateRole.wCmd] = (c, m) =>
        {
            create(c, m);
            lock (c.World.Lock)
            {
                role = c.Account.Roles[c.Account.Roles.Count - 1];
                role.Crystal = 100;
            }
        };
        try
        {
            Boot(server, "lucky-test-");
            FramesUntil(() => InState(EGameState.Login));
            GUIGlobalEventHandler.Instance().StartBtnOnClick("lucky" + Guid.NewGuid().ToString("N").Substring(0, 8), "pw");
            FramesUntil(() => InState(EGameState.SelectRole));
            GUIGlobalEventHandler.Instance().EnterNewBieGuide((int)E_JOB_TYPE.WARRIOR);
            FramesUntil(() => InState(EGameState.Play));
            Frames(60);
            foreach (Monster m in new List<Monster>(ActorManager.Instance().Monsters.Values))
                m.SubtractHP(null, m.ActorData.MaxHP);
            Frames(60);
            GUIGlobalEventHandler.Instance().LevelClearingGetRewards();
            Frames(60);
            string name = "Luck" + Guid.NewGuid().ToString("N").Substring(0, 3);
            GUIGlobalEventHandler.Instance().CreateName(name);
            FramesUntil(() => InState(EGameState.City));
            Frames(30);

            GameObject main = ComponentSingleton<MainUI>.Ins.gameObject;

            // The money tree.
            main.SendMessage("GoldTreeBtnOnClick");
            GoldTreeUI tree = ComponentSingleton<GoldTreeUI>.Ins;
            GoldTreeAccessor tacc = tree.GetWinObj().GetComponentInChildren<GoldTreeAccessor>();
            FramesUntil(() => tree.IsShow && tacc.CostLabel.text == "10");
            Assert.True(tacc.GetButton.isEnabled);
            tree.gameObject.SendMessage("GetButtonOnClick");
            Frames(30);
            uint crystals = role.Crystal;
            Assert.InRange(crystals, 95u, 110u);
            tree.gameObject.SendMessage("CloseOnClick");
            Assert.False(tree.IsShow);
            Frames(1);
            main.SendMessage("GoldTreeBtnOnClick");
            tacc = tree.GetWinObj().GetComponentInChildren<GoldTreeAccessor>();
            FramesUntil(() => tacc.rightItems[0].NameLabel.text.StartsWith(name));
            Assert.Contains((crystals - 90).ToString(), tacc.rightItems[0].GemLabel.text);
            tree.gameObject.SendMessage("CloseOnClick");

            // The golden hand.
            main.SendMessage("AddCoinOnClick");
            GoldenHandUI hand = ComponentSingleton<GoldenHandUI>.Ins;
            GoldenHandAccessor hacc = hand.GetWinObj().GetComponentInChildren<GoldenHandAccessor>();
            FramesUntil(() => hand.IsShow && hacc.GemLabel.text == "0");
            Assert.Equal(5u, GoldenHandManager.Instance.RemainTiems);
            hand.gameObject.SendMessage("UseOnClick");
            FramesUntil(() => GoldenHandManager.Instance.RemainTiems == 4);
            Frames(5);
            Assert.Equal(2010, role.Gold);
            Assert.Equal("10", hacc.GemLabel.text);
            hand.gameObject.SendMessage("CloseOnClick");
            Assert.False(hand.IsShow);

            // The lottery box: the single draw is free at first; its prize comes into the bag and
            // the free time starts counting; the next single draw costs 10 crystals.
            main.SendMessage("ValueableBoxBtnOnClick");
            LotteryBoxUI box = ComponentSingleton<LotteryBoxUI>.Ins;
            LotteryBoxAccessor bacc = box.GetWinObj().GetComponentInChildren<LotteryBoxAccessor>();
            FramesUntil(() => box.IsShow && !bacc.OneTimeNeedIco.gameObject.activeSelf);
            Assert.Equal("10", bacc.OneTimeNeedL.text);
            int potions = BagManager.Instance().bagCells.Where(c => c != null && c.Cfg.id == 1001).Sum(c => c.Count);
            box.gameObject.SendMessage("BuyOneTimeButtonOnClick");
            FramesUntil(() => bacc.OneTimeFreeTimeLabel.gameObject.activeSelf);
            rewardnode prize = bacc.rewardpanel.GetComponent<rewardnode>();
            Assert.True(prize.m_cells[0].gameObject.activeSelf);
            Assert.True(BagManager.Instance().bagCells.Where(c => c != null && c.Cfg.id == 1001).Sum(c => c.Count) == potions + 5
                || BagManager.Instance().bagCells.Any(c => c != null && c.Cfg.id == 3001));
            Assert.Equal(crystals, role.Crystal);
            Frames(35);
            box.gameObject.SendMessage("BuyOneTimeButtonOnClick");
            FramesUntil(() => role.Crystal == crystals - 10);
            box.gameObject.SendMessage("exitLotteryUIOnClick");
            Assert.False(box.IsShow);

            // Supplication, the common frame's prayer tab: the first prayer costs 1000 gold and
            // leaves 39 of 40; the next costs 2000.
            GUIGlobalEventHandler.Instance().OpenCommonSystemMenu();
            Frames(5);
            GUIGlobalEvent.Instance().ClickCommonBtn(CommonUI.EButtonType.Supplication);
            SupplicationUI pray = ComponentSingleton<SupplicationUI>.Ins;
            SupplicationUIAccessor pacc = pray.GetWinObj().GetComponentInChildren<SupplicationUIAccessor>();
            FramesUntil(() => pray.IsShow && pacc.m_NeedGoldLaber.text == "1000");
            Assert.Equal("40/40", pacc.m_supplicationCount.text);
            pray.gameObject.SendMessage("GoldSupplicationBtnOnClick");
            FramesUntil(() => pacc.m_NeedGoldLaber.text == "2000");
            Assert.Equal("39/40", pacc.m_supplicationCount.text);
            Assert.Equal(1010, role.Gold);
        }
        finally
        {
            server.Stop();
        }
    }
}
