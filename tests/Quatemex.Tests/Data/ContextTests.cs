/*
 * Checks the DrataZa context's data API against a database: Create, Get, Query, Update, Delete,
 * Reload, DiscardChanges, bulk and raw SQL operations, eager loading and mapping lookups. Each
 * test opens short-lived contexts, so a later context sees only what an earlier one saved. The
 * tests show that Query returns untracked entities while Get returns tracked ones. They also show
 * that SaveChanges stamps the creation and update audit fields from the current thread principal.
 * Many checks compare the row counts returned by SaveChanges or by bulk calls, which pins down how
 * many rows each operation touches.
 */
using System;
using System.Collections.Generic;
using System.Data.Entity;
using System.Data.Entity.Core.Objects;
using System.Data.Entity.Infrastructure;
using System.Linq;
using System.Security.Principal;
using System.Threading;
using Quatemex.Data.Panzerknacker.DrataZa.Context;
using Quatemex.Data.Panzerknacker.DrataZa.Models;
using Quatemex.Model.Extensions;
using Xunit;

namespace Quatemex.Tests.Data
{
    public class ContextTests : DatabaseTests
    {
        /// <summary>
        /// The title doubles as the file name stem, and the validity window is fixed.
        /// </summary>
        private static Ad NewAd(string title) => new Ad
        {
            Title = title, FileName = title + ".png", GueltigVon = new DateTime(2020, 1, 1), GueltigBis = new DateTime(2030, 1, 1)
        };

        /// <summary>
        /// Bulk-creates the ads in a fresh context, saves them and returns the first ad's key. The
        /// save has filled in that key, so later contexts can look the row up.
        /// </summary>
        private static int Save(params Ad[] ads)
        {
            using (var context = new PanzerknackerDrataZaContext())
            {
                context.BulkCreate(ads);
                context.SaveChanges();
                return ads[0].Id;
            }
        }

        [DatabaseFact]
        public void CreateGetUpdateReloadDeleteAnAd()
        {
            int id = Save(NewAd("first"));

            using (var context = new PanzerknackerDrataZaContext())
            {
                // Get loads a tracked entity, so Update and SaveChanges write the changed title
                // and Query sees it again.
                var ad = context.Get<Ad>(id);
                Assert.Equal("first", ad.Title);
                ad.Title = "changed";
                context.Update(ad);
                context.SaveChanges();
                Assert.Equal("changed", context.Query<Ad>().Single(x => x.Id == id).Title);

                // Reload throws away the unsaved in-memory title and takes the stored value back.
                ad.Title = "unsaved";
                context.Reload(ad);
                Assert.Equal("changed", ad.Title);

                context.Delete(ad);
                context.SaveChanges();
                Assert.Null(context.Get<Ad>(id));
            }

            int untracked = Save(NewAd("untracked"));
            using (var context = new PanzerknackerDrataZaContext())
            {
                // Query returns an untracked entity, yet Delete still removes its row, and
                // SaveChanges reports one row affected.
                context.Delete(context.Query<Ad>().Single(x => x.Id == untracked));
                Assert.Equal(1, context.SaveChanges());
            }
        }

        [DatabaseFact]
        public void SaveStampsCreatedAndUpdatedAndKeepsCreatedOnUpdate()
        {
            // Starting one second early absorbs clock resolution. The range check against UtcNow
            // expects the stamp in UTC.
            var before = DateTime.UtcNow.AddSeconds(-1);
            // The name of the current thread principal becomes CreatedBy on insert and UpdatedBy
            // on update.
            Thread.CurrentPrincipal = new GenericPrincipal(new GenericIdentity("alice"), new string[0]);
            int id = Save(NewAd("audited"));

            Thread.CurrentPrincipal = new GenericPrincipal(new GenericIdentity("bob"), new string[0]);
            using (var context = new PanzerknackerDrataZaContext())
            {
                var copy = context.Query<Ad>().Single(x => x.Id == id);
                // The update tries to overwrite the creation fields. A fresh read must still show
                // the first principal and a creation time in range, so saving an update leaves
                // these fields alone.
                copy.CreatedBy = "mallory";
                copy.CreatedDate = DateTime.MinValue;
                context.Update(copy);
                context.SaveChanges();
            }

            using (var context = new PanzerknackerDrataZaContext())
            {
                var ad = context.Get<Ad>(id);
                Assert.Equal("alice", ad.CreatedBy);
                Assert.InRange(ad.CreatedDate, before, DateTime.UtcNow);
                Assert.Equal("bob", ad.UpdatedBy);
                Assert.True(ad.UpdatedDate >= ad.CreatedDate);
            }
        }

