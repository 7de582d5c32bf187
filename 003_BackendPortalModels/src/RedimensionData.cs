/*
 * Parameter bundle of inputRuta and outputRuta with optional quality, width and height. Every
 * constructor chains down to the two-argument one, and any value not passed stays 0; for example,
 * new RedimensionData(a, b, 80) leaves width and height at 0.
 */
namespace BackendPortal.Models
{
    public class RedimensionData
    {
        public string inputRuta { get; set; }
        public string outputRuta { get; set; }
        public int quality { get; set; }
        public int width { get; set; }
        public int height { get; set; }

        public RedimensionData(string inputRuta, string outputRuta)
        {
            this.inputRuta = inputRuta;
            this.outputRuta = outputRuta;
        }

        public RedimensionData(string inputRuta, string outputRuta, int quality) : this(inputRuta, outputRuta)
        {
            this.quality = quality;
        }

        public RedimensionData(string inputRuta, string outputRuta, int width, int height) : this(inputRuta, outputRuta)
        {
            this.width = width;
            this.height = height;
        }

        /// <summary>
        /// Chains through the quality constructor, which in turn sets both ruta values.
        /// </summary>
        public RedimensionData(string inputRuta, string outputRuta, int quality, int width, int height) : this(inputRuta, outputRuta, quality)
        {
            this.width = width;
            this.height = height;
        }
    }
}
