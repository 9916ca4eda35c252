/*
 * Copies the id, number and result sum from the terminal's IOrder into an immutable snapshot that
 * serializes with camel-case field names.
 */
using System;
using Newtonsoft.Json;
using Resto.Front.Api.Data.Orders;

namespace Resto.Front.Api.InvoiceNumberingPlugin.Model.ApiNumberGenerator
{
    /// <summary>
    /// The terminal's order as the number request carries it.
    /// </summary>
    internal sealed class Order
    {
        [JsonProperty("id")]
        public Guid Id { get; private set; }

        [JsonProperty("number")]
        public int Number { get; private set; }

        [JsonProperty("sum")]
        public decimal Sum { get; private set; }

        [JsonConstructor]
        private Order(Guid id, int number, decimal sum)
        {
            Id = id;
            Number = number;
            Sum = sum;
        }

        internal static Order Create(IOrder order)
        {
            // ResultSum is sent as sum. The private JsonConstructor lets Json.NET rebuild the type
            // from a reply even though its setters are private.
            return new Order(order.Id, order.Number, order.ResultSum);
        }
    }
}
