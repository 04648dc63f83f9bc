/// <summary>
/// The boss's attack statistics in the after-battle record; the record has no boss fields yet, so
/// it carries nothing.
/// </summary>
public class BossAttData
{
}
