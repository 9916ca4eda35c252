using Newtonsoft.Json;

namespace Resto.Front.Api.InvoiceNumberingPlugin.Model.Token
{
    /// <summary>
    /// The signed-in user, as the token reply carries it.
    /// </summary>
    internal sealed class User
    {
        [JsonProperty("login")]
        public string Login { get; private set; }

        [JsonConstructor]
        private User(string login)
        {
            Login = login;
        }

        internal static User Create(string login)
        {
            return new User(login);
        }
    }
}
