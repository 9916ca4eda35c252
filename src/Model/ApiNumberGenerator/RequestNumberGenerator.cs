/*
 * Immutable request body, built only through Create, whose four arguments map one to one onto the
 * JSON fields jurPersonId, documentType, documentDetails and generatorId.
 */
using Newtonsoft.Json;
using Resto.Front.Api.InvoiceNumberingPlugin.Enums;

namespace Resto.Front.Api.InvoiceNumberingPlugin.Model.ApiNumberGenerator
{
    /// <summary>
    /// Body of the request for a new number from the generator GeneratorId.
    /// </summary>
    internal sealed class RequestNumberGenerator
    {
        [JsonProperty("jurPersonId")]
        public string JurPersonId { get; private set; }

        /// <summary>
        /// Written by name, for example "PosVatInvoice", because DocumentType carries a
        /// StringEnumConverter.
        /// </summary>
        [JsonProperty("documentType")]
        public DocumentType DocumentType { get; private set; }

        /// <summary>
        /// Built by DocumentDetails.Create, so it holds id 0 and no number or status, only the
        /// order.
        /// </summary>
        [JsonProperty("documentDetails")]
        public DocumentDetails DocumentDetails { get; private set; }

        [JsonProperty("generatorId")]
        public string GeneratorId { get; private set; }

        /// <summary>
        /// Json.NET matches these parameters to the JSON properties by name, so the private
        /// constructor also serves deserialization.
        /// </summary>
        [JsonConstructor]
        private RequestNumberGenerator(string jurPersonId, DocumentType documentType, DocumentDetails documentDetails, string generatorId)
        {
            JurPersonId = jurPersonId;
            DocumentType = documentType;
            DocumentDetails = documentDetails;
            GeneratorId = generatorId;
        }

        internal static RequestNumberGenerator Create(string jurPersonId, DocumentType documentType, DocumentDetails documentDetails, string generatorId)
        {
            return new RequestNumberGenerator(jurPersonId, documentType, documentDetails, generatorId);
        }
    }
}
