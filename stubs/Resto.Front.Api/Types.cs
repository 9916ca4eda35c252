// Stand-in for the terminal's front API: data, view, attribute and exception types.
using System;
using System.Globalization;

namespace Resto.Front.Api.Attributes
{
    [AttributeUsage(AttributeTargets.Class)]
    public sealed class PluginLicenseModuleIdAttribute : Attribute
    {
        public PluginLicenseModuleIdAttribute(int moduleId)
        {
            ModuleId = moduleId;
        }

        public int ModuleId { get; }
    }
}

namespace Resto.Front.Api.Exceptions
{
    public class PluginSettingsException : Exception
    {
        public PluginSettingsException(string message) : base(message)
        {
        }
    }

    public class ExternalOperationFailedException : Exception
    {
        public ExternalOperationFailedException(string message) : base(message)
        {
        }
    }
}

namespace Resto.Front.Api.Data.DataTransferObjects
{
    public class GetEInvoiceNumberResult
    {
        public bool Succeeded { get; set; }

        public int EInvoiceNumber { get; set; }

        public string Message { get; set; }
    }
}

namespace Resto.Front.Api.Data.Orders
{
    public interface IOrder
    {
        Guid Id { get; }

        int Number { get; }

        decimal ResultSum { get; }
    }
}

namespace Resto.Front.Api.Data.Organization
{
    public interface IRestaurant
    {
        Guid DepartmentId { get; }
    }

    public interface ITerminal
    {
        Guid Id { get; }
    }

    public interface IHostTerminalSettings
    {
        CultureInfo Culture { get; }

        CultureInfo UICulture { get; }
    }
}

namespace Resto.Front.Api.UI
{
    /// <summary>
    /// The terminal's dialogs; the plug-in is handed one but shows none.
    /// </summary>
    public interface IViewManager
    {
    }
}
