/*
 * Provides an Entity Framework 6 base context that stamps audit fields on save and exposes generic
 * read, write, bulk and raw-SQL operations. Both save paths first run
 * SetAuditableEntityProperties, so every added or modified IAuditableEntity gets its user and date
 * fields set before the base save writes them. Create, Update and Delete for single entities only
 * change tracker state, so nothing reaches the database until a save. The expression-based bulk
 * methods go through Z.EntityFramework.Plus and run at once, outside SaveChanges and its audit
 * stamping. Get returns tracked queries, Query returns untracked ones, and DiscardChanges rolls
 * tracker state back.
 */
using System;
using System.Collections.Generic;
using System.Data.Common;
using System.Data.Entity;
using System.Data.Entity.Infrastructure;
using System.Linq;
using System.Linq.Expressions;
using System.Threading;
using System.Threading.Tasks;
using Quatemex.Model.Advanced.Entities;
using Quatemex.Model.Entities;
using Quatemex.Model.Extensions;
using Z.EntityFramework.Plus;

namespace Quatemex.Model.Context
{
        public abstract class AuditableDbContext : DbContext, IWriteEntities, IUnitOfWork, IReadEntities
        {
                /// <summary>
                /// The SQL and messages the context logs through Database.Log are written to the
                /// trace listeners.
                /// </summary>
                protected AuditableDbContext(string nameOrConnectionString) : base(nameOrConnectionString)
                {
                        Database.Log = (s) =>
                                System.Diagnostics.Trace.WriteLine(s);
                }

                public override int SaveChanges()
                {
                        // Stamping runs before base.SaveChanges so the audit values go out in the
                        // same save; without it, added rows would keep default creator fields.
                        SetAuditableEntityProperties();

                        return base.SaveChanges();
                }

                public override async Task<int> SaveChangesAsync()
                {
                        // Forwards with CancellationToken.None so the stamping lives only in the
                        // token overload.
                        return await this.SaveChangesAsync(CancellationToken.None);
                }

                public override async Task<int> SaveChangesAsync(CancellationToken token)
                {
                        SetAuditableEntityProperties();

                        return await base.SaveChangesAsync(token);
                }

                /// <summary>
                /// For each added or modified IAuditableEntity, sets CreatedBy and CreatedDate only
                /// on insert and, on update, keeps them out of the UPDATE statement; UpdatedBy and
                /// UpdatedDate are set in both cases. Deleted and unchanged entries are left alone.
                /// </summary>
                private void SetAuditableEntityProperties()
                {
                        // With nothing pending there are no entries to stamp, so the scan is
                        // skipped.
                        if (!this.ChangeTracker.HasChanges())
                                return;

                        var entries = this.ChangeTracker.Entries().Where(x =>
                                x.Entity is IAuditableEntity && (x.State == EntityState.Added || x.State == EntityState.Modified));

                        foreach (var source in entries)
                        {
                                var entity = source.Entity as IAuditableEntity;

                                // The filter above already keeps only IAuditableEntity entries, so
                                // this skip only guards the cast.
                                if (entity == null)
                                        continue;

                                // A null identity name becomes an empty string, so this method
                                // never writes null into the user columns.
                                string userName = System.Threading.Thread.CurrentPrincipal.Identity.Name ?? string.Empty;
                                // UTC time is read once per entry, so entries in one save can
                                // differ by a few ticks.
                                DateTime currentDate = DateTime.UtcNow;

                                if (source.State == EntityState.Added)
                                {
                                        entity.CreatedBy = userName;
                                        entity.CreatedDate = currentDate;
                                }
                                else
                                {
                                        // Marking the creation fields unmodified keeps whatever
                                        // the row already holds, even when the entity carries
                                        // other or default values, for example an entity passed to
                                        // Update with CreatedDate left at DateTime.MinValue.
                                        this.Entry(entity).Property(x => x.CreatedBy).IsModified = false;
                                        this.Entry(entity).Property(x => x.CreatedDate).IsModified = false;
                                }

                                // Set for inserts and updates alike, so a new row starts with
                                // equal created and updated values.
                                entity.UpdatedBy = userName;
                                entity.UpdatedDate = currentDate;
                        }
                }

