// Stands in for the game server's network side (gateway): TCP on 127.0.0.1, MsgHead framing,
// the handshake MComm does (CGInitCommRsa -> GCInitCommRsa with the session key, then StEncDec
// switching each direction to the DsBf cipher; one DsBfSession(true) a connection) and
// keep-alive. Every other request goes by its wCmd to the table in GameHandlers.
using System;
using System.Collections.Generic;
using System.Net;
using System.Net.Sockets;
using System.Threading;

public class GameServerStub
{
    /// <summary>MComm receives into a 512-byte buffer: a longer message never reaches the client.</summary>
    public const int ClientMsgLimit = 512;

    private TcpListener m_listener;
    private Thread m_thread;
    private readonly List<GameConnection> m_connections = new List<GameConnection>();

    public int Port { get; private set; }

    /// <summary>What the server keeps between requests: accounts, roles, bags, gold.</summary>
    public GameWorld World { get; } = new GameWorld();

    /// <summary>Request wCmd -> handler; GameHandlers fills it.</summary>
    public Dictionary<ushort, Action<GameConnection, byte[]>> Handlers { get; } = new Dictionary<ushort, Action<GameConnection, byte[]>>();

    public GameServerStub()
    {
        GameHandlers.Register(this);
    }

    public void Start(int port)
    {
        m_listener = new TcpListener(IPAddress.Loopback, port);
        m_listener.Start();
        Port = ((IPEndPoint)m_listener.LocalEndpoint).Port;
        m_thread = new Thread(Accept) { IsBackground = true, Name = "GameServerStub" };
        m_thread.Start();
    }

    public void Stop()
    {
        m_listener?.Stop();
        lock (m_connections)
        {
            foreach (GameConnection c in m_connections)
            {
                c.Close();
            }
            m_connections.Clear();
        }
    }

    private void Accept()
    {
        while (true)
        {
            Socket s;
            try
            {
                s = m_listener.AcceptSocket();
            }
            catch (Exception)
            {
                return;
            }
            s.NoDelay = true;
            GameConnection c = new GameConnection(this, s);
            lock (m_connections)
            {
                m_connections.Add(c);
            }
            new Thread(c.Run) { IsBackground = true, Name = "GameConnection" }.Start();
        }
    }

    internal void Dispatch(GameConnection c, ushort cmd, byte[] msg)
    {
        Action<GameConnection, byte[]> handler;
        if (Handlers.TryGetValue(cmd, out handler))
        {
            handler(c, msg);
        }
        else
        {
            Console.Error.WriteLine("GameServerStub: no answer for request " + cmd);
        }
    }
}

/// <summary>One client: its framing, its cipher and who it has logged in as.</summary>
public class GameConnection
{
    private readonly GameServerStub m_server;
    private readonly Socket m_socket;
    private readonly DsBfSession m_crypt = new DsBfSession(true);
    private readonly object m_sendLock = new object();
    private bool m_rcvEncrypt;
    private bool m_sendEncrypt;

    /// <summary>Set by the login handlers.</summary>
    public GameAccount Account;
    public GameRole Role;

    public GameWorld World { get { return m_server.World; } }

    public GameConnection(GameServerStub server, Socket socket)
    {
        m_server = server;
        m_socket = socket;
    }

    public void Close()
    {
        try
        {
            // Shut down first: a bare close leaves the client's link up while this connection's
            // thread is still blocked receiving on it.
            m_socket.Shutdown(SocketShutdown.Both);
            m_socket.Close();
        }
        catch (Exception)
        {
        }
    }

