/*
 * Status record of a ServerIdentity plus four signed 32-bit values. Its size is used by
 * AW_QueryServerStatusRst.
 */
using UnityEngine;
using System;

public class ServerStatusData
{
    public ServerIdentity server_id = new ServerIdentity();
    public Int32 srv_grp_id;
    public Int32 server_status;
    public Int32 use_ram_size;
    public Int32 active_user;

    public static UInt16 GetMsgLen()
    {
        // 4 + 8 + 4 + 4 + 4 = 24. The terms follow a different order from the fields, but the
        // total is the same.
        return (UInt16) (4 + ServerIdentity.GetMsgLen() + 4 + 4 + 4); 
    }

    public ServerStatusData()
    {
         
    }
}
