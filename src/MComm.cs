using System;
using System.Text;
using System.Net;
using System.Net.Sockets;
using System.Collections.Generic;
using System.Threading;

#if UNITY_EDITOR
using TowerS;
#else
#endif


using UnityEngine;

public class MComm
{
    public enum EConnStatus
    {
        DisConnected = 0,
        Connecting = 1,
        Connected = 2
    }

    public delegate void OnConnected(bool isConnSucceed);
    public event OnConnected ConnectedHandler;

    private const ushort m_maxMsgSize = 512; //根据收到的MIN_MSG_SIZE确定的服务器一次发送的最大消息大小

    MComm()
    {
        UseSimServer = false;
    }

    private string m_srvAddr;
    private int m_srvPort;
    private string m_serverAndPort;

    private static uint RECONN_DETECT_BIAS = 30000; //30秒，从上次回应时间到发起请求到现在的时间，大于这个就认为已经断开了

    private EConnStatus m_connStatus;

    ///////////////////////收发缓冲区
    /// <summary>
    /// !!!! 尽量保证接收缓冲尺寸大于收到的数据包大小. 如果发生数据包过大（一次收取的byteCount大于整个接收缓冲尺寸），则近期会闪退
    /// </summary>
    private static int RCV_BUF_SIZE = 40960;
    private byte[] m_rcvBuf = new byte[RCV_BUF_SIZE];
    private static int SEND_BUF_SIZE = 40960;
    private byte[] m_sendBuf = new byte[SEND_BUF_SIZE];

    private static int MAX_MSG_SIZE = 512; //单条消息的尺寸上限，用解密解压缩时约定某个最大消息大小
    byte[] m_decryptedMsg = new byte[MAX_MSG_SIZE];   //记录解密、解压缩后的消息
    byte[] m_encryptedMsg = new byte[MAX_MSG_SIZE];   //记录加密后的消息

    //下面的变量，用来记录接收线程接收消息的过程中开启接收缓冲区锁
    private bool m_isInRcving;
    private int m_rcvBufBegin;
    private int m_rcvBufEnd;
    private static object m_rcvMonitor = new object();

    //下面的变量，用来记录发送线程发送消息的过程中开启发送缓冲区锁
    private bool m_isInSending;
    private int m_sendBufBegin;
    private int m_sendBufEnd;
    private static object m_sendMonitor = new object();

    //////////////////////登录管理
    //if true try reconnect
    private bool m_isAutoReconnect;

    //if true always try reconnect
    private bool m_isForceReconnect;

    private uint m_reconnPrePlayerID;

    //握手包是否已经回应
    private bool m_isInitCommRsaRcved;

    //登录成功后，保存用户名
    private string m_userName;

    //// 登录成功后，保存 <s>密文&</s> 明文的 密文加盐
    private string m_hashedPwd;
    private byte[] m_publicKey;  //登录时上传
    private byte[] m_commKey;  //登录时服务器返回
    private bool m_isRcvEncrypt;
    private bool m_isSendEncrypt;

    private GUIText m_guiText;
    public bool m_isIosIpv6Debug = false; //ios ipv6 调试时，显示额外信息
    private string m_iosDebugString = "unset string";
    public string GetIosDebugString()
    {
        return m_iosDebugString;
    }

    ///////////////////////重连管理
    /// <summary>
    /// 当前已经开始的连接次数
    /// </summary>
    uint m_reconnTimes;

    #region function properties
    public bool AutoReconnect
    {
        get { return m_isAutoReconnect; }
        set { m_isAutoReconnect = value; }
    }
    #endregion

    bool m_tryIpv6;
    IPAddress m_srvIpV6Addr;

    public bool IosIpv6Debug
    {
        get { return m_isIosIpv6Debug; }
        set { m_isIosIpv6Debug = value; }
    }
   
    public bool SetSrvDnsName(string srvDnsName)
    {
        if (Logger.ms_bEnabled)
            Logger.Log("SetSrvDnsName called, srvDnsName:" + srvDnsName);
        m_srvIpV6Addr = null;
        DateTime dtStart = DateTime.Now;
        IPHostEntry ipHost = Dns.GetHostEntry(srvDnsName);
        bool isIPv6Addr = false;
        foreach (IPAddress addrParsed in ipHost.AddressList)
        {
            if (addrParsed.AddressFamily == AddressFamily.InterNetworkV6)
            {
                isIPv6Addr = true;
                m_srvIpV6Addr = addrParsed;
                if (Logger.ms_bEnabled)
                    Logger.Log("SetSrvDnsName ipv6 address parsed:" + m_srvIpV6Addr);
                break;
            }
        }
        TimeSpan tsDiff = DateTime.Now - dtStart;
        if (Logger.ms_bEnabled)
            Logger.Log("SetSrvDnsName,isipv6addr:" + isIPv6Addr + ",timeused:" + tsDiff);
        return true;
    }

    

