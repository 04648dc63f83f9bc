/*
 * Periodic resource sync: three cooldowns, currency totals, energy, the wish list, marquee
 * messages and a pay payload in one reply. Marquee splits messages into system, trumpet and normal
 * lists. ResColletRes is the collection result that BuildingRes also references.
 */
using System.Collections.Generic;
using SerData;

public class SyncResRes : GameResponseBase
{
	public SyncResRes()
	{
	}

	public Times times { get; set; }

	public GameRes resource { get; set; }

	public int energy { get; set; }

	/// <summary>
	/// Same nested shape as RoleRes.heart_info.
	/// </summary>
	public Dictionary<string, Dictionary<string, int>> heart_info { get; set; }

	public Marquee marquee { get; set; }

	public GamePayRes txwy { get; set; }
}

public class Marquee
{
	public Marquee()
	{
	}

	public List<Marquee_System> system { get; set; }

	public List<Marquee_Normal> trumpet { get; set; }

	public List<Marquee_Normal> normal { get; set; }
}

/// <summary>
/// Holds each time twice, as long numbers and as strings; nothing here keeps the pairs in step.
/// </summary>
public class Marquee_System
{
	public Marquee_System()
	{
	}

	public int id { get; set; }

	public int sys_id { get; set; }

	public string content { get; set; }

	public long time_start { get; set; }

	public string startTime { get; set; }

	public long time_end { get; set; }

	public string endTime { get; set; }

	public int expire { get; set; }

	public int repeat_count { get; set; }

	public int interval { get; set; }
}

public class Marquee_Normal
{
	public Marquee_Normal()
	{
	}

	public int id { get; set; }

	public string r_name { get; set; }

	public string uid { get; set; }

	public int type { get; set; }

	/// <summary>
	/// Element types are not fixed, so readers must check each value's type.
	/// </summary>
	public List<object> target_value { get; set; }
}

public class Times
{
	public Times()
	{
	}

	public CDRes build_cooling_time { get; set; }

	public CDRes weapon_cooling_time { get; set; }

	public CDRes general_cooling_time { get; set; }
}

public class GameRes
{
	public GameRes()
	{
	}

	public int food { get; set; }

	public int gold { get; set; }

	public int tokens { get; set; }

	public int gold_bond { get; set; }
}

/// <summary>
/// Collected food and gold, with multiple exposed for IMultipleActive.
/// </summary>
public class ResColletRes : GameResponseBase, IMultipleActive
{
	public ResColletRes()
	{
	}

	public int food { get; set; }

	public int gold { get; set; }

	public int multiple { get; set; }
}
