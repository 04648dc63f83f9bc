/*
 * Frames JSON messages on a byte stream: each frame is a two-byte big-endian length followed by
 * that many bytes of UTF-8 JSON. Combine adds incoming bytes to a static buffer and returns at
 * most one decoded NetMsg per call. Each NetMsg keeps the raw JSON with its cmd and first code
 * value, so callers route on Code and SecondCode and parse the body later with GetMsg<T>.
 * Serialize builds frames the same way for outgoing NetSendMsg objects.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Net.Sockets;
using UnityEngine;
using LitJson;

/// <summary>
/// Heart is pinned to 7, matching HeartSendMsg's cmd; the earlier members take 0 through 5 by
/// position.
/// </summary>
public enum EmOpCode
{
    Null,
    Login,
    Chat,
    LianLianKan,
    Ins,
    Friend,
    Heart = 7,
}


public class NetMsg
{
    /// <summary>
    /// Static, so one buffer serves every caller; a partial frame waits here until the rest of its
    /// bytes arrive.
    /// </summary>
    static readonly List<byte> s_readbuffer = new List<byte>();

    /// <summary>
    /// Passing null adds nothing and only tries to cut another frame, which is how a second message
    /// already in the buffer is drained.
    /// </summary>
    public static NetMsg Combine(Byte[] datas)
    {
        if (datas != null)
        {
            s_readbuffer.AddRange(datas);

        }

        return Output();
    }

    private static NetMsg Output()
    {
        try
        {
            if (s_readbuffer.Count < 2)
            {
                return null;
            }

            // Example: header bytes 0x00 0x05 give length 5 and fullLength 7, so seven buffered
            // bytes are needed before anything is decoded.
            int length = ReadShort(0);
            int fullLength = length + 2;
            NetMsg msg = null;
            if (s_readbuffer.Count >= fullLength)
            {
                string json = ReadString(2, length);
                // The frame is removed before parsing, so a frame whose JSON fails to parse is
                // dropped and reported through the catch.
                s_readbuffer.RemoveRange(0, fullLength);
                NetReciveMsg reciveMsg = JsonMapper.ToObject<NetReciveMsg>(json, true);
                msg = new NetMsg(reciveMsg.cmd, json);

                // Splitting on braces, commas and colons makes each key and value its own token;
                // the first token equal to the quoted word code, at any nesting depth, supplies
                // SecondCode, which stays 0 when there is none.
                string[] tempStr = json.Split(new char[] { '{', ',', ':', '}' });
                for (int i = 0; i < tempStr.Length; i++)
                {
                    if (tempStr[i] == "\"code\"")
                    {
                        int code = int.Parse(tempStr[i + 1]);
                        msg.SecondCode = code;
                        break;
                    }
                }

                return msg;
            }

            return null;
        }
        catch (Exception e)
        {
            // Any exception becomes an ErrorNetMsg with Code 0 and the exception text as its body.
            return new ErrorNetMsg(e.Message);
        }
    }

    public NetMsg(int code, string json)
    {
        Code = (EmOpCode)code;
        m_json = json;
    }

    public EmOpCode Code;

    public int SecondCode;

    readonly string m_json;

    /// <summary>
    /// Parses the stored JSON again on every call.
    /// </summary>
    public T GetMsg<T>() where T : NetReciveMsg, new()
    {
        return JsonMapper.ToObject<T>(m_json, true);
    }

	public string GetMsg()
	{
		return m_json;
	}

    static string ReadString(int index, int len)
    {
        List<byte> bytes = s_readbuffer.GetRange(index, len);
        return Encoding.UTF8.GetString(bytes.ToArray());
    }

    static int ReadShort(int index)
    {
        List<byte> bytes = s_readbuffer.GetRange(index, 2);
        if (BitConverter.IsLittleEndian)
        {
            bytes.Reverse();
        }
        return BitConverter.ToUInt16(bytes.ToArray(), 0);
    }

    public static string ToJson(NetSendMsg arg)
    {
        return JsonMapper.ToJson(arg);
    }

    public static Byte[] Serialize(NetSendMsg arg)
    {
        List<Byte> buffer = new List<Byte>();
        string json = ToJson(arg);

        WriteMsgString(buffer, json);
        return buffer.ToArray();
    }

    static void WriteMsgString(List<byte> buffer, string value)
    {
        var bytes = Encoding.UTF8.GetBytes(value);
        // The short cast keeps the low 16 bits, so the receiver's unsigned read recovers lengths
        // up to 65535.
        WriteShort(buffer, (short)bytes.Length);
        buffer.AddRange(bytes);

    }

    static void WriteShort(List<byte> buffer, short value)
    {
        var bytes = BitConverter.GetBytes(value);
        if (BitConverter.IsLittleEndian)
        {
            Array.Reverse(bytes);
        }
        buffer.AddRange(bytes);
    }
}

public class ErrorNetMsg : NetMsg
{
    public ErrorNetMsg(string error)
        : base(0, error)
    {
    }
}
