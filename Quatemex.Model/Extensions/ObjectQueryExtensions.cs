using System.Data;
using System.Data.Common;
using System.Data.Entity.Core.EntityClient;
using System.Data.Entity.Core.Objects;
using System.Linq;

namespace Quatemex.Model.Extensions
{
    public static class ObjectQueryExtensions
    {
        public static DbCommand ToDbCommand<TEntity>(this ObjectQuery<TEntity> objectQuery)
        {
            return ((ObjectQuery)objectQuery).ToDbCommand();
        }

        /// <summary>
        /// Copies the store SQL text and parameter names and values into a new command on the
        /// context's store connection. The command is not enlisted in any transaction.
        /// </summary>
        public static DbCommand ToDbCommand(this ObjectQuery objectQuery)
        {
            var command = ((EntityConnection)objectQuery.Context.Connection).StoreConnection.CreateCommand();
            command.CommandText = objectQuery.ToTraceString();

            command.Parameters.AddRange(objectQuery.Parameters.Select(x =>
            {
                var p = command.CreateParameter();
                p.ParameterName = x.Name;
                p.Value = x.Value;
                return p;
            }).ToArray());

            return command;
        }
    }
}
