using System;

namespace Quatemex.Model.Advanced.Entities
{
    /// <summary>
    /// Entity whose creation and last change are stamped by AuditableDbContext on save.
    /// </summary>
    public interface IAuditableEntity : IEntity
    {
        string CreatedBy { get; set; }
        DateTime CreatedDate { get; set; }
        string UpdatedBy { get; set; }
        DateTime UpdatedDate { get; set; }
    }
}
