/*
 * Maps log entity types onto an Entity Framework 6 context built on AuditableDbContext, which
 * opens the database named by the PanzerknackerLogContext connection string in the application
 * configuration. Each DbSet exposes one mapped entity for queries and inserts. EF calls
 * OnModelCreating when it first builds the model for this context type and then caches that model.
 * The override first applies the base configuration, then marks selected string properties as
 * non-Unicode, so EF treats them as varchar rather than nvarchar.
 */
using Quatemex.Data.Panzerknacker.Log.Models;
using Quatemex.Model.Context;

namespace Quatemex.Data.Panzerknacker.Log.Context
{
    /// <summary>
    /// Unit of Work für die Entities vom Loggings
    /// </summary>
    public class PanzerknackerLogContext : AuditableDbContext, IPanzerknackerLogContext
    {
        /// <summary>
        /// The name= form makes EF use only the configuration entry with that name, and it throws
        /// if that entry is missing instead of falling back to a database chosen by convention.
        /// </summary>
        public PanzerknackerLogContext()
            : base("name=PanzerknackerLogContext")
        {     
        }

        /// <summary>
        /// The sets are virtual so derived or mock contexts can replace them.
        /// </summary>
        public virtual System.Data.Entity.DbSet<BannerLog> BannerLog { get; set; }
        public virtual System.Data.Entity.DbSet<ErrorLog> ErrorLog { get; set; }
        public virtual System.Data.Entity.DbSet<HaendlerLog> HaendlerLog { get; set; }
        /// <summary>
        /// The type is qualified with Models. because, inside this namespace, a bare Log would
        /// resolve to the Quatemex.Data.Panzerknacker.Log namespace, not to the entity class.
        /// </summary>
        public virtual System.Data.Entity.DbSet<Models.Log> Log { get; set; }
        public virtual System.Data.Entity.DbSet<SortimentLog> SortimentLog { get; set; }
        public virtual System.Data.Entity.DbSet<XmlLog> XmlLog { get; set; }
        public virtual System.Data.Entity.DbSet<vw_AdClicks> vw_AdClicks { get; set; }