        [DatabaseFact]
        public void DiscardChangesUndoesEachState()
        {
            int[] ids = { Save(NewAd("kept")), Save(NewAd("deleted")) };

            // The same scenario runs once with the synchronous discard and once with the
            // asynchronous one, each in its own context.
            foreach (var discard in new Action<PanzerknackerDrataZaContext>[] { c => c.DiscardChanges(), c => c.DiscardChangesAsync(CancellationToken.None).Wait() })
            {
                using (var context = new PanzerknackerDrataZaContext())
                {
                    var modified = context.Get<Ad>(ids[0]);
                    var deleted = context.Get<Ad>(ids[1]);
                    var added = NewAd("added");
                    modified.Title = "modified";
                    context.Delete(deleted);
                    context.Create(added);

                    // Discarding reverts the modified entity to its stored values and to
                    // Unchanged, puts the deleted one back to Unchanged and detaches the added
                    // one. A following SaveChanges therefore writes nothing.
                    discard(context);

                    Assert.Equal(EntityState.Unchanged, context.Entry(modified).State);
                    Assert.Equal("kept", modified.Title);
                    Assert.Equal(EntityState.Unchanged, context.Entry(deleted).State);
                    Assert.Equal(EntityState.Detached, context.Entry(added).State);
                    Assert.Equal(0, context.SaveChanges());
                }
            }
        }

        [DatabaseFact]
        public void CreateTwiceAddsOnceAndQueryIsUntracked()
        {
            using (var context = new PanzerknackerDrataZaContext())
            {
                var ad = NewAd("once");
                context.Create(ad);
                // A second Create of the same instance does not add it twice, so only one row is
                // saved.
                context.Create(ad);
                Assert.Equal(1, context.SaveChanges());

                // Query yields a Detached entity, while Get yields a tracked, Unchanged one.
                Assert.Equal(EntityState.Detached, context.Entry(context.Query<Ad>().Single(x => x.Title == "once")).State);
                Assert.Equal(EntityState.Unchanged, context.Entry(context.Get<Ad>().Single(x => x.Title == "once")).State);
                Assert.Single(context.Get<Ad>().Where(x => x.Title == "once").ToListAsync().Result);
            }
        }

        [DatabaseFact]
        public void BulkOperationsChangeExactlyTheMatchingRows()
        {
            Save(NewAd("bulk-a"), NewAd("bulk-b"), NewAd("bulk-c"), NewAd("other"));

            using (var context = new PanzerknackerDrataZaContext())
            {
                var tracked = context.Get<Ad>().Where(x => x.Title.StartsWith("bulk-")).ToList();
                tracked.ForEach(x => x.Width = 7);
                // BulkUpdate with a list marks the tracked entities for saving, so SaveChanges
                // reports the three changed rows.
                context.BulkUpdate(tracked);
                Assert.Equal(3, context.SaveChanges());

                // The predicate overloads run against the database at once and return the affected
                // row count, with no SaveChanges in between. The member-init expression lists the
                // columns to set. Ordered by title, bulk-a and bulk-b carry 9 and bulk-c carries
                // 8, while "other" drops out because its Width is not 7.
                Assert.Equal(2, context.BulkUpdate<Ad>(x => x.Title == "bulk-a" || x.Title == "bulk-b", x => new Ad { Height = 9, LinkUrl = null }));
                Assert.Equal(1, context.BulkUpdateAsync<Ad>(x => x.Title == "bulk-c", x => new Ad { Height = 8 }, CancellationToken.None).Result);
                Assert.Equal(1, context.Query<Ad>().UpdateWhere(x => x.Title == "other", x => new Ad { Height = 1 }).Result);
                Assert.Equal(new[] { 9, 9, 8 }, context.Query<Ad>().Where(x => x.Width == 7).OrderBy(x => x.Title).Select(x => x.Height).ToArray());

                Assert.Equal(1, context.BulkDelete<Ad>(x => x.Title == "bulk-a"));
                Assert.Equal(1, context.BulkDeleteAsync<Ad>(x => x.Title == "bulk-b", CancellationToken.None).Result);
                // bulk-a is already gone, so the repeated delete matches zero rows.
                Assert.Equal(0, context.Query<Ad>().DeleteWhere(x => x.Title == "bulk-a").Result);
                Assert.Equal(new[] { "bulk-c" }, context.Query<Ad>().Where(x => x.Width == 7).Select(x => x.Title).ToArray());
                Assert.Equal(1, context.Query<Ad>().Count(x => x.Title == "other"));

                // Like the list form of BulkUpdate, the list form of BulkDelete waits for
                // SaveChanges, which then removes the two rows.
                context.BulkDelete(context.Get<Ad>().Where(x => x.Title == "bulk-c" || x.Title == "other").ToList());
                Assert.Equal(2, context.SaveChanges());
            }
        }

