using System;

namespace Quatemex.Model.Advanced.Entities
{
    /// <summary>
    /// Base of audited entities with a single key named Id.
    /// </summary>
    public abstract class AuditableEntity<TKey> : IAuditableEntity, IEntity<TKey>
    {
        public TKey Id { get; set; }
        public string CreatedBy { get; set; }
        public DateTime CreatedDate { get; set; }
        public string UpdatedBy { get; set; }
        public DateTime UpdatedDate { get; set; }
    }
}
