/// <summary>
/// Wing item that also records its position in Index.
/// </summary>
public class WingItemProp : WingItem
{
	public WingItemProp(WingItemConfig config, int index)
		: base(config)
	{
		Index = index;
	}

	public int Index { get; set; }
}
