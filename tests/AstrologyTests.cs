using System;
using System.IO;
using System.Threading;
using UnityEngine;
using Xunit;
using static CityGame;

public class AstrologyTests
{
    // Job 15: in the city the frame's astrology page shows the star tower's first floor from the
    // server; its draw button draws a star on the tower (paid with the role's 1000 gold), its
    // pick button puts the star into the cache, a tap on the cached star moves it into the star
    // bag, and dragging it onto the first sign wears it, adding its attack to the role.
    [Fact]
    public void StarTowerDrawPickAndWear()
    {
        ServerStub server = new ServerStub();
        server.Start(0, 0);
        try
        {
            Boot(server, "astrology-test-");
            FramesUntil(() => InState(EGameState.Login));
            GUIGlobalEventHandler.Instance().StartBtnOnClick("star" + Guid.NewGuid().ToString("N").Substring(0, 8), "pw");
            FramesUntil(() => InState(EGameState.SelectRole));
            GUIGlobalEventHandler.Instance().EnterNewBieGuide((int)E_JOB_TYPE.WARRIOR);
            FramesUntil(() => InState(EGameState.Play));
            Frames(60);
            foreach (Monster m in new System.Collections.Generic.List<Monster>(ActorManager.Instance().Monsters.Values))
                m.SubtractHP(null, m.ActorData.MaxHP);
            Frames(60);
            GUIGlobalEventHandler.Instance().LevelClearingGetRewards();
            Frames(60);
            GUIGlobalEventHandler.Instance().CreateName("Star" + Guid.NewGuid().ToString("N").Substring(0, 4));
            FramesUntil(() => InState(EGameState.City));
            Frames(60);

            Helper.QuickOpenMenu(E_COMMON_UI.ASTROLOGY);
            AstrologyUI ui = ComponentSingleton<AstrologyUI>.Ins;
            FramesUntil(() => ui.IsShow && ui.m_accessor.m_towerCostLabel.text == "1000");

            ui.gameObject.SendMessage("AstrologyBtnOnClick");
            ui.gameObject.SendMessage("GetChipBtnOnClick");
            UIVisitor cached = null;
            FramesUntil(() => (cached = Array.Find(ui.m_accessor.m_towerStarEX.GetComponentsInChildren<UIVisitor>(true), v => v.indexStr == "CacheStar_")) != null);
            Assert.Contains("Aries", cached.labels[0].text);
            Assert.Equal("Lv1", cached.labels[1].text);
            Assert.Equal(0, MyPlayerInfo.Instance().MyAssetProperty.gold);

            FramesUntil(() => cached.gameObject.activeInHierarchy);
            UICamera.SimulateClick(cached.gameObject);
            AstrologyBagSlot first = null;
            FramesUntil(() => (first = Array.Find(ui.m_accessor.m_chirtBagEX.GetComponentsInChildren<AstrologyBagSlot>(), s => s.name == "BagStar_00")).RealItem != null);
            Assert.Equal("Aries", first.RealItem.name);
            Assert.Null(Array.Find(ui.m_accessor.m_towerStarEX.GetComponentsInChildren<UIVisitor>(), v => v.indexStr == "CacheStar_"));

            float attack = MyPlayerInfo.Instance().Property.getProperty(E_PROPERTY_ITEM_TYPE.ASTROLOGY, E_PROPERTY.ATK);
            GUIGlobalEventHandler.Instance().AstrologyPositionChange(AstrologyData.Region.Bag, 0, AstrologyData.Region.Equip, 0, 0);
            AstrologyEquipSlot sign = ui.m_accessor.m_chirt.GetComponentsInChildren<AstrologyEquipSlot>()[0];
            FramesUntil(() => sign.RealItem != null && first.RealItem == null);
            Assert.Equal("Aries", sign.RealItem.name);
            Assert.True(MyPlayerInfo.Instance().Property.getProperty(E_PROPERTY_ITEM_TYPE.ASTROLOGY, E_PROPERTY.ATK) > attack);

            CommonUIManager.Instance().ClearCurManager();
            Assert.False(ui.IsShow);
        }
        finally
        {
            server.Stop();
        }
    }
}
