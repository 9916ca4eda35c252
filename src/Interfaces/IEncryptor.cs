/*
 * Encrypts and decrypts strings, and tells whether one is already encrypted.
 */
namespace Resto.Front.Api.InvoiceNumberingPlugin.Interfaces
{
    internal interface IEncryptor
    {
        string Encrypt(string plainText);

        string Decrypt(string cipherText);

        bool IsEncrypted(string cipherText);
    }
}
