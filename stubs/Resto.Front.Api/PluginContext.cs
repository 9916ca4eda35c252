// Stand-in for the terminal's front API (the Resto.Front.Api assembly): only the types and members
// that the plug-in and the example host use. The terminal itself fills PluginContext; here the
// example host does.
using System;
using System.Globalization;
using Resto.Front.Api.Data.DataTransferObjects;
using Resto.Front.Api.Data.Orders;
using Resto.Front.Api.Data.Organization;
using Resto.Front.Api.UI;

namespace Resto.Front.Api
{
    public interface IFrontPlugin : IDisposable
    {
    }

    public interface ILog
    {
        void Info(string message);

        void Error(string message);
    }

    /// <summary>
    /// The services the terminal hands to a plug-in, one set per application domain.
    /// </summary>
    public static class PluginContext
    {
        public static ILog Log { get; set; }

        public static IOperationService Operations { get; set; }

        public static IPluginIntegrationService Integration { get; set; }

        public static INotificationService Notifications { get; set; }

        /// <summary>
        /// What the host does when the plug-in asks to be shut down.
        /// </summary>
        public static Action ShutdownRequested { get; set; }

        public static void Shutdown()
        {
            ShutdownRequested?.Invoke();
        }
    }

    public interface IOperationService
    {
        void AddNotificationMessage(string message, string source);

        void AddErrorMessage(string message, string source);

        /// <summary>
        /// Null when the terminal has no such order.
        /// </summary>
        IOrder TryGetOrderById(Guid orderId);

        IRestaurant GetHostRestaurant();

        ITerminal GetHostTerminal();

        IHostTerminalSettings GetHostTerminalSettings();
    }

    public interface IPluginIntegrationService
    {
        string GetDataStorageDirectoryPath();
    }

    public interface INotificationService
    {
        NotificationHandler<(Guid orderId, bool isManual), bool> ConfirmEInvoiceNumberProcessed { get; }

        NotificationHandler<(Guid orderId, IViewManager viewManager), GetEInvoiceNumberResult> GetEInvoiceNumber { get; }

        Notification<CultureChange> CurrentCultureChanged { get; }
    }

    public sealed class CultureChange
    {
        public CultureInfo CurrentCulture { get; set; }

        public CultureInfo CurrentUICulture { get; set; }
    }
}
