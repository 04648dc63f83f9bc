/// <summary>
/// Lottery timers and counts, read from the login reply or a lottery reply.
/// </summary>
public interface ILotteryData
{
    int freeCount { get; }
    int freeLastTime { get; }
    int goldLastTime { get; }
}
