namespace Quatemex.Data.Panzerknacker.DrataZa.Context
{
    using Quatemex.Model.Advanced.Entities;

    /// <summary>
    /// The kiosk database as repositories and services take it.
    /// </summary>
    public interface IPanzerknackerDrataZaContext : IWriteEntities, IUnitOfWork
    {
    }
}
