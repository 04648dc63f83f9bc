/// <summary>
/// States of a burning-battle box.
/// </summary>
public enum BcEnumBoxType
{
    BoxUnActive = 0,
    BoxClose,
    BoxOpen,
}
