/*
 * Maps each setting to the application settings' Default instance, read fresh on every access.
 * Password carries the Encryption marker. The HTTP client runs it through the encryptor's Decrypt
 * before logging in.
 */
using Resto.Front.Api.InvoiceNumberingPlugin.Interfaces;
using Resto.Front.Api.InvoiceNumberingPlugin.Service.Project.Encrypt;
using DataProperties = Resto.Front.Api.InvoiceNumberingPlugin.Properties.Settings;

namespace Resto.Front.Api.InvoiceNumberingPlugin.Service.Project
{
    internal class SettingsService : ISettingsService
    {
        public string Login => DataProperties.Default.Login;
        
        [Encryption] public string Password => DataProperties.Default.Password;
        
        public string JurPersonId => DataProperties.Default.JurPersonId;
        
        public string RestaurantId => DataProperties.Default.RestaurantId;
        
        public bool IsChain => DataProperties.Default.IsChain;
        
        public string Server => DataProperties.Default.Server;

        public string GeneratorId => DataProperties.Default.GeneratorId;
    }
}
