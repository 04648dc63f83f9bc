/// <summary>
/// Material recipe entry that also records its position in Index.
/// </summary>
public class WingItemMatProp : WingMatItem
{
	public WingItemMatProp(EquipCompoundConfigItem config, int index)
		: base(config)
	{
		Index = index;
	}

	public int Index { get; set; }
}
