// Stand-in for the EntityFramework6.Npgsql package (the EF6 provider for PostgreSQL), which no
// registry here serves. Own code, with only what the site's queries, inserts, updates and deletes
// need: it turns EF6 command trees into PostgreSQL SQL and runs them through Npgsql.
using System;
using System.Data;
using System.Data.Common;
using System.Data.Entity.Core.Common;
using System.Data.Entity.Core.Common.CommandTrees;
using System.Data.Entity.Core.Metadata.Edm;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Xml;

namespace Npgsql
{
    public class NpgsqlServices : DbProviderServices
    {
        public static readonly NpgsqlServices Instance = new NpgsqlServices();

        protected override string GetDbProviderManifestToken(DbConnection connection)
        {
            // Returns a fixed token without opening the connection, unlike the
            // EntityFramework6.Npgsql provider, which reads the server version from the
            // connection.
            return "15";
        }

        protected override DbProviderManifest GetDbProviderManifest(string manifestToken)
        {
            return new NpgsqlManifest();
        }

        protected override DbCommandDefinition CreateDbCommandDefinition(DbProviderManifest providerManifest, DbCommandTree commandTree)
        {
            var command = new NpgsqlCommand(SqlWriter.Write(commandTree));
            foreach (var p in commandTree.Parameters)
            {
                var kind = ((PrimitiveType)p.Value.EdmType).PrimitiveTypeKind;
                command.Parameters.Add(new NpgsqlParameter(p.Key, (DbType)Enum.Parse(typeof(DbType), kind.ToString())));
            }
            return CreateCommandDefinition(command);
        }
    }

    class NpgsqlManifest : DbXmlEnabledProviderManifest
    {
        /// <summary>
        /// Declares only four store types and no functions, whereas the real provider manifest
        /// describes many PostgreSQL types and functions.
        /// </summary>
        const string Xml = @"<ProviderManifest Namespace='Npgsql' xmlns='http://schemas.microsoft.com/ado/2006/04/edm/providermanifest'><Types>
<Type Name='int4' PrimitiveTypeKind='Int32'/><Type Name='float8' PrimitiveTypeKind='Double'/>
<Type Name='text' PrimitiveTypeKind='String'><FacetDescriptions><MaxLength Minimum='1' Maximum='1073741823' DefaultValue='1073741823' Constant='false'/>
<Unicode DefaultValue='true' Constant='false'/><FixedLength DefaultValue='false' Constant='false'/></FacetDescriptions></Type>
<Type Name='timestamp' PrimitiveTypeKind='DateTime'><FacetDescriptions><Precision Minimum='0' Maximum='6' DefaultValue='6' Constant='false'/></FacetDescriptions></Type>
</Types><Functions/></ProviderManifest>";

        public NpgsqlManifest() : base(XmlReader.Create(new StringReader(Xml)))
        {
        }

        public override TypeUsage GetEdmType(TypeUsage storeType)
        {
            return TypeUsage.CreateDefaultTypeUsage(PrimitiveType.GetEdmPrimitiveType(((PrimitiveType)storeType.EdmType).PrimitiveTypeKind));
        }

        public override TypeUsage GetStoreType(TypeUsage edmType)
        {
            var kind = ((PrimitiveType)edmType.EdmType).PrimitiveTypeKind;
            // Takes the first store type with the same primitive kind and ignores facets, so every
            // string maps to text whatever its length, unlike the real manifest, which weighs
            // facets such as MaxLength.
            return TypeUsage.CreateDefaultTypeUsage(GetStoreTypes().First(t => t.PrimitiveTypeKind == kind));
        }

        protected override XmlReader GetDbInformation(string informationType)
        {
            // Returns null for every information type, whereas the real manifest supplies the
            // store schema definition and mapping.
            return null;
        }
    }

    static class SqlWriter
    {
        public static string Write(DbCommandTree tree)
        {
            var query = tree as DbQueryCommandTree;
            if (query != null)
            {
                return Query(query.Query);
            }
            var target = ((DbModificationCommandTree)tree).Target;
            var table = Table(target.Expression) + " AS " + Q(target.VariableName);
            var insert = tree as DbInsertCommandTree;
            if (insert != null)
            {
                var sets = insert.SetClauses.Cast<DbSetClause>();
                return "INSERT INTO " + table + " (" + string.Join(", ", sets.Select(c => Column(c.Property)))
                    + ") VALUES (" + string.Join(", ", sets.Select(c => S(c.Value))) + ")" + Returning(insert.Returning);
            }
            var update = tree as DbUpdateCommandTree;
            if (update != null)
            {
                return "UPDATE " + table + " SET " + string.Join(", ", update.SetClauses.Cast<DbSetClause>().Select(c => Column(c.Property) + " = " + S(c.Value)))
                    + " WHERE " + S(update.Predicate) + Returning(update.Returning);
            }
            return "DELETE FROM " + table + " WHERE " + S(((DbDeleteCommandTree)tree).Predicate);
        }

