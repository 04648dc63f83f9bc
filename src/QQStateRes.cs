/*
 * VIP state responses: one with a level, a record value and a reward item, and one with a
 * string-keyed VIP map.
 */
using SerData;
using System.Collections.Generic;

public class QQStateRes : GameResponseBase
{
	public QQStateRes()
	{
	}

	public int vip { get; set; }

	public int record { get; set; }

	public QQStateReward item { get; set; }

}

/// <summary>
/// Reward item extending SerBagPropData with its own ids, type and grade.
/// </summary>
public class QQStateReward : SerBagPropData
{
	public QQStateReward()
	{
	}
	public string id { get; set;}

	public string uid { get; set; }

	public int item_type { get; set; }

	public string real_id { get; set; }

	public int grade { get; set; }


}

public class QQVipRes : GameResponseBase
{
    public QQVipRes()
    {
    }

    public Dictionary<string,int> vip { get; set; }

}
