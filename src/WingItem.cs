/// <summary>
/// Holds a wing's stats at runtime. The constructor copies every stat, name, model and buff id from
/// WingItemConfig. Only Wearing can change later, because every other property has a private
/// setter.
/// </summary>
public class WingItem
{
	/// <summary>
	/// Holds the id of the hero wearing the wing; WingUIControl reads any value above 0 as worn by
	/// that hero.
	/// </summary>
	public int Wearing;

	public WingItem(WingItemConfig config)
	{
		FightingCapacity = config.FightingCapacity;
		ID = config.ID;
		WingType = config.WingType;
		Quality = config.Quality;
		StarLevel = config.StarLevel;
		Model = config.Model;
		Des = config.Des;
		Life = config.Life;
		Attack = config.Attack;
		Defence = config.Defence;
		Dodge = config.Dodge;
		Crit = config.Crit;
		Hit = config.Hit;
		BelongingId = config.BelongingId;
		// A new item always starts as not worn, whatever the config says.
		Wearing = -1;
		WingName = config.WingName;
		BuffId1 = config.BuffId1;
		BuffId2 = config.BuffId2;
		BuffId3 = config.BuffId3;
		IsHighest = config.IsHighest;
	}

	public string ID { get; private set; }

	public int WingType { get; private set; }

	public int FightingCapacity { get; private set; }

	public int Quality { get; private set; }

	public int StarLevel { get; private set; }

	public string Model { get; private set; }

	public string Des { get; private set; }

	public int Life { get; private set; }

	public int Attack { get; private set; }

	public int Defence { get; private set; }

	public int Dodge { get; private set; }

	public int Crit { get; private set; }

	public int Hit { get; private set; }

	public int BelongingId { get; private set; }

	public string WingName { get; private set; }

	public int BuffId1 { get; private set; }

	public int BuffId2 { get; private set; }

	public int BuffId3 { get; private set; }

	public bool IsHighest { get; private set; }
}
