/*
 * Adds DbContext helpers for finding an entity's table name and turning a LINQ query into an
 * ObjectQuery. Both GetTableName overloads resolve a type, from the generic argument or the
 * instance's runtime type, and pass it to the Type overload.
 */
using System;
using System.Data.Entity;
using System.Data.Entity.Core.Mapping;
using System.Data.Entity.Core.Objects;
using System.Data.Entity.Infrastructure;
using System.Linq;
using Quatemex.Model.Advanced.Entities;

namespace Quatemex.Model.Extensions
{
    public static partial class DbContextExtensions
    {
        public static string GetTableName<TEntity>(this DbContext context) where TEntity : class,IEntity
        {
            return context.GetTableName(typeof(TEntity));
        }

        public static string GetTableName(this DbContext context, IEntity entity)
        {
            if (entity == null)
                throw new ArgumentNullException(nameof(entity));

            return context.GetTableName(entity.GetType());
        }

        public static ObjectQuery<TEntity> GetObjectQuery<TEntity>(this DbContext context,IQueryable<TEntity> query) where TEntity:class,IEntity
        {
            // An ObjectQuery is returned as is; any other query has its expression rebuilt through
            // a new ObjectSet's provider, which yields an ObjectQuery over the same expression.
            return ((query as ObjectQuery<TEntity>) ??
                           ((IQueryable)((IObjectContextAdapter)context).ObjectContext.CreateObjectSet<TEntity>())
                           .Provider.CreateQuery<TEntity>(query.Expression)) as ObjectQuery<TEntity>;
        }
        
    }
}