                /// <summary>
                /// Rolls every tracked change back in memory: added entities are detached, modified
                /// ones reset to their loaded values, and deleted ones reloaded from the database,
                /// which leaves them Unchanged.
                /// </summary>
                public virtual void DiscardChanges()
                {
                        if (!ChangeTracker.HasChanges())
                                return;

                        var entries = ChangeTracker.Entries().Where(x => x != null);

                        // Entries are handled by state; Unchanged and Detached entries fall
                        // through the switch untouched.
                        foreach (DbEntityEntry source in entries)
                        {
                                switch (source.State)
                                {
                                        case EntityState.Added:
                                                // Added entities were never saved, so detaching
                                                // simply drops them from the context.
                                                source.State = EntityState.Detached;
                                                break;

                                        case EntityState.Modified:
                                                // Setting Unchanged puts the loaded values back
                                                // and clears the modified flags.
                                                source.State = EntityState.Unchanged;
                                                break;

                                        case EntityState.Deleted:
                                                // Reload queries the database and leaves the entity
                                                // Unchanged with the stored values, which undoes the
                                                // pending delete.
                                                source.Reload();
                                                break;
                                }
                        }
                }

                /// <summary>
                /// Deleted entries are reloaded one after another, and the returned task completes
                /// once all of them finish.
                /// </summary>
                public virtual async Task DiscardChangesAsync(CancellationToken token)
                {
                        if (!ChangeTracker.HasChanges())
                                return;

                        var entries = ChangeTracker.Entries().Where(x => x != null);

                        foreach (DbEntityEntry source in entries)
                        {
                                switch (source.State)
                                {
                                        case EntityState.Added:
                                                source.State = EntityState.Detached;
                                                break;

                                        case EntityState.Modified:
                                                // Same reset to loaded values as in DiscardChanges.
                                                source.State = EntityState.Unchanged;
                                                break;

                                        case EntityState.Deleted:
                                                // The context allows one operation at a time.
                                                await source.ReloadAsync(token);
                                                break;
                                }
                        }
                }

                /// <summary>
                /// Builds the key in the order given, first key then the others: Get&lt;T&gt;(1, 2)
                /// looks up composite key (1, 2). Find returns an entity the context already tracks
                /// without a query, otherwise queries the database, and returns null when nothing
                /// matches.
                /// </summary>
                public virtual TEntity Get<TEntity>(object firstKeyValue, params object[] otherKeyValues) where TEntity : class, IEntity
                {
                        // A null first key is rejected, while a null otherKeyValues array just
                        // means no extra key parts.
                        if (firstKeyValue == null)
                                throw new ArgumentNullException(nameof(firstKeyValue));

                        var keys = new List<object>() { firstKeyValue };

                        if (otherKeyValues != null)
                                keys.AddRange(otherKeyValues);

                        return Set<TEntity>().Find(keys.ToArray()); // Will throw if there are more keys than key fields.
                }

                /// <summary>
                /// Same key assembly as Get; the token sits before the params array because params
                /// must come last.
                /// </summary>
                public virtual Task<TEntity> GetAsync<TEntity>(object firstKeyValue, CancellationToken token,
                        params object[] otherKeyValues) where TEntity : class, IEntity
                {
                        if (firstKeyValue == null)
                                throw new ArgumentNullException(nameof(firstKeyValue));

                        var keys = new List<object>() { firstKeyValue };

                        if (otherKeyValues != null)
                                keys.AddRange(otherKeyValues);

                        // FindAsync takes the token first and the key values after it.
                        return Set<TEntity>().FindAsync(token, keys.ToArray());
                }

