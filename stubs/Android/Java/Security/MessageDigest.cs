// Stand-in for Mono.Android (no Android workload here): Java.Security.MessageDigest over .NET's hash algorithms.
using System.Security.Cryptography;

namespace Java.Security;

public sealed class MessageDigest : Java.Lang.Object
{
    readonly IncrementalHash _hash;

    MessageDigest(IncrementalHash hash)
    {
        _hash = hash;
    }

    /// <summary>
    /// Only SHA-256, SHA-1 and MD5 are known here, while Android also offers others, such as
    /// SHA-512.
    /// </summary>
    public static MessageDigest GetInstance(string algorithm) => algorithm.ToUpperInvariant() switch
    {
        "SHA-256" => new MessageDigest(IncrementalHash.CreateHash(HashAlgorithmName.SHA256)),
        "SHA-1" or "SHA" => new MessageDigest(IncrementalHash.CreateHash(HashAlgorithmName.SHA1)),
        "MD5" => new MessageDigest(IncrementalHash.CreateHash(HashAlgorithmName.MD5)),
        _ => throw new NoSuchAlgorithmException(algorithm),
    };

    public void Update(byte[] input) => _hash.AppendData(input);

    public byte[] Digest() => _hash.GetHashAndReset();
}
