namespace GameData
{
    /// <summary>
    /// Anything shown as an item: a bag prop, a worn equipment, a reward model or a resource.
    /// </summary>
    public interface IProp
    {
        /// <summary>Config id of the item.</summary>
        string RealID { get; }

        int Count { get; }

        int Grade { get; }

        EmPropType PropType { get; }
    }
}