    public EConnStatus GetConnStatus(ref uint pingVal, ref uint connTimes)
    {
        uint ping = 0;
        if (m_isWaitKeepAliveEcho)
            ping = (uint)System.Environment.TickCount - m_lastKeepAliveSendTick;

        pingVal = ping > m_lastEchoInterval ? ping : m_lastEchoInterval;
        connTimes = m_reconnTimes;
        return m_connStatus;
    }

    TimeAdjustment m_timeAdjustment;
    /// <summary>
    /// 提前获得（近似）服务器时间
    /// </summary>
    public DateTime GetSrvTime()
    {
        if (null == m_timeAdjustment || !m_timeAdjustment.m_isTimeBiasValid 
            || !m_timeAdjustment.m_isSrvBiasInfoGotten)
            return System.DateTime.Now;
        return m_timeAdjustment.GetCommTime();
    }

    public bool GetSrvTick(ref uint commTick)
    {
        if (null == m_timeAdjustment)
        {
            commTick = 0;
            return false;
        }
        return m_timeAdjustment.GetCommTick(ref commTick);
    }

    #region 收发协议部分
    private void WriteToLogFile(string logMsg)
    {

    }

    private void CloseLogFile()
    {
        
    }

    bool m_connNotified = true;
    #endregion

    #region Investigations 调查工作

    uint m_lastKeepAliveSendTick;
    uint m_lastEchoInterval;


    ushort m_adjustID;

    # endregion

    /// <summary>
    /// Initializes the singleton
    /// </summary>
    static MComm s_staticIns = null;

    private bool m_bUseSimServer = false;

    public bool UseSimServer
    {
        get { return m_bUseSimServer; }
        set { 
            m_bUseSimServer = value;
            if (m_bUseSimServer)
            {
                SimServer.Instance().Reset();
            }
        }
    }

    public static MComm CommIns
    {
        get
        {
            if (s_staticIns == null)
                s_staticIns = new MComm();
            return s_staticIns;
        }
    }



    IPHostEntry m_ipHost;

    /// <summary>
    /// 底层网络连接，系统Socket库按顺序传输
    /// </summary>
    Socket m_testSocket = null;
    TcpClient m_tcpClient = null;

    public void TmpSetGuiText(string _inText)
    {
        Statistics.CommDebugText = _inText;
        if (Logger.ms_bEnabled)
            Logger.Log(_inText);

        if (null != m_testSocket)
        {
            if (m_testSocket.Connected)
            {
                try
                {
                    Statistics.CommDebugText += "\nselfip:" + m_testSocket.LocalEndPoint;
                }
                catch (SocketException se)
                {
                    Statistics.CommDebugText += "\nselfip:can not got local address";
                    if (Logger.ms_bEnabled)
                        Logger.Log("recv: tmp set gui text, exception: " + se.Message);
                }
            }
            else
            {
                Statistics.CommDebugText += "\nselfip: still not connected";
            }
        }
    }

    void DisturbPublicKey()
    {
        for (int i = 0; i < m_publicKey.Length; i++)
        {
        }
    }

    #region 加密
    public bool IsRSAInited { get; set; }
    public void BeginInitRsa()
    {
        if(IsRSAInited)
        {
            return;
        }

        Thread senderThread = new Thread(_InitRSATask);
        senderThread.Start();
    }

    private void _InitRSATask()
    {
        System.Threading.Thread.Sleep(1000);
        DsBfPluginImport.Uninit();
        m_publicKey = new byte[84];
        m_commKey = null;
        DsBfPluginImport.CSharpRSASrvInit(m_publicKey);
        IsRSAInited = true;
    }

    #endregion
    public bool InitComm(string _srvAddr, int _srvPort, GUIText _deubgText)
    {
        if (null == m_publicKey)
        {
            if (Logger.ms_bEnabled)
                Logger.LogWarning("MComm.InitComm, _InitRSATask has not been called yet");
            _InitRSATask();
            if (null == m_publicKey)
            {
                Logger.LogError("MComm, _InitRSATask failed");
                return false;
            }
        }
            DisturbPublicKey();

            m_reconnTimes = 0;
            m_timeAdjustment = new TimeAdjustment();
            ResetCommStat();

            m_guiText = _deubgText;

            m_srvAddr = _srvAddr;
            m_srvPort = _srvPort;
    
            m_isAutoReconnect = true;
            m_isForceReconnect = false;

            //登录界面直接调用此方法
            return TryConnect();
        
    }
    
