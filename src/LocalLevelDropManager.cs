/*
 * Splits a PVE copy's money and experience pool across its kills on the client and reports the
 * gains to the server. OnCopyProcDropMoneyExp loads the pool and the count of monsters that share
 * it. Each qualifying OnMonsterDead takes one monster's share: money becomes a pickable item, and
 * experience is shown at once through a local SimServer event. Picked-up money collects through
 * LocalPickMoney until SendAssignedMondyExpToServer reports it with the assigned experience and
 * clears the counters.
 */
using System;
/// <summary>
/// 副本三要素掉落管理
/// </summary>
public class LocalLevelDropManager : TSingleton<LocalLevelDropManager>
{
    /// <summary>
    /// 副本中总共可掉落的金钱和经验
    /// </summary>
    private uint m_uiMoney = 0;
    /// <summary>
    /// Remaining experience pool, taken from as monsters die.
    /// </summary>
    private uint m_uiExp = 0;

    /// <summary>
    /// Number of monsters still to share the pool; zero stops all further assignment.
    /// </summary>
    private uint m_uiMonsterNum = 0;
    /// <summary>
    /// 已掉落出的钱和经验
    /// </summary>
    private uint m_uiAssignedMoney = 0;
    /// <summary>
    /// Experience handed out since the last report to the server.
    /// </summary>
    private uint m_uiAssignedExp = 0;

    /// <summary>
    /// 客户端手动拾取采集的钱，这部分钱还没有向服务器报告
    /// </summary>
    private uint m_uiLocalPickMoney = 0;


    /// <summary>
    /// Subscribes once to the game events; as a singleton this runs a single time, so the handlers
    /// are never added twice.
    /// </summary>
    public LocalLevelDropManager()
    {
        GamePlayEvent.Instance().OnCopyProcDropMoneyExp += new GamePlayEvent.CopyProcDropMoneyExpHandler(OnCopyProcDropMoneyExp);
        GamePlayEvent.Instance().OnMonsterDead += new GamePlayEvent.MonsterDeadHandler(OnMonsterDead);
    }

    /// <summary>
    /// Starts a new copy: it replaces the pool and clears every running total, so nothing left from
    /// a previous copy is assigned or reported.
    /// </summary>
    private void OnCopyProcDropMoneyExp(uint uiMoney, uint uiExp, uint uiMonsterNum)
    {
        m_uiMoney = uiMoney;
        m_uiExp = uiExp;
        m_uiMonsterNum = uiMonsterNum;

        m_uiAssignedMoney = 0;
        m_uiAssignedExp = 0;

        m_uiLocalPickMoney = 0;
    }

    /// <summary>
    /// Assigns drops only in PVE levels, and only while a play state exists.
    /// </summary>
    private void OnMonsterDead(Monster m, int iSkillIdx)
    {
        if (GameStatePlay.Instance() == null || GameStatePlay.Instance().GetLevelType() != ELevelType.PVE)
        {
            return;
        }
        _AssignMoneyExp(m);
        if (TaskInfo.Instance().Status == EMobileTaskStatus.EMobileTaskInProcedure &&
            TaskInfo.Instance().CurrentTaskCfg.TaskType == ETaskCondType.EMobileTaskCondKillMonster &&
            m.MonsterCfg.ID == TaskInfo.Instance().CurrentTaskCfg.TaskCondID)
        {
            // Reports a kill that matches the running kill-monster task, whether or not the
            // monster gave any drop.
            NetworkProxy.SendIncopyKillTaskMonsterReq(TaskInfo.Instance().CurrentTaskCfg.ID, (uint)m.MonsterCfg.ID, m.ID);
        }
    }

