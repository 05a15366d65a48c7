/*
 * Maps a set of entity classes and views onto one Entity Framework 6 database and exposes each as
 * a queryable set. The context reads its connection string by name from configuration and inherits
 * from AuditableDbContext. OnModelCreating refines the conventional mapping. It marks many text
 * columns as non-Unicode and a few as fixed-length, and it fixes decimal and date-time precision.
 * It also wires the relationships between lookup tables such as BildQuelle, Erscheinungsweise,
 * Hauptgruppe and Untergruppe and their dependents, mostly as required links with cascade delete
 * turned off. Any change here changes the model EF builds, so it must still match the existing
 * tables and views.
 */
namespace Quatemex.Data.Panzerknacker.DrataZa.Context {
    using Quatemex.Model;
    using Quatemex.Model.Context;
    using Quatemex.Data.Panzerknacker.DrataZa.Models;
    using System.Data.Entity;

    public class PanzerknackerDrataZaContext : AuditableDbContext, IPanzerknackerDrataZaContext
    {

        /// <summary>
        /// The "name=" form makes Entity Framework treat the argument strictly as a
        /// connection-string name from the application configuration. If no entry with that name
        /// exists, creating the context fails instead of falling back to a database named after the
        /// string.
        /// </summary>
        public PanzerknackerDrataZaContext()
            : base("name=PanzerknackerDrataZaContext")
        {
        }

        /// <summary>
        /// The sets are virtual, so a subclass or test double can replace them. Each set is queried
        /// through this one context instance and shares its change tracking with the others.
        /// </summary>
        public virtual DbSet<Ad> Ad { get; set; }
        public virtual DbSet<Bild> Bild { get; set; }
        public virtual DbSet<BilderView> BilderView { get; set; }
        public virtual DbSet<BildQuelle> BildQuelle { get; set; }
        public virtual DbSet<Cover> Cover { get; set; }
        public virtual DbSet<DeeplinkProvider> DeeplinkProvider { get; set; }
        public virtual DbSet<Deeplinks> Deeplinks { get; set; }
        public virtual DbSet<EANzuObjekt> EANzuObjekt { get; set; }
        public virtual DbSet<TorrarexView> TorrarexView { get; set; }
        public virtual DbSet<Einzelhaendler> Einzelhaendler { get; set; }
        public virtual DbSet<Ersatzbild> Ersatzbild { get; set; }
        public virtual DbSet<Erscheinungsweise> Erscheinungsweise { get; set; }
        public virtual DbSet<FehlendesBild> FehlendeBilder { get; set; }
        public virtual DbSet<Folge> Folge { get; set; }
        public virtual DbSet<Grossist> Grossist { get; set; }
        public virtual DbSet<GutscheinhaendlerCache> GutscheinhaendlerCache { get; set; }
        public virtual DbSet<Hauptgruppe> Hauptgruppe { get; set; }
        public virtual DbSet<ImagesLoaded> ImagesLoaded { get; set; }
        public virtual DbSet<KoppelkaufRanking> KoppelkaufRanking { get; set; }
        public virtual DbSet<Objekt> Objekt { get; set; }
        public virtual DbSet<ObjektBeschreibung> ObjektBeschreibung { get; set; }
        public virtual DbSet<ObjektDetail> ObjektDetail { get; set; }
        public virtual DbSet<ObjektDetailView> ObjektdetailView { get; set; }
        public virtual DbSet<ObjektDokument> ObjektDokument { get; set; }
        public virtual DbSet<ObjektStammdatenExtern> ObjektStammdatenExtern { get; set; }
        public virtual DbSet<Postleitdaten> Postleitdaten { get; set; }
        public virtual DbSet<QrCode> QrCode { get; set; }
        public virtual DbSet<Sammelobjekt> Sammelobjekt { get; set; }
        public virtual DbSet<SitemapChangeFrequency> SitemapChangeFrequency { get; set; }
        public virtual DbSet<SitemapUrl> SitemapUrl { get; set; }
        public virtual DbSet<Stadt> Stadt { get; set; }
        public virtual DbSet<Stichwort> Stichwort { get; set; }
        public virtual DbSet<SubObjekt> SubObjekt { get; set; }
        public virtual DbSet<SubObjektTeilausgaben> SubObjektTeilausgaben { get; set; }
        public virtual DbSet<TopDreiObjekteFuerHauptgruppen> TopDreiObjekteFuerHauptgruppen { get; set; }
        public virtual DbSet<Untergruppe> Untergruppe { get; set; }
        public virtual DbSet<Verlag> Verlag { get; set; }
        public virtual DbSet<WidgetObjekt> WidgetObjekt { get; set; }
        public virtual DbSet<EazersMessage> EazersMessage { get; set; }
        public virtual DbSet<Gutscheinabrechnung> Gutscheinabrechnung { get; set; }
        public virtual DbSet<Gutscheinstammdaten> Gutscheinstammdaten { get; set; }
        public virtual DbSet<GutscheinstammdatenHistory> GutscheinstammdatenHistory { get; set; }
        public virtual DbSet<Gutscheintransaktion> Gutscheintransaktion { get; set; }
        public virtual DbSet<Haendler> Haendler { get; set; }
        public virtual DbSet<SortimentAktuell_SubObjekte> SortimentAktuell_SubObjekte { get; set; }
        public virtual DbSet<Stammdaten> Stammdaten { get; set; }
        public virtual DbSet<StoreView> StoreView { get; set; }
        public virtual DbSet<Geschaeftsarten> Geschaeftsarten { get; set; }
        public virtual DbSet<ObjektnummernFuerImagesVonJost> ObjektnummernFuerImagesVonJost { get; set; }

