/*
 * Wraps a single status in the confirmation body. Code builds it only through Create; the private
 * constructor is there for Json.NET.
 */
using Newtonsoft.Json;
using Resto.Front.Api.InvoiceNumberingPlugin.Enums;

namespace Resto.Front.Api.InvoiceNumberingPlugin.Model.Confirmation
{
    /// <summary>
    /// Body of the confirmation: whether the terminal processed the number.
    /// </summary>
    internal sealed class RequestConfirmation
    {
        /// <summary>
        /// Sent by name, as "Success" or "Rejecting", through the enum's StringEnumConverter.
        /// </summary>
        [JsonProperty("status")]
        public DocumentStatusType Status { get; private set; }

        [JsonConstructor]
        private RequestConfirmation(DocumentStatusType status)
        {
            Status = status;
        }

        internal static RequestConfirmation Create(DocumentStatusType status)
        {
            return new RequestConfirmation(status);
        }
    }
}
