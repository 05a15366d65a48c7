/*
 * Extends the read-only repository with writes through IWriteEntities. The same object is also
 * handed to the base class as its read source. GetAll, FindBy and SingleOrDefault are overridden
 * to read from WriteEntities.Get<T>(). Count, LongCount and the AsQueryable methods are inherited
 * and still query through the base Entities property.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;

namespace Quatemex.Repository.Contracts
{
    public class GenericRepository<T> : GenericReadonlyRepository<T>, IGenericRepository<T> where T : class, Quatemex.Model.Advanced.Entities.IEntity
    {
        public GenericRepository(Quatemex.Model.Advanced.Entities.IWriteEntities entities)
            : base(entities)
        {
            WriteEntities = entities;
        }

        protected virtual Quatemex.Model.Advanced.Entities.IWriteEntities WriteEntities { get; }

        public virtual void Add(T entity)
        {
            WriteEntities.Create<T>(entity);
        }

        public virtual void Delete(T entity)
        {
            WriteEntities.Delete(entity);
        }

        /// <summary>
        /// TEntity must be both a T and an IEntity&lt;TKey&gt;, so the key type is fixed by the
        /// entity itself and the caller names both type arguments.
        /// </summary>
        public TEntity GetById<TEntity, TKey>(TKey id) where TEntity : class, Quatemex.Model.Advanced.Entities.IEntity<TKey>, T
        {
            return WriteEntities.Get<TEntity>(id);
        }

        public override IEnumerable<T> GetAll()
        {
            return WriteEntities.Get<T>().AsEnumerable();
        }

        public override IEnumerable<T> FindBy(Expression<Func<T, bool>> predicate)
        {
            return WriteEntities.Get<T>().Where(predicate).AsEnumerable();
        }

        public override T SingleOrDefault(Expression<Func<T, bool>> predicate)
        {
            return WriteEntities.Get<T>().SingleOrDefault(predicate);
        }

        public virtual void ExecuteCommand(string sql, params object[] parameters)
        {
            // The command text and parameters are passed to ExecuteRawQuery unchanged.
            WriteEntities.ExecuteRawQuery(sql, parameters);
        }

        public virtual void DeleteAll()
        {
            // Loads every T and deletes each one with a separate Delete call.
            foreach (var item in WriteEntities.Get<T>())
            {
                WriteEntities.Delete(item);
            }
        }

        public virtual void Edit(T entity)
        {
            WriteEntities.Update(entity);
        }


        public virtual void AddIfNotExists(T entity, Expression<Func<T, bool>> predicate = null)
        {
            // With no predicate, any existing T counts as a match. For example, if one row is
            // stored, nothing is added whatever the new entity holds. The check uses the inherited
            // Count, not WriteEntities.
            var exists = predicate != null ? (Count(predicate) > 0) : (Count() > 0);
            if (exists == false)
                WriteEntities.Create(entity);
        }
    }
}