                public virtual IQueryable<TEntity> Get<TEntity>() where TEntity : class, IEntity
                {
                        // Wrapping in DbEntitySet keeps EF async operators such as ToListAsync
                        // working on the tracked set.
                        return new DbEntitySet<TEntity>(Set<TEntity>(),this);
                }

                public virtual void Create<TEntity>(TEntity entity) where TEntity : class, IEntity
                {
                        // Only detached entities are added; one already tracked in any state,
                        // including Deleted, is left as is, so calling Create twice adds it once.
                        if (Entry(entity).State != EntityState.Detached)
                                return;

                        // Add also marks untracked related entities reachable from this one as
                        // Added.
                        Set<TEntity>().Add(entity);
                }

                public virtual void BulkCreate<TEntity>(IEnumerable<TEntity> entities) where TEntity : class, IEntity
                {
                        // Each entity goes through Create, so already tracked ones are skipped;
                        // nothing is written until a save.
                        foreach (TEntity entity in entities)
                                Create(entity);
                }

                public Task<int> BulkDeleteAsync<TEntity>(Expression<Func<TEntity, bool>> where, CancellationToken token) where TEntity : class,IEntity
                {
                        // Runs one DELETE for every row matching the predicate right away, without
                        // loading rows or calling SaveChanges, and returns the affected row count.
                        return Set<TEntity>().Where(@where).DeleteAsync(token);
                }  


                public virtual void Update<TEntity>(TEntity entity) where TEntity : class, IEntity
                {
                        // Setting Modified attaches a detached entity and marks every scalar
                        // property changed, so the save writes all columns except the creation
                        // fields that SetAuditableEntityProperties excludes.
                        Entry(entity).State = EntityState.Modified;

                }

                public void BulkUpdate<TEntity>(IEnumerable<TEntity> entities) where TEntity : class, IEntity
                {
                        foreach (TEntity entity in entities)
                                Update(entity);
                }

                //https://github.com/zzzprojects/EntityFramework-Plus/wiki/EF-Batch-Update
                public int BulkUpdate<TEntity>(Expression<Func<TEntity, bool>> where, Expression<Func<TEntity, TEntity>> properties) where TEntity : class,IEntity
                {
                        // Executes a set-based UPDATE immediately, for example where x => x.Id >
                        // 10 with properties x => new TEntity { ... } changes every matching row
                        // and returns the count; audit fields are not stamped here.
                        return Set<TEntity>().Where(@where).Update(properties);
                }

                public Task<int> BulkUpdateAsync<TEntity>(Expression<Func<TEntity, bool>> where,Expression<Func<TEntity,TEntity>> properties,CancellationToken token) where TEntity : class, IEntity
                {
                        return Set<TEntity>().Where(@where).UpdateAsync(properties, token);
                }

                public virtual void Delete<TEntity>(TEntity entity) where TEntity : class, IEntity
                {
                        // Deleting an entity already marked Deleted does nothing, so repeated
                        // calls have no further effect.
                        if (Entry(entity).State == EntityState.Deleted)
                                return;

                        // A detached entity, such as one from Query, is attached first.
                        if (Entry(entity).State == EntityState.Detached)
                                Set<TEntity>().Attach(entity);

                        // Remove on an Added entity detaches it instead, since it was never saved.
                        Set<TEntity>().Remove(entity);
                }

                public virtual void BulkDelete<TEntity>(IEnumerable<TEntity> entities) where TEntity : class, IEntity
                {
                        foreach (TEntity entity in entities)
                                Delete(entity);
                }

                //https://github.com/zzzprojects/EntityFramework-Plus/wiki/EF-Batch-Delete
                public int BulkDelete<TEntity>(Expression<Func<TEntity, bool>> where) where TEntity : class, IEntity
                {
                        return Set<TEntity>().Where(@where).Delete();
                }

