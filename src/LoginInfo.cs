/*
 * Holds one login session as a serializable record: account, token, chosen server, and platform
 * and client details, with read-only properties exposing some fields under other names.
 */
using System;
using UnityEngine;
using LitJson;

[Serializable]
public class LoginInfo
{
    public string Account;
    public string Token;
    public ServerInfoItem Server;
    public string PayToken;

    public string OpenID
    {
        get { return this.Account; }
    }

    public string AcessToken
    {
        get { return this.Token; }
    }

    public string ServerID
    {
        // Reads through Server, so Server must be assigned before this is read.
        get { return this.Server.id; }
    }

    public string SystemHardware
    {
        // Nothing is stored here; each read returns the current device model from Unity's
        // SystemInfo.
        get { return SystemInfo.deviceModel; }
    }

    public string Pf;
    public string PfKey;
    public int ClientVersion;
    public string ClientVersionName = string.Empty;
    public string NetworkType = string.Empty;
    public string LoginChannel = string.Empty;
    public bool MustVerify;
    public string TelecomOper = string.Empty;
    public string RegChannel = string.Empty;
}
