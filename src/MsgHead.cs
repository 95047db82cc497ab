using System;
using System.Collections.Generic;
using System.Reflection;
using System.Text;

/// <summary>
/// Width in bytes of a fixed-width string field inside a message struct.
/// </summary>
[AttributeUsage(AttributeTargets.Field)]
public class MsgStrAttribute : Attribute
{
    public int m_width;

    public MsgStrAttribute(int width)
    {
        m_width = width;
    }
}

/// <summary>
/// The 20-byte head every message starts with, and the field codec the messages use.
/// Head layout, little-endian:
///   0  ushort msgLen   whole message length, head included
///   2  ushort msgCmd   the message class's wCmd
///   4  uint   msgSeq   key message sequence id (IncKeyMsgSeq / PrepareResendSeqID)
///   8  12 bytes reserved, zero
/// Body fields follow in the order the message writes them: numbers in their own width, bool as
/// one byte, fixed-width strings as UTF-8 padded with zeros, arrays element by element for their
/// whole allocated length, message structs field by field in declaration order.
/// </summary>
public class MsgHead
{
    public const int HEAD_LEN = 20;

    static uint ms_keyMsgSeq = 0;

    ushort m_msgLen;
    ushort m_msgCmd;
    uint m_msgSeq;

    int m_pos;
    int m_end;

    public byte[] innerBuf;

    public ushort MsgLen
    {
        get { return m_msgLen; }
    }

    public ushort MsgCmd
    {
        get { return m_msgCmd; }
    }

    public uint MsgSeq
    {
        get { return m_msgSeq; }
    }

    public static int GetMsgLen()
    {
        return HEAD_LEN;
    }

    public static int GetMsgHeadLen()
    {
        return HEAD_LEN;
    }

    #region sequence
    public void IncKeyMsgSeq()
    {
        m_msgSeq = ++ms_keyMsgSeq;
    }

    public void PrepareResendSeqID()
    {
        m_msgSeq = ++ms_keyMsgSeq;
        if (null != innerBuf && innerBuf.Length >= HEAD_LEN)
            PutUInt(innerBuf, 4, m_msgSeq);
    }

    public static void ResetMseSeq()
    {
        ms_keyMsgSeq = 0;
    }
    #endregion

    #region head
    public void SetHead(int msgLen, int msgCmd)
    {
        m_msgLen = (ushort)msgLen;
        m_msgCmd = (ushort)msgCmd;
        if (null == innerBuf || innerBuf.Length < msgLen)
            innerBuf = new byte[Math.Max((int)msgLen, HEAD_LEN)];
        else
            Array.Clear(innerBuf, 0, innerBuf.Length);
        PutUShort(innerBuf, 0, m_msgLen);
        PutUShort(innerBuf, 2, m_msgCmd);
        PutUInt(innerBuf, 4, m_msgSeq);
        m_pos = HEAD_LEN;
        m_end = innerBuf.Length;
    }

    public bool HeadFromByte(byte[] inByteArray, int arrOffset, int inLen)
    {
        m_pos = arrOffset + HEAD_LEN;
        m_end = Math.Min(arrOffset + inLen, inByteArray.Length);
        if (inLen < HEAD_LEN || arrOffset + HEAD_LEN > inByteArray.Length)
        {
            m_end = m_pos;
            return false;
        }
        m_msgLen = BitConverter.ToUInt16(inByteArray, arrOffset);
        m_msgCmd = BitConverter.ToUInt16(inByteArray, arrOffset + 2);
        m_msgSeq = BitConverter.ToUInt32(inByteArray, arrOffset + 4);
        return true;
    }

    static void PutUShort(byte[] buf, int at, ushort v)
    {
        buf[at] = (byte)v;
        buf[at + 1] = (byte)(v >> 8);
    }

    static void PutUInt(byte[] buf, int at, uint v)
    {
        for (int i = 0; i < 4; i++)
            buf[at + i] = (byte)(v >> (8 * i));
    }

    /// <summary>
    /// Takes one plain message (or the 6-byte StEncDec that turns receive encryption on) from
    /// rcvBuf[begin, begin + len) into outBuf. False while the message is not whole yet.
    /// </summary>
    public static bool TryGetMsgHead(byte[] rcvBuf, int begin, int len, byte[] outBuf, ref ushort msgLen, ref uint msgSeq, ref ushort msgCmd, ref bool isEncrypt)
    {
        if (len < 2)
            return false;
        ushort pkgLen = BitConverter.ToUInt16(rcvBuf, begin);
        if (pkgLen == StEncDec.ValidPkgLen())
        {
            if (len < pkgLen)
                return false;
            StEncDec st = new StEncDec();
            st.checkbt1 = rcvBuf[begin + 2];
            st.checkbt2 = rcvBuf[begin + 3];
            st.checkbt3 = rcvBuf[begin + 4];
            st.checkbt4 = rcvBuf[begin + 5];
            if (st.IsValidStEncDec())
            {
                isEncrypt = true;
                msgLen = pkgLen;
                msgCmd = 0;
                msgSeq = 0;
                return true;
            }
        }
        if (len < HEAD_LEN || len < pkgLen)
            return false;
        return TakeMsg(rcvBuf, begin, pkgLen, outBuf, ref msgLen, ref msgSeq, ref msgCmd);
    }

