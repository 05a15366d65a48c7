using System;
using System.Collections;
using System.Collections.Generic;
using System.Data.Entity;
using System.Linq;
using System.Linq.Expressions;

namespace Quatemex.Model.Advanced.Entities
{
    /// <summary>
    /// Queryable over a wrapped queryable of the store that handed it out. Queries built on it run
    /// through the wrapped provider.
    /// </summary>
    public class EntitySet<T> : IQueryable<T>
    {
        public EntitySet(IQueryable<T> queryable, IReadEntities entities)
        {
            Queryable = queryable;
            Entities = entities;
        }

        public IQueryable<T> Queryable { get; }

        protected IReadEntities Entities { get; }

        public Type ElementType => Queryable.ElementType;

        public Expression Expression => Queryable.Expression;

        public IQueryProvider Provider => Queryable.Provider;

        /// <summary>
        /// Entity Framework's Include calls this on queryables that are not its own, so eager
        /// loading reaches the wrapped query.
        /// </summary>
        public IQueryable<T> Include(string path)
        {
            return Queryable.Include(path);
        }

        public IEnumerator<T> GetEnumerator()
        {
            return Queryable.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }
    }
}
