/*
 * Declares read-only queries over entities of type T: an existence test, a single match or
 * default, and a full listing.
 */
using System;
using System.Collections.Generic;
using System.Linq.Expressions;
using Quatemex.Model.Advanced.Entities;

namespace Quatemex.Services
{
    public interface IReadonlyEntityService<T>:
        IService
    where T: IEntity
    {
        bool Exists(Expression<Func<T, bool>> predicate);
        T SingleOrDefault(Expression<Func<T, bool>> predicate);
        IEnumerable<T> GetAll();
    }
}
