/*
 * Entity Framework context that exposes one DbSet per entity class in the Models namespace and
 * adjusts their column mapping in OnModelCreating. Titel and keyword strings are mapped as
 * non-Unicode, and both price fields get a fixed decimal precision. Hauptgruppe and Untergruppe
 * are linked by a required relationship without cascading delete. The other entities have no
 * relationships configured here.
 */
namespace Quatemex.Data.Hermes.Objektstamm.Context
{
    using Quatemex.Data.Hermes.Objektstamm.Models;
    using Quatemex.Model.Context;
    using System.Data.Entity;
    using System.ComponentModel.DataAnnotations.Schema;

    public class HermesObjektstammContext : AuditableDbContext, IHermesObjektstammContext
    {
        /// <summary>
        /// With the "name=" form, Entity Framework takes the connection string of that name from
        /// the configuration file and fails if no such entry exists.
        /// </summary>
        public HermesObjektstammContext()
            : base("name=HermesObjektstammContext")
        {
        }

        public virtual DbSet<Hauptgruppe> Hauptgruppe { get; set; }
        public virtual DbSet<ObjektMitOverride> ObjektMitOverride { get; set; }
        public virtual DbSet<pkos_Objekt> pkos_Objekt { get; set; }
        public virtual DbSet<pkos_ObjektDokument> pkos_ObjektDokument { get; set; }
        public virtual DbSet<pkos_ObjektOverride> pkos_ObjektOverride { get; set; }
        public virtual DbSet<pkos_SubObjekt> pkos_SubObjekt { get; set; }
        public virtual DbSet<pkos_GrossoSubObjekt> pkos_GrossoSubObjekt { get; set; }
        public virtual DbSet<Untergruppe> Untergruppe { get; set; }

        protected override void OnModelCreating(DbModelBuilder modelBuilder)
        {
            // The base configuration runs first, so the settings below are added to it.
            base.OnModelCreating(modelBuilder);

            // IsUnicode(false) maps the string to varchar rather than nvarchar, so the model
            // matches a non-Unicode column.
            modelBuilder.Entity<ObjektMitOverride>()
                .Property(e => e.Titel)
                .IsUnicode(false);

            // Precision 6 with scale 2 allows at most four digits before the decimal point, so
            // 9999.99 is the largest value that fits.
            modelBuilder.Entity<ObjektMitOverride>()
                .Property(e => e.Verkaufspreis)
                .HasPrecision(6, 2);

            modelBuilder.Entity<pkos_Objekt>()
                .Property(e => e.Titel)
                .IsUnicode(false);

            modelBuilder.Entity<pkos_Objekt>()
                .Property(e => e.Untertitel)
                .IsUnicode(false);

            modelBuilder.Entity<pkos_ObjektOverride>()
                .Property(e => e.ovrTitel)
                .IsUnicode(false);

            modelBuilder.Entity<pkos_ObjektOverride>()
                .Property(e => e.ovrUntertitel)
                .IsUnicode(false);

            modelBuilder.Entity<pkos_ObjektOverride>()
                .Property(e => e.ovrSchlagworte)
                .IsUnicode(false);

            modelBuilder.Entity<pkos_ObjektOverride>()
                .Property(e => e.ovrVKPreis)
                .HasPrecision(6, 2);

            // Each Untergruppe must have a Hauptgruppe. Deleting a Hauptgruppe that still has
            // Untergruppe rows is rejected rather than removing those rows.
            modelBuilder.Entity<Hauptgruppe>()
                .HasMany(e => e.Untergruppe)
                .WithRequired(e => e.Hauptgruppe)
                .WillCascadeOnDelete(false);
        }
    }
}
