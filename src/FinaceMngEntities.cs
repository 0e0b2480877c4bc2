/*
 * Entity Framework context exposing the record table, the mode dictionary, the log and login
 * tables, and five sales views. Its connection string is read from configuration under the name
 * FinaceMngEntities.
 */
namespace _IXVOBEX
{
    using System.Data.Entity;
    using System.Data.Entity.Infrastructure;
    using System.ComponentModel.DataAnnotations.Schema;

    public class FinaceMngEntities : DbContext
    {
        public FinaceMngEntities()
            : base("name=FinaceMngEntities")
        {
        }

        protected override void OnModelCreating(DbModelBuilder modelBuilder)
        {
            // Throwing here makes any Code First model building fail, so the mapping must come
            // from the configured model.
            throw new UnintentionalCodeFirstException();
        }
        public DbSet<FinaceRecord> FinaceRecord { get; set; }
        public DbSet<ModeDic> ModeDic { get; set; }
        public DbSet<SysLog> SysLog { get; set; }
        public DbSet<SysLogin> SysLogin { get; set; }
        public DbSet<BNXS_View> BNXS_View { get; set; }
        public DbSet<BYXS_View> BYXS_View { get; set; }
        public DbSet<BZXS_View> BZXS_View { get; set; }
        public DbSet<JRXS_View> JRXS_View { get; set; }
        public DbSet<ZRXS_View> ZRXS_View { get; set; }
    }
}
