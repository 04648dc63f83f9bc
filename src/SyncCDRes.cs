/*
 * Empty cooldown sync response, plus CDRes, one cooldown entry with a time and a can_use flag.
 */
using System;

[Serializable]
public class SyncCDRes : GameResponseBase
{
	public SyncCDRes()
	{
	}
}

[Serializable]
public class CDRes
{
	public int time;
	public bool can_use;
}
