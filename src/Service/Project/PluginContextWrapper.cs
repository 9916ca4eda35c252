/*
 * Exposes the static PluginContext services as virtual instance properties behind
 * IPluginContextWrapper. Each read goes to PluginContext at call time.
 */
using Resto.Front.Api.InvoiceNumberingPlugin.Interfaces;

namespace Resto.Front.Api.InvoiceNumberingPlugin.Service.Project
{
    internal class PluginContextWrapper : IPluginContextWrapper
    {
        public virtual ILog Log => PluginContext.Log;

        public virtual IOperationService OperationService => PluginContext.Operations;

        public virtual IPluginIntegrationService PluginIntegrationService => PluginContext.Integration;

        public virtual INotificationService NotificationService => PluginContext.Notifications;
    }
}
