/*
 * Common received fields; NetMsg parses every frame into this first to read cmd.
 */
using System.Collections.Generic;

public class NetReciveMsg
{
    public int state;

    public int cmd;

    public Dictionary<string, string> liftBan;
}
