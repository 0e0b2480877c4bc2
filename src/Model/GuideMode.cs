/*
 * Holds seven pairs of figures, each an int count ending in XS and a float total ending in ZE, all
 * set to zero on construction, with ClearCxData resetting only the CX pair.
 */
namespace _IXVOBEX.Model
{
    class GuideMode
    {
        public int TxtJRXS { get; set; }

        public float TxtJRZE { get; set; }

        public int TxtZRXS { get; set; }

        public float TxtZRZE { get; set; }

        public int TxtBZXS { get; set; }

        public float TxtBZZE { get; set; }

        public int TxtBYXS { get; set; }

        public float TxtBYZE { get; set; }

        public int TxtBNXS { get; set; }

        public float TxtBNZE { get; set; }

        public float TxtSYZE { get; set; }

        public int TxtSYZXS { get; set; }

        public int TxtCXXS { get; set; }

        public float TxtCXZE { get; set; }

        public GuideMode()
        {
            TxtJRXS = 0;
            TxtJRZE = 0;
            TxtZRXS = 0;
            TxtZRZE = 0;
            TxtBZXS = 0;
            TxtBZZE = 0;
            TxtBYXS = 0;
            TxtBYZE = 0;
            TxtBNXS = 0;
            TxtBNZE = 0;
            TxtSYZE = 0;
            TxtSYZXS = 0;
            TxtCXXS = 0;
            TxtCXZE = 0;
        }

        /// <summary>
        /// Zeroes only TxtCXXS and TxtCXZE and leaves the other six pairs intact, so a CXZE of 12.5
        /// becomes 0 while JRZE keeps its value.
        /// </summary>
        public void ClearCxData()
        {
            TxtCXXS = 0;
            TxtCXZE = 0;
        }
    }
}
