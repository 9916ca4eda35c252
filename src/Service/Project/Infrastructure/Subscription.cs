/*
 * Links plugin notifications to the handlers while the host runs. Start pushes three subscriptions
 * onto a stack: e-invoice number confirmations and requests go to the injected
 * IEInvoiceNumberHandler, and culture changes go to InitLocalization. Stop pops and disposes them
 * until the stack is empty, which releases them in reverse order and makes a second Stop harmless.
 */
using Resto.Front.Api.Data.Organization;
using Resto.Front.Api.InvoiceNumberingPlugin.Interfaces;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Threading;

namespace Resto.Front.Api.InvoiceNumberingPlugin.Service.Project.Infrastructure
{
    internal sealed class Subscription : IHostedService
    {
        private readonly IEInvoiceNumberHandler _invoiceNumberHandler;

        private readonly Stack<IDisposable> _subscriptions;
        private readonly IPluginContextWrapper _pluginContext;

        public Subscription(IPluginContextWrapper pluginContext, IEInvoiceNumberHandler invoiceNumberHandler)
        {
            _invoiceNumberHandler = invoiceNumberHandler;
            _subscriptions = new Stack<IDisposable>();
            _pluginContext = pluginContext;
        }

        public void Start()
        {
            Subscribe();
        }

        public void Stop()
        {
            Unsubscribe();
        }

        private void Subscribe()
        {
            // Result makes the callback wait until the handler's result is available before
            // returning it to the notification.
            _subscriptions.Push(_pluginContext.NotificationService.ConfirmEInvoiceNumberProcessed.Subscribe(x => _invoiceNumberHandler.OnConfirmEInvoiceNumberProcessed(x.orderId, x.isManual).Result));
            _subscriptions.Push(_pluginContext.NotificationService.GetEInvoiceNumber.Subscribe(x => _invoiceNumberHandler.OnGetEInvoiceNumber(x.orderId, x.viewManager)));
            _subscriptions.Push(_pluginContext.NotificationService.CurrentCultureChanged.Subscribe
                (
                    xc => InitLocalization(xc.CurrentCulture, xc.CurrentUICulture)
                ));
        }

        private void Unsubscribe()
        {
            while (_subscriptions.Count > 0)
            {
                _subscriptions.Pop().Dispose();
            }
        }

        private void InitLocalization(CultureInfo culture = null, CultureInfo uiCulture = null)
        {
            // It falls back to the host terminal settings only when both cultures are null; a
            // single null is applied as given.
            if (culture == null && uiCulture == null)
            {
                IHostTerminalSettings hostTerminalSettings = _pluginContext.OperationService.GetHostTerminalSettings();
                culture = hostTerminalSettings.Culture;
                uiCulture = hostTerminalSettings.UICulture;
            }
            // The Default properties cover threads started later, while the Thread.CurrentThread
            // ones change the thread handling this notification, which already exists.
            CultureInfo.DefaultThreadCurrentUICulture = uiCulture;
            CultureInfo.DefaultThreadCurrentCulture = culture;
            Thread.CurrentThread.CurrentUICulture = uiCulture;
            Thread.CurrentThread.CurrentCulture = culture;
        }
    }
}
