/*
 * Carries the HTML text and target file path for one PDF, with page size and orientation from
 * SelectPdf; the constructor defaults these to A4 portrait when they are omitted.
 */
using SelectPdf;

namespace BackendPortal.Models
{
    public class PdfGeneratorSettings
    {
        public string HtmlString { get; set; }
        public string RutaArchivo { get; set; }
        public PdfPageSize PDFTamanoPagina { get; set; }
        public PdfPageOrientation PDFOrientacion { get; set; }

        public PdfGeneratorSettings(string htmlString, string rutaArchivo, PdfPageSize tamanioPagina = PdfPageSize.A4, PdfPageOrientation orientacion = PdfPageOrientation.Portrait)
        {
            HtmlString = htmlString;
            RutaArchivo = rutaArchivo;
            PDFTamanoPagina = tamanioPagina;
            PDFOrientacion = orientacion;
        }
    }
}
