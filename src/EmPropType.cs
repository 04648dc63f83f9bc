/// <summary>
/// Prop kinds. The value is the PropType column of PropData (1 equipment, 6 hero fragment as src tests).
/// </summary>
public enum EmPropType
{
    None = 0,
    Equipment = 1,
    Normal = 2,
    Consume = 3,
    Package = 4,
    EquipExp = 5,
    HeroFragment = 6,
    Box = 7,
    Key = 8,
    ZpAccess = 9,
    Wing = 10,
}
