using Quatemex.Model.Advanced.Entities;

namespace Quatemex.Model.Entities
{
    /// <summary>
    /// File stream entity with a single key named Id.
    /// </summary>
    public interface IFileStreamEntity<TKey> : IFileStreamEntity, IEntity<TKey>
    {
    }
}
