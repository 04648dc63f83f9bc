namespace LinKingLib
{
    /// <summary>
    /// Keys of the daily counters that CacheData.Num_add counts up.
    /// </summary>
    public static class NumType
    {
        /// <summary>
        /// Sweeps done today.
        /// </summary>
        public const int Sweep = 10;
    }
}
