using System;
using System.Collections.Generic;

/// <summary>
/// One attack on the player. is_win is nonzero when the attacker won; l_tokens is the honor
/// moved (negative when lost); timestamp is a unix time.
/// </summary>
public class LogRevenge
{
    public int id;
    public string uid;
    public string name;
    public string serverId;
    public int level;
    public int sex;
    public int gold;
    public int wine;
    public int l_tokens;
    public int is_win;
    public int is_done;
    public int timestamp;
}
