// NetMsg.cs

using System.Text;

/// <summary>
/// Builds a fixed six-byte TCP message made of a two-byte length followed by four constant check
/// bytes. IsValidStEncDec checks only the four check bytes and ignores pkgLen. Instances can be
/// encoded but not decoded, because FromByteArray always throws.
/// </summary>
public class StEncDec : MsgBase
{
	const int THIS_PKG_LEN = 6;
	const byte CHECKBT1 = 0x11;
	const byte CHECKBT2 = 0x5B;
	const byte CHECKBT3 = 0x1B;
	const byte CHECKBT4 = 0xED;

	static byte[] _innerBuff = new byte[16];

	public ushort pkgLen = THIS_PKG_LEN;
	public byte checkbt1 = CHECKBT1;
	public byte checkbt2 = CHECKBT2;
	public byte checkbt3 = CHECKBT3;
	public byte checkbt4 = CHECKBT4;

	public static int ValidPkgLen()
	{
		return THIS_PKG_LEN;
	}

	public void SetToInvalidStruct()
	{
		pkgLen = 0;
		checkbt1 = 0;
		checkbt2 = 0;
		checkbt3 = 0;
		checkbt4 = 0;
	}

	public void SetToValidStruct()
	{
		pkgLen = THIS_PKG_LEN;
		checkbt1 = CHECKBT1;
		checkbt2 = CHECKBT2;
		checkbt3 = CHECKBT3;
		checkbt4 = CHECKBT4;
	}

	public bool IsValidStEncDec()
	{
		return	checkbt1 == CHECKBT1	&&
				checkbt2 == CHECKBT2	&&
				checkbt3 == CHECKBT3	&&
				checkbt4 == CHECKBT4;
	}
	public override ushort GetMsgLen()
	{
		return (ushort)ValidPkgLen();
	}
	public override bool IsTcp()
	{
		return true;
	}
	public override byte[] GetBytes()
	{
		// GetBytes returns the shared static 16-byte buffer, so bytes 6 to 15 stay zero and each
		// call overwrites what earlier callers received. BitConverter writes pkgLen in the
		// machine's byte order.
		System.Array.Clear(_innerBuff, 0, _innerBuff.Length);
		System.Buffer.BlockCopy(System.BitConverter.GetBytes(pkgLen), 0, _innerBuff, 0, 2);
		_innerBuff[2] = checkbt1;
		_innerBuff[3] = checkbt2;
		_innerBuff[4] = checkbt3;
		_innerBuff[5] = checkbt4;
		return _innerBuff;
	}
	public override bool FromByteArray(byte[] inByteArray, int arrOffset, int inLen)
	{
		throw new System.Exception("error call StEncDec.FromByteArray");
	}

	public override void PrepareForResend()
	{
	}
}
