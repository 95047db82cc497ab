using System;
using System.Collections.Generic;
using System.IO;
using System.Threading;
using UnityEngine;
using Xunit;
using static CityGame;

public class ForgingTests
{
    // Job 10: the warrior carries a +1 short sword and 6 goblin ears; the golden castle's cast
    // button opens the cast screen listing the sword with the 5 ears and 100 gold the table asks;
    // its upgrade button casts it into an iron sword, on the server too, taking 5 ears; the list
    // then has nothing left to cast, and the close button closes the screen. A necklace is then
    // decomposed into essence, and the essence strengthens the iron sword.
    [Fact]
    public void CastDecomposeStrengthen()
    {
        ServerStub server = new ServerStub();
        server.Start(0, 0);
        GameRole mine = null;
        Action<GameConnection, byte[]> create = server.Game.Handlers[CGCreateRole.wCmd];
        server.Game.Handlers[CGCreateRole.wCmd] = (c, m) =>
        {
            create(c, m);
            lock (c.World.Lock)
            {
                mine = c.Account.Roles[c.Account.Roles.Count - 1];
                List<ItemInMsg_CSharp> bag = new List<ItemInMsg_CSharp>(new ItemInMsg_CSharp[BagManager.BAG_NUM]);
                bag[0] = new ItemInMsg_CSharp { itemUID = 701, itemType = 2001, itemLev = 1, itemDurableOrNum = 100 };
                bag[3] = new ItemInMsg_CSharp { itemUID = 702, itemType = 4001, itemDurableOrNum = 6 };
                bag[5] = new ItemInMsg_CSharp { itemUID = 703, itemType = 2201, itemDurableOrNum = 100 };
                mine.Bags[(int)BagType.Bag_Normal] = bag;
            }
        };
        try
        {
            Boot(server, "forging-test-");
            FramesUntil(() => InState(EGameState.Login));
            GUIGlobalEventHandler.Instance().StartBtnOnClick("equip" + Guid.NewGuid().ToString("N").Substring(0, 8), "pw");
            FramesUntil(() => InState(EGameState.SelectRole));
            GUIGlobalEventHandler.Instance().EnterNewBieGuide((int)E_JOB_TYPE.WARRIOR);
            FramesUntil(() => InState(EGameState.Play));
            Frames(60);
            foreach (Monster mon in new List<Monster>(ActorManager.Instance().Monsters.Values))
                mon.SubtractHP(null, mon.ActorData.MaxHP);
            Frames(60);
            GUIGlobalEventHandler.Instance().LevelClearingGetRewards();
            Frames(60);
            GUIGlobalEventHandler.Instance().CreateName("Equip" + Guid.NewGuid().ToString("N").Substring(0, 4));
            FramesUntil(() => InState(EGameState.City));
            Frames(30);

            GUIGlobalEventHandler.Instance().openCastleFeteUI();
            EquipCastUI cast = ComponentSingleton<EquipCastUI>.Ins;
            Assert.True(cast.IsShow);
            EquipCastAccessor ui = cast.m_accessor;
            Assert.Equal("+1", ui.fromLevelLabel.text);
            Assert.Equal("sword01", ui.fromIconSprite.spriteName);
            Assert.Equal("sword02", ui.toIconSprite.spriteName);
            Assert.Equal("5", ui.upNumLabel.text);
            Assert.Equal("6", ui.upOwnLabel.text);
            Assert.False(ui.downNumLabel.enabled);
            Assert.Equal("100", ui.costLabel.text);
            Assert.True(ui.upgradeButton.isEnabled);

            cast.gameObject.SendMessage("upgradeButtonOnClick");
            FramesUntil(() => BagManager.Instance().bagCells[0].Cfg.id == 2005);
            Assert.Equal(1, BagManager.Instance().bagCells[3].Count);
            Assert.Equal(2005, mine.Bags[(int)BagType.Bag_Normal][0].itemType);
            Assert.Equal(1u, mine.Bags[(int)BagType.Bag_Normal][3].itemDurableOrNum);
            Assert.True(ui.noEquipUpgrade.activeSelf);

            cast.gameObject.SendMessage("CloseBtnOnClick");
            Assert.False(cast.IsShow);

            // The bag's decompose tab and button break the necklace (quality 2) into 2 essence: the
            // result screen lists them, the necklace's cell empties and the essence fills the first
            // free cell, on the server too; the result's confirm button closes it.
            GUIGlobalEventHandler.Instance().OpenCommonSystemMenu();
            Frames(10);
            ComponentSingleton<BagUI>.Ins.gameObject.SendMessage("BagDecomposeTagOnTagClick");
            GUIGlobalEventHandler.Instance().EquipmentDecompose(new UIItem[] { BagManager.Instance().bagCells[5] });
            EquipDecomposeUI decompose = ComponentSingleton<EquipDecomposeUI>.Ins;
            FramesUntil(() => decompose.IsShow);
            UIVisitor got = decompose.m_accessor.m_TableEx.GetComponentsInChildren<UIVisitor>()[0];
            Assert.Equal("2", got.labels[0].text);
            Assert.Equal("essence", got.sprites[1].spriteName);
            Assert.Null(BagManager.Instance().bagCells[5]);
            Assert.Equal(130u, BagManager.Instance().bagCells[1].Cfg.id);
            Assert.Equal(2, BagManager.Instance().bagCells[1].Count);
            Assert.Null(mine.Bags[(int)BagType.Bag_Normal][5]);
            Assert.Equal(2u, mine.Bags[(int)BagType.Bag_Normal][1].itemDurableOrNum);
            decompose.gameObject.SendMessage("BtnConfirmOnClick", decompose.gameObject);
            Assert.False(decompose.IsShow);

            // The forging menu's strengthen page: the iron sword (+1) is chosen, with its next
            // level, the essence it costs against the 2 owned and a 90-100% chance; the max button
            // takes the chance to 100% and the strengthen button raises it to +2, on the server
            // too, for one essence; the page then shows the next step against the essence left.
            GUIGlobalEventHandler.Instance().OpenForgingMenu();
            StrengthenUI stren = ComponentSingleton<StrengthenUI>.Ins;
            Assert.True(stren.IsShow);
            Assert.Equal(2005u, stren.CurSelectionItem_Left.Cfg.id);
            Assert.Equal("[FFECB4]2/1[-]", stren.m_accessor.m_Strengthen_soul_costLabel.text);
            stren.gameObject.SendMessage("StrenthenMaxBtnOnClick");
            stren.gameObject.SendMessage("StrengthenBtnOnClick");
            FramesUntil(() => stren.CurSelectionItem_Left.Level == 2);
            Assert.Same(BagManager.Instance().bagCells[0], stren.CurSelectionItem_Left);
            Assert.Equal(2, mine.Bags[(int)BagType.Bag_Normal][0].itemLev);
            Assert.Equal(1, BagManager.Instance().bagCells[1].Count);
            Assert.Equal(1u, mine.Bags[(int)BagType.Bag_Normal][1].itemDurableOrNum);
            FramesUntil(() => stren.m_accessor.m_Strengthen_soul_costLabel.text == "[FFECB4]1/1[-]");
        }
        finally
        {
            server.Stop();
        }
    }
}
