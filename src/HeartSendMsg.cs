/*
 * Outgoing heartbeat message: cmd 7 and no other fields.
 */
using LitJson;

public class HeartSendMsg : NetSendMsg
{
    public override int cmd
    {
        get { return 7; }
    }
}
