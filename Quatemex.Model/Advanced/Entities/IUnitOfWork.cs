namespace Quatemex.Model.Advanced.Entities
{
    /// <summary>
    /// Commits the changes made through IWriteEntities.
    /// </summary>
    public interface IUnitOfWork
    {
        int SaveChanges();
    }
}
