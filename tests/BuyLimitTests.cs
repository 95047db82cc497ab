using System;
using System.IO;
using System.Linq;
using System.Threading;
using UnityEngine;
using Xunit;
using static CityGame;

public class BuyLimitTests
{
    // Job 25: in the city, the main screen's buy-limit button opens the day's gift pack (the
    // recharge list's card type 2) with its price and its content; its buy button pays with real
    // money (the screen's crystal price is never offered): an order for the pack goes to the
    // billing, which answers unpaid, so no crystals come and the pack stays on offer.
    [Fact]
    public void BuyLimitFromTheCity()
    {
        ServerStub server = new ServerStub();
        server.Start(0, 0);
        // The orders the server opens: a real-money purchase goes through one.
        System.Collections.Concurrent.ConcurrentQueue<string> orders = new System.Collections.Concurrent.ConcurrentQueue<string>();
        Action<GameConnection, byte[]> order = server.Game.Handlers[CGRechargeOrderReq.wCmd];
        server.Game.Handlers[CGRechargeOrderReq.wCmd] = (c, m) =>
        {
            CGRechargeOrderReq req = new CGRechargeOrderReq();
            req.FromByteArray(m, 0, m.Length);
            orders.Enqueue(req.productID);
            order(c, m);
        };
        try
        {
            Boot(server, "buylimit-test-");
            FramesUntil(() => InState(EGameState.Login));
            GUIGlobalEventHandler.Instance().StartBtnOnClick("bylm" + Guid.NewGuid().ToString("N").Substring(0, 8), "pw");
            FramesUntil(() => InState(EGameState.SelectRole));
            GUIGlobalEventHandler.Instance().EnterNewBieGuide((int)E_JOB_TYPE.WARRIOR);
            FramesUntil(() => InState(EGameState.Play));
            Frames(60);
            foreach (Monster m in new System.Collections.Generic.List<Monster>(ActorManager.Instance().Monsters.Values))
                m.SubtractHP(null, m.ActorData.MaxHP);
            Frames(60);
            GUIGlobalEventHandler.Instance().LevelClearingGetRewards();
            Frames(60);
            GUIGlobalEventHandler.Instance().CreateName("Lim" + Guid.NewGuid().ToString("N").Substring(0, 4));
            FramesUntil(() => InState(EGameState.City));
            Frames(60);

            // A new role (the tutorial's) gets the recharge list when the recharge screen opens.
            GamePayManager.Instance().ShowPayUI();
            FramesUntil(() => BuyLimitManager.Instance().IsOpen);
            ComponentSingleton<GamePayUI>.Ins.Hide(true);
            ComponentSingleton<MainUI>.Ins.gameObject.SendMessage("BuyLimitBtnOnClick");
            BuyLimitUI ui = ComponentSingleton<BuyLimitUI>.Ins;
            Assert.True(ui.IsShow);
            Assert.Equal("6", ui.m_accessor.m_lblNewPrice.text);
            UIVisitor pack = ui.m_accessor.m_tableEx.GetComponentsInChildren<UIVisitor>(true).Single(v => v.mTrans.parent == ui.m_accessor.m_tableEx.transform);
            Assert.Equal("x60", pack.labels[1].text);
            Assert.Contains("Bound Crystal", pack.labels[2].text);

            uint crystals = MyPlayerInfo.Instance().MyAssetProperty.blue_crystal;
            ui.gameObject.SendMessage("BuyBtnOnClick");
            Frames(200);
            Assert.Equal(new[] { "8" }, orders.ToArray());
            Assert.Equal(crystals, MyPlayerInfo.Instance().MyAssetProperty.blue_crystal);
            Assert.True(ui.IsShow);
            Assert.True(BuyLimitManager.Instance().IsOpen);
        }
        finally
        {
            server.Stop();
        }
    }
}