    public void SetPlayerInsID(uint playerInsID)
    {
        m_reconnPrePlayerID = playerInsID;
    }

    public void Reconnect(uint reconnPrePlayerID)
    {
        m_isAutoReconnect = true;
    }

    #region 网络操作耗时太长后的处理
    /// <summary>
    /// !!!!!!!!!不断增大这个值可以防在患有重连风格的问题，不建议用!!!!!!!
    /// </summary>
    const uint ASYNC_OP_TIME_BIAS = 3000; //3秒-30秒

    uint m_asyncOpStTime = 0;
    bool m_isAsyncTooLong = false;
    public bool IsAsnycOpTooLongNoReturn()
    {
        return m_isAsyncTooLong;
    }
    #endregion
    
    public void ForceReconnect(uint reconnPrePlayerID)
    {
        if (m_connStatus == EConnStatus.Connecting)
            return;

        if (Logger.ms_bEnabled)
            Logger.LogWarning("MComm, ForceReconnect...");

        m_isForceReconnect = true;
        m_isAutoReconnect = true;
    }
    
    public bool StartLoginProcedure(string userName, string userPassword, EPlatformType platform, string token)
    {
        if (Logger.ms_bEnabled)
            Logger.Log("StartLoginProcedure: " + userName);
        m_userName = userName;
        MsgHead.hash_passwd(m_userName, userPassword, ref m_hashedPwd);

        CGAccount cgPkg = new CGAccount();
        cgPkg.platformId = "0";
        cgPkg.playerAccount = m_userName;
        cgPkg.platformType = (int)platform;
        cgPkg.token = token;
        cgPkg.clientVersion = string.Empty; // 应由lua设置后写入
        cgPkg.systemHardware = string.Empty; // 应由lua设置后写入
        cgPkg.telecomoper = 0; // 应由lua设置后写入
        cgPkg.network = string.Empty; // 应由lua设置后写入
        cgPkg.loginChannelId = string.Empty; // 应由lua设置后写入
        cgPkg.registerChannelId = string.Empty; // 应由lua设置后写入
        cgPkg.paymentPlatformType = 0;

        NetworkProxy.AddAccountNetworkStatus(cgPkg);
        SendMsg(cgPkg, true);
        return true;
    }

    public bool StartLoginProcedure(string userName, string userPassword, EPlatformType platform, string token, string platformId)
    {
        m_userName = userName;
        MsgHead.hash_passwd(m_userName, userPassword, ref m_hashedPwd);

        CGAccount cgPkg = new CGAccount();
        cgPkg.platformId = platformId;
        cgPkg.playerAccount = m_userName;
        cgPkg.platformType = (int)platform;
        cgPkg.token = token;
        cgPkg.clientVersion = string.Empty; // 应由lua设置后写入
        cgPkg.systemHardware = string.Empty; // 应由lua设置后写入
        cgPkg.telecomoper = 0; // 应由lua设置后写入
        cgPkg.network = string.Empty; // 应由lua设置后写入
        cgPkg.loginChannelId = string.Empty; // 应由lua设置后写入
        cgPkg.registerChannelId = string.Empty; // 应由lua设置后写入
        cgPkg.paymentPlatformType = 0;
        cgPkg.paymentPlatformType = 26;

        NetworkProxy.AddAccountNetworkStatus(cgPkg);
        SendMsg(cgPkg, true);
        return true;
    }

    public bool StartLoginProcedure(string userName, string userPassword)
    {
        m_userName = userName;
        MsgHead.hash_passwd(m_userName, userPassword, ref m_hashedPwd);

        CGAccount cgPkg = new CGAccount();
        cgPkg.platformId = "0";
        cgPkg.playerAccount = m_userName;
        cgPkg.platformType = 0;
        cgPkg.token = string.Empty;
        cgPkg.clientVersion = string.Empty; // 应由lua设置后写入
        cgPkg.systemHardware = string.Empty; // 应由lua设置后写入
        cgPkg.telecomoper = 0; // 应由lua设置后写入
        cgPkg.network = string.Empty; // 应由lua设置后写入
        cgPkg.loginChannelId = string.Empty; // 应由lua设置后写入
        cgPkg.registerChannelId = string.Empty; // 应由lua设置后写入
        cgPkg.paymentPlatformType = 0;
        NetworkProxy.AddAccountNetworkStatus(cgPkg);
        SendMsg(cgPkg, true);

        if(Logger.ms_bEnabled)
        {
            string s = StackTraceUtility.ExtractStackTrace();
            if (Logger.ms_bEnabled)
                Logger.Log("### StartLoginProcedure:");
            if (Logger.ms_bEnabled)
                Logger.Log(s);
        }

        return true;
    }

