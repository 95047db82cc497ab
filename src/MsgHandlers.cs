/*
 * Declares static state shared by all instances: a pending action and a flag.
 */
using UnityEngine;

public partial class MsgHandlers
{
    /// <summary>
    /// Starts null until some code assigns it.
    /// </summary>
    static System.Action ms_pendingAction;
    public MsgHandlers()
    {
    }

    static bool ms_bInReqReconn = false;
}
