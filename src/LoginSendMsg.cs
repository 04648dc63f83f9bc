/*
 * Outgoing login request, cmd 1, carrying a device id and session token.
 */
using LitJson;

public class LoginSendMsg : NetSendMsg
{
    public override int cmd
    {
        get { return 1; }
    }

    public string deviceId;
    public string sessionToken;

}
