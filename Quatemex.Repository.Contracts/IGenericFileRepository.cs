/*
 * Contracts for file-backed repositories: reading exposes the file name, and writing adds
 * whole-set overwrite plus an explicit save.
 */
using System.Collections.Generic;
using Quatemex.Model.Advanced.Entities;

namespace Quatemex.Repository.Contracts
{
    public interface IGenericFileRepository<T> : IGenericRepository<T>, IGenericReadonlyFileRepository<T> where T : IEntity
    {
        /// <summary>
        /// Replaces the stored set with the given entities.
        /// </summary>
        void OverwriteAll(IEnumerable<T> entites);
        void SaveChanges();
    }

    public interface IGenericReadonlyFileRepository<T> : IGenericReadonlyRepository<T> where T : IEntity
    {
        string FileName { get; }
    }
}