    /// <summary>
    /// Same for an encrypted stream: the plug-in decrypts one whole packet (the message, then 2
    /// check bytes) into outBuf and gives its plain length.
    /// </summary>
    public static bool TryGetMsgHeadDecrypt(byte[] rcvBuf, int begin, int len, byte[] outBuf, ref ushort msgLen, ref uint msgSeq, ref ushort msgCmd)
    {
        if (len < HEAD_LEN + 2)
            return false;
        // A packet longer than outBuf is decrypted aside, so the stream goes on; TakeMsg skips it.
        int peekLen = DsBfPluginImport.PeekRcvPkgLen(rcvBuf, begin, len);
        byte[] plainBuf = peekLen > outBuf.Length ? new byte[peekLen] : outBuf;
        uint plainLen = 0;
        if (!DsBfPluginImport.DecryptRcvPkg(rcvBuf, begin, len, plainBuf, ref plainLen))
            return false;
        return TakeMsg(plainBuf, 0, (ushort)plainLen, outBuf, ref msgLen, ref msgSeq, ref msgCmd);
    }

    static bool TakeMsg(byte[] src, int begin, ushort pkgLen, byte[] outBuf, ref ushort msgLen, ref uint msgSeq, ref ushort msgCmd)
    {
        msgLen = pkgLen;
        if (pkgLen < HEAD_LEN || pkgLen > outBuf.Length)
        {
            // Skipped whole: a length below the head or above the receive limit can't be decoded.
            Logger.LogError("MsgHead.TryGetMsgHead, message length " + pkgLen + " out of range");
            msgCmd = 0;
            return true;
        }
        if (src != outBuf || begin != 0)
            Buffer.BlockCopy(src, begin, outBuf, 0, pkgLen);
        msgCmd = BitConverter.ToUInt16(outBuf, 2);
        msgSeq = BitConverter.ToUInt32(outBuf, 4);
        return true;
    }
    #endregion

    #region login helpers
    /// <summary>
    /// The salted password hash kept after login: hex of SHA-256 over account and password.
    /// </summary>
    public static void hash_passwd(string userName, string passwd, ref string hashedPwd)
    {
        using (var sha = System.Security.Cryptography.SHA256.Create())
        {
            byte[] hash = sha.ComputeHash(Encoding.UTF8.GetBytes(userName + ":" + passwd));
            StringBuilder sb = new StringBuilder(hash.Length * 2);
            foreach (byte b in hash)
                sb.Append(b.ToString("x2"));
            hashedPwd = sb.ToString();
        }
    }

    /// <summary>
    /// Answer to the server's random strings: SHA-256 of randStr1, the hashed password and
    /// randStr2, repeated with a counter to fill outBuf (34 bytes when none is given).
    /// </summary>
    public static void SimpleCrypt(byte[] src, byte[] randStr1, byte[] randStr2, ref byte[] outBuf)
    {
        if (null == outBuf)
            outBuf = new byte[34];
        byte[] input = new byte[randStr1.Length + src.Length + randStr2.Length + 1];
        Buffer.BlockCopy(randStr1, 0, input, 0, randStr1.Length);
        Buffer.BlockCopy(src, 0, input, randStr1.Length, src.Length);
        Buffer.BlockCopy(randStr2, 0, input, randStr1.Length + src.Length, randStr2.Length);
        using (var sha = System.Security.Cryptography.SHA256.Create())
        {
            int done = 0;
            for (byte round = 0; done < outBuf.Length; round++)
            {
                input[input.Length - 1] = round;
                byte[] hash = sha.ComputeHash(input);
                int n = Math.Min(hash.Length, outBuf.Length - done);
                Buffer.BlockCopy(hash, 0, outBuf, done, n);
                done += n;
            }
        }
    }
    #endregion

    #region write
    byte[] Take(int size)
    {
        if (null == innerBuf || m_pos + size > m_end)
        {
            Logger.LogError("MsgHead.Write past message length " + m_msgLen + ", cmd " + m_msgCmd);
            m_pos = m_end;
            return null;
        }
        return innerBuf;
    }

