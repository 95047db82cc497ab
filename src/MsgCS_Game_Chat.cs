/*
 * Defines the chat request (541) and its reply (542), both fixed-size TCP messages. Each writes
 * integers, fixed-width name and text slots and an embedded CliChatInfo into the msgHead buffer
 * after the header, and parses them in the identical order. The reply adds an error code ahead of
 * everything else. It also places each player ID directly before that player's name instead of
 * grouping the names together, so the two layouts are not interchangeable even though they share
 * most fields.
 */
using System;
using Obj = UnityEngine.Object;
using UnityEngine;

/* 541 聊天 */
public class CGChat : MsgBase
{
    public const ushort wCmd = 541;
    public const bool isTCP = true;

    public int chatType;
    public uint extInfo;
    public string srcName;
    public string tgtName;
    public ulong srcRoleUID;
    public ulong tgtRoleUID;
    public string chatCont;
    public int chatAdditionType;
    public ulong sendTime;
    public byte vipLevel;

    public MsgHead msgHead = new MsgHead();
    public CliChatInfo cliChatInfo = new CliChatInfo();

    public CGChat()
        : base()
    {
        msgHead.IncKeyMsgSeq();
    }
    public override ushort GetMsgLen()
    {
        // Field widths in write order: 4 chatType, 4 extInfo, 26 and 26 for the two names, 8 and 8
        // for the role UIDs, 319 for the text, CliChatInfo's own length, 4 chatAdditionType, 8
        // sendTime, 1 vipLevel, plus the 20 common bytes; adding or resizing a field needs a
        // matching change here.
        return (ushort)(4 + 4 + 26 + 26 + 8 + 8 + 319 + CliChatInfo.GetMsgLen() + 4 + 8 + 1 + 20);
    }

    public override bool IsTcp()
    {
        return isTCP;
    }

    public override byte[] GetBytes()
    {
        msgHead.SetHead(GetMsgLen(), wCmd);
        msgHead.Write(chatType);
        msgHead.Write(extInfo);
        // Each name takes a fixed 26-byte slot whatever the string's length, which keeps the
        // offsets of all later fields constant; FromByteArray must use the same width.
        msgHead.Write(25 + 1, srcName);
        msgHead.Write(25 + 1, tgtName);
        msgHead.Write(srcRoleUID);
        msgHead.Write(tgtRoleUID);
        // The chat text gets a fixed 319-byte slot, the largest single part of the message.
        msgHead.Write(318 + 1, chatCont);
        msgHead.Write(cliChatInfo);
        msgHead.Write(chatAdditionType);
        msgHead.Write(sendTime);
        msgHead.Write(vipLevel);
        return msgHead.innerBuf;
    }

    public override bool FromByteArray(byte[] inByteArray, int arrOffset, int inLen)
    {
        // The Read calls take no offset, so they depend on the read position msgHead set up in
        // HeadFromByte; field order and widths must match GetBytes exactly, or every later field
        // is misread.
        msgHead.HeadFromByte(inByteArray, arrOffset, inLen);
        msgHead.Read(inByteArray, inLen, ref chatType);
        msgHead.Read(inByteArray, inLen, ref extInfo);
        msgHead.Read(inByteArray, inLen, 25 + 1, ref srcName);
        msgHead.Read(inByteArray, inLen, 25 + 1, ref tgtName);
        msgHead.Read(inByteArray, inLen, ref srcRoleUID);
        msgHead.Read(inByteArray, inLen, ref tgtRoleUID);
        msgHead.Read(inByteArray, inLen, 318 + 1, ref chatCont);
        msgHead.Read(inByteArray, inLen, ref cliChatInfo);
        msgHead.Read(inByteArray, inLen, ref chatAdditionType);
        msgHead.Read(inByteArray, inLen, ref sendTime);
        msgHead.Read(inByteArray, inLen, ref vipLevel);
        return true;
    }

    public override void PrepareForResend()
    {
        msgHead.PrepareResendSeqID();
    }
};

/* 542 聊天返回*/
public class GCChat : MsgBase
{
    public const ushort wCmd = 542;
    public const bool isTCP = true;

    public int errorCode;
    public int chatType;
    public uint extInfo;
    public ulong sourcePlayerID;
    public string sourcePlayerName;
    public ulong targetPlayerID;
    public string targetPlayerName;
    public string chatCont;
    public int chatAdditionType;
    public ulong sendTime;

    public byte vipLevel;

    public MsgHead msgHead = new MsgHead();
    public CliChatInfo cliChatInfo = new CliChatInfo();

    public GCChat()
        : base()
    {
        msgHead.IncKeyMsgSeq();
    }
    public override ushort GetMsgLen()
    {
        // Same parts as CGChat plus 4 bytes for errorCode; the terms follow the write order, with
        // each ID before its name.
        return (ushort)(4 + 4 + 4 + 8 + 26 + 8 + 26 + 319 + CliChatInfo.GetMsgLen() + 4 + 8 + 1 + 20);
    }

    public override bool IsTcp()
    {
        return isTCP;
    }

    public override byte[] GetBytes()
    {
        msgHead.SetHead(GetMsgLen(), wCmd);
        msgHead.Write(errorCode);
        msgHead.Write(chatType);
        msgHead.Write(extInfo);
        msgHead.Write(sourcePlayerID);
        msgHead.Write(25+1, sourcePlayerName);
        msgHead.Write(targetPlayerID);
        msgHead.Write(25+1, targetPlayerName);
        msgHead.Write(318+1, chatCont);
        msgHead.Write(cliChatInfo);
        msgHead.Write(chatAdditionType);
        msgHead.Write(sendTime);
        msgHead.Write(vipLevel);
        return msgHead.innerBuf;
    }

    public override bool FromByteArray(byte[] inByteArray, int arrOffset, int inLen)
    {
        msgHead.HeadFromByte(inByteArray, arrOffset, inLen);
        msgHead.Read(inByteArray, inLen, ref errorCode);      
        msgHead.Read(inByteArray, inLen, ref chatType);
        msgHead.Read(inByteArray, inLen, ref extInfo);
        msgHead.Read(inByteArray, inLen, ref sourcePlayerID);
        msgHead.Read(inByteArray, inLen, 25+1, ref sourcePlayerName);
        msgHead.Read(inByteArray, inLen, ref targetPlayerID);
        msgHead.Read(inByteArray, inLen, 25+1, ref targetPlayerName);
        msgHead.Read(inByteArray, inLen, 318+1, ref chatCont);
        msgHead.Read(inByteArray, inLen, ref cliChatInfo);
        msgHead.Read(inByteArray, inLen, ref chatAdditionType);
        msgHead.Read(inByteArray, inLen, ref sendTime);
        msgHead.Read(inByteArray, inLen, ref vipLevel);
        return true;
    }

    public override void PrepareForResend()
    {
        msgHead.PrepareResendSeqID();
    }
};
