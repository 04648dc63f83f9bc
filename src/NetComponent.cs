using System;
using System.Text;

/// <summary>
/// The text encoding of requests, replies and stored formations: UTF-8 then Base64. The server
/// stand-in uses the same.
/// </summary>
public static class NetComponent
{
    public static string Encrypt(string text)
    {
        return Convert.ToBase64String(Encoding.UTF8.GetBytes(text ?? string.Empty));
    }

    /// <summary>
    /// Text that is not Base64 (already plain JSON) is returned as it is.
    /// </summary>
    public static string Decrypt(string text)
    {
        if (string.IsNullOrEmpty(text))
        {
            return string.Empty;
        }
        string trimmed = text.Trim();
        if (trimmed.StartsWith("{") || trimmed.StartsWith("["))
        {
            return trimmed;
        }
        return Encoding.UTF8.GetString(Convert.FromBase64String(trimmed));
    }
}
