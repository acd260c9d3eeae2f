using System.Security.Cryptography;
using System.Text;

namespace RenvaRex.Core.Utilities.Security;

/// <summary>
/// SHA-256 of the trimmed, lower-cased address, as lower-case hex, so the same address always
/// gives the same hash whatever its case; an empty address gives an empty hash.
/// </summary>
public class EmailHash : IEmailHash
{
    public string GetHash(string email)
    {
        if (string.IsNullOrWhiteSpace(email))
            return string.Empty;

        var bytes = SHA256.HashData(Encoding.UTF8.GetBytes(email.Trim().ToLowerInvariant()));
        return Convert.ToHexString(bytes).ToLowerInvariant();
    }
}
