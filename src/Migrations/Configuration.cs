using System.Data.Entity.Migrations;
using Resto.Front.Api.InvoiceNumberingPlugin.Service.Storages;

namespace Resto.Front.Api.InvoiceNumberingPlugin.Migrations
{
    /// <summary>
    /// Automatic migrations keep the database in step with the model; there are no hand-written
    /// migrations.
    /// </summary>
    internal sealed class Configuration : DbMigrationsConfiguration<PluginDbContext>
    {
        public Configuration()
        {
            AutomaticMigrationsEnabled = true;
        }
    }
}
