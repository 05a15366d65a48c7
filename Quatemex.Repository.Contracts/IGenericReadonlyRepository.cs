/*
 * Read contract: counts, whole-set and filtered reads, and single lookup. Each read comes either
 * as a composable IQueryable or as an IEnumerable.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using Quatemex.Model.Advanced.Entities;

namespace Quatemex.Repository.Contracts
{
    public interface IGenericReadonlyRepository<T> where T : IEntity
    {
        int Count();
        int Count(Expression<Func<T, bool>> predicate);
        long LongCount();
        long LongCount(Expression<Func<T, bool>> predicate);

        IEnumerable<T> GetAll();

        IEnumerable<T> FindBy(Expression<Func<T, bool>> predicate);

        IQueryable<T> GetAllAsQueryable();

        /// <summary>
        /// Callers can add more operators to the result before it runs against the source.
        /// </summary>
        IQueryable<T> FindByAsQueryable(Expression<Func<T, bool>> predicate);

        T SingleOrDefault(Expression<Func<T, bool>> predicate);
    }
}
