/*
 * While the level runs, the policy listens for the devil square reward reply: OnEnter attaches the
 * handler and OnExit detaches it, so a reply that arrives outside the level is not handled. The
 * handler stores the waves beaten and turns the reply's rewards into clearing awards. After the
 * fight-end animation it opens the clearing screen and hands it the waves and the awards.
 */
using System.Collections.Generic;

/// <summary>
/// The devil square: waves of monsters; when the fight ends the server's reward reply gives the
/// waves beaten and the prizes, which the clearing screen shows.
/// </summary>
public class GamePolicyDevilSquare : GamePolicyBase
{
    public uint DefeatWaves { get; private set; }

    public GamePolicyDevilSquare(LevelConfig cfg)
        : base(cfg)
    {
    }

    public override void OnEnter()
    {
        base.OnEnter();
        GlobalEvent.Instance().OnDevilSquareFightRewardRst += GamePolicyDevilSquare_OnDevilSquareFightRewardRst;
    }

    public override void OnExit()
    {
        GlobalEvent.Instance().OnDevilSquareFightRewardRst -= GamePolicyDevilSquare_OnDevilSquareFightRewardRst;
        base.OnExit();
    }

    public void GamePolicyDevilSquare_OnDevilSquareFightRewardRst(GCMobileDevilSquareFightRewardRst msg)
    {
        DefeatWaves = msg.defeatWaves;
        List<LevelClearingAward> awards = new List<LevelClearingAward>();
        if (msg.rewards != null)
        {
            foreach (DevilSquareRewardInfo info in msg.rewards)
            {
                // Null entries and entries with item ID 0 are skipped, so a reply of three rewards
                // where one has ID 0 shows two awards.
                if (info == null || info.reward == 0)
                    continue;
                LevelClearingAward award = new LevelClearingAward();
                award.itemID = (int)info.reward;
                award.reward = (int)info.rewardNum;
                awards.Add(award);
            }
        }
        BattleHelper.ShowFightEndAnim(true, true, () =>
        {
            ComponentSingleton<LevelClearingUI>.Ins.Show();
            GUIGlobalEvent.Instance().SetDevilSquareWinAward((int)msg.defeatWaves, awards.ToArray());
        });
    }
}
