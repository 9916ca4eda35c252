// Stand-in for SQL Server Compact 4.0's EF6 provider (EntityFramework.SqlServerCompact), whose
// engine runs on Windows only. It hands the storage to System.Data.SQLite's EF6 provider and adds
// what that provider lacks here: its manifest, database exists/create and migration SQL.
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Data.Common;
using System.Data.Entity.Core.Common;
using System.Data.Entity.Core.Common.CommandTrees;
using System.Data.Entity.Core.Metadata.Edm;
using System.Data.Entity.Infrastructure.DependencyResolution;
using System.Data.Entity.Infrastructure.Interception;
using System.Data.Entity.Migrations.Model;
using System.Data.Entity.Migrations.Sql;
using System.Data.SQLite.EF6;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.Serialization;
using System.Xml;

namespace System.Data.Entity.SqlServerCompact
{
    public sealed class SqlCeProviderServices : DbProviderServices
    {
        public const string ProviderInvariantName = "System.Data.SqlServerCe.4.0";

        private static readonly DbProviderServices Sqlite =
            (DbProviderServices)((IServiceProvider)SQLiteProviderFactory.Instance).GetService(typeof(DbProviderServices));

        public static readonly SqlCeProviderServices Instance = new SqlCeProviderServices();

        private readonly Lazy<DbProviderManifest> _manifest = new Lazy<DbProviderManifest>(CreateManifest);

        private SqlCeProviderServices()
        {
            AddDependencyResolver(new SingletonDependencyResolver<Func<MigrationSqlGenerator>>(
                () => new MigrationGenerator(), ProviderInvariantName));
            DbInterception.Add(new HistoryParameters());
        }

        protected override string GetDbProviderManifestToken(DbConnection connection)
        {
            return Sqlite.GetProviderManifestToken(connection);
        }

        protected override DbProviderManifest GetDbProviderManifest(string manifestToken)
        {
            return _manifest.Value;
        }

        /// <summary>
        /// SQLite's manifest constructor parses its token with a method that System.Data.SQLite 2
        /// no longer has, so the manifest is built from its own XML, with BinaryGUID on as the
        /// connection stores Guids.
        /// </summary>
        private static DbProviderManifest CreateManifest()
        {
            const BindingFlags flags = BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.Static;
            var type = typeof(SQLiteProviderFactory).Assembly.GetType("System.Data.SQLite.EF6.SQLiteProviderManifest");
            var manifest = FormatterServices.GetUninitializedObject(type);
            var xml = type.GetMethod("GetProviderManifest", flags).Invoke(null, null);
            typeof(DbXmlEnabledProviderManifest).GetConstructor(flags, null, new[] { typeof(XmlReader) }, null).Invoke(manifest, new[] { xml });
            type.GetField("_binaryGuid", flags).SetValue(manifest, true);
            return (DbProviderManifest)manifest;
        }

        protected override DbCommandDefinition CreateDbCommandDefinition(DbProviderManifest providerManifest, DbCommandTree commandTree)
        {
            var command = Sqlite.CreateCommandDefinition(providerManifest, commandTree).CreateCommand();
            // Plain e_sqlite3 has no last_rows_affected(); changes() counts the same rows.
            command.CommandText = command.CommandText.Replace("last_rows_affected()", "changes()");
            return CreateCommandDefinition(command);
        }

        protected override bool DbDatabaseExists(DbConnection connection, int? commandTimeout, StoreItemCollection storeItemCollection)
        {
            return File.Exists(DataSource(connection));
        }

        /// <summary>
        /// An empty file is an empty SQLite database; the migrations create the tables.
        /// </summary>
        protected override void DbCreateDatabase(DbConnection connection, int? commandTimeout, StoreItemCollection storeItemCollection)
        {
            File.Create(DataSource(connection)).Dispose();
        }

        private static string DataSource(DbConnection connection)
        {
            return (string)new DbConnectionStringBuilder { ConnectionString = connection.ConnectionString }["Data Source"];
        }

        /// <summary>
        /// SQL for what automatic migrations emit here: the tables and the history rows.
        /// </summary>
        private sealed class MigrationGenerator : MigrationSqlGenerator
        {
            public override IEnumerable<MigrationStatement> Generate(IEnumerable<MigrationOperation> migrationOperations, string providerManifestToken)
            {
                var manifest = Instance.GetProviderManifest(providerManifestToken);
                foreach (var operation in migrationOperations)
                {
                    switch (operation)
                    {
                        case CreateTableOperation table:
                            yield return new MigrationStatement { Sql = CreateTable(table, manifest) };
                            break;
                        case HistoryOperation history:
                            foreach (var tree in history.CommandTrees)
                            {
                                var command = Instance.CreateCommandDefinition(manifest, tree).CreateCommand();
                                HistoryParameters.Pending[command.CommandText] = command;
                                yield return new MigrationStatement { Sql = command.CommandText };
                            }
                            break;
                        default:
                            throw new NotSupportedException(operation.GetType().Name);
                    }
                }
            }

            /// <summary>
            /// SQLite has no schemas, and only an INTEGER PRIMARY KEY column takes the row id.
            /// </summary>
            private static string CreateTable(CreateTableOperation table, DbProviderManifest manifest)
            {
                var columns = table.Columns.Select(column => $"[{column.Name}] " + (column.IsIdentity
                    ? "INTEGER PRIMARY KEY AUTOINCREMENT"
                    : manifest.GetStoreType(column.TypeUsage).EdmType.Name + (column.IsNullable == false ? " NOT NULL" : string.Empty))).ToList();
                if (!table.Columns.Any(column => column.IsIdentity))
                {
                    columns.Add($"PRIMARY KEY ({string.Join(", ", table.PrimaryKey.Columns.Select(column => $"[{column}]"))})");
                }
                return $"CREATE TABLE [{table.Name.Substring(table.Name.IndexOf('.') + 1)}] ({string.Join(", ", columns)})";
            }
        }

        /// <summary>
        /// A migration statement is text only: the history insert gets its parameters back here
        /// when the migrator runs it.
        /// </summary>
        private sealed class HistoryParameters : DbCommandInterceptor
        {
            internal static readonly ConcurrentDictionary<string, DbCommand> Pending = new ConcurrentDictionary<string, DbCommand>();

            public override void NonQueryExecuting(DbCommand command, DbCommandInterceptionContext<int> interceptionContext)
            {
                if (Pending.TryRemove(command.CommandText, out var prepared))
                {
                    var parameters = prepared.Parameters.Cast<DbParameter>().ToList();
                    prepared.Parameters.Clear();
                    parameters.ForEach(parameter => command.Parameters.Add(parameter));
                }
            }
        }
    }
}
