/*
 * Reversibly encrypts strings with Rijndael in CBC mode and returns Base64 text. The key is
 * derived with PasswordDeriveBytes, using the host restaurant's department id as passphrase and
 * the host terminal id as salt, both read once in the constructor, so text encrypted here only
 * decrypts with those same ids. Every plaintext gets a marker prefix before encryption.
 * IsEncrypted treats a string as encrypted only when it decrypts and the result contains that
 * marker, and Decrypt strips the marker.
 */
using Resto.Front.Api.InvoiceNumberingPlugin.Extension;
using Resto.Front.Api.InvoiceNumberingPlugin.Interfaces;
using System;
using System.IO;
using System.Security.Cryptography;
using System.Text;

namespace Resto.Front.Api.InvoiceNumberingPlugin.Service.Project.Encrypt
{
    internal class Encryptor : IEncryptor
    {
        private readonly ILog _log;
        private readonly string passPhrase;
        private readonly string saltValue;
        private const string hashAlgorithm = "SHA256";
        private const int passwordIterations = 2;
        private const string initVector = "!1A3g2D4s9K556g7";
        private const int keySize = 256;
        private readonly string plainTextMarker;

        public Encryptor(IPluginContextWrapper pluginContext)
        {
            _log = pluginContext.Log;
            passPhrase = pluginContext.OperationService.GetHostRestaurant().DepartmentId.ToString();
            saltValue = pluginContext.OperationService.GetHostTerminal().Id.ToString();
            // The marker embeds initVector, so it is the same for every value and every host.
            plainTextMarker = $"InvoiceNumberingPlugin{initVector}:";
        }

        public string Encrypt(string plainText)
        {
            PluginLog.StartMethod(_log);

            plainText = $"{plainTextMarker}{plainText}";
            var cryptoTransform = GetCryptoTransform(plainText, true, out var plainTextBytes);
            var memoryStream = new MemoryStream();
            var cryptoStream = new CryptoStream(memoryStream, cryptoTransform, CryptoStreamMode.Write);
            cryptoStream.Write(plainTextBytes, 0, plainTextBytes.Length);
            // FlushFinalBlock pads and writes the last block; without it memoryStream would miss
            // the final bytes.
            cryptoStream.FlushFinalBlock();
            var cipherTextBytes = memoryStream.ToArray();
            memoryStream.Close();
            cryptoStream.Close();
            var cipherText = Convert.ToBase64String(cipherTextBytes);

            PluginLog.FinishMethod(_log);
            return cipherText;
        }

        public string Decrypt(string cipherText)
        {
            // Replace removes every occurrence of the marker, not only the leading one.
            return GetDecrypt(cipherText).Replace(plainTextMarker, string.Empty);
        }

        public bool IsEncrypted(string cipherText)
        {
            try
            {
                return GetDecrypt(cipherText).Contains(plainTextMarker);
            }
            catch
            {
                // Invalid Base64, a wrong key or bad padding all throw during decryption and are
                // reported here as not encrypted.
                return false;
            }
        }

        private string GetDecrypt(string cipherText)
        {
            PluginLog.StartMethod(_log);
            var cryptoTransform = GetCryptoTransform(cipherText, false, out var cipherTextBytes);
            var memoryStream = new MemoryStream(cipherTextBytes);
            var cryptoStream = new CryptoStream(memoryStream, cryptoTransform, CryptoStreamMode.Read);
            // Padding makes ciphertext at least as long as its plaintext, so a buffer of the
            // ciphertext's length is large enough.
            var decryptedBytes = new byte[cipherTextBytes.Length];
            var decryptedLengthInBytes = cryptoStream.Read(decryptedBytes, 0, decryptedBytes.Length);
            memoryStream.Close();
            cryptoStream.Close();
            var plainText = Encoding.UTF8.GetString(decryptedBytes, 0, decryptedLengthInBytes);

            PluginLog.FinishMethod(_log);
            return plainText;
        }

        private ICryptoTransform GetCryptoTransform(string text, bool isEncrypt, out byte[] textBytes)
        {
            PluginLog.StartMethod(_log, nameof(isEncrypt), isEncrypt);

            var initVectorBytes = Encoding.ASCII.GetBytes(initVector);
            var saltValueBytes = Encoding.ASCII.GetBytes(saltValue);

            textBytes = isEncrypt ? Encoding.UTF8.GetBytes(text) : Convert.FromBase64String(text);

            var password = new PasswordDeriveBytes(passPhrase, saltValueBytes, hashAlgorithm, passwordIterations);
            // keySize / 8 = 32 bytes, a 256-bit key; the 16-character ASCII initVector gives the
            // 16-byte IV that Rijndael's default 128-bit block requires.
            var keyBytes = password.GetBytes(keySize / 8);
            var symmetricKey = new RijndaelManaged
            {
                Mode = CipherMode.CBC
            };
            PluginLog.FinishMethod(_log);
            return isEncrypt ? symmetricKey.CreateEncryptor(keyBytes, initVectorBytes) : symmetricKey.CreateDecryptor(keyBytes, initVectorBytes);
        }
    }
}
