/*
 * Entity for one record row. Every column except FId can be null, and CRSJ holds the date as text,
 * which FinaceAU writes in yyyy-MM-dd form.
 */
using System;

namespace _IXVOBEX
{
    /// <summary>
    /// 记录实体类
    /// </summary>
    public class FinaceRecord
    {
        public int FId { get; set; }
        public String MC { get; set; }
        public double? JG { get; set; }
        public int? SL { get; set; }
        public string YWY { get; set; }
        public double? TC { get; set; }
        public string SSMK { get; set; }
        public string JLR { get; set; }
        public string CRSJ { get; set; }
        public DateTime? Innertime { get; set; }
        public string FMemo { get; set; }
        public bool? ZT { get; set; }
    }
}
