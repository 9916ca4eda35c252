/*
 * Json.NET string converter that writes ***MASKED*** in place of any string whose JSON path ends
 * with Password, ignoring case. For example, a path ending in password is masked, while
 * passwordHint is not.
 */
using Newtonsoft.Json;
using System;

namespace Resto.Front.Api.InvoiceNumberingPlugin.Service.Project.JsonConverter
{
    internal class MaskPasswordConverter : JsonConverter<string>
    {
        public override void WriteJson(JsonWriter writer, string value, JsonSerializer serializer)
        {
            if (writer.Path.EndsWith("Password", StringComparison.OrdinalIgnoreCase))
            {
                writer.WriteValue("***MASKED***");
            }
            else
            {
                writer.WriteValue(value);
            }
        }

        public override string ReadJson(JsonReader reader, Type objectType, string existingValue, bool hasExistingValue, JsonSerializer serializer)
        {
            // Reading is unmasked: the raw token value is returned.
            return (string)reader.Value;
        }
    }
}
