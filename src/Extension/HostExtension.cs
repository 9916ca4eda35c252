/*
 * Registers each service that needs starting as an IHostedService singleton, then StartHost starts
 * them all in registration order and StopHost stops them in the reverse order, so a service
 * started later can use an earlier one until it is stopped.
 */
using System;
using System.Linq;
using Microsoft.Extensions.DependencyInjection;
using Resto.Front.Api.InvoiceNumberingPlugin.Interfaces;

namespace Resto.Front.Api.InvoiceNumberingPlugin.Extension
{
    internal static class HostExtension
    {
        public static IServiceCollection AddHostedService<T>(this IServiceCollection services) where T : class, IHostedService
        {
            // Registering a singleton under the interface means StartHost and StopHost resolve the
            // same instances; each call adds one more registration.
            return services.AddSingleton<IHostedService, T>();
        }

        public static void StartHost(this IServiceProvider provider)
        {
            foreach (var service in provider.GetServices<IHostedService>())
            {
                service.Start();
            }
        }

        /// <summary>
        /// Stops the hosted services in the reverse order of their start.
        /// </summary>
        public static void StopHost(this IServiceProvider provider)
        {
            foreach (var service in provider.GetServices<IHostedService>().Reverse())
            {
                service.Stop();
            }
        }
    }
}
