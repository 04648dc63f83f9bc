using System;

/// <summary>
/// A red hero in a saved defence formation: its general id and its slot. Position and pos name
/// the same slot (older and newer formation texts use either key).
/// </summary>
[Serializable]
public class RedHeroDefItem : IDefItem
{
    public int ID { get; set; }
    public int pos { get; set; }

    public int Position
    {
        get { return pos; }
        set { pos = value; }
    }
}