        /// <summary>
        /// Because EF caches the model per context type, this runs once per application domain, not
        /// once per new context instance.
        /// </summary>
        protected override void OnModelCreating(System.Data.Entity.DbModelBuilder modelBuilder)
        {
            // The base configuration runs first, so where it sets the same property the later
            // calls below take effect.
            base.OnModelCreating(modelBuilder);

            // IsUnicode(false) makes EF send parameters for this property as AnsiString, so values
            // are compared with varchar columns without an implicit conversion to nvarchar.
            modelBuilder.Entity<BannerLog>()
                .Property(e => e.Deeplink)
                .IsUnicode(false);

            modelBuilder.Entity<BannerLog>()
                .Property(e => e.Ip)
                .IsUnicode(false);

            // ErrorLog gets sixteen non-Unicode properties. A string property added to the entity
            // but not listed here keeps EF's default Unicode mapping, so a new varchar column
            // needs its own line.
            modelBuilder.Entity<ErrorLog>()
                .Property(e => e.Source)
                .IsUnicode(false);

            modelBuilder.Entity<ErrorLog>()
                .Property(e => e.Controller)
                .IsUnicode(false);

            modelBuilder.Entity<ErrorLog>()
                .Property(e => e.Action)
                .IsUnicode(false);

            modelBuilder.Entity<ErrorLog>()
                .Property(e => e.Machine)
                .IsUnicode(false);

            modelBuilder.Entity<ErrorLog>()
                .Property(e => e.Guid)
                .IsUnicode(false);

            modelBuilder.Entity<ErrorLog>()
                .Property(e => e.Referrer)
                .IsUnicode(false);

            modelBuilder.Entity<ErrorLog>()
                .Property(e => e.RequestIp)
                .IsUnicode(false);

            modelBuilder.Entity<ErrorLog>()
                .Property(e => e.RequestContentType)
                .IsUnicode(false);

            modelBuilder.Entity<ErrorLog>()
                .Property(e => e.RequestContentBody)
                .IsUnicode(false);

            modelBuilder.Entity<ErrorLog>()
                .Property(e => e.RequestUri)
                .IsUnicode(false);

            modelBuilder.Entity<ErrorLog>()
                .Property(e => e.RequestMethod)
                .IsUnicode(false);

            modelBuilder.Entity<ErrorLog>()
                .Property(e => e.User)
                .IsUnicode(false);

            modelBuilder.Entity<ErrorLog>()
                .Property(e => e.UserAgent)
                .IsUnicode(false);

            modelBuilder.Entity<ErrorLog>()
                .Property(e => e.ExceptionMessage)
                .IsUnicode(false);

            modelBuilder.Entity<ErrorLog>()
                .Property(e => e.ExceptionStackTrace)
                .IsUnicode(false);

            modelBuilder.Entity<ErrorLog>()
                .Property(e => e.ExceptionType)
                .IsUnicode(false);

            // HaendlerLog maps its eleven listed string properties the same way, each set one call
            // at a time. Removing a line switches that property back to Unicode for every query
            // and insert that goes through this context.
            modelBuilder.Entity<HaendlerLog>()
                .Property(e => e.User)
                .IsUnicode(false);

            modelBuilder.Entity<HaendlerLog>()
                .Property(e => e.Ip)
                .IsUnicode(false);

            modelBuilder.Entity<HaendlerLog>()
                .Property(e => e.RequestType)
                .IsUnicode(false);

            modelBuilder.Entity<HaendlerLog>()
                .Property(e => e.Message)
                .IsUnicode(false);

            modelBuilder.Entity<HaendlerLog>()
                .Property(e => e.UserAgent)
                .IsUnicode(false);

            modelBuilder.Entity<HaendlerLog>()
                .Property(e => e.QrCode)
                .IsUnicode(false);

            modelBuilder.Entity<HaendlerLog>()
                .Property(e => e.Kundenname)
                .IsUnicode(false);

            modelBuilder.Entity<HaendlerLog>()
                .Property(e => e.Geschaeftsname)
                .IsUnicode(false);

            modelBuilder.Entity<HaendlerLog>()
                .Property(e => e.AdditionalShippingWith)
                .IsUnicode(false);

            modelBuilder.Entity<HaendlerLog>()
                .Property(e => e.Email)
                .IsUnicode(false);

            modelBuilder.Entity<HaendlerLog>()
                .Property(e => e.Password)
                .IsUnicode(false);

            // Models.Log repeats many of ErrorLog's request properties but adds
            // ResponseContentType and ResponseReason and has no exception properties. The two
            // entities are set up separately, so changing a shared property name on one does not
            // carry over to the other.
            modelBuilder.Entity<Models.Log>()
                .Property(e => e.Source)
                .IsUnicode(false);

            modelBuilder.Entity<Models.Log>()
                .Property(e => e.Controller)
                .IsUnicode(false);

            modelBuilder.Entity<Models.Log>()
                .Property(e => e.Action)
                .IsUnicode(false);

            modelBuilder.Entity<Models.Log>()
                .Property(e => e.Machine)
                .IsUnicode(false);

            modelBuilder.Entity<Models.Log>()
                .Property(e => e.Guid)
                .IsUnicode(false);

            modelBuilder.Entity<Models.Log>()
                .Property(e => e.Referrer)
                .IsUnicode(false);

            modelBuilder.Entity<Models.Log>()
                .Property(e => e.RequestIp)
                .IsUnicode(false);

            modelBuilder.Entity<Models.Log>()
                .Property(e => e.RequestContentType)
                .IsUnicode(false);

            modelBuilder.Entity<Models.Log>()
                .Property(e => e.RequestContentBody)
                .IsUnicode(false);

            modelBuilder.Entity<Models.Log>()
                .Property(e => e.RequestUri)
                .IsUnicode(false);

            modelBuilder.Entity<Models.Log>()
                .Property(e => e.RequestMethod)
                .IsUnicode(false);

            modelBuilder.Entity<Models.Log>()
                .Property(e => e.ResponseContentType)
                .IsUnicode(false);

            modelBuilder.Entity<Models.Log>()
                .Property(e => e.ResponseReason)
                .IsUnicode(false);

            modelBuilder.Entity<Models.Log>()
                .Property(e => e.User)
                .IsUnicode(false);

            modelBuilder.Entity<Models.Log>()
                .Property(e => e.UserAgent)
                .IsUnicode(false);           

            // SortimentLog and XmlLog both have a Datei property, and each entity maps it on its
            // own.
            modelBuilder.Entity<SortimentLog>()
                .Property(e => e.Satzart)
                .IsUnicode(false);

            modelBuilder.Entity<SortimentLog>()
                .Property(e => e.Datei)
                .IsUnicode(false);

            modelBuilder.Entity<XmlLog>()
                .Property(e => e.Datei)
                .IsUnicode(false);

            // XmlLog.Info is the last property configured, and vw_AdClicks gets no extra
            // configuration here, so its properties keep EF's defaults.
            modelBuilder.Entity<XmlLog>()
                .Property(e => e.Info)
                .IsUnicode(false);
        }
    }
}
