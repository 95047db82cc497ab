/*
 * Drives a test robot through connecting, logging in, creating or selecting a role and entering a
 * map. InitHandlers maps each ELoginTask to the method that performs it and turns server callbacks
 * from GlobalEvent into ELoginEvent values passed to AddEvent. Update pumps the network once
 * InitNetComm has run, then calls TryHandleEvent every frame. The role list from the server is
 * kept in m_roleList, where HasRole and SendSelectRole read it. Receiving detailed role info
 * immediately sends a fixed item-use request.
 */
using System;
using System.Collections.Generic;
using System.Text;
using UnityEngine;

public enum ELoginState
{
    S_None,
    S_Disconnect,
    S_Created,
    S_EnterMap,
    S_Play
}

public enum ELoginTask
{
    T_Invalid,
    T_InitNetComm,
    T_SendLogin,
    T_SendCreateRole,
    T_SendSelectRole,
    T_SendEnterMap,
    T_Play
}

public enum ELoginEvent
{
    E_None,
    E_ConnectSuc,
    E_RsaOpenFailed,
    E_CreateRole,
    E_CreateRoleRst,
    E_RoleListRcved,
    E_RoleSelectRst,
    E_EnterMapRst,
    E_DetailInfoRcved
}



/// <summary>
/// Each wrapper treats its enum's first member as invalid. That member is 0, so a fresh instance
/// whose EnumVal still holds the default counts as invalid.
/// </summary>
public class CLoginState : IDsEnum<ELoginState, CLoginState>
{    
    public override ELoginState GetInvalidEnum()
    {
        return ELoginState.S_None;
    }

    public override bool IsInvalidEnum()
    {
        return EnumVal == ELoginState.S_None;
    }
}

public class CLoginTask : IDsEnum<ELoginTask, CLoginTask>
{
    public override ELoginTask GetInvalidEnum()
    {
        return ELoginTask.T_Invalid;
    }

    public override bool IsInvalidEnum()
    {
        return EnumVal == ELoginTask.T_Invalid;
    }
}

public class CLoginEvent : IDsEnum<ELoginEvent, CLoginEvent>
{
    public override ELoginEvent GetInvalidEnum()
    {
        return ELoginEvent.E_None;
    }

    public override bool IsInvalidEnum()
    {
        return EnumVal == ELoginEvent.E_None;
    }
}
public class LoginBehaviour : RobotBehaviourBase<ELoginState, CLoginState, ELoginTask, CLoginTask, ELoginEvent, CLoginEvent>
{
    const string TEST_ACCOUNT = "test1106";
    const string TEST_PWD = "<test-password>";
    const string TEST_SRV_IP = "172.18.64.200";
    const ushort TEST_SRV_PORT = 12346;

    string m_hashedPwd;

    bool m_netInited;

    bool m_isConned;

    List<BasicRoleInfo_CSharp> m_roleList;

    DetailRoleInfo_CSharp m_detailRoleInfo;

    /// <summary>
    /// Sets the starting state to S_Disconnect, subscribes to the connection and GlobalEvent
    /// callbacks and maps each ELoginTask to its method. The password hash is computed once here
    /// into m_hashedPwd.
    /// </summary>
    public override bool InitHandlers()
    {
        base.InitHandlers();
        Statistics.ShowDebugText = false;

        MsgHead.hash_passwd(TEST_ACCOUNT, TEST_PWD, ref m_hashedPwd);

        SetState(ELoginState.S_Disconnect);

        MComm.CommIns.ConnectedHandler += OnConnected;

        GlobalEvent.Instance().OnOnlineRst += HandleOnOnlineRst;
        GlobalEvent.Instance().OnRoleList += HandleOnRoleList;
        GlobalEvent.Instance().OnCreateRoleRst += HandleOnCreateRoleRst;
        GlobalEvent.Instance().OnRoleSelectRst += HandleOnRoleSelectRst;
        GlobalEvent.Instance().OnEnterMap += HandleOnEnterMap;
        GlobalEvent.Instance().OnRoleDetailInfoRcved += HandleOnRoleDetailInfoRcved;

        RegisterTask(ELoginTask.T_InitNetComm, new BTTask(InitNetComm));
        RegisterTask(ELoginTask.T_SendLogin, new BTTask(SendLoginMsg));
        RegisterTask(ELoginTask.T_SendCreateRole, new BTTask(SendCreateRole));
        RegisterTask(ELoginTask.T_SendSelectRole, new BTTask(SendSelectRole));
        RegisterTask(ELoginTask.T_SendEnterMap, new BTTask(SendEnterMap));
        RegisterTask(ELoginTask.T_Play, new BTTask(TmpPlay));

        return true;
    }

    void Update()
    {
        // Success is detected by polling IsConnected rather than through OnConnected, which only
        // logs. m_isConned latches, so E_ConnectSuc is added once.
        if (!m_isConned && MComm.CommIns.IsConnected())
        {
            m_isConned = true;
            AddEvent(ELoginEvent.E_ConnectSuc);
        }
        // m_netInited is set in InitNetComm before InitComm runs, so NetUpdate is never called
        // before the comm layer is initialised.
        if (m_netInited)
        {
            MComm.CommIns.NetUpdate();
        }

        TryHandleEvent();
    }

    public bool InitNetComm()
    {
        m_netInited = true;

        MComm.CommIns.InitComm(TEST_SRV_IP, TEST_SRV_PORT, null);
        return true;
    }