    public bool NetUpdate()
    {
        uint pingVal = 0, connTimes = 0;
        EConnStatus connStat = GetConnStatus(ref pingVal, ref connTimes);
        if (connStat == EConnStatus.Connected && pingVal >= RECONN_DETECT_BIAS)
        {
            ResetCommStat();
            return true;
        }

        MCommUpdate();
        HandleRcvedMsg();
        HandleSendMsg();
        if(null!=m_asynchUdp)
            m_asynchUdp.Update();

        return true;
    }

    public AsynchUdp m_asynchUdp = null;
    public uint m_udpTgtID = 0;

    public bool IsConnected()
    {
        return m_connStatus == EConnStatus.Connected
            || m_bUseSimServer;
    }

    /// <summary>
    /// 处理消息发送
    /// </summary>
    /// <param name="_msgBase"></param>
    public bool SendMsg(MsgBase _msgBase, bool bForce = false)
    {
        if (UseSimServer && !bForce)
        {
            SimServer.Instance().HandleMsg(_msgBase);
            return true;
        }
        ///////////第一部分:压缩加密,写入发送缓冲
        //加密
        uint fullMsgLen = 0;
        if (m_isSendEncrypt)
        {
            DsBfPluginImport.EncryptSendPkg(_msgBase.GetBytes(), _msgBase.GetMsgLen(), m_encryptedMsg, (uint)m_encryptedMsg.Length, ref fullMsgLen);
        }
        else
        {
            Buffer.BlockCopy(_msgBase.GetBytes(), 0, m_encryptedMsg, 0, (int)_msgBase.GetMsgLen());
            fullMsgLen = _msgBase.GetMsgLen();
        }

        /////////////第二部分
        lock (m_sendMonitor)
        {
            //使用socket发送
            if (null == m_testSocket || !m_testSocket.Connected)
            {
                if (Logger.ms_bEnabled)
                    Logger.LogWarning("SendMsg, socket not conned");
                return false;
            }

            if (_msgBase.IsTcp())
            {
                int realMsgLen = (int)fullMsgLen;
                //out of send buff end ,disconnect ,fatal error
                if (m_sendBufEnd + realMsgLen >= SEND_BUF_SIZE - 1)
                {
                    Logger.LogError("发送缓冲越过末尾!!!");
                    m_testSocket.Close();
                    return false;
                }
                else
                {
                    Buffer.BlockCopy(m_encryptedMsg, 0, m_sendBuf, m_sendBufEnd, realMsgLen);
                    m_sendBufEnd += realMsgLen;

                    if (false == m_isInSending)
                        NewSendSt();
                }
            }
            else
            {
                if (null == m_asynchUdp) return false;

                ushort udpMsgLen = (ushort)fullMsgLen;
                if (false == m_asynchUdp.SendMsg(m_encryptedMsg, udpMsgLen))
                {
                    Logger.LogError("udp 发送缓冲不足!!!");
                }
            }
        }


        return true;

    }

    public bool ResetCommStat()
    {
        if (null != m_testSocket)
        {
            try
            {
                m_testSocket.Close();
            }
            catch (Exception e)
            {
                Logger.LogError(e.StackTrace);
            }
            m_testSocket = null;
        }

        m_connStatus = EConnStatus.DisConnected;

        if (null != m_timeAdjustment)
            m_timeAdjustment.InitTimeAdjust();

        m_isInRcving = false;
        m_rcvBufBegin = 0;
        m_rcvBufEnd = 0;

        m_isInSending = false;
        m_sendBufBegin = 0;
        m_sendBufEnd = 0;

        m_isWaitKeepAliveEcho = false;
        m_lastKeepAliveSendTick = 0;

        m_adjustID = 0;

        MsgHead.ResetMseSeq();

        m_asyncOpStTime = 0;
        m_isAsyncTooLong = false;
        m_connNotified = true;

        m_isRcvEncrypt = false;
        m_isSendEncrypt = false;
        DsBfPluginImport.Uninit();
        return true;
    }
#region 协议处理部分

