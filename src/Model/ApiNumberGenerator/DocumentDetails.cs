using Newtonsoft.Json;
using Resto.Front.Api.Data.Orders;
using Resto.Front.Api.InvoiceNumberingPlugin.Enums;

namespace Resto.Front.Api.InvoiceNumberingPlugin.Model.ApiNumberGenerator
{
    /// <summary>
    /// The service's document. A request sends it with the order only; the replies carry its id,
    /// its generated number and, once confirmed, its status.
    /// </summary>
    internal sealed class DocumentDetails
    {
        [JsonProperty("id")]
        public int Id { get; private set; }

        [JsonProperty("generatedNumber")]
        public string GeneratedNumber { get; private set; }

        [JsonProperty("status")]
        public DocumentStatusType? Status { get; private set; }

        [JsonProperty("order")]
        public Order Order { get; private set; }

        [JsonConstructor]
        private DocumentDetails(int id, string generatedNumber, DocumentStatusType? status, Order order)
        {
            Id = id;
            GeneratedNumber = generatedNumber;
            Status = status;
            Order = order;
        }

        internal static DocumentDetails Create(IOrder order)
        {
            return new DocumentDetails(0, null, null, Order.Create(order));
        }
    }
}
