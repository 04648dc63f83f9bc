namespace SerData
{
    /// <summary>
    /// Holds a formation as the server keeps it (NetComponent.Encrypt text).
    /// </summary>
    public interface IFormation
    {
        string Formation { get; }
    }
}