    bool TryConnect()
    {
        if (!m_connNotified)
        {
            if (m_connStatus == EConnStatus.Connected || m_connStatus == EConnStatus.DisConnected)
            {
                m_connNotified = true;

                if (m_connStatus == EConnStatus.Connected)
                {
                    if (Logger.ms_bEnabled)
                        Logger.Log(DateTime.Now + " connection detected, send CGInitCommRsa...");
                    CGInitCommRsa cgInitCommRsa = new CGInitCommRsa();
                    m_publicKey.CopyTo(cgInitCommRsa.publicKey, 0);
                    cgInitCommRsa.protoVersion = 2016061601u;
                    cgInitCommRsa.reconnPrePlayerID = m_reconnPrePlayerID;
                    SendMsg(cgInitCommRsa, true);
                    m_isInitCommRsaRcved = false;
                }

                if (null != ConnectedHandler)
                    ConnectedHandler(EConnStatus.Connected == m_connStatus);
            }
        }

        if (!m_isForceReconnect)
        {
            if (m_connStatus == EConnStatus.Connected)
                return true;
            else if (null != m_testSocket && m_testSocket.Connected)
            {
                m_connStatus = EConnStatus.Connected;
                return true;
            }
            else if (m_connStatus == EConnStatus.Connecting)
                return true;
        }

        if (!m_isAutoReconnect)
            return true;

        ResetCommStat();
        ++m_reconnTimes;

        m_connNotified = false; //每次连接开始都认为未通知

        #region 连接操作开始
        m_isAutoReconnect = false;
        m_isForceReconnect = false;

        TmpSetGuiText("try connect, istry ipv6: " + m_tryIpv6);
        IPAddress addr;
        if (m_tryIpv6)
        {
            if (null != m_srvIpV6Addr)
            {
                addr = m_srvIpV6Addr;
            }
            else
            {
                addr = IPAddress.Parse("64:ff9b::" + m_srvAddr);
            }
            m_tryIpv6 = false;
            m_isAutoReconnect = true;
        }
        else
        {
            addr = IPAddress.Parse(m_srvAddr);
        }

        IPEndPoint ep = new IPEndPoint(addr, m_srvPort);

        if (ep.AddressFamily == AddressFamily.InterNetwork)
        {
            m_serverAndPort = "IPv4 - [" + addr.ToString() + "]:" + m_srvPort;
        }
        else if (ep.AddressFamily == AddressFamily.InterNetworkV6)
        {
            m_serverAndPort = "IPv6 - [" + addr.ToString() + "]:" + m_srvPort;
        }
        else
        {
            m_serverAndPort = "unknown - [" + addr.ToString() + "]:" + m_srvPort;
        }

        TmpSetGuiText("try connect to " + m_serverAndPort);

        bool isSocketCreated = false;
        try
        {
            m_testSocket = new Socket(ep.AddressFamily, SocketType.Stream, ProtocolType.Tcp);
            isSocketCreated = true;
        }
        catch (SocketException se)
        {
            TmpSetGuiText("connect step 1, new Socket op failed with " + se.Message);
        }

        if (!isSocketCreated)
        {
            m_connStatus = EConnStatus.DisConnected;
            TmpSetGuiText("connect step 1, create socket failed, cancel connecting!");
            return false;
        }


        try
        {
            m_testSocket.NoDelay = true;
            m_connStatus = EConnStatus.Connecting;
            m_testSocket.BeginConnect(ep, this.ConnectCallback, m_testSocket);
            m_asyncOpStTime = (uint)System.Environment.TickCount;
        }
        catch (SocketException se)
        {
            TmpSetGuiText("conn failed with " + se.Message);
            m_connStatus = EConnStatus.DisConnected;
        }
        #endregion

        TmpSetGuiText("connect " + m_serverAndPort + " issued...");
        if (null == m_testSocket)
            return false;
        return true;
    }

    void MCommUpdate()
    {
        if (0 != m_asyncOpStTime)
        {
            if ((uint)Environment.TickCount - m_asyncOpStTime > ASYNC_OP_TIME_BIAS)
            {
                m_isAsyncTooLong = true;
            }
        }

        TryConnect();
        if (m_connStatus != EConnStatus.Connected)
        {
            return;
        }

        m_timeAdjustment.TimeAdjustUpdate();

        uint nowTick = (uint)Environment.TickCount;

        uint diffTick = nowTick - m_lastKeepAliveSendTick;
        if (!m_isWaitKeepAliveEcho && diffTick > 1500)
        {
            m_isWaitKeepAliveEcho = true;
            m_lastKeepAliveSendTick = (uint)Environment.TickCount;
            CGKeepAlive cgKeepAlive = new CGKeepAlive();
            m_timeAdjustment.GetCommTick(ref cgKeepAlive.keepAliveInfo);
            SendMsg(cgKeepAlive, true);
        }
    }

    bool m_isWaitKeepAliveEcho;
    void OnRcvEncryptSt()
    {
        StEncDec stNotify = new StEncDec();
        stNotify.SetToValidStruct();
        SendMsg(stNotify, true);
        m_isSendEncrypt = true;
    }

