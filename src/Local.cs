/// <summary>
/// Short access to the localized show words.
/// </summary>
public static class Local
{
    public static string Get(string key)
    {
        return LocalizationManager.GetShowWord(key);
    }
}
