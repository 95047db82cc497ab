// Stands in for the native encryption plug-in (DsBf) that MComm calls, doing the work with .NET's
// cryptography. It uses no game or engine type, so the server stand-in can compile this file too
// and use a DsBfSession for the other side of each connection.
//
// Scheme
// 1. Key exchange. The client makes an RSA-640 key pair (CSharpRSASrvInit) and sends its public key
//    in CGInitCommRsa.publicKey, 84 bytes: the modulus (80 bytes, big-endian), then the public
//    exponent (4 bytes, big-endian). The server (DsBfSession.MakeSessionKey) draws a random 32-byte
//    session key and sends it encrypted with that key (RSA-OAEP with SHA-1: 80 bytes) at the start
//    of GCInitCommRsa.commInfo, which must hold at least 80 bytes. The client decrypts it
//    (CSharpRSASrvGetSessionKey). Both sides then call Init and SetCipher(session key).
// 2. Switching on. The server sends a plain StEncDec after GCInitCommRsa; from then on everything it
//    sends is encrypted. The client answers with a plain StEncDec; from then on everything the
//    client sends is encrypted.
// 3. Packets. Each packet is encrypted whole with AES-256 in counter mode: keystream block i of the
//    n-th packet (counted from 0 after Init) in direction d (0 client to server, 1 server to
//    client) is AES(key, [d, 0, 0, 0, n as 8 bytes LE, i as 4 bytes LE]). On the wire: the
//    ciphertext, as long as the plain packet, then 2 check bytes, the first 2 bytes of
//    HMAC-SHA256(SHA256(key || 1), [d, n as 8 bytes LE, ciphertext]). A plain packet starts with
//    its own length as a little-endian ushort (MsgHead's head and StEncDec do), so a receiver can
//    learn a packet's length from its first two bytes (PeekRcvPkgLen) before it has all of it.
using System;
using System.Buffers.Binary;
using System.IO;
using System.Security.Cryptography;

public static class DsBfPluginImport
{
    /// <summary>The client's side: the static calls below hand on to it.</summary>
    public static readonly DsBfSession Client = new DsBfSession(false);

    public static bool CSharpRSASrvInit(byte[] publicKey) { return Client.RsaInit(publicKey); }
    public static bool CSharpRSASrvGetSessionKey(byte[] commInfo, byte[] sessionKey) { return Client.GetSessionKey(commInfo, sessionKey); }
    public static void Init() { Client.Init(); }
    public static void SetCipher(byte[] key) { Client.SetCipher(key); }
    public static void Uninit() { Client.Uninit(); }

    public static bool EncryptSendPkg(byte[] src, uint srcLen, byte[] dst, uint dstCap, ref uint outLen)
    {
        return Client.EncryptSendPkg(src, srcLen, dst, dstCap, ref outLen);
    }

    public static int PeekRcvPkgLen(byte[] src, int offset, int len) { return Client.PeekRcvPkgLen(src, offset, len); }

    public static bool DecryptRcvPkg(byte[] src, int offset, int len, byte[] dst, ref uint plainLen)
    {
        return Client.DecryptRcvPkg(src, offset, len, dst, ref plainLen);
    }
}

/// <summary>One end of an encrypted connection: the client's (isServer false) or the server's.</summary>
public class DsBfSession
{
    public const int PublicKeyLen = 84;
    public const int CommInfoLen = 80;
    public const int SessionKeyLen = 32;
    public const int CheckLen = 2;

    private readonly byte m_SendDir;
    private readonly byte m_RcvDir;
    private readonly object m_Lock = new object();
    private RSA m_Rsa;
    private Aes m_Aes;
    private byte[] m_MacKey;
    private ulong m_SendSeq;
    private ulong m_RcvSeq;

    public DsBfSession(bool isServer)
    {
        m_SendDir = (byte)(isServer ? 1 : 0);
        m_RcvDir = (byte)(isServer ? 0 : 1);
    }

