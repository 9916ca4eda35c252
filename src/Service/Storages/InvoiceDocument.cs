/*
 * Holds one stored row linking an order to the document id returned by the number generator. Id is
 * the store key, not OrderId, so one order can have several rows. The parameterless constructor
 * serves Entity Framework, and the attributed one serves JSON deserialization.
 */
using System;
using System.ComponentModel.DataAnnotations;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace Resto.Front.Api.InvoiceNumberingPlugin.Service.Storages
{
    internal class InvoiceDocument
    {
        [Key]
        public int Id { get; set; }
        [JsonProperty(PropertyName = "OrderId")]
        public Guid OrderId { get; set; }
        [JsonProperty(PropertyName = "DataId")]
        public int DataId { get; set; }
 
        public InvoiceDocument()
        {
        }
        
        [JsonConstructor]
        public InvoiceDocument(Guid orderId, int dataId)
        {
            OrderId = orderId;
            DataId = dataId;
        }

        public static InvoiceDocument Create(Guid orderId, int dataId)
        {
            return new InvoiceDocument(orderId, dataId);
        }
    }
}
