/// <summary>
/// One set of fighting stats: whole-number hp, attack and defence, and fractional hit, dodge and
/// crit. A value type, so copies are independent.
/// </summary>
public struct AttributeStruct
{
    public int Atk;
    public int Def;
    public int HpMax;
    public float Hit;
    public float Dge;
    public float Crit;

    public static AttributeStruct operator +(AttributeStruct a, AttributeStruct b)
    {
        return new AttributeStruct
        {
            Atk = a.Atk + b.Atk, Def = a.Def + b.Def, HpMax = a.HpMax + b.HpMax,
            Hit = a.Hit + b.Hit, Dge = a.Dge + b.Dge, Crit = a.Crit + b.Crit
        };
    }

    public static AttributeStruct operator -(AttributeStruct a, AttributeStruct b)
    {
        return new AttributeStruct
        {
            Atk = a.Atk - b.Atk, Def = a.Def - b.Def, HpMax = a.HpMax - b.HpMax,
            Hit = a.Hit - b.Hit, Dge = a.Dge - b.Dge, Crit = a.Crit - b.Crit
        };
    }
}
