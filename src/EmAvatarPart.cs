/// <summary>
/// Parts of a dressed model.
/// </summary>
public enum EmAvatarPart
{
    Face = 0,
    Head,
    Cloth,
    Belt,
    Pants,
    Shoes,
    Weapon,
    Weapon2,
    VestWeapon,
}