    /// <summary>Client: makes a new key pair and writes its 84-byte public key.</summary>
    public bool RsaInit(byte[] publicKey)
    {
        if (publicKey == null || publicKey.Length < PublicKeyLen)
        {
            return false;
        }
        RSA rsa = RSA.Create(CommInfoLen * 8);
        RSAParameters p = rsa.ExportParameters(false);
        Array.Clear(publicKey, 0, PublicKeyLen);
        Buffer.BlockCopy(p.Modulus, 0, publicKey, CommInfoLen - p.Modulus.Length, p.Modulus.Length);
        Buffer.BlockCopy(p.Exponent, 0, publicKey, PublicKeyLen - p.Exponent.Length, p.Exponent.Length);
        lock (m_Lock)
        {
            m_Rsa?.Dispose();
            m_Rsa = rsa;
        }
        return true;
    }

    /// <summary>Client: decrypts the session key from the first 80 bytes of commInfo.</summary>
    public bool GetSessionKey(byte[] commInfo, byte[] sessionKey)
    {
        if (m_Rsa == null || commInfo == null || commInfo.Length < CommInfoLen || sessionKey == null)
        {
            return false;
        }
        byte[] cipher = new byte[CommInfoLen];
        Buffer.BlockCopy(commInfo, 0, cipher, 0, CommInfoLen);
        try
        {
            byte[] key = m_Rsa.Decrypt(cipher, RSAEncryptionPadding.OaepSHA1);
            Buffer.BlockCopy(key, 0, sessionKey, 0, Math.Min(key.Length, sessionKey.Length));
            return true;
        }
        catch (CryptographicException)
        {
            return false;
        }
    }

    /// <summary>Server: makes a random session key, writes it encrypted with the client's public key
    /// into commInfo (80 bytes) and returns it.</summary>
    public static byte[] MakeSessionKey(byte[] publicKey, byte[] commInfo)
    {
        byte[] modulus = new byte[CommInfoLen];
        byte[] exponent = new byte[4];
        Buffer.BlockCopy(publicKey, 0, modulus, 0, CommInfoLen);
        Buffer.BlockCopy(publicKey, CommInfoLen, exponent, 0, 4);
        int skip = 0;
        while (skip < 3 && exponent[skip] == 0)
        {
            skip++;
        }
        using (RSA rsa = RSA.Create())
        {
            rsa.ImportParameters(new RSAParameters { Modulus = modulus, Exponent = exponent[skip..] });
            byte[] key = RandomNumberGenerator.GetBytes(SessionKeyLen);
            Buffer.BlockCopy(rsa.Encrypt(key, RSAEncryptionPadding.OaepSHA1), 0, commInfo, 0, CommInfoLen);
            return key;
        }
    }

    /// <summary>Starts both packet counts again from 0.</summary>
    public void Init()
    {
        lock (m_Lock)
        {
            m_SendSeq = 0;
            m_RcvSeq = 0;
        }
    }

    /// <summary>Takes the first 32 bytes of key as the session key.</summary>
    public void SetCipher(byte[] key)
    {
        byte[] k = new byte[SessionKeyLen];
        Buffer.BlockCopy(key, 0, k, 0, SessionKeyLen);
        Aes aes = Aes.Create();
        aes.Key = k;
        byte[] macSeed = new byte[SessionKeyLen + 1];
        Buffer.BlockCopy(k, 0, macSeed, 0, SessionKeyLen);
        macSeed[SessionKeyLen] = 1;
        lock (m_Lock)
        {
            m_Aes?.Dispose();
            m_Aes = aes;
            m_MacKey = SHA256.HashData(macSeed);
        }
    }

    /// <summary>Drops the session cipher; the RSA key pair stays for the next connection.</summary>
    public void Uninit()
    {
        lock (m_Lock)
        {
            m_Aes?.Dispose();
            m_Aes = null;
            m_MacKey = null;
            m_SendSeq = 0;
            m_RcvSeq = 0;
        }
    }