        [DatabaseFact]
        public void RawQueriesTakeParameters()
        {
            int id = Save(NewAd("raw"));

            using (var context = new PanzerknackerDrataZaContext())
            {
                // Parameters bind by position to @p0, @p1 and so on. The non-generic calls return
                // the number of affected rows, and the generic ones return the selected column
                // values.
                Assert.Equal(1, context.ExecuteRawQuery("UPDATE Ad SET Title = @p0 WHERE Id = @p1", new object[] { "raw2", id }));
                Assert.Equal(1, context.ExecuteRawQueryAsync("UPDATE Ad SET Width = @p0 WHERE Id = @p1", new object[] { 3, id }, CancellationToken.None).Result);
                Assert.Equal(new[] { "raw2" }, context.ExecuteRawQuery<string>("SELECT Title FROM Ad WHERE Id = @p0", new object[] { id }));
                Assert.Equal(new[] { 3 }, context.ExecuteRawQueryAsync<int>("SELECT Width FROM Ad WHERE Id = @p0", new object[] { id }, CancellationToken.None).Result);
            }
        }

        [DatabaseFact]
        public void EagerLoadIncludesByLambdaAndByPath()
        {
            using (var context = new PanzerknackerDrataZaContext())
            {
                var quelle = new BildQuelle { Id = 1, Bezeichnung = "Verlag" };
                quelle.Bild.Add(new Bild());
                context.Create(quelle);
                context.SaveChanges();
                // With lazy loading off, Bild is filled only when it is included.
                context.Configuration.LazyLoadingEnabled = false;

                Assert.Empty(context.Query<BildQuelle>().Single().Bild);
                // EagerLoad includes the navigation either by lambda or by path string. A blank
                // path or a null expression loads nothing extra, and a null query yields null.
                Assert.Single(context.EagerLoad(context.Query<BildQuelle>(), x => x.Bild).Single().Bild);
                Assert.Single(context.EagerLoad(context.Query<BildQuelle>(), "Bild").Single().Bild);
                Assert.Empty(context.EagerLoad(context.Query<BildQuelle>(), " ").Single().Bild);
                Assert.Empty(context.EagerLoad(context.Query<BildQuelle>(), (System.Linq.Expressions.Expression<Func<BildQuelle, object>>)null).Single().Bild);
                Assert.Null(context.EagerLoad<BildQuelle>(null, "Bild"));
            }
        }

        [DatabaseFact]
        public void ContextExtensionsReadTheMappingAndBuildCommands()
        {
            Save(NewAd("command one"), NewAd("command two"));
            using (var context = new PanzerknackerDrataZaContext())
            {
                context.SitemapChangeFrequency.Add(new SitemapChangeFrequency { Description = "daily" });
                context.SaveChanges();
            }

            using (var context = new PanzerknackerDrataZaContext())
            {
                // GetTableName resolves the mapped table from a type, from an instance, or from a
                // proxy instance whose runtime type differs from the entity type.
                Assert.Equal("Ad", context.GetTableName<Ad>());
                Assert.Equal("FehlendesBild", context.GetTableName(new FehlendesBild()));
                var proxy = context.SitemapChangeFrequency.Single();
                Assert.NotEqual(typeof(SitemapChangeFrequency), proxy.GetType());
                Assert.Equal("SitemapChangeFrequency", context.GetTableName(proxy));

                var title = "command two";
                // GetObjectQuery exposes the LINQ query as an ObjectQuery, and ToDbCommand turns
                // it into a plain command. The connection is opened by hand because ExecuteReader
                // needs an open connection. Exactly one row must match.
                var objectQuery = context.GetObjectQuery(context.Ad.Where(x => x.Title == title));
                var command = objectQuery.ToDbCommand();
                context.Database.Connection.Open();
                using (var reader = command.ExecuteReader())
                {
                    Assert.True(reader.Read());
                    Assert.Equal(title, reader["Title"]);
                    Assert.False(reader.Read());
                }
            }
        }
    }
}
