/*
 * Ins request subclasses, each adding one action's fields: fbId to create, roomId to join, page
 * and fbId to list, targetUid to kick.
 */
using LitJson;

public class InsCreateRoomSendMsg : InsSendMsg
{
	public int fbId
	{
		get;
		set;
	}
}

public class InsJoinRoomSendMsg : InsSendMsg
{
	public int roomId
	{
		get;
		set;
	}
}

public class InsRoomLstSendMsg : InsSendMsg
{
	public int page
	{
		get;
		set;
	}

	public int fbId
	{
		get;
		set;
	}
}

public class InsKickRoleSendMsg : InsSendMsg
{
	public string targetUid
	{
		get;
		set;
	}
}
