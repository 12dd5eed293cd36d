/*
 * Declares an internal contract for encrypting and decrypting byte arrays with a password string.
 */
namespace IxdeZo.Encrypt
{
    interface ICrypto
    {
        byte[] EncryptEx(byte[] data, string pass);
        byte[] DecryptEx(byte[] data, string pass);
    }
}
