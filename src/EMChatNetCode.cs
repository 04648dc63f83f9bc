/// <summary>
/// Chat socket codes beyond the chat channels (EmChatCode 1-6).
/// </summary>
public static class EMChatNetCode
{
    public const int RoleOnline = 7;
    public const int PlayerSocialStateIsChange = 8;
}
