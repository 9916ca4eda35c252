using Newtonsoft.Json;

namespace Resto.Front.Api.InvoiceNumberingPlugin.Model.ApiNumberGenerator
{
    /// <summary>
    /// Reply to the number request: the new document with its id and number.
    /// </summary>
    internal sealed class ResponseNumberGenerator
    {
        [JsonProperty("error")]
        public bool Error { get; private set; }

        [JsonProperty("data")]
        public DocumentDetails Data { get; private set; }

        [JsonConstructor]
        private ResponseNumberGenerator(bool error, DocumentDetails data)
        {
            Error = error;
            Data = data;
        }

        internal static ResponseNumberGenerator Create(bool error, DocumentDetails data)
        {
            return new ResponseNumberGenerator(error, data);
        }
    }
}
