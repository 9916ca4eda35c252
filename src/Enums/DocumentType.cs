using Newtonsoft.Json;
using Newtonsoft.Json.Converters;

namespace Resto.Front.Api.InvoiceNumberingPlugin.Enums
{
    /// <summary>
    /// The kind of document a number is asked for, sent by name.
    /// </summary>
    [JsonConverter(typeof(StringEnumConverter))]
    internal enum DocumentType
    {
        PosVatInvoice
    }
}
