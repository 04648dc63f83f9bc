/*
 * Abstract base for outgoing messages; each concrete subclass supplies its fixed cmd number.
 */
using System;

[Serializable]
public abstract class NetSendMsg
{
    public abstract int cmd
    {
        get;
    }

}
