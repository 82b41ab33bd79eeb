// Stands in for MySql.Data.EntityFramework.MySqlEFConfiguration (package MySql.Data.EntityFramework,
// not served here): the DbConfiguration that lets Entity Framework 6 reach a MySQL-family server
// through MySql.Data's ADO.NET provider. The SQL comes from EF's own SQL Server generator and is
// rewritten for MariaDB (MySqlTSqlProviderServices). EF's own database creation is off: the
// program makes its schema itself.
using System;
using System.Collections.Generic;
using System.Data.Common;
using System.Data.Entity;
using System.Data.Entity.Infrastructure;
using System.Data.Entity.Infrastructure.DependencyResolution;
using MySql.Data.MySqlClient;

namespace MySql.Data.EntityFramework
{
    public class MySqlEFConfiguration : DbConfiguration
    {
        public const string ProviderInvariantName = "MySql.Data.MySqlClient";

        public MySqlEFConfiguration()
        {
            SetProviderFactory(ProviderInvariantName, MySqlClientFactory.Instance);
            SetProviderServices(ProviderInvariantName, MySqlTSqlProviderServices.Instance);
            SetProviderFactoryResolver(new FactoryResolver());
            SetDefaultConnectionFactory(new MySqlConnectionFactory());
            SetManifestTokenResolver(new TokenResolver());
            AddDependencyResolver(new NoInitializerResolver());
        }

        private class FactoryResolver : IDbProviderFactoryResolver
        {
            public DbProviderFactory ResolveProviderFactory(DbConnection connection)
            {
                return connection is MySqlConnection ? MySqlClientFactory.Instance : DbProviderFactories.GetFactory(connection);
            }
        }

        private class TokenResolver : IManifestTokenResolver
        {
            public string ResolveManifestToken(DbConnection connection)
            {
                return MySqlTSqlProviderServices.ManifestToken;
            }
        }

        private class MySqlConnectionFactory : IDbConnectionFactory
        {
            public DbConnection CreateConnection(string nameOrConnectionString)
            {
                return new MySqlConnection(nameOrConnectionString);
            }
        }

        /// <summary>Answers every IDatabaseInitializer&lt;TContext&gt; with a NullDatabaseInitializer.</summary>
        private class NoInitializerResolver : IDbDependencyResolver
        {
            public object GetService(Type type, object key)
            {
                if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(IDatabaseInitializer<>))
                {
                    return Activator.CreateInstance(typeof(NullDatabaseInitializer<>).MakeGenericType(type.GetGenericArguments()));
                }
                return null;
            }

            public IEnumerable<object> GetServices(Type type, object key)
            {
                object service = GetService(type, key);
                return service == null ? new object[0] : new[] { service };
            }
        }
    }
}
