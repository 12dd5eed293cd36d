/*
 * Decrypts hex text with RC4: Decrypt turns each pair of hex digits into a byte, Transform runs
 * the key schedule and keystream over those bytes, and the result is read back as UTF-8.
 */
using System;
using System.Text;

namespace IxdeZo.Encrypt.RC4Crypto
{
    /// <summary>
    /// RC4 over the signatures of the server's messages: the server sends a signature as hex text,
    /// RC4-encrypted with the pass key of the session.
    /// </summary>
    public static class RC4
    {
        public static string Decrypt(string hexData, string key)
        {
            // Integer halving drops an odd last digit, so 5 hex digits give 2 bytes.
            var data = new byte[hexData.Length / 2];
            for (var i = 0; i < data.Length; i++)
            {
                data[i] = Convert.ToByte(hexData.Substring(i * 2, 2), 16);
            }
            return Encoding.UTF8.GetString(Transform(data, Encoding.UTF8.GetBytes(key)));
        }

        private static byte[] Transform(byte[] data, byte[] key)
        {
            var s = new byte[256];
            for (var i = 0; i < 256; i++)
            {
                s[i] = (byte)i;
            }
            for (int i = 0, j = 0; i < 256; i++)
            {
                // This is the key schedule; an empty key divides by zero here.
                j = (j + s[i] + key[i % key.Length]) & 255;
                var t = s[i];
                s[i] = s[j];
                s[j] = t;
            }
            var result = new byte[data.Length];
            for (int n = 0, i = 0, j = 0; n < data.Length; n++)
            {
                i = (i + 1) & 255;
                j = (j + s[i]) & 255;
                var t = s[i];
                s[i] = s[j];
                s[j] = t;
                // The data is XORed with the keystream, so the same transform also encrypts.
                result[n] = (byte)(data[n] ^ s[(s[i] + s[j]) & 255]);
            }
            return result;
        }
    }
}
