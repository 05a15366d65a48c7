namespace Quatemex.Data.Hermes.Objektstamm.Context
{
    using Quatemex.Model.Advanced.Entities;

    /// <summary>
    /// The publication master data as repositories and services take it.
    /// </summary>
    public interface IHermesObjektstammContext : IWriteEntities, IUnitOfWork
    {
    }
}
