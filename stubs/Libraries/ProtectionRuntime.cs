// Stand-in for the code protector's runtime (global namespace): IntegrityGuard, which the protected build's
// integrity check calls (a real keyed hash; Stall blocks the calling thread), and ProtectionRuntime.Initialize.
// Nothing here is keyed or signed to make a check pass.
using System;
using System.Security.Cryptography;
using System.Text;
using System.Threading;

public static class IntegrityGuard
{
    /// <summary>
    /// HMAC-SHA256 of the UTF-8 text, keyed by the UTF-8 salt, as Base64.
    /// </summary>
    public static string ComputeHash(string text, string salt)
    {
        if (text == null)
        {
            throw new ArgumentNullException("text");
        }

        if (salt == null)
        {
            throw new ArgumentNullException("salt");
        }

        using (HMACSHA256 hmac = new HMACSHA256(Encoding.UTF8.GetBytes(salt)))
        {
            return Convert.ToBase64String(hmac.ComputeHash(Encoding.UTF8.GetBytes(text)));
        }
    }

    /// <summary>
    /// Blocks the calling thread for good.
    /// </summary>
    public static void Stall()
    {
        Thread.Sleep(Timeout.Infinite);
    }
}

public static class ProtectionRuntime
{
    /// <summary>
    /// Starts the protector's runtime; the stand-in has nothing to start.
    /// </summary>
    public static void Initialize()
    {
    }
}
