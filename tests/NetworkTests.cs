/*
 * Runs the client's Network and MComm stack against a loopback TCP server on a background thread,
 * and checks that one request survives the handshake and encryption and that its reply reaches the
 * role-list handler. Serve rebuilds whole packets from the byte stream: length-prefixed plain
 * packets until StEncDec arrives, encrypted packets after it. It then answers each packet by its
 * command. The test and the server share only the event that marks the client's switch to
 * encryption. The test must wait for that event before sending, because the server answers
 * CGReturnToRoleSelect only once it is set.
 */
using System;
using System.Reflection;
using System.Diagnostics;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using Xunit;

public class NetworkTests
{
    // The server side of one connection: MComm's handshake (CGInitCommRsa -> GCInitCommRsa with the
    // session key, then StEncDec each way turns the cipher on), then a role list for the request.
    static void Serve(TcpListener listener, ManualResetEventSlim clientEncrypts)
    {
        // Only one connection is accepted; when the client closes, Receive returns 0, the loop
        // ends and the socket is disposed.
        using (Socket s = listener.AcceptSocket())
        {
            // One cipher state serves the whole connection: the handshake keys it, and it then
            // both decrypts requests and encrypts the reply.
            DsBfSession crypt = new DsBfSession(true);
            bool rcvEncrypt = false;
            // buf holds received bytes not yet used, always from offset 0 up to end; plain
            // receives one packet at a time.
            byte[] buf = new byte[65536], plain = new byte[65536];
            int end = 0, n;
            while ((n = s.Receive(buf, end, buf.Length - end, SocketFlags.None)) > 0)
            {
                end += n;
                // at is how far the packets in buf[0..end) have been used up.
                int at = 0, len;
                while (true)
                {
                    uint plainLen = 0;
                    if (rcvEncrypt)
                    {
                        // A false return is taken as not enough bytes yet, so parsing stops until
                        // the next Receive.
                        if (!crypt.DecryptRcvPkg(buf, at, end - at, plain, ref plainLen))
                            break;
                        // An encrypted packet takes its plain length plus CheckLen bytes on the
                        // wire; for example, a 10-byte message uses 10 + CheckLen bytes.
                        at += (int)plainLen + DsBfSession.CheckLen;
                    }
                    else
                    {
                        // A plain packet starts with its total length as a ushort, counted from
                        // its first byte; if fewer than 2 bytes or fewer than that length are
                        // buffered, parsing waits for more.
                        if (end - at < 2 || end - at < (len = BitConverter.ToUInt16(buf, at)))
                            break;
                        Buffer.BlockCopy(buf, at, plain, 0, len);
                        at += len;
                        // StEncDec is recognised by its length alone, not its command. Every later
                        // packet is decrypted, and continue skips the dispatch because it carries
                        // nothing to answer.
                        if (len == StEncDec.ValidPkgLen())
                        {
                            rcvEncrypt = true;
                            clientEncrypts.Set();
                            continue;
                        }
                    }
                    // The command id follows the 2-byte length, in plain and decrypted packets
                    // alike.
                    ushort cmd = BitConverter.ToUInt16(plain, 2);
                    if (cmd == CGInitCommRsa.wCmd)
                    {
                        CGInitCommRsa req = new CGInitCommRsa();
                        req.FromByteArray(plain, 0, req.GetMsgLen());
                        GCInitCommRsa rst = new GCInitCommRsa();
                        crypt.Init();
                        // The key depends on the client's public key and on the commInfo held by
                        // rst, so the same rst must be the one sent back below.
                        crypt.SetCipher(DsBfSession.MakeSessionKey(req.publicKey, rst.commInfo));
                        StEncDec on = new StEncDec();
                        on.SetToValidStruct();
                        // Both handshake replies go out unencrypted; only the role list below is
                        // encrypted.
                        s.Send(rst.GetBytes(), rst.GetMsgLen(), SocketFlags.None);
                        s.Send(on.GetBytes(), StEncDec.ValidPkgLen(), SocketFlags.None);
                    }
                    else if (cmd == CGReturnToRoleSelect.wCmd && rcvEncrypt)
                    {
                        GCRoleList list = new GCRoleList { roleNum = 1 };
                        list.roleList[0].roleName = "Alda";
                        list.roleList[0].roleID = 10001;
                        // The wire buffer is sized for the message plus the CheckLen bytes that
                        // encryption adds.
                        byte[] wire = new byte[list.GetMsgLen() + DsBfSession.CheckLen];
                        uint wireLen = 0;
                        crypt.EncryptSendPkg(list.GetBytes(), list.GetMsgLen(), wire, (uint)wire.Length, ref wireLen);
                        s.Send(wire, (int)wireLen, SocketFlags.None);
                    }
                }
                // The incomplete tail moves to the front so the next Receive appends after it; for
                // example, end 30 and at 24 leave 6 bytes at 0..5 and end 6.
                Buffer.BlockCopy(buf, at, buf, 0, end - at);
                end -= at;
            }
        }
    }

    // A request goes out through Network/MComm to a loopback server, encrypted after the
    // handshake, and the reply comes back through MsgHandlers.HandleMsg to its GlobalEvent.
    [Fact]
    public void RequestThroughMCommReachesTheReplyHandler()
    {
        // Port 0 lets the system pick a free port, which Connect reads back from LocalEndpoint.
        TcpListener listener = new TcpListener(IPAddress.Loopback, 0);
        listener.Start();
        ManualResetEventSlim clientEncrypts = new ManualResetEventSlim();
        // The thread is a background thread so a server still blocked in Accept or Receive cannot
        // keep the process alive; its exceptions, such as those after listener.Stop, are
        // swallowed.
        Thread server = new Thread(() => { try { Serve(listener, clientEncrypts); } catch (Exception) { } }) { IsBackground = true };
        server.Start();

        BasicRoleInfo_CSharp[] received = null;
        GlobalEvent.RoleListHandler onRoleList = (num, roles) => received = roles;
        // The only listener while the test runs: listeners left by earlier tests' games stay out.
        FieldInfo listeners = typeof(GlobalEvent).GetField("OnRoleList", BindingFlags.NonPublic | BindingFlags.Instance);
        // The earlier handler is kept so finally can put it back.
        object earlier = listeners.GetValue(GlobalEvent.Instance());
        listeners.SetValue(GlobalEvent.Instance(), onRoleList);
        try
        {
            MComm.CommIns.UseSimServer = false;
            Network network = new Network();
            Assert.True(network.Connect("127.0.0.1", ((IPEndPoint)listener.LocalEndpoint).Port));
            Stopwatch clock = Stopwatch.StartNew();
            // Both wait loops share one clock, so the handshake and the reply together must take
            // under 10 seconds.
            while (!clientEncrypts.IsSet && clock.Elapsed < TimeSpan.FromSeconds(10))
            {
                network.Update();
                Thread.Sleep(10);
            }
            Assert.True(clientEncrypts.IsSet, "handshake not done");
            network.SendMessage(new CGReturnToRoleSelect());
            while (received == null && clock.Elapsed < TimeSpan.FromSeconds(10))
            {
                network.Update();
                Thread.Sleep(10);
            }
            Assert.NotNull(received);
            Assert.Equal("Alda", received[0].roleName);
            // The 10001 sent by the server must come back as the ulong roleID.
            Assert.Equal(10001ul, received[0].roleID);
        }
        finally
        {
            listeners.SetValue(GlobalEvent.Instance(), earlier);
            MComm.CommIns.ResetCommStat();
            listener.Stop();
        }
    }
}
