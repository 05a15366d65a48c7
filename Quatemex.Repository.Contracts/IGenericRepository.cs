/*
 * Write contract: adds lookup by typed key, add, conditional add, delete, bulk delete, edit and
 * raw commands to the read contract.
 */
using System;
using System.Linq.Expressions;
using Quatemex.Model.Advanced.Entities;

namespace Quatemex.Repository.Contracts
{
    public interface IGenericRepository<T> : IGenericReadonlyRepository<T> where T : IEntity
    {
        TEntity GetById<TEntity, TKey>(TKey id) where TEntity : class, IEntity<TKey>, T;

        void Add(T entity);
        /// <summary>
        /// With a null predicate, the entity is added only when no T exists at all.
        /// </summary>
        void AddIfNotExists(T entity, Expression<Func<T, bool>> predicate = null);

        void Delete(T entity);

        void DeleteAll();

        void ExecuteCommand(string command, params object[] parameters);

        void Edit(T entity);
    }
}
