using System.Linq;

namespace Quatemex.Model.Advanced.Entities
{
    /// <summary>
    /// Read access to the entity sets of a store.
    /// </summary>
    public interface IReadEntities
    {
        IQueryable<TEntity> Query<TEntity>() where TEntity : class, IEntity;
    }
}
