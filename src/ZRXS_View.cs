/*
 * A row shape whose SL and JG are nullable, so either may be missing.
 */
namespace _IXVOBEX
{
    /// <summary>
    /// 昨日销售视图
    /// </summary>
    public class ZRXS_View
    {
        public int FId { get; set; }
        public int? SL { get; set; }
        public double? JG { get; set; }
    }
}
