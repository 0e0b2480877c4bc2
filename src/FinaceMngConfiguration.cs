/*
 * Registers the SQLite ADO.NET factory and the EF6 provider services with Entity Framework under
 * two invariant names.
 */
namespace _IXVOBEX
{
    using System.Data.Entity;
    using System.Data.Entity.Core.Common;
    using System.Data.SQLite;
    using System.Data.SQLite.EF6;

    /// <summary>
    /// 数据库提供程序注册：FinaceMngEntities 通过 SQLite 访问 FinaceMng.db。EF 在上下文所在程序集中找到此类。
    /// </summary>
    public class FinaceMngConfiguration : DbConfiguration
    {
        public FinaceMngConfiguration()
        {
            // The services instance is fetched once from the EF6 factory, so both invariant names
            // below share it and either name resolves to SQLite.
            DbProviderServices services = (DbProviderServices)SQLiteProviderFactory.Instance.GetService(typeof(DbProviderServices));
            SetProviderFactory("System.Data.SQLite", SQLiteFactory.Instance);
            SetProviderFactory("System.Data.SQLite.EF6", SQLiteProviderFactory.Instance);
            SetProviderServices("System.Data.SQLite", services);
            SetProviderServices("System.Data.SQLite.EF6", services);
        }
    }
}
