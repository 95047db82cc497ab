using System;
using System.Collections.Generic;
using System.Net;
using System.Net.Sockets;

/// <summary>
/// The UDP channel for messages whose IsTcp() is false: SendMsg queues a whole packet, Update
/// sends the queued packets to the server's UDP end point.
/// </summary>
public class AsynchUdp
{
    const int MAX_QUEUED = 64;

    UdpClient m_udpClient;
    IPEndPoint m_srvEndPoint;
    Queue<byte[]> m_sendQueue = new Queue<byte[]>();

    public AsynchUdp(IPEndPoint srvEndPoint)
    {
        m_srvEndPoint = srvEndPoint;
        m_udpClient = new UdpClient(srvEndPoint.AddressFamily);
    }

    /// <summary>
    /// False when the queue is full.
    /// </summary>
    public bool SendMsg(byte[] msgBuf, ushort msgLen)
    {
        lock (m_sendQueue)
        {
            if (m_sendQueue.Count >= MAX_QUEUED)
                return false;
            byte[] pkg = new byte[msgLen];
            Buffer.BlockCopy(msgBuf, 0, pkg, 0, msgLen);
            m_sendQueue.Enqueue(pkg);
        }
        return true;
    }

    public void Update()
    {
        lock (m_sendQueue)
        {
            while (m_sendQueue.Count > 0)
            {
                byte[] pkg = m_sendQueue.Dequeue();
                try
                {
                    m_udpClient.Send(pkg, pkg.Length, m_srvEndPoint);
                }
                catch (SocketException se)
                {
                    if (Logger.ms_bEnabled)
                        Logger.LogWarning("AsynchUdp send failed: " + se.Message);
                }
            }
        }
    }
}
