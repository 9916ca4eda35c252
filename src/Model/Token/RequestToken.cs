/*
 * Holds a login and password that Json.NET writes as "login" and "password". The properties have
 * private setters, so their values come only through Create or through the JsonConstructor-marked
 * constructor during deserialization.
 */
using Newtonsoft.Json;

namespace Resto.Front.Api.InvoiceNumberingPlugin.Model.Token
{
    internal sealed class RequestToken
    {
        [JsonProperty("login")]
        public string Login { get; private set; }
        
        [JsonProperty("password")]
        public string Password { get; private set; }
        
        [JsonConstructor]
        private RequestToken(string login, string password)
        {
            Login = login;
            Password = password;
        }

        internal static RequestToken Create(string login, string password)
        {
            return new RequestToken(login, password);
        }
    }
}
