using Quatemex.Model.Advanced.Entities;

namespace Quatemex.Data.Panzerknacker.Log.Context
{
    /// <summary>
    /// The log database as repositories and services take it.
    /// </summary>
    public interface IPanzerknackerLogContext : IWriteEntities, IUnitOfWork
    {
    }
}