    public void Run()
    {
        byte[] buf = new byte[65536];
        byte[] plain = new byte[65536];
        int end = 0;
        try
        {
            while (true)
            {
                int n = m_socket.Receive(buf, end, buf.Length - end, SocketFlags.None);
                if (n <= 0)
                {
                    break;
                }
                end += n;
                int begin = 0;
                while (true)
                {
                    int used = TakeOne(buf, begin, end - begin, plain);
                    if (used <= 0)
                    {
                        break;
                    }
                    begin += used;
                }
                Buffer.BlockCopy(buf, begin, buf, 0, end - begin);
                end -= begin;
            }
        }
        catch (Exception e)
        {
            if (!(e is SocketException || e is ObjectDisposedException))
            {
                Console.Error.WriteLine("GameServerStub: connection closed: " + e);
            }
        }
        lock (World.Lock)
        {
            ChatHandlers.Online(World).Remove(this);
        }
        Close();
    }

    /// <summary>Handles one whole packet from buf and returns its length on the wire; 0 while it
    /// is not all there.</summary>
    private int TakeOne(byte[] buf, int at, int len, byte[] plain)
    {
        if (m_rcvEncrypt)
        {
            uint plainLen = 0;
            if (!m_crypt.DecryptRcvPkg(buf, at, len, plain, ref plainLen))
            {
                return 0;
            }
            Handle(plain, (int)plainLen);
            return (int)plainLen + DsBfSession.CheckLen;
        }
        if (len < 2)
        {
            return 0;
        }
        int pkgLen = BitConverter.ToUInt16(buf, at);
        if (pkgLen == StEncDec.ValidPkgLen())
        {
            // The client's StEncDec: from here on everything it sends is encrypted.
            if (len < pkgLen)
            {
                return 0;
            }
            m_rcvEncrypt = true;
            return pkgLen;
        }
        if (pkgLen < MsgHead.HEAD_LEN)
        {
            throw new InvalidOperationException("bad packet length " + pkgLen);
        }
        if (len < pkgLen)
        {
            return 0;
        }
        Buffer.BlockCopy(buf, at, plain, 0, pkgLen);
        Handle(plain, pkgLen);
        return pkgLen;
    }

    private void Handle(byte[] msg, int len)
    {
        byte[] one = new byte[len];
        Buffer.BlockCopy(msg, 0, one, 0, len);
        ushort cmd = BitConverter.ToUInt16(one, 2);
        if (cmd == CGInitCommRsa.wCmd)
        {
            Handshake(one);
            return;
        }
        m_server.Dispatch(this, cmd, one);
    }

    private void Handshake(byte[] msg)
    {
        CGInitCommRsa req = new CGInitCommRsa();
        req.FromByteArray(msg, 0, msg.Length);
        GCInitCommRsa rst = new GCInitCommRsa();
        byte[] key = DsBfSession.MakeSessionKey(req.publicKey, rst.commInfo);
        rst.srvVersion = 1;
        rst.protoVersion = req.protoVersion;
        lock (m_sendLock)
        {
            m_crypt.Init();
            m_crypt.SetCipher(key);
            Send(rst);
            StEncDec on = new StEncDec();
            on.SetToValidStruct();
            Send(on);
            m_sendEncrypt = true;
        }
    }

    /// <summary>Sends one message, encrypted once the server's StEncDec has gone out; the
    /// achievement notices new gold brings follow it.</summary>
    public void Send(MsgBase msg)
    {
        lock (m_sendLock)
        {
            int len = msg.GetMsgLen();
            byte[] plain = new byte[len];
            Buffer.BlockCopy(msg.GetBytes(), 0, plain, 0, len);
            if (len > GameServerStub.ClientMsgLimit)
            {
                Console.Error.WriteLine("GameServerStub: " + msg.GetType().Name + " is " + len + " bytes, over the client's " + GameServerStub.ClientMsgLimit);
            }
            byte[] wire = plain;
            if (m_sendEncrypt)
            {
                wire = new byte[len + DsBfSession.CheckLen];
                uint outLen = 0;
                m_crypt.EncryptSendPkg(plain, (uint)len, wire, (uint)wire.Length, ref outLen);
            }
            try
            {
                m_socket.Send(wire);
            }
            catch (Exception)
            {
                Close();
            }
        }
        AchievementHandlers.Follow(this, msg);
    }
}
