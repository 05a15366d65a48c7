/*
 * Read-only access to one entity type through an IReadEntities source. Each method starts from
 * Entities.Query<T>() and applies the optional predicate, so filtering and counting are left to
 * the query source. The AsQueryable methods return queries that callers can keep composing.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using Quatemex.Model.Advanced.Entities;

namespace Quatemex.Repository.Contracts
{
    public class GenericReadonlyRepository<T> : IGenericReadonlyRepository<T> where T : class, IEntity
    {
        public GenericReadonlyRepository(IReadEntities entities)
        {
            Entities = entities;
        }

        /// <summary>
        /// Virtual, so a subclass can supply a different source. GenericRepository passes its write
        /// source here, which means the count and AsQueryable methods still read through it.
        /// </summary>
        protected virtual IReadEntities Entities { get; }


        public int Count()
        {
            return Entities.Query<T>().Count();
        }

        public int Count(Expression<Func<T, bool>> predicate)
        {
            return Entities.Query<T>().Where(predicate).Count();
        }

        public long LongCount()
        {
            return Entities.Query<T>().LongCount();
        }

        public long LongCount(Expression<Func<T, bool>> predicate)
        {
            return Entities.Query<T>().Where(predicate).LongCount();
        }

        public virtual IEnumerable<T> GetAll()
        {
            // AsEnumerable keeps the query deferred, but any LINQ a caller adds afterwards runs in
            // memory rather than in the query source.
            return Entities.Query<T>().AsEnumerable();
        }

        public virtual IQueryable<T> GetAllAsQueryable()
        {
            return Entities.Query<T>();
        }

        public virtual IEnumerable<T> FindBy(Expression<Func<T, bool>> predicate)
        {
            return Entities.Query<T>().Where(predicate).AsEnumerable();
        }

        public virtual IQueryable<T> FindByAsQueryable(Expression<Func<T, bool>> predicate)
        {
            return Entities.Query<T>().Where(predicate);
        }

        public virtual T SingleOrDefault(Expression<Func<T, bool>> predicate)
        {
            // Returns null when nothing matches. Like LINQ SingleOrDefault, it throws when more
            // than one entity matches.
            return Entities.Query<T>().SingleOrDefault(predicate);
        }
    }
}
