using UnityEngine;

/// <summary>
/// Second dispatcher for GC_MOBILE_CUSTOM_MESSAGE: the server relays a copy player's
/// CGMobileIncopyCustomMsg to the others, and its cliMsgType (ECliCustomMsgType) says what to
/// apply here.
/// </summary>
public static class CustomMsgHandler
{
    public static void HandleMsg(MComm inMComm, byte[] rcvBuf, int bufOffset, ushort msgLen)
    {
        GCMobileIncopyCustomMsg msg = new GCMobileIncopyCustomMsg();
        msg.FromByteArray(rcvBuf, bufOffset, msgLen);
        switch ((ECliCustomMsgType)msg.cliMsgType)
        {
            case ECliCustomMsgType.SYNC_TELEPORT:
                {
                    Actor actor = ActorManager.Instance().FindActor(msg.customArg1);
                    if (actor != null)
                    {
                        actor.Position = new Vector3(msg.tgtPos.intX, msg.tgtPos.intY, msg.tgtPos.intZ) / 100f;
                    }
                }
                break;
            case ECliCustomMsgType.SYNC_TRIGGER_EVENT:
                {
                    // TriggerPoint's event types: 2/3 entered, 4/5 left; the even one disables it.
                    uint eventType = (msg.customArg2 == 1 ? 2u : 4u) + (msg.customArg3 == 1 ? 0u : 1u);
                    foreach (TriggerPoint trigger in TriggerPoint.TriggerPointList)
                    {
                        if (trigger.m_TriggerID == (int)msg.customArg1)
                        {
                            trigger.SyncTriggerEvent(eventType);
                        }
                    }
                }
                break;
            default:
                if (Logger.ms_bEnabled)
                {
                    Logger.Log("CustomMsgHandler: cliMsgType " + msg.cliMsgType + " arg " + msg.customArg1);
                }
                break;
        }
    }
}
