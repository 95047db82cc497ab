/// <summary>
/// Commands that MComm handles itself before MsgHandlers sees them; each value is the wCmd of the
/// message class it decodes.
/// </summary>
public enum CommandGC
{
    GC_INIT_COMM_RSA = MsgType.GC_INITCOMM_RSA, // GCInitCommRsa
    GC_RANDSTR = MsgType.GC_RANDSTR, // GCRandStr
    GC_KEEPALIVE_ECHO = MsgType.GC_ECHO_KEEPALIVE, // GCKeepAliveEcho
    GC_TIME_ADJUST = MsgType.GC_TIME_ADJUST, // GCTimeAdjust
    GC_TIME_BIAS_INFO = MsgType.GC_TIME_BIAS_INFO, // GCTimeBiasInfo
}
