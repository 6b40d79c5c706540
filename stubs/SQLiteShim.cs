// Shim, not part of EF or SQLite: joins System.Data.SQLite.EF6 1.0.115.5 to System.Data.SQLite 2.0.4.
// 1. The EF6 provider's manifest constructor calls a ParseConnectionString overload that 2.0.4 no longer
//    has, so the provider's own manifest is built here without that constructor.
// 2. Its INSERT/UPDATE SQL calls last_rows_affected(), which only its native build has; changes() is the same.
using System;
using System.Data.Common;
using System.Data.Entity.Core.Common;
using System.Data.Entity.Core.Common.CommandTrees;
using System.Data.SQLite.EF6;
using System.Reflection;
using System.Runtime.Serialization;
using System.Xml;

namespace Stubs
{
    public class SQLiteShimServices : DbProviderServices
    {
        public static readonly SQLiteShimServices Instance = new SQLiteShimServices();
        static readonly DbProviderServices real = (DbProviderServices)((IServiceProvider)SQLiteProviderFactory.Instance).GetService(typeof(DbProviderServices));
        const BindingFlags Any = BindingFlags.Instance | BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic;

        protected override DbCommandDefinition CreateDbCommandDefinition(DbProviderManifest manifest, DbCommandTree tree)
        {
            var command = real.CreateCommandDefinition(manifest, tree).CreateCommand();
            command.CommandText = command.CommandText.Replace("last_rows_affected()", "changes()");
            return CreateCommandDefinition(command);
        }

        protected override string GetDbProviderManifestToken(DbConnection connection)
        {
            return real.GetProviderManifestToken(connection);
        }

        protected override DbProviderManifest GetDbProviderManifest(string token)
        {
            var type = typeof(SQLiteProviderFactory).Assembly.GetType("System.Data.SQLite.EF6.SQLiteProviderManifest");
            var manifest = FormatterServices.GetUninitializedObject(type);
            var reader = (XmlReader)type.GetMethod("GetProviderManifest", Any).Invoke(null, null);
            typeof(DbXmlEnabledProviderManifest).GetConstructor(Any, null, new[] { typeof(XmlReader) }, null).Invoke(manifest, new object[] { reader });
            type.GetMethod("SetFromOptions", Any).Invoke(manifest, new object[] { null });
            return (DbProviderManifest)manifest;
        }
    }
}
