/*
 * Each public method builds one line with Format and sends it to Info, or to Error for the
 * DebugError overloads; the compiler fills in method with the caller's name through
 * CallerMemberName.
 */
using System;
using System.Linq;
using System.Runtime.CompilerServices;
using Newtonsoft.Json;
using Resto.Front.Api.InvoiceNumberingPlugin.Service.Project.JsonConverter;

namespace Resto.Front.Api.InvoiceNumberingPlugin.Extension
{
    /// <summary>
    /// Writes to the terminal's log, each line headed by the calling method. Objects are written as
    /// JSON through MaskPasswordConverter, so no password reaches the log; strings as they are and
    /// exceptions with their stack trace.
    /// </summary>
    internal static class PluginLog
    {
        private static readonly Newtonsoft.Json.JsonConverter[] Converters = { new MaskPasswordConverter() };

        /// <summary>
        /// StartMethod and FinishMethod frame a method's log lines: called inside Save, they write
        /// "Start Save ..." and "Finish Save ...".
        /// </summary>
        public static void StartMethod(ILog log, string message = null, object data = null, bool indented = false, [CallerMemberName] string method = "")
        {
            log.Info(Format("Start " + method, message, data, indented));
        }

        public static void FinishMethod(ILog log, string message = null, object data = null, bool indented = false, [CallerMemberName] string method = "")
        {
            log.Info(Format("Finish " + method, message, data, indented));
        }

        public static void DebugInfo(ILog log, string message, object data = null, [CallerMemberName] string method = "")
        {
            log.Info(Format(method, message, data, false));
        }

        public static void DebugError(ILog log, string message, object data = null, [CallerMemberName] string method = "")
        {
            log.Error(Format(method, message, data, false));
        }

        public static void DebugError(ILog log, Exception exception, [CallerMemberName] string method = "")
        {
            // Passing method on keeps the original caller's name; without it the compiler would
            // fill in DebugError. The exception goes in as data, so Format writes its ToString.
            DebugError(log, null, exception, method);
        }

        private static string Format(string method, string message, object data, bool indented)
        {
            // A string is written as it is, an Exception through ToString, null as nothing, and
            // any other value as JSON; indented changes only the JSON.
            var text = data as string ?? (data is Exception ? data.ToString()
                : data == null ? null : JsonConvert.SerializeObject(data, indented ? Formatting.Indented : Formatting.None, Converters));
            // Empty parts are dropped, so DebugInfo(log, null) inside Save writes just "Save",
            // with no doubled spaces.
            return string.Join(" ", new[] { method, message, text }.Where(x => !string.IsNullOrEmpty(x)));
        }
    }
}
