/*
 * Opens the plugin's SQL Server Compact database. The file lives at the host's data storage
 * directory, then a folder named after this assembly, then the assembly name plus ".sdf", and the
 * folder is created on demand. Each construction installs the migrate-to-latest initializer and
 * creates the database file if it is missing. Storage builds a new context per call, so these
 * steps run on every read and write.
 */
using System.Data.Entity;
using System.IO;
using System.Reflection;
using Resto.Front.Api.InvoiceNumberingPlugin.Extension;
using Resto.Front.Api.InvoiceNumberingPlugin.Migrations;

namespace Resto.Front.Api.InvoiceNumberingPlugin.Service.Storages
{
    [DbConfigurationType(typeof(DBContextConfig))]
    internal class PluginDbContext : DbContext
    {
        /// <summary>
        /// The database size limit is in megabytes and the lock timeout in milliseconds, here
        /// 300000 ms, or five minutes.
        /// </summary>
        private const string ConnectionStringFormat = @"Persist Security Info = False; Data Source = {0}; File Mode = 'Read Write'; Max Database Size = 2048; SSCE:Default Lock Timeout=300000; Flush interval = 1";

        private static string _storageFolderPath;

        private static string ConnectionString =>
            string.Format(ConnectionStringFormat, DatabaseFileFullPath);

       
        private static string DatabaseFileFullPath => Path.Combine(StorageFolderPath, DbFileName);

        private static string StorageFolderPath
        {
            get
            {
                // The path is computed once and cached; later reads reuse it.
                if (string.IsNullOrEmpty(_storageFolderPath))
                {
                    _storageFolderPath = Path.Combine(RootFolderName, SubFolderName);
                }

                // Runs on every access; CreateDirectory does nothing when the folder already
                // exists.
                Directory.CreateDirectory(_storageFolderPath);

                return _storageFolderPath;
            }
        }

        private static string SubFolderName => typeof(PluginDbContext).Assembly.GetName().Name;

        private static string DbFileName => $"{Assembly.GetExecutingAssembly().GetName().Name}.sdf";

        private static string RootFolderName => PluginContext.Integration.GetDataStorageDirectoryPath();

        public DbSet<InvoiceDocument> Receipts { get; set; }

        public PluginDbContext()
            : base(ConnectionString)
        {
            // The initializer applies pending migrations from the Configuration class when the
            // context is first used.
            Database.SetInitializer(new MigrateDatabaseToLatestVersion<PluginDbContext, Configuration>());
            Database.CreateIfNotExists();
        }
    }
}
