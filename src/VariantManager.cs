using System.Collections.Generic;

/// <summary>
/// Transformation into monsters. The server says who turns into what (GamePlayEvent.SyncVariant
/// from GCTransToIllusion) and hands the player's own transformation slots (GCTransInfoRst);
/// a player whose actor is not there yet keeps the transformation until it appears.
/// </summary>
public class VariantManager
{
    private static VariantManager m_instance;

    public static VariantManager Instance()
    {
        if (m_instance == null)
        {
            m_instance = new VariantManager();
        }
        return m_instance;
    }

    public PlayerTransInfo m_myPlayerTransInfo;
    public bool m_isOnTrans;
    public bool m_TransCDEnd = true;

    // role id -> transformation
    private Dictionary<ulong, Variantinfo> m_variants = new Dictionary<ulong, Variantinfo>();
    // player instances whose transformation waits for their actor
    private List<uint> m_waitingTrans = new List<uint>();
    // the local player's transformation ended while its actor was hidden
    private bool m_waitLocalEnd;

    VariantManager()
    {
        GamePlayEvent.Instance().OnSyncVariant += HandleSyncVariant;
        GlobalEvent.Instance().OnGCPlayerTransInfo += HandlePlayerTransInfo;
    }

    public void OnEnter()
    {
        NetworkProxy.SendCGTransInfoReq();
    }

    void HandlePlayerTransInfo(PlayerTransInfo info)
    {
        m_myPlayerTransInfo = info;
    }

    // index: 1-based, as equipedTransIndex
    public TransTgtInfo getTransInfobyIndex(uint index)
    {
        if (m_myPlayerTransInfo == null || index == 0 || index > m_myPlayerTransInfo.transTgtInfos.Length)
        {
            return null;
        }
        return m_myPlayerTransInfo.transTgtInfos[index - 1];
    }

    public Variantinfo GetVariant(ulong roleID)
    {
        Variantinfo info;
        return m_variants.TryGetValue(roleID, out info) ? info : null;
    }

    void HandleSyncVariant(uint playerInsID, uint lastTime, TransTgtInfo tgtInfo)
    {
        PlayerInfo playerInfo = PlayerInfoManager.Instance().GetPlayerInfo(playerInsID);
        if (playerInfo == null || tgtInfo == null)
        {
            return;
        }
        Variantinfo info = new Variantinfo();
        info.ID = playerInsID;
        info.RoleID = playerInfo.RoleID;
        info.tgtinfo = tgtInfo;
        info.lastTime = lastTime;
        m_variants[info.RoleID] = info;

        if (ActorManager.Instance().FindActor(playerInsID) == null)
        {
            if (!m_waitingTrans.Contains(playerInsID))
            {
                m_waitingTrans.Add(playerInsID);
            }
            return;
        }
        StartVariant(info);
    }

    void StartVariant(Variantinfo info)
    {
        bool local = info.ID == MyPlayerInfo.Instance().ID;
        PlayerInfo playerInfo = local ? MyPlayerInfo.Instance() : PlayerInfoManager.Instance().GetPlayerInfo(info.ID);
        ActorHelper.CreateShapeshifting(playerInfo, (int)info.tgtinfo.tgtMonsterTypeID, local ? "LocalPlayer" : "RemotePlayer");
        if (local)
        {
            m_isOnTrans = true;
            m_TransCDEnd = false;
            GUIGlobalEvent.Instance().setVariantBtnCD((int)info.lastTime, 0);
        }
    }

    // A player's actor appeared: a transformation waiting for it starts now.
    public void DetectionWaitintTrans(uint actorID)
    {
        if (!m_waitingTrans.Remove(actorID))
        {
            return;
        }
        foreach (Variantinfo info in m_variants.Values)
        {
            if (info.ID == actorID)
            {
                StartVariant(info);
                return;
            }
        }
    }

    public void DetectionWaitintLocalPlayerendtran()
    {
        if (m_waitLocalEnd)
        {
            m_waitLocalEnd = false;
            RemoveVariant(MyPlayerInfo.Instance().ID, true);
        }
    }

    // restore: turn the actor back into the player (otherwise only the record goes, e.g. when the
    // actor is rebuilt anyway).
    public void RemoveVariant(uint playerInsID, bool restore = true)
    {
        m_waitingTrans.Remove(playerInsID);
        Variantinfo found = null;
        foreach (Variantinfo info in m_variants.Values)
        {
            if (info.ID == playerInsID)
            {
                found = info;
                break;
            }
        }
        if (found == null)
        {
            return;
        }
        bool local = playerInsID == MyPlayerInfo.Instance().ID;
        Actor actor = ActorManager.Instance().FindActor(playerInsID);
        if (restore && local && (actor == null || !actor.gameObject.activeInHierarchy))
        {
            // The local actor is hidden (a cut scene): it changes back once shown again.
            m_waitLocalEnd = true;
            return;
        }
        m_variants.Remove(found.RoleID);
        if (local)
        {
            m_isOnTrans = false;
        }
        if (restore && actor != null)
        {
            ActorHelper.EndActorShapeshifting(actor, local ? "LocalPlayer" : "RemotePlayer");
        }
    }

    public void ClearAllTrans()
    {
        m_variants.Clear();
        m_waitingTrans.Clear();
        m_waitLocalEnd = false;
        m_isOnTrans = false;
        m_TransCDEnd = true;
    }
}
