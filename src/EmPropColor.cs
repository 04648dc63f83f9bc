/// <summary>
/// Prop colour by grade (the cast of a prop's Grade).
/// </summary>
public enum EmPropColor
{
}
