/*
 * Adds a DbContext lookup of the table behind an entity type by walking EF's metadata: from the
 * CLR type to its object-space entity type, then to the entity set mapping that names it, and
 * finally to the store entity set of that mapping.
 */
using System;
using System.Data.Entity;
using System.Data.Entity.Core.Mapping;
using System.Data.Entity.Core.Metadata.Edm;
using System.Data.Entity.Core.Objects;
using System.Data.Entity.Infrastructure;
using System.Linq;

namespace Quatemex.Model.Extensions
{
    public static partial class DbContextExtensions
    {
        /// <summary>
        /// Reads the table that the model maps the entity type, or its EF proxy type, to.
        /// </summary>
        public static string GetTableName(this DbContext context, Type type)
        {
            type = ObjectContext.GetObjectType(type);
            var metadata = ((IObjectContextAdapter)context).ObjectContext.MetadataWorkspace;
            var objectItems = (ObjectItemCollection)metadata.GetItemCollection(DataSpace.OSpace);
            // Single throws when the model holds no entity type for this CLR type, for example a
            // type that the context does not map.
            var entityType = metadata.GetItems<EntityType>(DataSpace.OSpace)
                .Single(e => objectItems.GetClrType(e) == type);
            var mapping = metadata.GetItems<EntityContainerMapping>(DataSpace.CSSpace).Single()
                .EntitySetMappings.Single(s => s.EntityTypeMappings.Any(m =>
                    (m.EntityType ?? m.IsOfEntityTypes.FirstOrDefault())?.Name == entityType.Name));
            // Single on the fragments throws for an entity that is split over several tables.
            var table = mapping.EntityTypeMappings.First().Fragments.Single().StoreEntitySet;

            // The Table annotation is present when the table name differs from the store set name;
            // when its value is null, the set name itself is returned.
            return (string)table.MetadataProperties["Table"].Value ?? table.Name;
        }
    }
}
