/// <summary>
/// A hero's kingdom, column 56 of ModelData (1 to 4 as the hero list tabs filter).
/// </summary>
public enum EmHeroKindom
{
}
