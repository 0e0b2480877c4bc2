/*
 * Holds a text label paired with a float value, starting as an empty label and zero.
 */
namespace _IXVOBEX.Model
{
    class DicMode
    {
        public string TxtType { get; set; }

        public float TxtValue { get; set; }

        public DicMode()
        {
            this.TxtType = "";
            this.TxtValue = 0;
        }
    }
}
