namespace RenvaRex.Core.Utilities.Security
{
    /// <summary>
    /// Encrypts and decrypts text with Triple DES; the cipher text is Base64.
    /// </summary>
    public interface ITripleDesHelper
    {
        string Enc(string plainText, string encryptionKey);

        string Dec(string cypherText, string encryptionKey);
    }
}