    void PutBytes(byte[] src, int size)
    {
        if (null == Take(size))
            return;
        Buffer.BlockCopy(src, 0, innerBuf, m_pos, size);
        m_pos += size;
    }

    /// <summary>
    /// A fixed-width string: UTF-8, cut at width - 1 bytes so a zero always ends it.
    /// </summary>
    public void Write(int width, string value)
    {
        if (null == Take(width))
            return;
        Array.Clear(innerBuf, m_pos, width);
        if (!string.IsNullOrEmpty(value))
        {
            byte[] bytes = Encoding.UTF8.GetBytes(value);
            int n = Math.Max(0, Math.Min(bytes.Length, width - 1));
            while (n > 0 && n < bytes.Length && (bytes[n] & 0xC0) == 0x80)
                n--;
            Buffer.BlockCopy(bytes, 0, innerBuf, m_pos, n);
        }
        m_pos += width;
    }

    /// <summary>
    /// Any number, bool, enum, array or message struct.
    /// </summary>
    public void Write<T>(T value)
    {
        WriteValue(value, typeof(T), 0);
    }

    void WriteValue(object value, Type type, int width)
    {
        if (type == typeof(string))
        {
            Write(width, (string)value);
            return;
        }
        if (type.IsEnum)
        {
            Type under = Enum.GetUnderlyingType(type);
            WriteValue(Convert.ChangeType(value, under), under, 0);
            return;
        }
        if (type.IsPrimitive)
        {
            PutBytes(PrimitiveBytes(value, type), PrimitiveSize(type));
            return;
        }
        if (type.IsArray)
        {
            Array arr = (Array)value;
            if (null == arr)
                return;
            Type elem = type.GetElementType();
            foreach (object item in arr)
                WriteValue(item, elem, width);
            return;
        }
        if (null == value)
            value = Activator.CreateInstance(type);
        foreach (FieldInfo fi in FieldsOf(type))
            WriteValue(fi.GetValue(value), fi.FieldType, StrWidth(fi));
    }

    static byte[] PrimitiveBytes(object value, Type type)
    {
        switch (Type.GetTypeCode(type))
        {
            case TypeCode.Boolean: return new byte[] { (byte)((bool)value ? 1 : 0) };
            case TypeCode.Byte: return new byte[] { (byte)value };
            case TypeCode.SByte: return new byte[] { (byte)(sbyte)value };
            case TypeCode.Int16: return BitConverter.GetBytes((short)value);
            case TypeCode.UInt16: return BitConverter.GetBytes((ushort)value);
            case TypeCode.Char: return BitConverter.GetBytes((char)value);
            case TypeCode.Int32: return BitConverter.GetBytes((int)value);
            case TypeCode.UInt32: return BitConverter.GetBytes((uint)value);
            case TypeCode.Int64: return BitConverter.GetBytes((long)value);
            case TypeCode.UInt64: return BitConverter.GetBytes((ulong)value);
            case TypeCode.Single: return BitConverter.GetBytes((float)value);
            case TypeCode.Double: return BitConverter.GetBytes((double)value);
        }
        throw new ArgumentException("MsgHead can't write " + type);
    }
    #endregion

    #region read
    /// <summary>
    /// A fixed-width string; false, and value kept, when the message is too short.
    /// </summary>
    public bool Read(byte[] inByteArray, int inLen, int width, ref string value)
    {
        if (m_pos + width > m_end)
        {
            m_pos = m_end;
            return false;
        }
        int n = 0;
        while (n < width && inByteArray[m_pos + n] != 0)
            n++;
        value = Encoding.UTF8.GetString(inByteArray, m_pos, n);
        m_pos += width;
        return true;
    }

    /// <summary>
    /// Any number, bool, enum, array (its allocated length) or message struct; false, and the
    /// rest kept, when the message is too short.
    /// </summary>
    public bool Read<T>(byte[] inByteArray, int inLen, ref T value)
    {
        object boxed = value;
        bool ok = ReadValue(inByteArray, ref boxed, typeof(T), 0);
        value = (T)boxed;
        return ok;
    }

