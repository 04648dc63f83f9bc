/// <summary>
/// A reply whose gains can be multiplied by an active event.
/// </summary>
public interface IMultipleActive
{
    int multiple { get; }
}
