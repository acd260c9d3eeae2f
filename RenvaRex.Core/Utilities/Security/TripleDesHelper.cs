/*
 * Encrypts and decrypts strings with TripleDES, with Base64 for the ciphertext and UTF-8 for the
 * text. Both directions build the cipher the same way from the key string, so Dec only reverses
 * Enc when given the same key.
 */
using System.Security.Cryptography;
using System.Text;

namespace RenvaRex.Core.Utilities.Security
{
    public class TripleDesHelper : ITripleDesHelper
    {
        public string Enc(string plainText, string encryptionKey)
        {
            var des = CreateDes(encryptionKey);
            var ct = des.CreateEncryptor();
            var input = Encoding.UTF8.GetBytes(plainText);
            var output = ct.TransformFinalBlock(input, 0, input.Length);
            // The ciphertext is returned as Base64, which is what Dec expects as input.
            return System.Convert.ToBase64String(output);
        }

        public string Dec(string cypherText, string encryptionKey)
        {
            var des = CreateDes(encryptionKey);
            var ct = des.CreateDecryptor();
            var input = System.Convert.FromBase64String(cypherText);
            var output = ct.TransformFinalBlock(input, 0, input.Length);
            return Encoding.UTF8.GetString(output);
        }

        private TripleDES CreateDes(string encryptionKey)
        {
            var md5 = new MD5CryptoServiceProvider();
            // The MD5 hash gives a 16-byte key for any key string, so key strings of every length
            // are accepted.
            var key = md5.ComputeHash(Encoding.UTF8.GetBytes(encryptionKey));
            var des = TripleDES.Create();
            des.Key = key;
            // BlockSize is 64 bits, so this is an 8-byte array of zeros.
            des.IV = new byte[des.BlockSize / 8];
            des.Padding = PaddingMode.PKCS7;
            des.Mode = CipherMode.ECB;
            return des;
        }
    }
}
