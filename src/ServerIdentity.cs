/*
 * Pair of signed 32-bit values, server type and index, counted as 8 bytes wherever it is embedded
 * in a message.
 */
using UnityEngine;
using System;

public class ServerIdentity
{
    public Int32 server_type;
    public Int32 server_index;

    public static UInt16 GetMsgLen()
    {
        return 8;
    }

    public ServerIdentity()
    {
         
    }
}
