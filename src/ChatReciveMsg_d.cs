/*
 * Declares two chat reply shapes: one chat entry with sender details, and a list of such entries.
 */
using System.Collections.Generic;

public class ChatMessage : ChatReciveMsg
{
    public string name;
    public int level;
    public int sex;
    public string msg;
    public string time;
    public string uid;
    public string leagueName;
    public int vip_level;
}

public class ChatMessages : ChatReciveMsg
{
    public List<ChatMessage> message;
}
