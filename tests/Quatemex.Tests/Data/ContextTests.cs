using System;
using System.Linq;
using Quatemex.Data.Panzerknacker.DrataZa.Context;
using Quatemex.Data.Panzerknacker.DrataZa.Models;
using Xunit;

namespace Quatemex.Tests.Data
{
    public class ContextTests : DatabaseTests
    {
        private static Ad NewAd(string title) => new Ad
        {
            Title = title, FileName = title + ".png", GueltigVon = new DateTime(2020, 1, 1), GueltigBis = new DateTime(2030, 1, 1)
        };

        [DatabaseFact]
        public void CreateGetUpdateDeleteAnAd()
        {
            int id;
            using (var context = new PanzerknackerDrataZaContext())
            {
                var ad = NewAd("first");
                context.Create(ad);
                context.SaveChanges();
                id = ad.Id;
            }

            using (var context = new PanzerknackerDrataZaContext())
            {
                var ad = context.Get<Ad>(id);
                Assert.Equal("first", ad.Title);
                ad.Title = "changed";
                context.Update(ad);
                context.SaveChanges();
                Assert.Equal("changed", context.Query<Ad>().Single(x => x.Id == id).Title);

                context.Delete(ad);
                context.SaveChanges();
                Assert.Null(context.Get<Ad>(id));
            }
        }
    }
}
