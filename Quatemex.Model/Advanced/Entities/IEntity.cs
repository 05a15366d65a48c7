namespace Quatemex.Model.Advanced.Entities
{
    /// <summary>
    /// Marks a class as an entity that the contexts, repositories and services handle.
    /// </summary>
    public interface IEntity
    {
    }
}
