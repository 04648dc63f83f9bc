/*
 * Attribute for methods that carries a message code string, set once in the constructor and read
 * through MsgCode.
 */
using System;
using UnityEngine;

/// <summary>
/// 消息接收器属性
/// </summary>
[AttributeUsage(AttributeTargets.Method)]
public class MessageReciverAttribute : Attribute
{
    public MessageReciverAttribute(string msgcode)
    {
        this.MsgCode = msgcode;
    }

    public string MsgCode { get; private set; }
}
