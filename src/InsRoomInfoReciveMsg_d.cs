/*
 * Declares Ins reply shapes for room details, a destroyed room id, a paged room list and a victory
 * state, all inheriting code.
 */
using System.Collections.Generic;

public class InsRoomInfoReciveMsg : InsReciveMsg
{
	public List<InsRoomRoleInfo> users;
	
	public InsRoomInfo room;
}

public class InsDestoryRoomReciveMsg : InsReciveMsg
{
	public int roomId;
}

public class InsRoomsReciveMsg : InsReciveMsg
{
	public List<Use> rooms;

	public int page;
}

public class InsWinRoseReciveMsg : InsReciveMsg
{
	public int victoryState;
}