    bool ReadValue(byte[] buf, ref object value, Type type, int width)
    {
        if (type == typeof(string))
        {
            string s = (string)value;
            bool ok = Read(buf, 0, width, ref s);
            value = s;
            return ok;
        }
        if (type.IsEnum)
        {
            Type under = Enum.GetUnderlyingType(type);
            object raw = null;
            if (!ReadValue(buf, ref raw, under, 0))
                return false;
            value = Enum.ToObject(type, raw);
            return true;
        }
        if (type.IsPrimitive)
        {
            int size = PrimitiveSize(type);
            if (m_pos + size > m_end)
            {
                m_pos = m_end;
                if (null == value)
                    value = Activator.CreateInstance(type);
                return false;
            }
            value = PrimitiveFrom(buf, m_pos, type);
            m_pos += size;
            return true;
        }
        if (type.IsArray)
        {
            Array arr = (Array)value;
            if (null == arr)
                return true;
            Type elem = type.GetElementType();
            bool ok = true;
            for (int i = 0; i < arr.Length; i++)
            {
                object item = arr.GetValue(i);
                ok &= ReadValue(buf, ref item, elem, width);
                arr.SetValue(item, i);
            }
            return ok;
        }
        if (null == value)
            value = Activator.CreateInstance(type);
        bool allOk = true;
        foreach (FieldInfo fi in FieldsOf(type))
        {
            object field = fi.GetValue(value);
            allOk &= ReadValue(buf, ref field, fi.FieldType, StrWidth(fi));
            fi.SetValue(value, field);
        }
        return allOk;
    }

    static object PrimitiveFrom(byte[] buf, int at, Type type)
    {
        switch (Type.GetTypeCode(type))
        {
            case TypeCode.Boolean: return buf[at] != 0;
            case TypeCode.Byte: return buf[at];
            case TypeCode.SByte: return (sbyte)buf[at];
            case TypeCode.Int16: return BitConverter.ToInt16(buf, at);
            case TypeCode.UInt16: return BitConverter.ToUInt16(buf, at);
            case TypeCode.Char: return BitConverter.ToChar(buf, at);
            case TypeCode.Int32: return BitConverter.ToInt32(buf, at);
            case TypeCode.UInt32: return BitConverter.ToUInt32(buf, at);
            case TypeCode.Int64: return BitConverter.ToInt64(buf, at);
            case TypeCode.UInt64: return BitConverter.ToUInt64(buf, at);
            case TypeCode.Single: return BitConverter.ToSingle(buf, at);
            case TypeCode.Double: return BitConverter.ToDouble(buf, at);
        }
        throw new ArgumentException("MsgHead can't read " + type);
    }
    #endregion

    #region struct layout
    static Dictionary<Type, FieldInfo[]> ms_fields = new Dictionary<Type, FieldInfo[]>();
    static Dictionary<Type, ushort> ms_sizes = new Dictionary<Type, ushort>();

    /// <summary>
    /// A message struct's fields on the wire: its instance fields in declaration order.
    /// </summary>
    static FieldInfo[] FieldsOf(Type type)
    {
        lock (ms_fields)
        {
            FieldInfo[] fields;
            if (!ms_fields.TryGetValue(type, out fields))
            {
                fields = type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
                Array.Sort(fields, (a, b) => a.MetadataToken.CompareTo(b.MetadataToken));
                ms_fields[type] = fields;
            }
            return fields;
        }
    }

    static int StrWidth(FieldInfo fi)
    {
        MsgStrAttribute attr = (MsgStrAttribute)Attribute.GetCustomAttribute(fi, typeof(MsgStrAttribute));
        return null == attr ? 0 : attr.m_width;
    }

    static int PrimitiveSize(Type type)
    {
        return type == typeof(bool) ? 1 : System.Runtime.InteropServices.Marshal.SizeOf(type);
    }

    /// <summary>
    /// Wire size of a message struct as a new instance of it holds (its arrays' allocated
    /// lengths); the structs' static GetMsgLen() give this.
    /// </summary>
    public static ushort SizeOf(Type type)
    {
        lock (ms_sizes)
        {
            ushort size;
            if (!ms_sizes.TryGetValue(type, out size))
            {
                size = (ushort)SizeOfValue(Activator.CreateInstance(type), type, 0);
                ms_sizes[type] = size;
            }
            return size;
        }
    }

    static int SizeOfValue(object value, Type type, int width)
    {
        if (type == typeof(string))
            return width;
        if (type.IsEnum)
            return PrimitiveSize(Enum.GetUnderlyingType(type));
        if (type.IsPrimitive)
            return PrimitiveSize(type);
        if (type.IsArray)
        {
            Array arr = (Array)value;
            if (null == arr)
                return 0;
            int total = 0;
            foreach (object item in arr)
                total += SizeOfValue(item, type.GetElementType(), width);
            return total;
        }
        if (null == value)
            value = Activator.CreateInstance(type);
        int sum = 0;
        foreach (FieldInfo fi in FieldsOf(type))
            sum += SizeOfValue(fi.GetValue(value), fi.FieldType, StrWidth(fi));
        return sum;
    }
    #endregion
}
