/// <summary>
/// One attribute value of an item, e.g. attack +120 of a piece of equipment.
/// </summary>
public class BaseAttribute
{
    public EmAttribute AtrType;
    public float Arg1;

    public static BaseAttribute GenAtr(EmAttribute type, float value)
    {
        return new BaseAttribute { AtrType = type, Arg1 = value };
    }
}