    bool HandleRcvedMsg()
    {
        lock (m_rcvMonitor)
        {
            if (null == m_testSocket || !m_testSocket.Connected) return false;

            ////////////第二部分,解消息循环
            UInt16 decryptedMsgLen = 0;
            UInt16 msgCmd = 0;
            UInt32 mseSeq = 0;
            int helpLen = m_rcvBufEnd - m_rcvBufBegin;
            int dbgBegin = m_rcvBufBegin;
            int dbgEnd = m_rcvBufEnd;

            bool isLstFrmRcvEncrypt = m_isRcvEncrypt;
            /////////////
            while (true)
            {
                bool isMsgParsed = false;
                if (!m_isRcvEncrypt)
                    isMsgParsed = MsgHead.TryGetMsgHead(m_rcvBuf, m_rcvBufBegin, m_rcvBufEnd - m_rcvBufBegin, m_decryptedMsg, ref decryptedMsgLen, ref mseSeq, ref msgCmd, ref m_isRcvEncrypt);
                else
                    isMsgParsed = MsgHead.TryGetMsgHeadDecrypt(m_rcvBuf, m_rcvBufBegin, m_rcvBufEnd - m_rcvBufBegin, m_decryptedMsg, ref decryptedMsgLen, ref mseSeq, ref msgCmd);

                if (!isMsgParsed)
                    break;

                if (m_isIosIpv6Debug)
                    m_iosDebugString = "msg to be parsed, len:" + decryptedMsgLen;
                if (!isLstFrmRcvEncrypt && m_isRcvEncrypt)
                {
                    OnRcvEncryptSt();
                }
                else if (false == PreHandleMsg(msgCmd, decryptedMsgLen, m_decryptedMsg, 0))
                    MsgHandlers.HandleMsg(this, msgCmd, decryptedMsgLen, m_decryptedMsg, 0);

                m_rcvBufBegin += decryptedMsgLen;
                if (isLstFrmRcvEncrypt && m_isRcvEncrypt)
                {
                    m_rcvBufBegin += 2; //跳过末尾校验字节
                }
                isLstFrmRcvEncrypt = m_isRcvEncrypt;

                if (decryptedMsgLen <= 0)
                {
                    Logger.LogError(UnityEngine.Time.frameCount + ", begin = " + dbgBegin + ",end = " + dbgEnd + ", helpLen = " + helpLen + ",msglen =" + decryptedMsgLen + ",msgCmd = " + msgCmd);
                    CloseLogFile();
                    break;
                }
                helpLen = m_rcvBufEnd - m_rcvBufBegin;
                dbgBegin = m_rcvBufBegin;
                dbgEnd = m_rcvBufEnd;
            }
        }

        return true;
    }


