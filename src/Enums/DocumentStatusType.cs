using Newtonsoft.Json;
using Newtonsoft.Json.Converters;

namespace Resto.Front.Api.InvoiceNumberingPlugin.Enums
{
    /// <summary>
    /// The status a confirmation gives a document, sent by name.
    /// </summary>
    [JsonConverter(typeof(StringEnumConverter))]
    internal enum DocumentStatusType
    {
        Success,
        Rejecting
    }
}
