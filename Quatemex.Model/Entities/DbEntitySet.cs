/*
 * Wraps a queryable in EntitySet and exposes EF async enumeration, so a wrapped set or no-tracking
 * query still works with EF async operators such as ToListAsync. Both GetAsyncEnumerator members
 * forward to the wrapped queryable.
 */
using System.Data.Common;
using System.Data.Entity;
using System.Data.Entity.Infrastructure;
using System.Linq;
using System.Linq.Expressions;
using Quatemex.Model.Advanced.Entities;
using Quatemex.Model.Extensions;
using Z.EntityFramework.Plus;

namespace Quatemex.Model.Entities
{
        public class DbEntitySet<TEntity> : EntitySet<TEntity>, IDbAsyncEnumerable<TEntity> where TEntity : class, IEntity
        {
                public DbEntitySet(IQueryable<TEntity> queryable,IReadEntities entities) : base(queryable,entities)
                {

                }
                public IDbAsyncEnumerator<TEntity> GetAsyncEnumerator()
                {
                        // The wrapped queryable must itself implement IDbAsyncEnumerable<TEntity>,
                        // as EF sets and their queries do, or this cast throws.
                        return ((IDbAsyncEnumerable<TEntity>) Queryable).GetAsyncEnumerator();
                }

                IDbAsyncEnumerator IDbAsyncEnumerable.GetAsyncEnumerator()
                {
                        return GetAsyncEnumerator();
                }

        }
}
