/// <summary>
/// Second code of a chat frame (the first "code" value in its JSON).
/// </summary>
public enum EmChatCode
{
    SendChatWorld = 1,
    SendChatPrivate = 2,
    SendChatGuild = 3,
    GetChatWorld = 4,
    GetChatPrivate = 5,
    GetChatGuild = 6,
}