        // a relational expression as a whole SELECT
        static string Query(DbExpression e)
        {
            // Only scans, filters, projections, limits and key-less counts become SQL here, and
            // any other kind throws NotSupportedException; the real provider's SQL generator also
            // covers ordering, joins, grouping with keys and more.
            switch (e.ExpressionKind)
            {
                case DbExpressionKind.Scan:
                    return "SELECT * FROM " + Table(e);
                case DbExpressionKind.Filter:
                    var filter = (DbFilterExpression)e;
                    return "SELECT * FROM " + From(filter.Input) + " WHERE " + S(filter.Predicate);
                case DbExpressionKind.Project:
                    var project = (DbProjectExpression)e;
                    return "SELECT " + Columns((DbNewInstanceExpression)project.Projection) + " FROM " + From(project.Input);
                case DbExpressionKind.Limit:
                    var limit = (DbLimitExpression)e;
                    return Query(limit.Argument) + " LIMIT " + S(limit.Limit);
                case DbExpressionKind.GroupBy:
                    var groupBy = (DbGroupByExpression)e;
                    var names = ((RowType)((CollectionType)groupBy.ResultType.EdmType).TypeUsage.EdmType).Properties;
                    if (groupBy.Keys.Count > 0 || groupBy.Aggregates.Any(a => ((DbFunctionAggregate)a).Function.Name != "Count"))
                    {
                        break;
                    }
                    return "SELECT " + string.Join(", ", names.Select(n => "CAST(COUNT(*) AS int4) AS " + Q(n.Name)))
                        + " FROM " + Source(groupBy.Input.Expression) + " AS " + Q(groupBy.Input.VariableName);
            }
            throw new NotSupportedException(e.ExpressionKind.ToString());
        }

        static string From(DbExpressionBinding input)
        {
            return Source(input.Expression) + " AS " + Q(input.VariableName);
        }

        static string Source(DbExpression e)
        {
            return e.ExpressionKind == DbExpressionKind.Scan ? Table(e) : "(" + Query(e) + ")";
        }

        static string Table(DbExpression scan)
        {
            var set = ((DbScanExpression)scan).Target;
            return Q(set.Schema ?? "dbo") + "." + Q(set.Table ?? set.Name);
        }

        static string Columns(DbNewInstanceExpression row)
        {
            var names = ((RowType)row.ResultType.EdmType).Properties;
            return string.Join(", ", row.Arguments.Select((a, i) => S(a) + " AS " + Q(names[i].Name)));
        }

        static string Column(DbExpression property)
        {
            return Q(((DbPropertyExpression)property).Property.Name);
        }

        static string Returning(DbExpression returning)
        {
            return returning == null ? "" : " RETURNING " + Columns((DbNewInstanceExpression)returning);
        }

        // a scalar expression
        static string S(DbExpression e)
        {
            // Arithmetic, casts, LIKE and every function except IndexOf throw here, although the
            // real provider translates them.
            switch (e.ExpressionKind)
            {
                case DbExpressionKind.Property:
                    var property = (DbPropertyExpression)e;
                    return S(property.Instance) + "." + Q(property.Property.Name);
                case DbExpressionKind.VariableReference:
                    return Q(((DbVariableReferenceExpression)e).VariableName);
                case DbExpressionKind.ParameterReference:
                    return "@" + ((DbParameterReferenceExpression)e).ParameterName;
                case DbExpressionKind.Constant:
                    return Literal(((DbConstantExpression)e).Value);
                case DbExpressionKind.Null:
                    return "NULL";
                case DbExpressionKind.IsNull:
                    return "(" + S(((DbIsNullExpression)e).Argument) + " IS NULL)";
                case DbExpressionKind.And:
                    return Binary(e, "AND");
                case DbExpressionKind.Or:
                    return Binary(e, "OR");
                case DbExpressionKind.Equals:
                    return Binary(e, "=");
                case DbExpressionKind.NotEquals:
                    return Binary(e, "<>");
                case DbExpressionKind.GreaterThan:
                    return Binary(e, ">");
                case DbExpressionKind.GreaterThanOrEquals:
                    return Binary(e, ">=");
                case DbExpressionKind.LessThan:
                    return Binary(e, "<");
                case DbExpressionKind.LessThanOrEquals:
                    return Binary(e, "<=");
                case DbExpressionKind.Function:
                    var function = (DbFunctionExpression)e;
                    if (function.Function.Name == "IndexOf")
                    {
                        // as SQL Server's default collation: without case
                        return "STRPOS(LOWER(" + S(function.Arguments[1]) + "), LOWER(" + S(function.Arguments[0]) + "))";
                    }
                    throw new NotSupportedException(function.Function.Name);
            }
            throw new NotSupportedException(e.ExpressionKind.ToString());
        }

        static string Binary(DbExpression e, string op)
        {
            var binary = (DbBinaryExpression)e;
            return "(" + S(binary.Left) + " " + op + " " + S(binary.Right) + ")";
        }

        static string Literal(object value)
        {
            if (value is string)
            {
                return "'" + ((string)value).Replace("'", "''") + "'";
            }
            if (value is DateTime)
            {
                return "'" + ((DateTime)value).ToString("yyyy-MM-dd HH:mm:ss.ffffff", CultureInfo.InvariantCulture) + "'::timestamp";
            }
            return Convert.ToString(value, CultureInfo.InvariantCulture);
        }

        static string Q(string name)
        {
            return "\"" + name + "\"";
        }
    }
}
