/// <summary>
/// A hero as the server sends it.
/// </summary>
public interface ISerHeroData
{
}
