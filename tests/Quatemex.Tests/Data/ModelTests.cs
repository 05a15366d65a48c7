/*
 * Saves small object graphs through three contexts: the DrataZa kiosk model, the request log and
 * the Objektstamm master data. Each graph is read back in a new context to check relations, values
 * and column types. Related entities are attached through navigation properties, so a single
 * Create call saves a whole graph.
 */
using System;
using System.Data.Entity;
using System.Linq;
using Quatemex.Data.Hermes.Objektstamm.Context;
using Quatemex.Data.Panzerknacker.DrataZa.Context;
using Quatemex.Data.Panzerknacker.DrataZa.Models;
using Quatemex.Data.Panzerknacker.Log.Context;
using Xunit;
using LogRow = Quatemex.Data.Panzerknacker.Log.Models.Log;
using ErrorLogRow = Quatemex.Data.Panzerknacker.Log.Models.ErrorLog;
using Objektstamm = Quatemex.Data.Hermes.Objektstamm.Models;

namespace Quatemex.Tests.Data
{
    public class ModelTests : DatabaseTests
    {
        [DatabaseFact]
        public void KioskModelSavesAndQueriesItsRelations()
        {
            using (var context = new PanzerknackerDrataZaContext())
            {
                // Explicit keys are set on the lookup entities. The Objekt links to them only
                // through navigation properties, and its Folge is added to its collection before
                // Create.
                var gruppe = new Hauptgruppe { Id = 3, Bezeichnung = "Sport", de_DE = "Sport" };
                var untergruppe = new Untergruppe { Id = 4, Hauptgruppe = gruppe, Bezeichnung = "Fussball", de_DE = "Fussball" };
                var weise = new Erscheinungsweise { Id = 1, Bezeichnung = "woechentlich", de_DE = "woechentlich" };
                var objekt = new Objekt { Id = 10, Titel = "Kicker", Hauptgruppe1 = gruppe, Untergruppe1 = untergruppe, Erscheinungsweise1 = weise };
                objekt.Folge.Add(new Folge { Folge1 = 1, Erstverkaufsdatum = new DateTime(2021, 3, 1), Verkaufspreis = 2.5m });
                context.Create(objekt);
                // DateTime.MinValue lies below the range of SQL Server's datetime type, so this
                // save relies on the Date column being datetime2, which the next assertions check.
                context.Create(new GutscheinhaendlerCache { RequestUri = "/haendler", Date = DateTime.MinValue, Value = "[]" });
                context.SaveChanges();
                Assert.Equal("datetime2", ColumnType(context, "GutscheinhaendlerCache", "Date"));
                Assert.Equal("datetime2", ColumnType(context, "Ad", "CreatedDate"));
            }

            using (var context = new PanzerknackerDrataZaContext())
            {
                // The filter reaches through the Hauptgruppe1 navigation, while Untergruppe on
                // Objekt is the plain key column holding 4.
                var objekt = context.EagerLoad(context.Query<Objekt>(), "Folge").Single(x => x.Hauptgruppe1.Bezeichnung == "Sport");
                Assert.Equal("Kicker", objekt.Titel);
                Assert.Equal(4, objekt.Untergruppe);
                Assert.Equal(new DateTime(2021, 3, 1), objekt.Folge.Single().Erstverkaufsdatum);
                Assert.Equal(2.5m, objekt.Folge.Single().Verkaufspreis);
                Assert.Equal("Fussball", context.Hauptgruppe.Include(x => x.Untergruppe).Single().Untergruppe.Single().Bezeichnung);
            }
        }

        [DatabaseFact]
        public void LogContextKeepsRequestAndErrorRows()
        {
            // The seven fractional digits of ticks survive the round trip only if the column keeps
            // full precision, and the exact equality below checks that.
            var now = new DateTime(2021, 5, 6, 7, 8, 9).AddTicks(1234567);
            using (var context = new PanzerknackerLogContext())
            {
                context.Create(new LogRow { Source = "mvc", Controller = "home", RequestMethod = "GET", RequestTimestamp = now, ResponseTimestamp = now, ResponseStatusCode = 200 });
                context.Create(new ErrorLogRow { Source = "api", ExceptionType = "System.Exception", Date = now });
                context.SaveChanges();
            }

            using (var context = new PanzerknackerLogContext())
            {
                var row = context.Query<LogRow>().Single(x => x.Source == "mvc");
                Assert.Equal(now, row.RequestTimestamp);
                Assert.Equal(200, row.ResponseStatusCode);
                Assert.Equal("System.Exception", context.Query<ErrorLogRow>().Single(x => x.Source == "api").ExceptionType);
            }
        }

        [DatabaseFact]
        public void ObjektstammSavesGroupsAndObjects()
        {
            using (var context = new HermesObjektstammContext())
            {
                var gruppe = new Objektstamm.Hauptgruppe { Id = 2, Bezeichnung = "Presse" };
                // The Untergruppe is saved through its group's collection, while the pkos_Objekt
                // is tied to the group only by its HG value.
                gruppe.Untergruppe.Add(new Objektstamm.Untergruppe { Id = 5 });
                context.Create(gruppe);
                context.Create(new Objektstamm.pkos_Objekt { oid = 77, Titel = "Zeitung", HG = 2 });
                context.SaveChanges();
                Assert.Equal("datetime2", ColumnType(context, "pkos_ObjektDokument", "CreatedTime"));
            }

            using (var context = new HermesObjektstammContext())
            {
                // The object is found by its HG value. The Untergruppe's Hauptgruppe navigation,
                // included explicitly, leads back to the saved group.
                Assert.Equal("Zeitung", context.Query<Objektstamm.pkos_Objekt>().Single(x => x.HG == 2).Titel);
                Assert.Equal("Presse", context.Query<Objektstamm.Untergruppe>().Include(x => x.Hauptgruppe).Single().Hauptgruppe.Bezeichnung);
            }
        }
    }
}
