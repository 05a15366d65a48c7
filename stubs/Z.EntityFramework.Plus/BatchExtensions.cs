// Stand-in for Z.EntityFramework.Plus (batch delete and batch update), which no registry here
// serves. It holds only the four calls that Quatemex.Model makes: each builds one set-based
// DELETE or UPDATE from the query's own SQL, runs it at once and returns the rows affected.
// The change tracker is not involved.
using System;
using System.Collections.Generic;
using System.Data.Common;
using System.Data.Entity.Core.EntityClient;
using System.Data.Entity.Core.Mapping;
using System.Data.Entity.Core.Metadata.Edm;
using System.Data.Entity.Core.Objects;
using System.Linq;
using System.Linq.Expressions;
using System.Reflection;
using System.Threading;
using System.Threading.Tasks;

namespace Z.EntityFramework.Plus
{
    public static class BatchExtensions
    {
        public static int Delete<T>(this IQueryable<T> query) where T : class
        {
            using (var command = new BatchCommand<T>(query, null))
                return command.Execute();
        }

        public static Task<int> DeleteAsync<T>(this IQueryable<T> query, CancellationToken token) where T : class
        {
            return RunAsync(new BatchCommand<T>(query, null), token);
        }

        public static int Update<T>(this IQueryable<T> query, Expression<Func<T, T>> update) where T : class
        {
            using (var command = new BatchCommand<T>(query, update))
                return command.Execute();
        }

        public static Task<int> UpdateAsync<T>(this IQueryable<T> query, Expression<Func<T, T>> update, CancellationToken token) where T : class
        {
            return RunAsync(new BatchCommand<T>(query, update), token);
        }

        private static async Task<int> RunAsync<T>(BatchCommand<T> command, CancellationToken token) where T : class
        {
            using (command)
                return await command.ExecuteAsync(token);
        }

        private sealed class BatchCommand<T> : IDisposable where T : class
        {
            private readonly DbConnection _connection;
            private readonly DbCommand _command;
            private readonly bool _opened;

            public BatchCommand(IQueryable<T> query, Expression<Func<T, T>> update)
            {
                var objectQuery = GetObjectQuery(query);
                string select = objectQuery.ToTraceString();
                _connection = ((EntityConnection)objectQuery.Context.Connection).StoreConnection;
                _command = _connection.CreateCommand();

                var fragment = GetMappingFragment(objectQuery.Context.MetadataWorkspace);
                string table = Quote((string)fragment.StoreEntitySet.MetadataProperties["Table"].Value ?? fragment.StoreEntitySet.Name);
                var match = fragment.StoreEntitySet.ElementType.KeyMembers
                    .Select(k => $"[q].{Quote(k.Name)} = {table}.{Quote(k.Name)}");
                string where = $" WHERE EXISTS (SELECT 1 FROM ({select}) AS [q] WHERE {string.Join(" AND ", match)})";

                foreach (var parameter in objectQuery.Parameters)
                    AddParameter("@" + parameter.Name, parameter.Value);

                _command.CommandText = update == null
                    ? "DELETE FROM " + table + where
                    : "UPDATE " + table + " SET " + GetAssignments(update, fragment) + where;

                if (_connection.State != System.Data.ConnectionState.Open)
                {
                    _connection.Open();
                    _opened = true;
                }
            }

            public int Execute() => _command.ExecuteNonQuery();

            public Task<int> ExecuteAsync(CancellationToken token) => _command.ExecuteNonQueryAsync(token);

            public void Dispose()
            {
                _command.Dispose();
                if (_opened)
                    _connection.Close();
            }

            private string GetAssignments(Expression<Func<T, T>> update, MappingFragment fragment)
            {
                var init = update.Body as MemberInitExpression
                    ?? throw new NotSupportedException("The update must be an object initializer: x => new T { ... }.");
                var columns = fragment.PropertyMappings.OfType<ScalarPropertyMapping>()
                    .ToDictionary(m => m.Property.Name, m => m.Column.Name);
                var assignments = new List<string>();

                foreach (var binding in init.Bindings.Cast<MemberAssignment>())
                {
                    // Values are evaluated here; an expression that reads the row itself is not
                    // supported.
                    object value = Expression.Lambda(binding.Expression).Compile().DynamicInvoke();
                    string name = "@zzz_" + assignments.Count;
                    AddParameter(name, value);
                    assignments.Add(Quote(columns[binding.Member.Name]) + " = " + name);
                }

                return string.Join(", ", assignments);
            }

            private void AddParameter(string name, object value)
            {
                var parameter = _command.CreateParameter();
                parameter.ParameterName = name;
                parameter.Value = value ?? DBNull.Value;
                _command.Parameters.Add(parameter);
            }

            private static MappingFragment GetMappingFragment(MetadataWorkspace metadata)
            {
                var objectItems = (ObjectItemCollection)metadata.GetItemCollection(DataSpace.OSpace);
                var entityType = metadata.GetItems<EntityType>(DataSpace.OSpace)
                    .Single(e => objectItems.GetClrType(e) == typeof(T));

                return metadata.GetItems<EntityContainerMapping>(DataSpace.CSSpace).Single()
                    .EntitySetMappings.SelectMany(s => s.EntityTypeMappings)
                    .First(m => (m.EntityType ?? m.IsOfEntityTypes.FirstOrDefault())?.Name == entityType.Name)
                    .Fragments.Single();
            }

            private static ObjectQuery<T> GetObjectQuery(IQueryable<T> query)
            {
                if (query is ObjectQuery<T> objectQuery)
                    return objectQuery;

                // A DbQuery keeps its ObjectQuery in its internal query.
                var internalQuery = query.GetType().GetProperty("InternalQuery", BindingFlags.Instance | BindingFlags.NonPublic)?.GetValue(query)
                    ?? throw new NotSupportedException("The query is not an Entity Framework query.");

                return (ObjectQuery<T>)internalQuery.GetType().GetProperty("ObjectQuery").GetValue(internalQuery);
            }

            /// <summary>
            /// Names are wrapped in square brackets for every store, a quoting that SQL Server uses
            /// and SQLite also accepts, whereas Z.EntityFramework.Plus writes the quoting of
            /// whichever supported provider runs the query.
            /// </summary>
            private static string Quote(string name) => "[" + name + "]";
        }
    }
}
