namespace Quatemex.Model.Advanced.Entities
{
    /// <summary>
    /// Entity with a single key named Id.
    /// </summary>
    public interface IEntity<TKey> : IEntity
    {
        TKey Id { get; set; }
    }
}
