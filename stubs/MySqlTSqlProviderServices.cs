// Part of the stand-in for MySql.Data.EntityFramework (see MySqlEFConfiguration.cs): the provider
// services. EF's SQL Server provider builds the command from the command tree (token "2008"); the
// T-SQL is rewritten for MariaDB (TSqlToMySql) and run as a MySqlCommand whose parameters keep EF's
// names and values.
using System.Collections.Generic;
using System.Data.Common;
using System.Data.Entity.Core.Common;
using System.Data.Entity.Core.Common.CommandTrees;
using System.Data.Entity.Core.Common.CommandTrees.ExpressionBuilder;
using System.Data.Entity.Core.Metadata.Edm;
using System.Data.Entity.SqlServer;
using System.Linq;
using MySql.Data.MySqlClient;

namespace MySql.Data.EntityFramework
{
    public class MySqlTSqlProviderServices : DbProviderServices
    {
        public const string ManifestToken = "2008";
        public static readonly MySqlTSqlProviderServices Instance = new MySqlTSqlProviderServices();

        private static DbProviderServices Sql
        {
            get { return SqlProviderServices.Instance; }
        }

        protected override string GetDbProviderManifestToken(DbConnection connection)
        {
            return ManifestToken;
        }

        protected override DbProviderManifest GetDbProviderManifest(string manifestToken)
        {
            return Sql.GetProviderManifest(ManifestToken);
        }

        protected override DbCommandDefinition CreateDbCommandDefinition(DbProviderManifest providerManifest, DbCommandTree commandTree)
        {
            DbCommand tsql = Sql.CreateCommandDefinition(providerManifest, ConcatToStoreFunction.Rewrite(commandTree)).CreateCommand();
            MySqlCommand command = new MySqlCommand(TSqlToMySql.Rewrite(tsql.CommandText));
            foreach (DbParameter p in tsql.Parameters)
            {
                MySqlParameter parameter = command.CreateParameter();
                parameter.ParameterName = p.ParameterName;
                parameter.DbType = p.DbType;
                parameter.Direction = p.Direction;
                parameter.IsNullable = p.IsNullable;
                parameter.Value = p.Value;
                command.Parameters.Add(parameter);
            }
            return CreateCommandDefinition(command);
        }
    }

    /// <summary>
    /// The SQL Server generator prints Edm.Concat (and a store function called CONCAT) as "+",
    /// which MariaDB adds as numbers; Concat is turned into a built-in store function that the
    /// generator prints as MySqlConcat(a, b) and TSqlToMySql renames to CONCAT.
    /// </summary>
    internal class ConcatToStoreFunction : DefaultExpressionVisitor
    {
        public const string Name = "MySqlConcat";
        private bool changed;

        public static DbCommandTree Rewrite(DbCommandTree tree)
        {
            DbQueryCommandTree query = tree as DbQueryCommandTree;
            if (query == null)
            {
                return tree;
            }
            ConcatToStoreFunction visitor = new ConcatToStoreFunction();
            DbExpression rewritten = visitor.VisitExpression(query.Query);
            if (!visitor.changed)
            {
                return tree;
            }
            // Not validated: the new function is in no metadata workspace.
            return new DbQueryCommandTree(query.MetadataWorkspace, query.DataSpace, rewritten, false, query.UseDatabaseNullSemantics, query.DisableFilterOverProjectionSimplificationForCustomFunctions);
        }

        public override DbExpression Visit(DbFunctionExpression expression)
        {
            DbExpression visited = base.Visit(expression);
            DbFunctionExpression call = visited as DbFunctionExpression;
            if (call == null || call.Function.NamespaceName != "Edm" || call.Function.Name != "Concat")
            {
                return visited;
            }
            changed = true;
            List<FunctionParameter> parameters = call.Arguments.Select((a, i) => FunctionParameter.Create("p" + i, a.ResultType.EdmType, ParameterMode.In)).ToList();
            EdmFunction concat = EdmFunction.Create(Name, "MySql", DataSpace.SSpace, new EdmFunctionPayload
            {
                IsBuiltIn = true,
                IsComposable = true,
                Parameters = parameters,
                ReturnParameters = new[] { FunctionParameter.Create("result", call.ResultType.EdmType, ParameterMode.ReturnValue) },
            }, null);
            return concat.Invoke(call.Arguments);
        }
    }
}
