/*
 * Base for outgoing Ins requests, sending cmd 3 plus a code value.
 */
using LitJson;

public class InsSendMsg : NetSendMsg
{

	public override int cmd
	{
		get { return 3; }
	}

	public int code
	{
		get;
		set;
	}
}
