// Stand-in for the SelectPdf HTML-to-PDF renderer (NuGet Select.HtmlToPdf), which is not available here.
// It does NOT render HTML: it writes a small valid PDF (A4 portrait, Helvetica) holding the HTML's text only.
// Only the members the back-office calls are present (HtmlToPdf.Options, ConvertHtmlString, PdfDocument.Save/Close).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Net;
using System.Text;
using System.Text.RegularExpressions;

namespace SelectPdf
{
    /// <summary>
    /// This stub defines only A4. The library's PdfPageSize also offers other sizes, such as
    /// Letter.
    /// </summary>
    public enum PdfPageSize { A4 }

    /// <summary>
    /// This stub defines only Portrait. The library's enum also has Landscape.
    /// </summary>
    public enum PdfPageOrientation { Portrait }

    /// <summary>
    /// Save never reads these options: it always writes A4 portrait. The library lays out its pages
    /// according to these settings.
    /// </summary>
    public class HtmlToPdfOptions
    {
        public PdfPageSize PdfPageSize { get; set; } = PdfPageSize.A4;
        public PdfPageOrientation PdfPageOrientation { get; set; } = PdfPageOrientation.Portrait;
    }

    public class HtmlToPdf
    {
        public HtmlToPdfOptions Options { get; } = new HtmlToPdfOptions();

        public PdfDocument ConvertHtmlString(string html)
        {
            return new PdfDocument(TextoDeHtml(html ?? ""));
        }

        private const int AnchoLinea = 90;

        private static List<string> TextoDeHtml(string html)
        {
            const RegexOptions op = RegexOptions.IgnoreCase | RegexOptions.Singleline;
            string t = Regex.Replace(html, @"<!--.*?-->", " ", op);
            t = Regex.Replace(t, @"<(script|style|head)\b.*?</\1\s*>", " ", op);
            t = Regex.Replace(t, @"\s+", " ");
            t = Regex.Replace(t, @"<br\b[^>]*>|</(p|div|tr|h[1-6]|li)\s*>", "\n", op);
            t = Regex.Replace(t, @"</t[dh]\s*>", " ", op);
            t = Regex.Replace(t, @"<[^>]*>", "");
            t = WebUtility.HtmlDecode(t).Replace('\u00A0', ' ');

            var lineas = new List<string>();
            foreach (string cruda in t.Split('\n'))
            {
                string linea = Regex.Replace(cruda, @"\s+", " ").Trim();
                if (linea.Length == 0)
                {
                    if (lineas.Count > 0 && lineas[lineas.Count - 1].Length > 0) lineas.Add("");
                    continue;
                }
                while (linea.Length > AnchoLinea)
                {
                    int corte = linea.LastIndexOf(' ', AnchoLinea);
                    if (corte <= 0) corte = AnchoLinea;
                    lineas.Add(linea.Substring(0, corte).TrimEnd());
                    linea = linea.Substring(corte).TrimStart();
                }
                if (linea.Length > 0) lineas.Add(linea);
            }
            while (lineas.Count > 0 && lineas[lineas.Count - 1].Length == 0) lineas.RemoveAt(lineas.Count - 1);
            return lineas;
        }
    }

    public class PdfDocument
    {
        // A4 portrait in points.
        private const int Ancho = 595, Alto = 842, Margen = 50, TamFuente = 10, Interlinea = 13;
        private const int LineasPorPagina = (Alto - 2 * Margen) / Interlinea;

        private readonly List<string> lineas;

        internal PdfDocument(List<string> lineas)
        {
            this.lineas = lineas;
        }

