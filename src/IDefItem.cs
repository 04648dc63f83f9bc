/// <summary>
/// One defender entry of a saved formation; ID names the hero or unit.
/// </summary>
public interface IDefItem
{
    int ID { get; }
}