    bool PreHandleMsg(UInt16 msgCmd, UInt16 msgLen, byte[] msgBuf, int msgBufOffset)
    {
        if (m_isIosIpv6Debug)
            m_iosDebugString = "msg rcved:" + msgCmd;
        ///////////////////////前置报文处理
        switch (msgCmd)
        {
            #region 	
            case (ushort)CommandGC.GC_INIT_COMM_RSA:
                {
                    m_isInitCommRsaRcved = true;
                    GCInitCommRsa msgInfo = new GCInitCommRsa();
                    msgInfo.FromByteArray(msgBuf, msgBufOffset, msgLen);
                    m_commKey = new byte[32];
                    DsBfPluginImport.CSharpRSASrvGetSessionKey(msgInfo.commInfo, m_commKey);

                    DsBfPluginImport.Init();
                    Byte[] baInitKey = new Byte[34];
                    m_commKey.CopyTo(baInitKey, 0);
                    baInitKey[32] = 0;
                    baInitKey[33] = 0;
                    DsBfPluginImport.SetCipher(baInitKey);

                    GlobalEvent.Instance().InitCommRsa(msgInfo.commInfo, msgInfo.srvVersion, msgInfo.protoVersion);
                }
                break;

            #endregion
            case (ushort)CommandGC.GC_RANDSTR:
                {
                    GCRandStr gcRandStr = new GCRandStr();
                    gcRandStr.FromByteArray(msgBuf, msgBufOffset, msgLen);
                    MyPlayerInfo.Instance().ID = gcRandStr.playerID;
                    CommIns.SetPlayerInsID(MyPlayerInfo.Instance().ID);


                    CGChkStr cgChkStr = new CGChkStr();
                    cgChkStr.visitorAccountToBind = new VisitorInfo();
                    int isMsgSended = PlayerPrefs.GetInt(E_LOCAL_DATA.bind_msg_sended.ToString(), 0);
                    if (1 == isMsgSended
                        || GameInfo.ENABLE_BIND_ACCOUNT //开启游客账户绑定功能
                        && PlayerPrefs.HasKey(E_LOCAL_DATA.guest_account.ToString())
                        )
                    {
                        cgChkStr.visitorAccountToBind.visitorAccount = PlayerPrefs.GetString(E_LOCAL_DATA.guest_account.ToString());
                        cgChkStr.visitorAccountToBind.visitorPasswd = PlayerPrefs.GetString(E_LOCAL_DATA.guest_password.ToString());
                        cgChkStr.visitorAccountToBind.bindFlag = true;
                    }
                    else
                    {
                        cgChkStr.visitorAccountToBind.bindFlag = false;
                        cgChkStr.visitorAccountToBind.visitorAccount = string.Empty;
                        cgChkStr.visitorAccountToBind.visitorPasswd = string.Empty;
                    }

                    byte[] encrPwBufSrc = System.Text.Encoding.ASCII.GetBytes(m_hashedPwd);
                    MsgHead.SimpleCrypt(encrPwBufSrc, gcRandStr.randStr1, gcRandStr.randStr2, ref cgChkStr.chkStr);

                    byte[] keyBufOut = new byte[34];
                    Array.Clear(keyBufOut, 0, keyBufOut.Length);
                    MsgHead.SimpleCrypt(encrPwBufSrc, gcRandStr.randStr2, gcRandStr.randStr1, ref keyBufOut);

                    if (cgChkStr.visitorAccountToBind.bindFlag)
                    {
                        PlayerPrefs.SetInt(E_LOCAL_DATA.bind_msg_sended.ToString(), 1);
                    }

                    SendMsg(cgChkStr, true);
                }
                break;
            case (ushort)CommandGC.GC_KEEPALIVE_ECHO:
                m_lastEchoInterval = (uint)Environment.TickCount - m_lastKeepAliveSendTick;
                m_isWaitKeepAliveEcho = false;
                break;
            case (ushort)CommandGC.GC_TIME_ADJUST:
                {
                    GCTimeAdjust gcTimeAdjust = new GCTimeAdjust();
                    gcTimeAdjust.FromByteArray(msgBuf, msgBufOffset, msgLen);
                    m_timeAdjustment.OnGCTimeAdjust(gcTimeAdjust);
                    break;
                }
            case (ushort)CommandGC.GC_TIME_BIAS_INFO:
                {
                    GCTimeBiasInfo gcTimeBiasInfo = new GCTimeBiasInfo();
                    gcTimeBiasInfo.FromByteArray(msgBuf, msgBufOffset, msgLen);
                    m_timeAdjustment.OnGCTimeBiasInfo(gcTimeBiasInfo);
                    break;
                }
            default:
                return false;
        }
        return true;
    }

    bool HandleSendMsg()
    {
        lock (m_sendMonitor)
        {
            if (null == m_testSocket || !m_testSocket.Connected) return false;

            if (!m_isInSending)
            {
                int leftLen = m_sendBufEnd - m_sendBufBegin;
                if (leftLen > 0)
                    Buffer.BlockCopy(m_sendBuf, m_sendBufBegin, m_sendBuf, 0, (int)leftLen);
                m_sendBufBegin = 0;
                m_sendBufEnd = leftLen;

                NewSendSt();
            }
        }

        return true;
    }
    #endregion
    #region 连接回调
    void ConnectCallback(IAsyncResult _iar)
    {
        m_asyncOpStTime = 0;
        m_connStatus = EConnStatus.DisConnected;

        if (null == m_testSocket)
        {
            if (Logger.ms_bEnabled)
                Logger.Log("ConnectCallback, null == m_testSocket!");
            return;
        }

        m_connStatus = m_testSocket.Connected ? EConnStatus.Connected : EConnStatus.DisConnected;
        if (EConnStatus.DisConnected == m_connStatus)
            TmpSetGuiText("connect " + m_serverAndPort + " failed");

        try
        {
            m_testSocket.EndConnect(_iar);
        }
        catch(Exception e)
        {
            Logger.LogError(e.Message);
        }
        


        if (EConnStatus.DisConnected == m_connStatus)
            return;

        m_testSocket.NoDelay = true;


        TmpSetGuiText("connect " + m_serverAndPort + " succeed");

        //链接建立后不再自动重连
        m_isAutoReconnect = false;

        NewRcvSt();
    }

    #region 收发协议部分