    void OnConnected(bool isConnSucceed)
    {
        if (Logger.ms_bEnabled) Logger.Log("connect result " + isConnSucceed);
    }

    public bool SendLoginMsg()
    {
        MComm.CommIns.StartLoginProcedure(TEST_ACCOUNT, TEST_PWD);
        return true;
    }

    public bool SendCreateRole()
    {
        CGCreateRole cgCreateRole = new CGCreateRole();
        cgCreateRole.accountName = TEST_ACCOUNT;
        cgCreateRole.createJob = (int)EJob.Warrior;
        cgCreateRole.createRoleName = "hehehe";

        MComm.CommIns.SendMsg(cgCreateRole);
        return true;
    }

    /// <summary>
    /// m_roleList stays null until HandleOnRoleList runs, so calling this earlier throws
    /// NullReferenceException.
    /// </summary>
    public bool HasRole()
    {
        return m_roleList.Count > 0;
    }

    /// <summary>
    /// Always picks the first kept role. With an empty list the index throws, so HasRole must be
    /// true first.
    /// </summary>
    public bool SendSelectRole()
    {
        CGSelectRole roleSel = new CGSelectRole();
        roleSel.roleID = m_roleList[0].roleID;
        MComm.CommIns.SendMsg(roleSel);

        return true;
    }

    public bool SendEnterMap()
    {
        return true;
    }

    public bool TmpPlay()
    {
        return true;
    }


    void HandleOnRandomStrCheck(uint uiPlayerID, byte[] randStr1, byte[] randStr2)
    {
        CGChkStr chkReq = new CGChkStr();

        // The check string is SimpleCrypt over the ASCII bytes of the hashed password and the two
        // server random strings, passed in that order.
        byte[] newHashedPwd = Encoding.ASCII.GetBytes(m_hashedPwd);
        MsgHead.SimpleCrypt(newHashedPwd, randStr1, randStr2, ref chkReq.chkStr);
        

        byte[] tstChkStr2 = new byte[34];
        Array.Clear(tstChkStr2, 0, tstChkStr2.Length);
        MsgHead.SimpleCrypt(newHashedPwd, randStr2, randStr1, ref tstChkStr2);

        chkReq.visitorAccountToBind.bindFlag = false;
        chkReq.visitorAccountToBind.visitorAccount = string.Empty;
        chkReq.visitorAccountToBind.visitorPasswd = string.Empty;

        MComm.CommIns.SendMsg(chkReq);
    }

    void HandleOnOnlineRst(int onlineRst, int timeZone)
    {
    }

    /// <summary>
    /// Only adds E_CreateRoleRst. createRst is not inspected, so the event is added whether
    /// creation succeeded or not.
    /// </summary>
    void HandleOnCreateRoleRst(int createJob, string createRoleName, ulong roleID, int createRst)
    {
        BasicRoleInfo_CSharp roleInfo = new BasicRoleInfo_CSharp();
        roleInfo.roleName = createRoleName;
        roleInfo.roleID = roleID;

        AddEvent(ELoginEvent.E_CreateRoleRst);
    }

    void HandleOnRoleList(int roleNum, BasicRoleInfo_CSharp[] roleList)
    {
        // The list is rebuilt on each call and keeps only entries with a nonzero roleID. For
        // example, an array with IDs 7, 0, 0 yields a one-element list. The loop follows the
        // array's length, not roleNum.
        m_roleList = new List<BasicRoleInfo_CSharp>();
        foreach(BasicRoleInfo_CSharp role in roleList)
        {
            if (role.roleID > 0)
            {
                m_roleList.Add(role);
            }
        }

        AddEvent(ELoginEvent.E_RoleListRcved);
    }

    void HandleOnRoleSelectRst(bool selectRst, ulong roleID)
    {
        AddEvent(ELoginEvent.E_RoleSelectRst);
    }

    void HandleOnEnterMap(uint mapID, PosInMsg_CSharp playerPos)
    {
        AddEvent(ELoginEvent.E_EnterMapRst);
    }

    void HandleOnRoleDetailInfoRcved(ulong roleID, DetailRoleInfo_CSharp detailRoleInfo)
    {
        // AfterDetailInfoRcved runs right after the event is added, in the same call.
        m_detailRoleInfo = detailRoleInfo;
        AddEvent(ELoginEvent.E_DetailInfoRcved);
        AfterDetailInfoRcved();
    }


    void AfterDetailInfoRcved()
    {
        BagManager.Instance().lastUsePropsID = 0;
        CGUseItemRequest cgUseItem = new CGUseItemRequest();
        cgUseItem.itemPosInBag = 0;
        cgUseItem.toUseItem.itemDurableOrNum = 1;
        cgUseItem.toUseItem.itemUID = 236191850;
        cgUseItem.toUseItem.itemType = 65530;
        cgUseItem.usedNum = 1;
        // Each attachment value packs two numbers, the first in bits 8 and up and the second in
        // the low byte. So (6 << 8) + 1 is 1537 and (3 << 8) + 1 is 769.
        cgUseItem.toUseItem.itemAttach[0] = (6 << 8) + (1 << 0);
        cgUseItem.toUseItem.itemAttach[1] = (3 << 8) + (1 << 0);
        MComm.CommIns.SendMsg(cgUseItem);
    }
}
