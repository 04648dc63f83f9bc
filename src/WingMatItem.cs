/// <summary>
/// Holds a compound recipe copied from EquipCompoundConfigItem: up to four equip ids, each with its
/// count, plus a gold cost, a success rate and a description. Unlike WingItem, every property stays
/// publicly settable after construction.
/// </summary>
public class WingMatItem
{
	public WingMatItem(EquipCompoundConfigItem config)
	{
		ID = config.ID;
		Equip1 = config.Equip1;
		Equip1_count = config.Equip1_count;
		Equip2 = config.Equip2;
		Equip2_count = config.Equip2_count;
		Equip3 = config.Equip3;
		Equip3_count = config.Equip3_count;
		Equip4 = config.Equip4;
		Equip4_count = config.Equip4_count;
		UseGold = config.UseGold;
		SucessRate = config.SucessRate;
		WingMatdes = config.WingMatdes;
	}

	public string ID { get; set; }

	public int Equip1 { get; set; }

	public int Equip1_count { get; set; }

	public int Equip2 { get; set; }

	public int Equip2_count { get; set; }

	public int Equip3 { get; set; }

	public int Equip3_count { get; set; }

	public int Equip4 { get; set; }

	public int Equip4_count { get; set; }

	public int UseGold { get; set; }

	public int SucessRate { get; set; }

	public string WingMatdes { get; set; }
}
