/*
 * Composes the plugin's services. The constructor registers them in a ServiceCollection, builds
 * the provider and calls StartHost on it; Dispose later calls StopHost and disposes the provider.
 * Everything is registered as a singleton, so each interface resolves to one shared instance per
 * provider, and Subscription is added as a hosted service.
 */
using Microsoft.Extensions.DependencyInjection;
using Resto.Front.Api.InvoiceNumberingPlugin.Extension;
using Resto.Front.Api.InvoiceNumberingPlugin.Interfaces;
using Resto.Front.Api.InvoiceNumberingPlugin.Service.Project.Encrypt;
using Resto.Front.Api.InvoiceNumberingPlugin.Service.Storages;
using System;
using System.Net.Http;

namespace Resto.Front.Api.InvoiceNumberingPlugin.Service.Project.Infrastructure
{
    internal class DIContainer : IDisposable
    {
        internal readonly ServiceProvider Services;
        /// <summary>
        /// The log is taken from the static PluginContext when the container is created.
        /// </summary>
        private readonly ILog _log = PluginContext.Log;

        internal DIContainer()
        {
            var services = new ServiceCollection();
            RegisterServices(services);
            Services = services.BuildServiceProvider();
            Services.StartHost();
        }

        private void RegisterServices(IServiceCollection services)
        {
            services.AddSingleton<IInvoiceNumberHttpClient, InvoiceNumberHttpClient>();
            services.AddSingleton<IEInvoiceNumberHandler, EInvoiceNumberHandler>();
            services.AddSingleton<IPluginContextWrapper, PluginContextWrapper>();
            services.AddSingleton<ISettingsService, SettingsService>();
            services.AddSingleton<IEncryptConfig, EncryptConfig>();
            services.AddSingleton<IEncryptor, Encryptor>();
            services.AddSingleton<IValidate, Validate>();
            services.AddSingleton<IStorage, Storage>();
            services.AddHostedService<Subscription>();
            services.AddSingleton<HttpClient>();
        }

        public void Dispose()
        {
            try
            {
                Services.StopHost();
            }
            catch (Exception e)
            {
                PluginLog.DebugError(_log, e);
            }
            // StopHost and Dispose are guarded separately, so a failure while stopping is logged
            // and the provider is still disposed.
            try
            {
                Services.Dispose();
            }
            catch (Exception e)
            {
                PluginLog.DebugError(_log, e);
            }
        }
    }
}
