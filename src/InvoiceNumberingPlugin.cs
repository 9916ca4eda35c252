/*
 * Starts the plugin when the host constructs it. The constructor builds the dependency container
 * and takes the config validator and config encryptor from it. It then checks the license and the
 * settings, and runs the encryptor only once both checks pass. Any exception in these steps is
 * turned into an error notification, a log entry and a shutdown of the plugin context, so the
 * constructor never throws. The container is pushed onto a stack of disposables, and Dispose
 * releases that stack when the host unloads the plugin.
 */
using System;
using System.Collections.Generic;
using System.Data.Entity;
using System.Threading;
using Resto.Front.Api.Attributes;
using Resto.Front.Api.Exceptions;
using Resto.Front.Api.InvoiceNumberingPlugin.Extension;
using Resto.Front.Api.InvoiceNumberingPlugin.Interfaces;
using Resto.Front.Api.InvoiceNumberingPlugin.Service.Project;
using Resto.Front.Api.InvoiceNumberingPlugin.Service.Project.Infrastructure;
using Resto.Front.Api.InvoiceNumberingPlugin.Migrations;
using Resto.Front.Api.InvoiceNumberingPlugin.Service.Storages;
using Resto.Front.Api.InvoiceNumberingPlugin.Resources;
using Microsoft.Extensions.DependencyInjection;
using SynchronizationContext = System.Threading.SynchronizationContext;

namespace Resto.Front.Api.InvoiceNumberingPlugin
{
    [PluginLicenseModuleId(21079609)]
    public class InvoiceNumberingPlugin : IFrontPlugin
    {
        #region Fields

        /// <summary>
        /// The base SynchronizationContext posts callbacks to the thread pool, not back to a chosen
        /// thread. It is installed as current for the constructing thread.
        /// </summary>
        internal static readonly SynchronizationContext _mainSynchronizationContext = new SynchronizationContext();

        private readonly IServiceProvider _serviceProvider;
        private readonly IEncryptConfig _encryptPassword;
        private readonly IValidate _validate;
        /// <summary>
        /// Read in last-in-first-out order by Dispose. It stays empty if the container fails to
        /// build.
        /// </summary>
        private readonly Stack<IDisposable> _subscriptions = new Stack<IDisposable>();

        #endregion

        #region Constructor

        public InvoiceNumberingPlugin()
        {
            PluginLog.StartMethod(PluginContext.Log);
            try
            {
                SynchronizationContext.SetSynchronizationContext(_mainSynchronizationContext);

                var container = new DIContainer();
                _serviceProvider = container.Services;
                _validate = _serviceProvider.GetRequiredService<IValidate>();
                _encryptPassword = _serviceProvider.GetRequiredService<IEncryptConfig>();
                // Pushed before the license and config checks, so the container is still disposed
                // if a check throws below.
                _subscriptions.Push(container);
                if (!LicenseValidator.IsLicenseValid())
                {
                    throw new PluginSettingsException(Language.DeveloperLicenseIsNotSupported);
                }

                if (!_validate.IsValidConfig(out var validateMessage))
                {
                    throw new PluginSettingsException(validateMessage);
                }

                // Reached only after the config validated; a validation failure skips it and goes
                // to the catch.
                _encryptPassword.Encrypt();
                PluginContext.Operations.AddNotificationMessage(Language.PluginStartedSuccessfully + " " + GlobalConst.NamePlugin, GlobalConst.NamePlugin);

                PluginLog.FinishMethod(PluginContext.Log, $"Plugin {nameof(InvoiceNumberingPlugin)} started successfully");
            }
            catch (Exception exception)
            {
                PluginContext.Operations.AddErrorMessage(Language.PluginFailedToStart + " " + GlobalConst.NamePlugin, GlobalConst.NamePlugin);
                PluginLog.DebugError(PluginContext.Log, "Plugin not started", exception);
                // Shuts the plugin down after any failure in the constructor, including a failed
                // license or settings check.
                PluginContext.Shutdown();
            }
        }

        #endregion
        
        #region Interface implementations

        public void Dispose()
        {
            // Enumerating a Stack yields the most recently pushed item first, so teardown runs in
            // reverse order of registration.
            foreach (var subscription in _subscriptions)
            {
                subscription.Dispose();
            }
        }

        #endregion
    }
}