    #region 接收
    /// <summary>
    /// newRcv st
    /// </summary>
    /// <returns></returns>
    private bool NewRcvSt()
    {
        if (null == m_testSocket)
        {
            if(Logger.ms_bEnabled)
                Logger.Log("NewRcvSt, null == m_testSocket");
            return false;
        }

        if (RCV_BUF_SIZE - m_rcvBufEnd < 20)
        {
            if (Logger.ms_bEnabled)
                Logger.Log("NewRcvSt, left rcv buff too small, stop rcv now!");
            return false;
        }

        m_isInRcving = true;
        try
        {
            m_testSocket.BeginReceive(m_rcvBuf, m_rcvBufEnd, RCV_BUF_SIZE - m_rcvBufEnd, 0, this.ReceivedDataCallback, m_testSocket);
        }
        catch (SocketException se)
        {
            TmpSetGuiText("recv failed with " + se.Message);
            m_isInRcving = false;
            m_connStatus = EConnStatus.DisConnected;
        }
        return true;
    }

    private void ReceivedDataCallback(IAsyncResult _iar)
    {
        if (m_isIosIpv6Debug)
            m_iosDebugString = "ReceivedDataCallback be called";
        lock (m_rcvMonitor)
        {
            //收包进行中标志置为假
            m_isInRcving = false;

            if (null == m_testSocket)
            {
                if(Logger.ms_bEnabled)
                    Logger.Log("ReceivedDataCallback, null == m_testSocket!");
                return;
            }

            int chkLen;
            try
            {
                chkLen = m_testSocket.EndReceive(_iar);
            }
            catch (Exception e)
            {
                // A receive failing on the socket in use is a lost link (reset under it), as a
                // closed one is; one pending on a socket that ResetCommStat has closed and replaced
                // ends quietly.
                if (Logger.ms_bEnabled)
                    Logger.Log("ReceivedDataCallback, " + e.Message);
                if (_iar.AsyncState == m_testSocket)
                {
                    TmpSetGuiText("srv link lost");
                    m_connStatus = EConnStatus.DisConnected;
                }
                return;
            }
            if (chkLen == 0)
            {
                TmpSetGuiText("srv disconnected");
                m_connStatus = EConnStatus.DisConnected;
                return;
            }

            ////对收到的数据进行压缩整理，之后开始新一轮接收////////////////////////
            m_rcvBufEnd += chkLen;
            int leftLen = m_rcvBufEnd - m_rcvBufBegin;
            int bufLen = RCV_BUF_SIZE - m_rcvBufEnd;
            if (bufLen < m_maxMsgSize + 20)
            {
                Buffer.BlockCopy(m_rcvBuf, m_rcvBufBegin, m_rcvBuf, 0, leftLen);
                m_rcvBufBegin = 0;
                m_rcvBufEnd = leftLen;
            }

            NewRcvSt();
        }
    }
    #endregion

    #region 发送

    /// <summary>
    /// newSend st
    /// </summary>
    /// <returns></returns>
    private bool NewSendSt()
    {
        if (null == m_testSocket)
        {
            if(Logger.ms_bEnabled)
                Logger.Log("NewSendSt, null == m_testSocket");
            return false;
        }

        if (m_sendBufEnd - m_sendBufBegin <= 0)
        {
            //没数据发
            return false;
        }

        m_isInSending = true;
        try
        {
            m_testSocket.BeginSend(m_sendBuf, m_sendBufBegin, m_sendBufEnd - m_sendBufBegin, 0, this.SendDataCallback, m_testSocket);
            m_asyncOpStTime = (uint)System.Environment.TickCount;
        }
        catch (SocketException se)
        {
            m_asyncOpStTime = 0;
            TmpSetGuiText("send failed with " + se.Message);
            m_isInSending = false;
            m_connStatus = EConnStatus.DisConnected;
        }
        return true;
    }

    private void SendDataCallback(IAsyncResult _iar)
    {
        m_asyncOpStTime = 0;
        lock (m_sendMonitor)
        {
            //发包进行中标志置为假
            m_isInSending = false;
            if (null == m_testSocket || !m_testSocket.Connected)
            {
                if(Logger.ms_bEnabled)
                    Logger.Log("SendDataCallback, null == m_testSocket!");
                return;
            }
            int chkLen = m_testSocket.EndSend(_iar);

            m_sendBufBegin += chkLen;
            NewSendSt();
        }
    }

    #endregion
    #endregion
    #endregion
    private static bool isFirst = false;
    public static int ms_iMsgCount = 0;
    private static Dictionary<uint, int> ms_dictMsgCount = new Dictionary<uint, int>();
    public static float ms_fCheckTime = 0.0f;
}