    /// <summary>
    /// Gives one dead monster its share of the pool. Only normal or elite monsters that were not
    /// summoned count.
    /// </summary>
    private void _AssignMoneyExp(Monster m)
    {
        if (m_uiMonsterNum == 0)
        {
            return;
        }
        if (m.MonsterType == EMonsterType.Normal || m.MonsterType == EMonsterType.Elite)
        {
            if (m.SummonBy == null)
            {
                uint uiMoney = 0;
                uint uiExp = 0;
                // The last counted monster takes all the money and experience that remain, so the
                // pool empties exactly.
                if (m_uiMonsterNum == 1)
                {
                    uiMoney = m_uiMoney;
                    uiExp = m_uiExp;
                }
                else
                {
                    // Otherwise money is an even integer share scaled by a random factor from 0.9
                    // to 1.1. For example, with 1000 left over 4 monsters, 1000/4 = 250, which
                    // gives 225 to 275 after truncation. Experience comes from the monster's
                    // config instead.
                    uiMoney = (uint)((m_uiMoney / m_uiMonsterNum) * UnityEngine.Random.Range(0.9f, 1.1f));
                    uiExp = (uint)m.MonsterCfg.Exp;
                }

                m_uiMoney -= uiMoney;
                // Experience is clamped to what remains. With 30 left and a config value of 50,
                // this kill gives 30 and the pool stays at 30, because nothing is subtracted.
                if (m_uiExp >= uiExp)
                {
                    m_uiExp -= uiExp;
                }
                else
                {
                    uiExp = m_uiExp;
                }
                m_uiMonsterNum--;

                m_uiAssignedMoney += uiMoney;
                m_uiAssignedExp += uiExp;

                if (uiMoney > 0)
                {
                    //实例化掉落的金钱
                    string prefabName = GameStatePlay.GetDropItemPrefab(65535);
                    // Spawns the money as a pickable item at the monster's position; it carries no
                    // item instance, only the local money amount.
                    PickableItem item = BattleHelper.CreatePickableItem(prefabName, m.Position);
                    if (item != null)
                    {
                        item.ItemInst = null;
                        item.LocalDropMoney = (int)uiMoney;

                        item.Init();
                    }
                    else
                    {
                        if (Logger.ms_bEnabled)
                        {
                            Logger.LogWarning("Drop item failed to find prefab" + prefabName);
                        }
                    }
                }
                if (uiExp > 0)
                {
                    // Shows the experience gain through a local event. originVal is the player's
                    // experience before the change.
                    GCObjEventMobile evt = new GCObjEventMobile();
                    evt.eventType = (byte)EMoblieEventType.eMBET_Cheng_SSoulExp;
                    evt.chgVal = (int)uiExp;
                    evt.originVal = (uint)MyPlayerInfo.Instance().Exp;
                    SimServer.Instance().SendMsg(evt);

                    // 经验大于当前等级最大值的时候发送消息
                    int iMaxExp = ActorHelper.CalcLevelExp(MyPlayerInfo.Instance().Level);
                    // Once experience passes the cap for the current level, it flushes the pending
                    // totals to the server straight away.
                    if (MyPlayerInfo.Instance().Exp > iMaxExp)
                    {
                        SendAssignedMondyExpToServer();
                    }
                }
            }
           
        }
        
    }

    /// <summary>
    /// Reports the money picked up locally and the assigned experience, then resets the pending
    /// counters, including assigned money, which is cleared here but not sent.
    /// </summary>
    public void SendAssignedMondyExpToServer()
    {
        // 副本结算以后不会再发送金钱和经验消息
        if (_Level.Instance() != null && _Level.Instance().IsLevelDone == true)
        {
            return;
        }

        NetworkProxy.SendIncopyMoneyExpGainReq(m_uiLocalPickMoney, m_uiAssignedExp);

        m_uiLocalPickMoney = 0;
        m_uiAssignedExp = 0;
        m_uiAssignedMoney = 0;
    }

    /// <summary>
    /// Adds picked money to the unreported total and raises a local gold-change event; originVal is
    /// the gold held before the pickup.
    /// </summary>
    public void LocalPickMoney(uint uiMoney)
    {
        m_uiLocalPickMoney += uiMoney;
        GCObjEventMobile evt = new GCObjEventMobile();
        evt.eventType = (byte)EMoblieEventType.eMBET_Cheng_SSoulGold; 
        evt.chgVal = (int)uiMoney;
        evt.originVal = (uint)MyPlayerInfo.Instance().MyAssetProperty.gold;
        SimServer.Instance().SendMsg(evt);
    }
}
