using LinKingLib.ScriptCommon.Datas;

/// <summary>
/// A list of name parts (each row's ID is one part); the role screens join a random first part and
/// a random second part. Assets: Config/ENameFirst and Config/ENameSecond.
/// </summary>
public class ENameConfig : ConfigData<ConfigItem>
{
}
