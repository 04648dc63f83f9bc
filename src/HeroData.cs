/// <summary>
/// A unit with its server-side numbers (T). Setting BattleData runs OnInitData with the new
/// value, so derived classes refresh what they derive from it.
/// </summary>
public abstract class HeroData<T> : GameData.HeroData where T : GameData.HeroBattleData
{
    private T m_battleData;

    public T BattleData
    {
        get { return m_battleData; }
        set
        {
            m_battleData = value;
            OnInitData(value);
        }
    }

    /// <summary>Same as BattleData.</summary>
    public T Data
    {
        get { return m_battleData; }
    }

    protected abstract void OnInitData(T battleData);
}