        /// <summary>
        /// Runs once per context type when the model is first built, and the result is cached.
        /// Edits here take effect only on a new application start, not for each context instance.
        /// </summary>
        protected override void OnModelCreating(DbModelBuilder modelBuilder)
        {
            // Called first so AuditableDbContext can apply its own model configuration before the
            // entity-specific mappings below refine it.
            base.OnModelCreating(modelBuilder);

            // Each Bild must reference a BildQuelle through its Quelle column. Because cascade is
            // off, deleting a BildQuelle that still has Bild rows fails at SaveChanges unless
            // those rows are removed or re-pointed first.
            modelBuilder.Entity<BildQuelle>()
                .HasMany(e => e.Bild)
                .WithRequired(e => e.BildQuelle)
                .HasForeignKey(e => e.Quelle)
                .WillCascadeOnDelete(false);

            // Ersatzbild uses the same Quelle column name and the same no-cascade rule as Bild. A
            // BildQuelle can only be deleted once neither table refers to it.
            modelBuilder.Entity<BildQuelle>()
                .HasMany(e => e.Ersatzbild)
                .WithRequired(e => e.BildQuelle)
                .HasForeignKey(e => e.Quelle)
                .WillCascadeOnDelete(false);

            // IsUnicode(false) maps the string to a non-Unicode column type (such as varchar on
            // SQL Server) and sends parameters the same way. Characters outside the column's code
            // page may not survive a round trip.
            modelBuilder.Entity<DeeplinkProvider>()
                .Property(e => e.Description)
                .IsUnicode(false);

            modelBuilder.Entity<Deeplinks>()
                .Property(e => e.SearchPlace)
                .IsUnicode(false);

            // Fixed-length plus non-Unicode gives a char-style column. A value shorter than the
            // declared length may be read back padded with trailing spaces, so trim before
            // comparing EANs.
            modelBuilder.Entity<EANzuObjekt>()
                .Property(e => e.EAN)
                .IsFixedLength()
                .IsUnicode(false);

            modelBuilder.Entity<Einzelhaendler>()
                .Property(e => e.Name)
                .IsUnicode(false);

            modelBuilder.Entity<Einzelhaendler>()
                .Property(e => e.Strasse)
                .IsUnicode(false);

            modelBuilder.Entity<Einzelhaendler>()
                .Property(e => e.Postleitzahl)
                .IsUnicode(false);

            modelBuilder.Entity<Einzelhaendler>()
                .Property(e => e.Ort)
                .IsUnicode(false);

            modelBuilder.Entity<Einzelhaendler>()
                .Property(e => e.Telefonnummer)
                .IsUnicode(false);

            // The navigation properties are named Erscheinungsweise1 because the scalar
            // foreign-key column already holds the name Erscheinungsweise. The same pattern
            // appears for Hauptgruppe1 and Untergruppe1 below.
            modelBuilder.Entity<Erscheinungsweise>()
                .HasMany(e => e.Objekt)
                .WithRequired(e => e.Erscheinungsweise1)
                .HasForeignKey(e => e.Erscheinungsweise)
                .WillCascadeOnDelete(false);

            modelBuilder.Entity<Erscheinungsweise>()
                .HasMany(e => e.Sammelobjekt)
                .WithRequired(e => e.Erscheinungsweise1)
                .HasForeignKey(e => e.Erscheinungsweise)
                .WillCascadeOnDelete(false);

            // Precision 7, scale 4 allows three integer digits and four decimals, so the largest
            // storable value is 999.9999. A price of 1000 would not fit the column.
            modelBuilder.Entity<Folge>()
                .Property(e => e.Verkaufspreis)
                .HasPrecision(7, 4);

            // Precision 8, scale 5 gives three integer digits and five decimals, a range of
            // ±999.99999. The same setting is applied to all four edge properties of Grossist.
            modelBuilder.Entity<Grossist>()
                .Property(e => e.SouthEdge)
                .HasPrecision(8, 5);

            modelBuilder.Entity<Grossist>()
                .Property(e => e.NorthEdge)
                .HasPrecision(8, 5);

            modelBuilder.Entity<Grossist>()
                .Property(e => e.WestEdge)
                .HasPrecision(8, 5);

            modelBuilder.Entity<Grossist>()
                .Property(e => e.EastEdge)
                .HasPrecision(8, 5);

            // No HasForeignKey is given, so Entity Framework picks the foreign-key property on
            // Haendler by convention. Deleting a Grossist that still has Haendler rows fails
            // because cascade is off.
            modelBuilder.Entity<Grossist>()
                .HasMany(e => e.Haendler)
                .WithRequired(e => e.Grossist)
                .WillCascadeOnDelete(false);

            modelBuilder.Entity<Hauptgruppe>()
                .HasMany(e => e.Sammelobjekt)
                .WithRequired(e => e.Hauptgruppe1)
                .HasForeignKey(e => e.Hauptgruppe)
                .WillCascadeOnDelete(false);

            modelBuilder.Entity<Hauptgruppe>()
                .HasMany(e => e.Objekt)
                .WithRequired(e => e.Hauptgruppe1)
                .HasForeignKey(e => e.Hauptgruppe)
                .WillCascadeOnDelete(false);

            // Untergruppe rows must belong to a Hauptgruppe. The key property is chosen by
            // convention here, while Untergruppe's own dependents below use an explicit composite
            // key.
            modelBuilder.Entity<Hauptgruppe>()
                .HasMany(e => e.Untergruppe)
                .WithRequired(e => e.Hauptgruppe)
                .WillCascadeOnDelete(false);

            modelBuilder.Entity<Objekt>()
                .Property(e => e.Titel)
                .IsUnicode(false);

            modelBuilder.Entity<Objekt>()
                .Property(e => e.Untertitel)
                .IsUnicode(false);

            modelBuilder.Entity<Objekt>()
                .HasMany(e => e.Folge)
                .WithRequired(e => e.Objekt)
                .WillCascadeOnDelete(false);

            modelBuilder.Entity<ObjektBeschreibung>()
                .Property(e => e.Titel)
                .IsUnicode(false);

            modelBuilder.Entity<ObjektDetail>()
                .Property(e => e.Titel)
                .IsUnicode(false);

            modelBuilder.Entity<ObjektDetail>()
                .Property(e => e.Untertitel)
                .IsUnicode(false);

            // Precision 6, scale 2 caps Preis at 9999.99.
            modelBuilder.Entity<ObjektDetail>()
                .Property(e => e.Preis)
                .HasPrecision(6, 2);

            modelBuilder.Entity<ObjektDetail>()
                .Property(e => e.ErstelltVon)
                .IsUnicode(false);

            modelBuilder.Entity<ObjektDetail>()
                .Property(e => e.GeaendertVon)
                .IsUnicode(false);

            modelBuilder.Entity<ObjektDetailView>()
                .Property(e => e.Titel)
                .IsUnicode(false);

            // Precision 18, scale 5 leaves thirteen integer digits. MwSt_Satz uses the same width.
            modelBuilder.Entity<ObjektStammdatenExtern>()
                .Property(e => e.Copy_Preis)
                .HasPrecision(18, 5);

            modelBuilder.Entity<ObjektStammdatenExtern>()
                .Property(e => e.MwSt_Satz)
                .HasPrecision(18, 5);

            // Like EAN, plz is a fixed-length non-Unicode column, so a shorter value may come back
            // with trailing padding.
            modelBuilder.Entity<Postleitdaten>()
                .Property(e => e.plz)
                .IsFixedLength()
                .IsUnicode(false);

            modelBuilder.Entity<Postleitdaten>()
                .Property(e => e.kreis)
                .IsUnicode(false);

            modelBuilder.Entity<Postleitdaten>()
                .Property(e => e.Gemeinde)
                .IsUnicode(false);

            modelBuilder.Entity<Postleitdaten>()
                .Property(e => e.ort)
                .IsUnicode(false);

            modelBuilder.Entity<Postleitdaten>()
                .Property(e => e.Ortsteil)
                .IsUnicode(false);

            modelBuilder.Entity<Postleitdaten>()
                .Property(e => e.OrtUndTeil)
                .IsUnicode(false);

            modelBuilder.Entity<QrCode>()
                .Property(e => e.QrCode1)
                .IsUnicode(false);

            // This is a one-to-zero-or-one link in which Haendler is the dependent. In EF6 such a
            // link makes Haendler's primary key also its foreign key to QrCode, so a Haendler
            // cannot exist without a QrCode row carrying the same key. A QrCode may have no
            // Haendler at all.
            modelBuilder.Entity<QrCode>()
                .HasOptional(e => e.Haendler)
                .WithRequired(e => e.QrCode1);

            modelBuilder.Entity<Sammelobjekt>()
                .Property(e => e.Sammeltitel)
                .IsUnicode(false);

            // WithOptional makes ChangeFrequencyId nullable, so a SitemapUrl may have no change
            // frequency. No cascade setting is given, so the convention for optional relationships
            // applies.
            modelBuilder.Entity<SitemapChangeFrequency>()
                .HasMany(e => e.SitemapUrl)
                .WithOptional(e => e.SitemapChangeFrequency)
                .HasForeignKey(e => e.ChangeFrequencyId);

            // Precision 5, scale 2 allows values up to 999.99.
            modelBuilder.Entity<SitemapUrl>()
                .Property(e => e.Priority)
                .HasPrecision(5, 2);

            modelBuilder.Entity<SubObjektTeilausgaben>()
                .Property(e => e.Mehrheitstitel)
                .IsUnicode(false);

            modelBuilder.Entity<SubObjektTeilausgaben>()
                .Property(e => e.Copypreis)
                .HasPrecision(6, 2);

            modelBuilder.Entity<TopDreiObjekteFuerHauptgruppen>()
                .Property(e => e.Titel)
                .IsUnicode(false);

            modelBuilder.Entity<TopDreiObjekteFuerHauptgruppen>()
                .Property(e => e.Untertitel)
                .IsUnicode(false);

            // The anonymous type's member order must match the order of Untergruppe's composite
            // key. For example, an Objekt with Hauptgruppe 3 and Untergruppe 7 points at the
            // Untergruppe keyed (3, 7). Swapping the members would pair the columns wrongly or
            // fail model validation.
            modelBuilder.Entity<Untergruppe>()
                .HasMany(e => e.Objekt)
                .WithRequired(e => e.Untergruppe1)
                .HasForeignKey(e => new { e.Hauptgruppe, e.Untergruppe })
                .WillCascadeOnDelete(false);

            // Sammelobjekt uses the same two-column key to Untergruppe as Objekt, with cascade
            // off. An Untergruppe can therefore only be deleted once neither table refers to it.
            modelBuilder.Entity<Untergruppe>()
                .HasMany(e => e.Sammelobjekt)
                .WithRequired(e => e.Untergruppe1)
                .HasForeignKey(e => new { e.Hauptgruppe, e.Untergruppe })
                .WillCascadeOnDelete(false);

            modelBuilder.Entity<Verlag>()
                .Property(e => e.Kurzname)
                .IsUnicode(false);

            modelBuilder.Entity<Verlag>()
                .Property(e => e.Name)
                .IsUnicode(false);

            modelBuilder.Entity<Verlag>()
                .Property(e => e.Webadresse)
                .IsUnicode(false);


            modelBuilder.Entity<EazersMessage>()
                .Property(e => e.QrCode)
                .IsUnicode(false);

            modelBuilder.Entity<EazersMessage>()
                .Property(e => e.QrCodeNew)
                .IsUnicode(false);

            modelBuilder.Entity<EazersMessage>()
                .Property(e => e.Email)
                .IsUnicode(false);

            modelBuilder.Entity<EazersMessage>()
                .Property(e => e.Name)
                .IsUnicode(false);

            modelBuilder.Entity<EazersMessage>()
                .Property(e => e.Password)
                .IsUnicode(false);

            modelBuilder.Entity<EazersMessage>()
                .Property(e => e.ErrorMessage)
                .IsUnicode(false);

            modelBuilder.Entity<Gutscheinabrechnung>()
                .Property(e => e.Copypreis)
                .HasPrecision(7, 4);

            modelBuilder.Entity<Gutscheinabrechnung>()
                .Property(e => e.Gutscheinwert)
                .HasPrecision(7, 4);

            // A single-argument HasPrecision only applies to date-time properties. Precision 0
            // stores no fractional seconds, so any sub-second part of Einloesedatum is not kept.
            modelBuilder.Entity<Gutscheinabrechnung>()
                .Property(e => e.Einloesedatum)
                .HasPrecision(0);

            // Copypreis and Gutscheinwert use the same 7,4 precision in Gutscheinabrechnung,
            // Gutscheinstammdaten and GutscheinstammdatenHistory. Widening one without the others
            // could produce values that cannot be copied between these tables.
            modelBuilder.Entity<Gutscheinstammdaten>()
                .Property(e => e.Copypreis)
                .HasPrecision(7, 4);

            modelBuilder.Entity<Gutscheinstammdaten>()
                .Property(e => e.Gutscheinwert)
                .HasPrecision(7, 4);

            // All three date-time columns of GutscheinstammdatenHistory are stored to whole
            // seconds. Comparisons against values that carry milliseconds may therefore not match
            // exactly.
            modelBuilder.Entity<GutscheinstammdatenHistory>()
                .Property(e => e.Angebotsbeginn)
                .HasPrecision(0);

            modelBuilder.Entity<GutscheinstammdatenHistory>()
                .Property(e => e.Angebotsende)
                .HasPrecision(0);

            modelBuilder.Entity<GutscheinstammdatenHistory>()
                .Property(e => e.Copypreis)
                .HasPrecision(7, 4);

            modelBuilder.Entity<GutscheinstammdatenHistory>()
                .Property(e => e.Gutscheinwert)
                .HasPrecision(7, 4);

            modelBuilder.Entity<GutscheinstammdatenHistory>()
                .Property(e => e.EingangBeiCN)
                .HasPrecision(0);

            // Gutscheintransaktion.Einloesedatum is kept to whole seconds, the same as
            // Gutscheinabrechnung.Einloesedatum.
            modelBuilder.Entity<Gutscheintransaktion>()
                .Property(e => e.Einloesedatum)
                .HasPrecision(0);

            // Haendler.QrCode is non-Unicode, matching QrCode.QrCode1, EazersMessage.QrCode and
            // StoreView.QrCode.
            modelBuilder.Entity<Haendler>()
                .Property(e => e.QrCode)
                .IsUnicode(false);

            modelBuilder.Entity<Haendler>()
                .Property(e => e.Kundenname)
                .IsUnicode(false);

            modelBuilder.Entity<Haendler>()
                .Property(e => e.Geschaeftsname)
                .IsUnicode(false);

            modelBuilder.Entity<Haendler>()
                .Property(e => e.AdditionalShippingWith)
                .IsUnicode(false);

            modelBuilder.Entity<Haendler>()
                .Property(e => e.Email)
                .IsUnicode(false);

            modelBuilder.Entity<Haendler>()
                .Property(e => e.Password)
                .IsUnicode(false);

            modelBuilder.Entity<Stammdaten>()
                .Property(e => e.UmgangssprachlicherName)
                .IsUnicode(false);

            // StoreView is mapped like a table, so Entity Framework expects a key for it.
            modelBuilder.Entity<StoreView>()
                .Property(e => e.QrCode)
                .IsUnicode(false);
        }
    }
}
