/*
 * Registers the SQL Server Compact 4.0 provider with Entity Framework; PluginDbContext picks this
 * configuration through its DbConfigurationType attribute.
 */
using System.Data.Entity;
using System.Data.Entity.SqlServerCompact;

namespace Resto.Front.Api.InvoiceNumberingPlugin.Service.Storages
{
    internal class DBContextConfig : DbConfiguration
    {
        public DBContextConfig()
        {
            SetProviderServices("System.Data.SqlServerCe.4.0", SqlCeProviderServices.Instance);
        }
    }
}
