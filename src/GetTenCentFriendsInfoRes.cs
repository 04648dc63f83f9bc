/// <summary>
/// Platform friends that play on this server; the friend panel only keeps the reply.
/// </summary>
public class GetTenCentFriendsInfoRes : GameResponseBase
{
}
