/// <summary>
/// Server error states (a reply's negative state). The name is the key of the error words.
/// </summary>
public enum ErrorMsg
{
    ServerError_NoUser = -1,
    ServerError_Token = -2,
    ServerError_UnLogin = -3,
    ServerError_ArgsInvalid = -4,
    ServerError_ArgsNotEnough = -5,
    ServerError_NoCFunc = -6,
    ServerError_NoApi = -7,
    ServerError_AccountLock = -8,
    ServerError_BattleSecurityKeyError = -9,
    ServerError_BattleSecurityTimeError = -10,
    ServerError_ApiToMany = -11,
    ServerError_Gem_Upgrade_Piece_Buzu = -70,
}
