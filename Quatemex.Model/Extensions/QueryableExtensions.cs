/*
 * Adds set-based delete and update extensions for any entity query: the predicate narrows the
 * query, then Z.EntityFramework.Plus runs the batch operation at once, without loading rows or
 * calling SaveChanges, and returns the affected row count.
 */
using System.Data.Entity;
using System.Linq;
using System.Linq.Expressions;
using System.Threading;
using System.Threading.Tasks;

using Z.EntityFramework.Plus;

using Quatemex.Model.Advanced.Entities;

namespace Quatemex.Model.Extensions
{
    public static class QueryableExtensions
    {
        /// <summary>
        /// Wrapper for Z.EntityFramework.Plus library delete extensions.
        /// </summary>
        public static async Task<int> DeleteWhere<TEntity>(this IQueryable<TEntity> query, Expression<System.Func<TEntity, bool>> where, CancellationToken token = default(CancellationToken)) where TEntity : class, IEntity
        {
            // The predicate is appended to the query as given, so filters already on it also limit
            // which rows are deleted.
            return await query.Where(@where).DeleteAsync(token);
        }

        /// <summary>
        /// Wrapper for Z.EntityFramework.Plus library update extensions.
        /// </summary>
        public static async Task<int> UpdateWhere<TEntity>(this IQueryable<TEntity> query, Expression<System.Func<TEntity, bool>> where, Expression<System.Func<TEntity, TEntity>> update, CancellationToken token = default(CancellationToken)) where TEntity : class, IEntity
        {
            return await query.Where(@where).UpdateAsync(update, token);
        }
    }
}
