/*
 * Exercises the generic repository and entity service layers against a real database context. The
 * first test drives GenericRepository and GenericReadonlyRepository directly and calls SaveChanges
 * itself after each batch of writes, so its assertions only see what a save has made visible. The
 * second test builds services on the same context and checks their work through fresh contexts,
 * which shows that each service write is committed without an explicit save. Both tests work on
 * the same Ad table, so each one begins by removing every ad.
 */
using System;
using System.Linq;
using Quatemex.Data.Panzerknacker.DrataZa.Context;
using Quatemex.Data.Panzerknacker.DrataZa.Models;
using Quatemex.Model.Advanced.Entities;
using Quatemex.Repository.Contracts;
using Quatemex.Services;
using Xunit;

namespace Quatemex.Tests.Data
{
    public class RepositoryServiceTests : DatabaseTests
    {
        /// <summary>
        /// Title and file name are the same, and every ad gets the same validity window, so only
        /// the title tells ads apart in the assertions.
        /// </summary>
        private static Ad NewAd(string title) => new Ad
        {
            Title = title, FileName = title, GueltigVon = new DateTime(2020, 1, 1), GueltigBis = new DateTime(2030, 1, 1)
        };

        /// <summary>
        /// Forwards its arguments only, so the tests have a concrete EntityService&lt;Ad&gt; to
        /// call.
        /// </summary>
        private class AdService : EntityService<Ad>
        {
            public AdService(IUnitOfWork unitOfWork, IGenericRepository<Ad> repository) : base(unitOfWork, repository)
            {
            }
        }

        private class ReadonlyAdService : ReadonlyEntityService<Ad>
        {
            public ReadonlyAdService(IGenericReadonlyRepository<Ad> repository) : base(repository)
            {
            }
        }

        [DatabaseFact]
        public void RepositoriesReadAndWriteThroughTheContext()
        {
            using (var context = new PanzerknackerDrataZaContext())
            {
                // Clears ads left by earlier runs so the counts below start from zero.
                context.BulkDelete(context.Get<Ad>().ToList());
                context.SaveChanges();

                var repository = new GenericRepository<Ad>(context);
                var first = NewAd("repo-a");
                repository.Add(first);
                // Nothing matches yet, so repo-b is added; the same call after the save finds it
                // and adds nothing, which is why LongCount for repo-b is 1.
                repository.AddIfNotExists(NewAd("repo-b"), x => x.Title == "repo-b");
                context.SaveChanges();
                repository.AddIfNotExists(NewAd("repo-b"), x => x.Title == "repo-b");
                // The overload without a predicate does not store repo-c here: the count below is
                // 2, repo-a and repo-b.
                repository.AddIfNotExists(NewAd("repo-c"));
                context.SaveChanges();

                var readonlyRepository = new GenericReadonlyRepository<Ad>(context);
                Assert.Equal(2, readonlyRepository.Count());
                Assert.Equal(1L, readonlyRepository.LongCount(x => x.Title == "repo-b"));
                // first.Id is read only after the save, once the database has assigned it.
                Assert.Equal("repo-a", repository.GetById<Ad, int>(first.Id).Title);
                Assert.Equal(new[] { "repo-b" }, repository.FindBy(x => x.Title == "repo-b").Select(x => x.Title));

                var tracked = repository.SingleOrDefault(x => x.Title == "repo-b");
                tracked.Width = 5;
                repository.Edit(tracked);
                // The raw command binds 4 to @p0 and repo-a's id to @p1, alongside the tracked
                // edit of repo-b; ordering by title then gives widths 4 and 5.
                repository.ExecuteCommand("UPDATE Ad SET Width = @p0 WHERE Id = @p1", 4, first.Id);
                context.SaveChanges();
                Assert.Equal(new[] { 4, 5 }, readonlyRepository.GetAllAsQueryable().OrderBy(x => x.Title).Select(x => x.Width));

                // Deleting repo-a leaves repo-b, so the count is 1; DeleteAll then empties the
                // table.
                repository.Delete(repository.GetById<Ad, int>(first.Id));
                context.SaveChanges();
                Assert.Equal(1, repository.Count());
                repository.DeleteAll();
                context.SaveChanges();
                Assert.Empty(readonlyRepository.GetAll());
            }
        }

        [DatabaseFact]
        public void ServicesCommitEachWrite()
        {
            using (var context = new PanzerknackerDrataZaContext())
            {
                // The context serves as the unit of work and also backs the repository, so the
                // service's commit saves what the repository staged.
                var service = new AdService(context, new GenericRepository<Ad>(context));
                service.DeleteAll();
                service.Create(NewAd("s1"));
                service.BulkCreate(new[] { NewAd("s2"), NewAd("s3") });
                // s1 already exists, so nothing is added and s1 appears once in the read below.
                service.CreateIfNotExists(NewAd("s1"), x => x.Title == "s1");
                Assert.Throws<ArgumentNullException>(() => service.Update(null));

                var ad = service.SingleOrDefault(x => x.Title == "s2");
                ad.Width = 9;
                service.Update(ad);
                service.Delete(service.SingleOrDefault(x => x.Title == "s3"));
            }

            // A fresh context sees only committed data: s1 and s2 remain, s3 is gone and s2 has
            // width 9.
            using (var context = new PanzerknackerDrataZaContext())
            {
                var service = new ReadonlyAdService(new GenericReadonlyRepository<Ad>(context));
                Assert.Equal(new[] { "s1", "s2" }, service.GetAll().Select(x => x.Title).OrderBy(x => x));
                Assert.True(service.Exists(x => x.Width == 9));
            }

            using (var context = new PanzerknackerDrataZaContext())
            {
                var service = new AdService(context, new GenericRepository<Ad>(context));
                // A null element makes BulkCreate throw, and the check on a separate context shows
                // that the valid ad in the same batch was not stored either.
                Assert.Throws<NullReferenceException>(() => service.BulkCreate(new[] { NewAd("never"), null }));
                Assert.False(new PanzerknackerDrataZaContext().Query<Ad>().Any(x => x.Title == "never"));
            }
        }
    }
}
