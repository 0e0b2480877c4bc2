/*
 * Carries one record as eight string properties with no logic; every value is kept as a string and
 * starts null.
 */
namespace _IXVOBEX.Model
{
    class FinaceDataMode
    {
        public string FID { get; set; }

        public string MC { get; set; }

        public string SSMK { get; set; }

        public string JG { get; set; }

        public string SL { get; set; }

        public string YWY { get; set; }

        public string TC { get; set; }

        public string CRSJ { get; set; }
    }
}
