/*
 * Adds create, update, delete and raw-command operations to the read-only service for entities of
 * type T. Each write method stages its change through the repository, then calls SaveChanges on
 * the unit of work once. Bulk methods therefore commit all their items together, after the loop.
 * Reads come from the base class, which is given the same repository instance.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq.Expressions;
using Quatemex.Model.Advanced.Entities;
using Quatemex.Repository.Contracts;

namespace Quatemex.Services
{
    public abstract class EntityService<T>: ReadonlyEntityService<T>, IEntityService<T>
        where T: IEntity
    {

        private readonly object _lock;
        private readonly IUnitOfWork _unitOfWork;
        private readonly IGenericRepository<T> _repository;

        /// <summary>
        /// The repository goes to the base constructor for reads and is also kept here for writes.
        /// The unit of work commits what the repository has staged.
        /// </summary>
        protected EntityService(IUnitOfWork unitOfWork, IGenericRepository<T> repository) : base(repository)
        {
            this._lock = new object();
            _unitOfWork = unitOfWork;
            this._repository = repository;
        }

        /// <summary>
        /// TEntity must be a class that implements both IEntity&lt;TKey&gt; and T, so a caller can
        /// fetch a subtype by its typed key. The lookup goes straight to the repository and does
        /// not commit.
        /// </summary>
        public virtual TEntity GetById<TEntity, TKey>(TKey id) where TEntity: class, IEntity<TKey>, T
        {
            return _repository.GetById<TEntity, TKey>(id);
        }

        public virtual void Create(T entity)
        {
            if (entity == null)
                throw new ArgumentNullException(nameof(entity));

            _repository.Add(entity);
            _unitOfWork.SaveChanges();
        }

        /// <summary>
        /// The predicate may be null and is passed to AddIfNotExists unchanged. SaveChanges runs
        /// unconditionally afterwards.
        /// </summary>
        public virtual void CreateIfNotExists(T entity, Expression<Func<T, bool>> predicate = null)
        {
            if (entity == null)
                throw new ArgumentNullException(nameof(entity));

            _repository.AddIfNotExists(entity, predicate);
            _unitOfWork.SaveChanges();
        }

        public virtual void BulkCreate(IEnumerable<T> entities)
        {
            // A null collection fails at the foreach itself. A null item throws before
            // SaveChanges, so items already passed to Add earlier in the loop are not committed by
            // this call. An empty collection still ends in one SaveChanges.
            foreach (var t in entities)
            {
                if (t == null)
                    throw new NullReferenceException($"entity was not set to an instance of type {typeof(T)}");

                _repository.Add(t);
            }
            _unitOfWork.SaveChanges();
        }

        public virtual void BulkCreateIfNotExists(IEnumerable<T> entities, Expression<Func<T, bool>> predicate = null)
        {
            foreach (var t in entities)
            {
                if (t == null)
                    throw new NullReferenceException($"entity was not set to an instance of type {typeof(T)}");
                // The same predicate is applied to every item in the loop.
                _repository.AddIfNotExists(t, predicate);
            }
            _unitOfWork.SaveChanges();
        }

        public virtual void Update(T entity)
        {
            if (entity == null)
                throw new ArgumentNullException(nameof(entity));

            _repository.Edit(entity);
            _unitOfWork.SaveChanges();
        }

        public virtual void BulkUpdate(IEnumerable<T> entities)
        {
            foreach (var t in entities)
            {
                if (t == null)
                    throw new NullReferenceException($"entity was not set to an instance of type {typeof(T)}");

                _repository.Edit(t);
            }
            _unitOfWork.SaveChanges();
        }

        public virtual void Delete(T entity)
        {
            if (entity == null)
                throw new ArgumentNullException(nameof(entity));

            _repository.Delete(entity);
            _unitOfWork.SaveChanges();
        }

        public virtual void BulkDelete(IEnumerable<T> entities)
        {
            foreach (var t in entities)
            {
                if (t == null)
                    throw new NullReferenceException($"entity was not set to an instance of type {typeof(T)}");

                _repository.Delete(t);
            }
            _unitOfWork.SaveChanges();
        }

        public virtual void DeleteAll()
        {
            _repository.DeleteAll();
            _unitOfWork.SaveChanges();
        }

        /// <summary>
        /// The command text and parameters go to the repository unchanged. SaveChanges follows, as
        /// in every other write method here.
        /// </summary>
        public virtual void ExecuteCommand(string command, params object[] parameters)
        {
            _repository.ExecuteCommand(command, parameters);
            _unitOfWork.SaveChanges();
        }
    }
}
