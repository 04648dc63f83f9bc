using System;

/// <summary>
/// A black unit in a saved defence formation: its general id and its slot.
/// </summary>
[Serializable]
public class BlackHeroDefItem : IDefItem
{
    public int ID { get; set; }
    public int pos { get; set; }
}
