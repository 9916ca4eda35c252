/*
 * Immutable model of a login reply read by Json.NET. Its ten properties map to camelCase JSON
 * names, and because their setters are private, deserialization fills them through the constructor
 * marked JsonConstructor, whose parameter names match those JSON names. Create builds the same
 * object from code.
 */
using Newtonsoft.Json;

namespace Resto.Front.Api.InvoiceNumberingPlugin.Model.Token
{
    internal sealed class ResponseToken
    {
        [JsonProperty("error")]
        public bool Error { get; private set; }

        [JsonProperty("warning")]
        public bool Warning { get; private set; }

        [JsonProperty("message")]
        public string Message { get; private set; }

        [JsonProperty("token")]
        public string Token { get; private set; }

        [JsonProperty("user")]
        public User User { get; private set; }

        /// <summary>
        /// SessionTtl is stored as the raw integer from the reply; no unit or conversion is applied
        /// here.
        /// </summary>
        [JsonProperty("sessionTtl")]
        public int SessionTtl { get; private set; }

        [JsonProperty("enableUserProfile")]
        public bool EnableUserProfile { get; private set; }

        [JsonProperty("store")]
        public string Store { get; private set; }

        [JsonProperty("storeId")]
        public int StoreId { get; private set; }

        [JsonProperty("formValidationError")]
        public bool FormValidationError { get; private set; }

        /// <summary>
        /// Json.NET binds each parameter by name to the JSON property of that name, ignoring case;
        /// a field absent from the reply arrives as its default, so false, 0 or null.
        /// </summary>
        [JsonConstructor]
        private ResponseToken(bool error, bool warning, string message, string token, User user, int sessionTtl,
            bool enableUserProfile, string store, int storeId, bool formValidationError)
        {
            Error = error;
            Warning = warning;
            Message = message;
            Token = token;
            User = user;
            SessionTtl = sessionTtl;
            EnableUserProfile = enableUserProfile;
            Store = store;
            StoreId = storeId;
            FormValidationError = formValidationError;
        }

        internal static ResponseToken Create(bool error, bool warning, string message, string token, User user, int sessionTtl,
            bool enableUserProfile, string store, int storeId, bool formValidationError)
        {
            return new ResponseToken(error, warning, message, token, user, sessionTtl,
                           enableUserProfile, store, storeId, formValidationError);
        }
    }
}
