/*
 * Checks the settings before use and reports every problem in one string. IsValidConfig first
 * collects empty string settings through CheckSetting, then adds an error when Server is empty or
 * not an absolute URI. It succeeds only when nothing was appended. Messages are concatenated
 * without a separator.
 */
using Resto.Front.Api.InvoiceNumberingPlugin.Extension;
using Resto.Front.Api.InvoiceNumberingPlugin.Interfaces;
using Resto.Front.Api.InvoiceNumberingPlugin.Resources;
using System;
using System.Reflection;

namespace Resto.Front.Api.InvoiceNumberingPlugin.Service.Project
{
    internal sealed class Validate : IValidate
    {
        private readonly ISettingsService _settingsProvider;
        private readonly ILog _log;
        public Validate(IPluginContextWrapper pluginContext, ISettingsService settings)
        {
            _settingsProvider = settings;
            _log = pluginContext.Log;
        }

        public bool IsValidConfig(out string error)
        {
            PluginLog.StartMethod(_log);
            error = CheckSetting();
            // A relative value such as api/v1 fails TryCreate with UriKind.Absolute and is
            // reported like an empty one.
            if (string.IsNullOrEmpty(_settingsProvider.Server) || !VerifyUrl(_settingsProvider.Server, out _))
            {
                PluginLog.DebugError(_log, "Server is ", _settingsProvider.Server);
                error += $"Server  {Language.IsNullOrEmpty}";
            }

            PluginLog.FinishMethod(_log, "result is ", _settingsProvider, true);
            return string.IsNullOrEmpty(error);
        }

        public bool VerifyUrl(string serverUrl, out Uri uri)
        {
            return Uri.TryCreate(serverUrl, UriKind.Absolute, out uri);
        }

        private string CheckSetting()
        {
            string error = string.Empty;
            // Reflection on the interface type returns only properties declared on
            // ISettingsService itself, read through the concrete settings object.
            PropertyInfo[] properties = typeof(ISettingsService).GetProperties(BindingFlags.Public | BindingFlags.Instance);
            foreach (var item in properties)
            {
                // int and bool settings are skipped; any other non-string type becomes null
                // through the as cast and is reported as empty.
                if (item.PropertyType == typeof(int) || item.PropertyType == typeof(bool))
                {
                    continue;
                }
                var sectionName = item.Name;
                var value = item.GetValue(_settingsProvider) as string;
                if (string.IsNullOrEmpty(value))
                {
                    PluginLog.DebugError(_log, $"{sectionName} is null or empty");
                    error += $"{sectionName}  {Language.IsNullOrEmpty}";
                }
            }
            return error;
        }
    }
}
