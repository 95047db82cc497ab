using System;

/// <summary>
/// Keeps the client's view of the server clock. GCTimeAdjust gives the server's tick (ms), from
/// which the tick bias follows; GCTimeBiasInfo gives the server's time (seconds since 1970, UTC)
/// and the server tick it was taken at, from which the server's time of day follows.
/// </summary>
public class TimeAdjustment
{
    public bool m_isTimeBiasValid;
    public bool m_isSrvBiasInfoGotten;

    uint m_tickBias;
    uint m_srvTime;
    uint m_srvTickAtTime;

    public TimeAdjustment()
    {
        InitTimeAdjust();
    }

    public void InitTimeAdjust()
    {
        m_isTimeBiasValid = false;
        m_isSrvBiasInfoGotten = false;
        m_tickBias = 0;
        m_srvTime = 0;
        m_srvTickAtTime = 0;
    }

    /// <summary>
    /// Called each network update while connected. The bias only changes when the server sends
    /// GCTimeAdjust again, so there is nothing to do between messages.
    /// </summary>
    public void TimeAdjustUpdate()
    {
    }

    public void OnGCTimeAdjust(GCTimeAdjust msg)
    {
        m_tickBias = msg.srvTick - (uint)Environment.TickCount;
        m_isTimeBiasValid = true;
    }

    public void OnGCTimeBiasInfo(GCTimeBiasInfo msg)
    {
        m_srvTime = msg.srvTime;
        m_srvTickAtTime = msg.srvTick;
        m_isSrvBiasInfoGotten = true;
    }

    /// <summary>
    /// The server's tick now; false (and the local tick) before the first GCTimeAdjust.
    /// </summary>
    public bool GetCommTick(ref uint commTick)
    {
        commTick = (uint)Environment.TickCount + m_tickBias;
        return m_isTimeBiasValid;
    }

    /// <summary>
    /// The server's local time now.
    /// </summary>
    public DateTime GetCommTime()
    {
        uint commTick = 0;
        GetCommTick(ref commTick);
        double passedMs = (int)(commTick - m_srvTickAtTime);
        return new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc).AddSeconds(m_srvTime).AddMilliseconds(passedMs).ToLocalTime();
    }
}
