using System;
using System.Security.Cryptography;
using System.Text;
using RenvaRex.Core.Utilities;

namespace RenvaRex.Droid.Utilities;

public class GoogleSignedUrl : IGoogleSignedUrl
{
    public string MapApiKey => "YOUR_GOOGLE_MAPS_API_KEY";

    /// <summary>
    /// Returns the url with "&amp;signature=" appended, so the url must already carry a query
    /// string. Scheme and host are copied unchanged.
    /// </summary>
    public string Sign(string url, string keyString)
    {
        var encoding = new ASCIIEncoding();

        // converting key to bytes will throw an exception, need to replace '-' and '_' characters first.
        string usablePrivateKey = keyString.Replace("-", "+").Replace("_", "/");
        byte[] privateKeyBytes = Convert.FromBase64String(usablePrivateKey);
        var uri = new Uri(url);
        // Only the path and the query are signed. Changing the scheme or host afterwards does not
        // invalidate the signature.
        byte[] encodedPathAndQueryBytes = encoding.GetBytes(uri.LocalPath + uri.Query);

        // compute the hash
        var algorithm = new HMACSHA1(privateKeyBytes);
        byte[] hash = algorithm.ComputeHash(encodedPathAndQueryBytes);

        // convert the bytes to string and make url-safe by replacing '+' and '/' characters
        string signature = Convert.ToBase64String(hash).Replace("+", "-").Replace("/", "_");

        // Add the signature to the existing URI.
        return uri.Scheme + "://" + uri.Host + uri.LocalPath + uri.Query + "&signature=" + signature;
    }
}