                public virtual void Reload<TEntity>(TEntity entity) where TEntity : class, IEntity
                {
                        // Overwrites the entity's values with the database row and leaves it
                        // Unchanged, discarding pending edits.
                        Entry(entity).Reload();
                }

                public virtual Task ReloadAsync<TEntity>(TEntity entity, CancellationToken token) where TEntity : class,IEntity
                {
                        return Entry(entity).ReloadAsync(token);
                }

                public int ExecuteRawQuery(string commandText,object[] commandParameters)
                {
                        // Parameters are passed to the provider apart from the command text; the
                        // return is the result the database reports, usually rows affected.
                        return Database.ExecuteSqlCommand(commandText, commandParameters);
                }

                public async Task<int> ExecuteRawQueryAsync(string commandText, object[] commandParameters,CancellationToken token)
                {
                        // The token goes before the parameters, matching ExecuteSqlCommandAsync's
                        // signature.
                        return await Database.ExecuteSqlCommandAsync(commandText,token, commandParameters);
                }

                public IEnumerable<TEntity> ExecuteRawQuery<TEntity>(string commandText,object[] commandParameters)
                {
                        // The query runs only when enumerated, and again on each enumeration; its
                        // results are not tracked by the context.
                        return Database.SqlQuery<TEntity>(commandText, commandParameters);
                }

                public async Task<List<TEntity>> ExecuteRawQueryAsync<TEntity>(string commandText, object[] commandParameters, CancellationToken token)
                {
                        // ToListAsync runs the query once and materializes every row.
                        return await Database.SqlQuery<TEntity>(commandText, commandParameters).ToListAsync(token);
                }
                
                /// <summary>
                /// Eagerly load a navigation property path using a lambda expression.
                /// If the source is null, it is returned. If the expression is null, the source is returned untouched.
                /// </summary>
                public virtual IQueryable<TEntity> EagerLoad<TEntity>(IQueryable<TEntity> query,
                        Expression<Func<TEntity, object>> expression) where TEntity : class, IEntity
                {
                        // A null query or a null expression both fall through, so the input is
                        // returned as it came.
                        if (query != null && expression != null)
                        {
                               query = query.Include(expression);
                        }

                        return query;
                }

                /// <summary>
                /// Eagerly load a navigation property path using a string.
                /// If the source is null or the navigationPath is empty/whitespace, the source is returned
                /// untouched.
                /// </summary>
                public virtual IQueryable<TEntity> EagerLoad<TEntity>(IQueryable<TEntity> query,
                        string navigationPath) where TEntity : class, IEntity
                {
                        if (query != null && !string.IsNullOrWhiteSpace(navigationPath))
                        {
                                // The path takes dot-separated navigation names, so "A.B" loads A
                                // and then B on each A.
                                query = query.Include(navigationPath);
                        }

                        return query;
                }

                public virtual IQueryable<TEntity> Query<TEntity>() where TEntity : class, IEntity
                {
                        // Entities read through this set are not tracked, so edits to them are
                        // saved only after passing them to Update.
                        return new DbEntitySet<TEntity>(Set<TEntity>().AsNoTracking(), this); // Turn off change tracking for query.
                }

                protected override void OnModelCreating(DbModelBuilder modelBuilder)
                {
                        // Tables are named after the entity class without pluralizing, and foreign
                        // key columns get no automatic index.
                        modelBuilder.Conventions.Remove<System.Data.Entity.ModelConfiguration.Conventions.PluralizingTableNameConvention>();
                        modelBuilder.Conventions.Remove<System.Data.Entity.ModelConfiguration.Conventions.ForeignKeyIndexConvention>();
                        // Every DateTime maps to datetime2, whose range includes
                        // DateTime.MinValue, unlike SQL Server datetime, which starts in 1753.
                        modelBuilder.Properties<DateTime>().Configure(c => c.HasColumnType("datetime2"));


                }
        }
}
