/*
 * Maps gem qualities to display colours and socket positions to localized names for the gem
 * screens.
 */
using UnityEngine;

/// <summary>
/// Shared display rules of gems: the colour of a quality and the name of a socket.
/// </summary>
public static class GemCommon
{
    /// <summary>
    /// Quality 1 white, 2 green, 3 blue, 4 purple, 5 orange, 6 and up red.
    /// </summary>
    public static Color GetPinjieColor(int quality)
    {
        // Qualities 2 to 5 have their own case. Everything else falls to the default branch: 6 or
        // more is red, and any other value, such as 0 or -1, is white.
        switch (quality)
        {
            case 2:
                return new Color(0.2f, 0.9f, 0.2f);
            case 3:
                return new Color(0.2f, 0.6f, 1f);
            case 4:
                return new Color(0.8f, 0.3f, 1f);
            case 5:
                return new Color(1f, 0.6f, 0.1f);
            default:
                return quality >= 6 ? new Color(1f, 0.2f, 0.2f) : Color.white;
        }
    }

    /// <summary>
    /// Each socket name comes from its own localized key; a position outside the six cases gives an
    /// empty string rather than an error.
    /// </summary>
    public static string ShowGemPosName(GemConfigItem.GemPosType pos)
    {
        var words = LocalizationManager.Instance.GATData;
        switch (pos)
        {
            case GemConfigItem.GemPosType.E_GEMPOS_WEAPON:
                return words.Get("GemCommon.cs_0");
            case GemConfigItem.GemPosType.E_GEMPOS_JACKET:
                return words.Get("GemCommon.cs_1");
            case GemConfigItem.GemPosType.E_GEMPOS_SHOES:
                return words.Get("GemCommon.cs_2");
            case GemConfigItem.GemPosType.E_GEMPOS_SWORD:
                return words.Get("GemCommon.cs_3");
            case GemConfigItem.GemPosType.E_GEMPOS_RING:
                return words.Get("GemCommon.cs_4");
            case GemConfigItem.GemPosType.E_GEMPOS_NECKLACE:
                return words.Get("GemCommon.cs_5");
            default:
                return string.Empty;
        }
    }
}
