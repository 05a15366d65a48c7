/*
 * Entity with only an integer Id, which EF takes as its key by convention.
 */
namespace Quatemex.Data.Hermes.Objektstamm.Models
{
    using Quatemex.Model.Advanced.Entities;

    public class pkos_GrossoSubObjekt : IEntity
    {
        public int Id { get; set; }
    }
}
