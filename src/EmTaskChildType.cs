/// <summary>
/// Task sub kinds.
/// </summary>
public enum EmTaskChildType
{
}
