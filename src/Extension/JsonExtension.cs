using System;
using Newtonsoft.Json;
using Resto.Front.Api.InvoiceNumberingPlugin.Resources;

namespace Resto.Front.Api.InvoiceNumberingPlugin.Extension
{
    internal static class JsonExtension
    {
        /// <summary>
        /// False, with the reason in message, when the text is empty or not JSON of T.
        /// </summary>
        public static bool TryParseJson<T>(this string json, out T result, out string message)
        {
            message = Language.ErrorFailedToDeserializeData;
            try
            {
                result = JsonConvert.DeserializeObject<T>(json);
            }
            catch (Exception exception)
            {
                result = default;
                message += " " + exception.Message;
                return false;
            }
            if (result == null)
            {
                return false;
            }
            message = string.Empty;
            return true;
        }
    }
}
