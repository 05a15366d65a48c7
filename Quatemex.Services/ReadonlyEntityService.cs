/*
 * Answers read-only queries by delegating to a read-only repository, which subclasses supply
 * through the protected constructor.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using Quatemex.Model.Advanced.Entities;
using Quatemex.Repository.Contracts;

namespace Quatemex.Services
{
    public class ReadonlyEntityService<T>: IReadonlyEntityService<T>
        where T : IEntity
    {
        private readonly IGenericReadonlyRepository<T> _repository;

        protected ReadonlyEntityService(IGenericReadonlyRepository<T> repository)
        {
            _repository = repository;   
        }

        public virtual bool Exists(Expression<Func<T, bool>> predicate)
        {
            // Any runs on the repository's queryable, so the predicate stays an expression that
            // the query provider can translate.
            return _repository.GetAllAsQueryable().Any(predicate);
        }

        public virtual T SingleOrDefault(Expression<Func<T, bool>> predicate)
        {
            return _repository.SingleOrDefault(predicate);
        }

        public virtual IEnumerable<T> GetAll()
        {
            // ToList materializes the results when the method is called, so the caller gets a list
            // rather than a deferred query.
            return _repository.GetAll().ToList();
        }
    }
}
