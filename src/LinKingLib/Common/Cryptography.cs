using System;

namespace LinKingLib.Common
{
    /// <summary>
    /// Opening of the game's encrypted resource packages. Those packages hide their contents
    /// from a reader and are not read here: the game takes its resources from the plain files
    /// under Resources, so DESDecrypt refuses.
    /// </summary>
    public static class Cryptography
    {
        public static byte[] DESDecrypt(byte[] data, string key)
        {
            throw new NotSupportedException("Encrypted resource packages are not read in this build; resources load from the plain Resources files.");
        }
    }
}
