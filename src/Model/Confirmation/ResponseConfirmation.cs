/*
 * Read from the service's reply to a confirmation as an error flag and the document. Json.NET
 * fills both through the private JsonConstructor, matching parameter names to the JSON fields.
 */
using Newtonsoft.Json;
using Resto.Front.Api.InvoiceNumberingPlugin.Model.ApiNumberGenerator;

namespace Resto.Front.Api.InvoiceNumberingPlugin.Model.Confirmation
{
    /// <summary>
    /// Reply to the confirmation: the document with the status the service now holds.
    /// </summary>
    internal sealed class ResponseConfirmation
    {
        /// <summary>
        /// A reply without an error field leaves Error at false, the parameter's default.
        /// </summary>
        [JsonProperty("error")]
        public bool Error { get; private set; }

        /// <summary>
        /// A reply without a data field leaves Data null, so there is no Status to read.
        /// </summary>
        [JsonProperty("data")]
        public DocumentDetails Data { get; private set; }

        [JsonConstructor]
        private ResponseConfirmation(bool error, DocumentDetails data)
        {
            Error = error;
            Data = data;
        }

        internal static ResponseConfirmation Create(bool error, DocumentDetails data)
        {
            return new ResponseConfirmation(error, data);
        }
    }
}
