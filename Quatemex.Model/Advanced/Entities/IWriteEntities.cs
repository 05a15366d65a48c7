using System.Linq;

namespace Quatemex.Model.Advanced.Entities
{
    /// <summary>
    /// Write access to the entity sets of a store; changes are committed by IUnitOfWork.
    /// </summary>
    public interface IWriteEntities : IReadEntities
    {
        TEntity Get<TEntity>(object firstKeyValue, params object[] otherKeyValues) where TEntity : class, IEntity;
        IQueryable<TEntity> Get<TEntity>() where TEntity : class, IEntity;
        void Create<TEntity>(TEntity entity) where TEntity : class, IEntity;
        void Update<TEntity>(TEntity entity) where TEntity : class, IEntity;
        void Delete<TEntity>(TEntity entity) where TEntity : class, IEntity;
        int ExecuteRawQuery(string commandText, object[] commandParameters);
    }
}
