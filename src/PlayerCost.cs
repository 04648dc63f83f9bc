/// <summary>
/// Cost amounts for each currency; unary minus negates all four fields together.
/// </summary>
public struct PlayerCost
{
    public int Gold;
    public int Food;
    public int Ingot;
    public int Honor;

    public static PlayerCost operator -(PlayerCost cost)
    {
        return new PlayerCost
        {
            Gold = -cost.Gold,
            Food = -cost.Food,
            Ingot = -cost.Ingot,
            Honor = -cost.Honor
        };
    }
}
