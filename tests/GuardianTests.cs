using System;
using System.Collections.Generic;
using System.IO;
using System.Threading;
using UnityEngine;
using Xunit;

public class GuardianTests
{
    static void Frames(int n)
    {
        for (int i = 0; i < n; i++)
        {
            EngineLoop.RunFrame(1f / 30f);
            Thread.Sleep(2);
        }
    }

    static void FramesUntil(Func<bool> done)
    {
        for (int i = 0; i < 3000 && !done(); i++)
            Frames(1);
        Assert.True(done());
    }

    static bool InState(EGameState state)
    {
        return GameDirector.Instance() != null && GameDirector.Instance().CurGameState != null && GameDirector.Instance().CurGameState.GetGameState() == state;
    }

    // Job 18: in the bag, the guardian button opens the guardian page; its renew button uses the
    // renewal book the role holds and the server's term and first guardian show on the bag;
    // choosing another guardian shows it.
    [Fact]
    public void GuardianRenewsAndChangesFromTheBag()
    {
        ServerStub server = new ServerStub();
        server.Start(0, 0);
        // The new role holds two renewal books.
        Action<GameConnection, byte[]> create = server.Game.Handlers[CGCreateRole.wCmd];
        server.Game.Handlers[CGCreateRole.wCmd] = (c, m) =>
        {
            create(c, m);
            lock (c.World.Lock)
            {
                List<ItemInMsg_CSharp> bag = new List<ItemInMsg_CSharp>(new ItemInMsg_CSharp[BagManager.BAG_NUM]);
                bag[0] = new ItemInMsg_CSharp { itemUID = 701, itemType = 12003, itemDurableOrNum = 2 };
                c.Account.Roles[c.Account.Roles.Count - 1].Bags[(int)BagType.Bag_Normal] = bag;
            }
        };
        string data = Path.Combine(Path.GetTempPath(), "guardian-test-" + Guid.NewGuid().ToString("N"));
        string res = Path.Combine(data, "Resources"), src = TablesTests.ResourcesDir();
        foreach (string f in Directory.GetFiles(src, "*", SearchOption.AllDirectories))
        {
            string to = Path.Combine(res, Path.GetRelativePath(src, f));
            Directory.CreateDirectory(Path.GetDirectoryName(to));
            File.WriteAllText(to, File.ReadAllText(f).Replace(":" + ServerStub.DefaultHttpPort + "/", ":" + server.HttpPort + "/"));
        }
        try
        {
            EngineLoop.Reset();
            EngineLoop.ResourcesPath = res;
            Application.dataPath = Path.Combine(data, "Data");
            Application.persistentDataPath = Path.Combine(data, "Persistent");
            Application.streamingAssetsPath = Path.Combine(data, "StreamingAssets");
            Application.temporaryCachePath = Path.Combine(data, "Cache");
            Directory.CreateDirectory(Application.persistentDataPath);
            Directory.CreateDirectory(Application.temporaryCachePath);
            new GameObject("AssetBundleDownloader").AddComponent<AssetBundleDownloader>();
            new GameObject("BackgroundLoadManager").AddComponent<BackgroundLoadManager>();
            new GameObject("GameDirector").AddComponent<GameDirector>();
            FramesUntil(() => InState(EGameState.Login));
            GUIGlobalEventHandler.Instance().StartBtnOnClick("guar" + Guid.NewGuid().ToString("N").Substring(0, 8), "pw");
            FramesUntil(() => InState(EGameState.SelectRole));
            GUIGlobalEventHandler.Instance().EnterNewBieGuide((int)E_JOB_TYPE.WARRIOR);
            FramesUntil(() => InState(EGameState.Play));
            Frames(60);
            foreach (Monster m in new System.Collections.Generic.List<Monster>(ActorManager.Instance().Monsters.Values))
                m.SubtractHP(null, m.ActorData.MaxHP);
            Frames(60);
            GUIGlobalEventHandler.Instance().LevelClearingGetRewards();
            Frames(60);
            GUIGlobalEventHandler.Instance().CreateName("Guar" + Guid.NewGuid().ToString("N").Substring(0, 4));
            FramesUntil(() => InState(EGameState.City));
            Frames(60);

            GUIGlobalEventHandler.Instance().OpenCommonSystemMenu();
            BagUI bag = ComponentSingleton<BagUI>.Ins;
            FramesUntil(() => bag.IsShow);
            bag.gameObject.SendMessage("PetBtnOnClick");
            Frames(30);
            bag.gameObject.SendMessage("UseGuardianAutoBtnOnClick");
            FramesUntil(() => BagManager.Instance().getItemAllNum(12003) == 1 && MyPlayerInfo.Instance().guardianData.refData.guardianType == 1);
            Assert.Equal("xiaoermo_68", bag.m_accessor.m_devilIcon.spriteName);
            Assert.Equal("Life up by 5%.", bag.m_accessor.m_devilDec.text);
            GuardianAccessor page = bag.m_accessor.m_GuardianRoot.GetComponentInChildren<GuardianAccessor>();
            Assert.Equal("Spirit", page.m_angleVisitor.labels[0].text);
            Assert.Equal("Imp", page.m_devilVisitor.labels[0].text);
            Assert.InRange(MyPlayerInfo.Instance().guardianData.refData.endAbsoluteTime, 86390u, 86400u);

            GUIGlobalEventHandler.Instance().SelectGuardian(page.m_devilVisitor.Index);
            FramesUntil(() => bag.m_accessor.m_devilIcon.spriteName == "xiaotianshi_68");
            Assert.Equal("Attack up by 5%.", bag.m_accessor.m_devilDec.text);
        }
        finally
        {
            server.Stop();
        }
    }
}