    /// <summary>Writes the encrypted packet (srcLen + 2 bytes) to dst. False without a cipher or room.</summary>
    public bool EncryptSendPkg(byte[] src, uint srcLen, byte[] dst, uint dstCap, ref uint outLen)
    {
        lock (m_Lock)
        {
            outLen = 0;
            if (m_Aes == null || srcLen + CheckLen > dstCap || srcLen + CheckLen > dst.Length)
            {
                return false;
            }
            Crypt(m_SendDir, m_SendSeq, src, 0, dst, 0, (int)srcLen);
            Check(m_SendDir, m_SendSeq, dst, 0, (int)srcLen, dst, (int)srcLen);
            m_SendSeq++;
            outLen = srcLen + CheckLen;
            return true;
        }
    }

    /// <summary>The plain length of the next packet, from its first two bytes; -1 if fewer than two
    /// bytes are there or there is no cipher. The whole packet takes this + 2 bytes.</summary>
    public int PeekRcvPkgLen(byte[] src, int offset, int len)
    {
        lock (m_Lock)
        {
            if (m_Aes == null || len < 2)
            {
                return -1;
            }
            byte[] head = new byte[2];
            Crypt(m_RcvDir, m_RcvSeq, src, offset, head, 0, 2);
            return head[0] | (head[1] << 8);
        }
    }

    /// <summary>Decrypts the next packet (len bytes are there from offset) into dst and sets
    /// plainLen. False (plainLen 0) while the packet is not all there. Throws InvalidDataException
    /// when its length is below 2 or over dst's length, or its check bytes are wrong.</summary>
    public bool DecryptRcvPkg(byte[] src, int offset, int len, byte[] dst, ref uint plainLen)
    {
        lock (m_Lock)
        {
            plainLen = 0;
            int n = PeekRcvPkgLen(src, offset, len);
            if (n >= 0 && (n < 2 || n > dst.Length))
            {
                throw new InvalidDataException("DsBf: packet " + m_RcvSeq + " has a bad length");
            }
            if (n < 0 || len < n + CheckLen)
            {
                return false;
            }
            byte[] check = new byte[CheckLen];
            Check(m_RcvDir, m_RcvSeq, src, offset, n, check, 0);
            if (check[0] != src[offset + n] || check[1] != src[offset + n + 1])
            {
                throw new InvalidDataException("DsBf: packet " + m_RcvSeq + " failed its check");
            }
            Crypt(m_RcvDir, m_RcvSeq, src, offset, dst, 0, n);
            m_RcvSeq++;
            plainLen = (uint)n;
            return true;
        }
    }

    private void Crypt(byte dir, ulong seq, byte[] src, int srcOff, byte[] dst, int dstOff, int len)
    {
        int blocks = (len + 15) / 16;
        byte[] counters = new byte[blocks * 16];
        for (int i = 0; i < blocks; i++)
        {
            counters[i * 16] = dir;
            BinaryPrimitives.WriteUInt64LittleEndian(new Span<byte>(counters, i * 16 + 4, 8), seq);
            BinaryPrimitives.WriteUInt32LittleEndian(new Span<byte>(counters, i * 16 + 12, 4), (uint)i);
        }
        byte[] stream = m_Aes.EncryptEcb(counters, PaddingMode.None);
        for (int i = 0; i < len; i++)
        {
            dst[dstOff + i] = (byte)(src[srcOff + i] ^ stream[i]);
        }
    }

    private void Check(byte dir, ulong seq, byte[] cipher, int off, int len, byte[] dst, int dstOff)
    {
        byte[] data = new byte[9 + len];
        data[0] = dir;
        BinaryPrimitives.WriteUInt64LittleEndian(new Span<byte>(data, 1, 8), seq);
        Buffer.BlockCopy(cipher, off, data, 9, len);
        byte[] mac = HMACSHA256.HashData(m_MacKey, data);
        dst[dstOff] = mac[0];
        dst[dstOff + 1] = mac[1];
    }
}
