/*
 * Declares the write contract for entities of type T on top of the read-only contract. It covers
 * single and bulk create, update and delete, conditional creation, delete-all, a raw command and a
 * typed-key lookup.
 */
using System;
using System.Collections.Generic;
using System.Linq.Expressions;
using Quatemex.Model.Advanced.Entities;

namespace Quatemex.Services
{
    public interface IEntityService<T>:
        IReadonlyEntityService<T>,
        IService
        where T: IEntity
    {
        TEntity GetById<TEntity, TKey>(TKey id) where TEntity : class, IEntity<TKey>, T;
        void Create(T entity);

        /// <summary>
        /// The predicate defaults to null, which leaves the existence test to the implementation.
        /// </summary>
        void CreateIfNotExists(T entity, Expression<Func<T, bool>> predicate = null);
        void BulkCreate(IEnumerable<T> entities);
        void BulkCreateIfNotExists(IEnumerable<T> entities, Expression<Func<T, bool>> predicate = null);
        void Delete(T entity);
        void BulkDelete(IEnumerable<T> entities);
        void DeleteAll();
        void Update(T entity);
        void BulkUpdate(IEnumerable<T> entities);
        void ExecuteCommand(string command, params object[] parameters);
    }
}
