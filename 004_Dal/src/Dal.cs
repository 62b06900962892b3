/*
 * Entity Framework context that maps the domain entities onto an existing database, with one set
 * per top-level entity.
 */
using System.Data.Entity.ModelConfiguration.Conventions;
using System.Data.Entity;
using Dal.Entities;
namespace Dal
{
    public sealed class EfContext : DbContext
    {
        public EfContext()
        {
            // Null disables initialization, so EF never creates or migrates the schema and the
            // database must already match this model.
            Database.SetInitializer<EfContext>(null);
        }

        public DbSet<AnalysisEntity> AnalysisEntities { get; set; } 

        public DbSet<PatientEntity> PatientEntities { get; set; }

        public DbSet<ResearchEntity> ResearchEntities { get; set; }

        public DbSet<DoctorEntity> DoctorEntities { get; set; }

        public DbSet<UserEntity> UserEntities { get; set; }

        public DbSet<AffiliateEntity> AffiliateEntities { get; set; }

        public DbSet<PatientDiagnosisRelation> PatientDiagnosisRelationEntities { get; set; }

        public DbSet<PriceListEntity> PriceListEntities { get; set; }

        protected override void OnModelCreating(DbModelBuilder modelBuilder)
        {
            base.OnModelCreating(modelBuilder);
            // Removing this convention stops required one-to-many relations, such as analyses
            // under a research, from deleting their dependents along with the principal.
            modelBuilder.Conventions.Remove<OneToManyCascadeDeleteConvention>();
        }
    }
}