        public void Save(string path)
        {
            var paginas = new List<List<string>>();
            for (int i = 0; i < lineas.Count; i += LineasPorPagina)
                paginas.Add(lineas.GetRange(i, Math.Min(LineasPorPagina, lineas.Count - i)));
            if (paginas.Count == 0) paginas.Add(new List<string>());

            // Objects: 1 catalog, 2 pages, 3 font, then per page: page object, content stream.
            var objetos = new List<string>();
            var kids = new StringBuilder();
            for (int p = 0; p < paginas.Count; p++) kids.Append(4 + 2 * p).Append(" 0 R ");
            objetos.Add("<< /Type /Catalog /Pages 2 0 R >>");
            objetos.Add("<< /Type /Pages /Kids [" + kids.ToString().TrimEnd() + "] /Count " + paginas.Count + " >>");
            objetos.Add("<< /Type /Font /Subtype /Type1 /BaseFont /Helvetica /Encoding /WinAnsiEncoding >>");
            for (int p = 0; p < paginas.Count; p++)
            {
                var c = new StringBuilder();
                c.Append("BT\n/F1 ").Append(TamFuente).Append(" Tf\n").Append(Interlinea).Append(" TL\n")
                 .Append(Margen).Append(' ').Append(Alto - Margen).Append(" Td\n"); // the ' operator moves down one line first
                foreach (string l in paginas[p]) c.Append('(').Append(Escapar(l)).Append(") '\n");
                c.Append("ET\n");
                string contenido = c.ToString(); // ASCII only, so its length is its byte count
                objetos.Add("<< /Type /Page /Parent 2 0 R /MediaBox [0 0 " + Ancho + " " + Alto + "] /Resources << /Font << /F1 3 0 R >> >> /Contents " + (5 + 2 * p) + " 0 R >>");
                objetos.Add("<< /Length " + contenido.Length + " >>\nstream\n" + contenido + "endstream");
            }

            var pdf = new StringBuilder("%PDF-1.4\n");
            var offsets = new List<int>();
            for (int i = 0; i < objetos.Count; i++)
            {
                offsets.Add(pdf.Length);
                pdf.Append(i + 1).Append(" 0 obj\n").Append(objetos[i]).Append("\nendobj\n");
            }
            int xref = pdf.Length;
            pdf.Append("xref\n0 ").Append(objetos.Count + 1).Append("\n0000000000 65535 f \n");
            foreach (int o in offsets) pdf.Append(o.ToString("D10", CultureInfo.InvariantCulture)).Append(" 00000 n \n");
            pdf.Append("trailer\n<< /Size ").Append(objetos.Count + 1).Append(" /Root 1 0 R >>\nstartxref\n")
               .Append(xref).Append("\n%%EOF\n");
            File.WriteAllBytes(path, Encoding.ASCII.GetBytes(pdf.ToString()));
        }

        /// <summary>
        /// This method is empty in the stub. In the library, Close closes the document and frees
        /// its resources.
        /// </summary>
        public void Close()
        {
        }

        // Text string in WinAnsi: ( ) \ escaped, bytes outside printable ASCII as octal escapes.
        private static string Escapar(string s)
        {
            var sb = new StringBuilder();
            foreach (char ch in s)
            {
                int b = WinAnsi(ch);
                if (b == '(' || b == ')' || b == '\\') sb.Append('\\').Append((char)b);
                else if (b >= 32 && b < 127) sb.Append((char)b);
                else sb.Append('\\').Append(Convert.ToString(b, 8).PadLeft(3, '0'));
            }
            return sb.ToString();
        }

        private static int WinAnsi(char ch)
        {
            if (ch == '\t') return ' ';
            if ((ch >= 32 && ch < 127) || (ch >= 0xA0 && ch <= 0xFF)) return ch;
            switch (ch)
            {
                case '\u20AC': return 0x80; case '\u201A': return 0x82; case '\u0192': return 0x83;
                case '\u201E': return 0x84; case '\u2026': return 0x85; case '\u2020': return 0x86;
                case '\u2021': return 0x87; case '\u02C6': return 0x88; case '\u2030': return 0x89;
                case '\u0160': return 0x8A; case '\u2039': return 0x8B; case '\u0152': return 0x8C;
                case '\u017D': return 0x8E; case '\u2018': return 0x91; case '\u2019': return 0x92;
                case '\u201C': return 0x93; case '\u201D': return 0x94; case '\u2022': return 0x95;
                case '\u2013': return 0x96; case '\u2014': return 0x97; case '\u02DC': return 0x98;
                case '\u2122': return 0x99; case '\u0161': return 0x9A; case '\u203A': return 0x9B;
                case '\u0153': return 0x9C; case '\u017E': return 0x9E; case '\u0178': return 0x9F;
                default: return '?';
            }
        }
    }
}
