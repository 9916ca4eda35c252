/*
 * Encrypts, in place, the plain-text values of selected settings in the plugin's own .config file.
 * It opens the first *.config file beside the executing assembly and picks the SettingsService
 * properties marked with EncryptionAttribute. For each one it looks up the matching setting value
 * in the XML and skips it when it is empty or already encrypted by the injected IEncryptor;
 * otherwise it replaces the value with ciphertext.
 */
using Resto.Front.Api.InvoiceNumberingPlugin.Extension;
using Resto.Front.Api.InvoiceNumberingPlugin.Interfaces;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Xml;

namespace Resto.Front.Api.InvoiceNumberingPlugin.Service.Project.Encrypt
{
    internal class EncryptConfig : IEncryptConfig
    {
        private readonly IEncryptor _encryptor;
        private readonly ILog _log;

        public EncryptConfig(IEncryptor encryptor, IPluginContextWrapper pluginContext)
        {
            _encryptor = encryptor;
            _log = pluginContext.Log;
        }

        public void Encrypt()
        {
            PluginLog.StartMethod(_log);
            var parentDirectory = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location);
            PluginLog.DebugInfo(_log, nameof(parentDirectory), parentDirectory);
            // Only the first match is used; with no .config file configPath is null and the Load
            // call below throws.
            var configPath = Directory.GetFiles(parentDirectory, "*.config").FirstOrDefault();

            var xmlDocument = new XmlDocument();
            xmlDocument.Load(configPath);

            var propertiesToEncrypt = typeof(SettingsService)
                .GetProperties(BindingFlags.Public | BindingFlags.Instance)
                .Where(x => x.GetCustomAttribute(typeof(EncryptionAttribute), true) != null).ToList();
            foreach (var property in propertiesToEncrypt)
            {
                // The XPath ties a setting to a property by exact name, so renaming either side
                // leaves that value unencrypted.
                var encryptedNode = xmlDocument.SelectSingleNode($"//setting[@name='{property.Name}']/value");
                if (encryptedNode == null || string.IsNullOrWhiteSpace(encryptedNode.InnerText))
                {
                    PluginLog.DebugError(_log, property.Name, "encryptedNode == null");
                    continue;
                }

                // This check makes Encrypt repeatable: a value that already decrypts with the
                // marker is left as is rather than encrypted twice.
                if (_encryptor.IsEncrypted(encryptedNode.InnerText))
                {
                    PluginLog.DebugInfo(_log, property.Name, "encryptedNode is in base64");
                    continue;
                }

                encryptedNode.InnerText = _encryptor.Encrypt(encryptedNode.InnerText);
                // Saved after each value, so values already encrypted stay on disk if a later
                // property throws; the settings are read again from the rewritten file.
                xmlDocument.Save(configPath);
                Properties.Settings.Default.Reload();
            }

            PluginLog.FinishMethod(_log);
        }
    }
}
