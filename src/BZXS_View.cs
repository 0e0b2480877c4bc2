/*
 * Row shape mapped by FinaceMngEntities: an FId key with nullable SL and JG.
 */
namespace _IXVOBEX
{
    /// <summary>
    /// 本周销售汇总视图
    /// </summary>
    public class BZXS_View
    {
        public int FId { get; set; }
        public int? SL { get; set; }
        public double? JG { get; set; }
    }
}
