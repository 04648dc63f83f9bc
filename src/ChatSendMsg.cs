/*
 * Outgoing chat request, sent as cmd 5, carrying a code, a target name and the text.
 */
using LitJson;

public class ChatSendMsg : NetSendMsg
{

    public override int cmd
    {
        get { return 5; }
    }

    public int code
    {
        get;
        set;
    }

    public string targetName;

    public string msg;
}
