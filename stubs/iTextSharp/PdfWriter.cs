// Stand-in for the PDF writer of the PDF library the add-in uses to export the map (namespace
// iTextSharp.text.pdf): PdfWriter.GetInstance ties a Document to a stream, and when the document
// is closed the writer lays its elements out from the top margin down and writes a PDF 1.4 file:
// paragraphs as text in the standard Type1 fonts (WinAnsi), images as JPEG XObjects (DCTDecode),
// a new page only when something does not fit, then the xref table and trailer. Written from the
// callers and the PDF format itself.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text;

namespace iTextSharp.text.pdf
{
    public class PdfWriter
    {
        private readonly Stream os;
        private readonly Document doc;

        private PdfWriter(Document document, Stream os)
        {
            this.os = os;
            doc = document;
            CloseStream = true;
            document.Writer = this;
        }

        public static PdfWriter GetInstance(Document document, Stream os)
        {
            if (document == null) throw new ArgumentNullException("document");
            if (os == null) throw new ArgumentNullException("os");
            return new PdfWriter(document, os);
        }

        /// <summary>Whether closing the document closes the stream (default true).</summary>
        public bool CloseStream { get; set; }

        /// <summary>Stand-in: the number of pages written, once the document is closed.</summary>
        public int PageCount { get; private set; }

        internal void Close(bool write)
        {
            try
            {
                if (write) Write(Layout());
            }
            finally
            {
                if (CloseStream) os.Close(); else os.Flush();
            }
        }

        private class Page
        {
            public readonly StringBuilder Content = new StringBuilder();
        }

        private readonly List<string> fonts = new List<string>();    // base font names, /F1.. in order
        private readonly List<Image> images = new List<Image>();      // /Im1.. in order

        private List<Page> Layout()
        {
            List<Page> pages = new List<Page> { new Page() };
            float top = doc.PageSize.Top - doc.TopMargin, bottom = doc.PageSize.Bottom + doc.BottomMargin, x = doc.PageSize.Left + doc.LeftMargin;
            float y = top;
            foreach (IElement e in doc.Elements)
            {
                Paragraph p = e as Paragraph;
                Image im = e as Image;
                if (p != null)
                {
                    float leading = p.Font.Size * 1.5f;
                    int f = FontIndex(p.Font.BaseFontName);
                    BaseColor c = p.Font.Color;
                    foreach (string line in p.Content.Replace("\r\n", "\n").Split('\n'))
                    {
                        if (y - leading < bottom && y < top) { pages.Add(new Page()); y = top; }
                        y -= leading;
                        if (line.Length == 0) continue;
                        pages[pages.Count - 1].Content.Append("BT " + N(c.R / 255f) + " " + N(c.G / 255f) + " " + N(c.B / 255f) + " rg /F" + f + " " + N(p.Font.Size) + " Tf "
                            + N(x) + " " + N(y) + " Td " + PdfString(line) + " Tj ET\n");
                    }
                }
                else if (im != null)
                {
                    if (y - im.ScaledHeight < bottom && y < top) { pages.Add(new Page()); y = top; }
                    y -= im.ScaledHeight;
                    images.Add(im);
                    pages[pages.Count - 1].Content.Append("q " + N(im.ScaledWidth) + " 0 0 " + N(im.ScaledHeight) + " " + N(x) + " " + N(y) + " cm /Im" + images.Count + " Do Q\n");
                }
            }
            return pages;
        }

        private int FontIndex(string baseFont)
        {
            int i = fonts.IndexOf(baseFont);
            if (i < 0) { fonts.Add(baseFont); i = fonts.Count - 1; }
            return i + 1;
        }

        // Objects: 1 catalog, 2 page tree, then the fonts, the images, and a page and its content per page.
        private void Write(List<Page> pages)
        {
            int firstFont = 3, firstImage = firstFont + fonts.Count, firstPage = firstImage + images.Count;
            List<long> offsets = new List<long>();
            long pos = 0;
            Action<byte[]> put = b => { os.Write(b, 0, b.Length); pos += b.Length; };
            Action<string> puts = s => put(Encoding.ASCII.GetBytes(s));
            Action<string, byte[]> obj = (dict, stream) =>
            {
                offsets.Add(pos);
                puts(offsets.Count + " 0 obj\n" + dict + "\n");
                if (stream != null) { puts("stream\n"); put(stream); puts("\nendstream\n"); }
                puts("endobj\n");
            };

            put(new byte[] { (byte)'%', (byte)'P', (byte)'D', (byte)'F', (byte)'-', (byte)'1', (byte)'.', (byte)'4', 10, (byte)'%', 0xE2, 0xE3, 0xCF, 0xD3, 10 });
            obj("<< /Type /Catalog /Pages 2 0 R >>", null);
            StringBuilder kids = new StringBuilder();
            for (int i = 0; i < pages.Count; i++) kids.Append((firstPage + 2 * i) + " 0 R ");
            obj("<< /Type /Pages /Kids [" + kids + "] /Count " + pages.Count + " >>", null);
            foreach (string f in fonts)
                obj("<< /Type /Font /Subtype /Type1 /BaseFont /" + f + (f == "Symbol" || f == "ZapfDingbats" ? "" : " /Encoding /WinAnsiEncoding") + " >>", null);
            foreach (Image im in images)
                obj("<< /Type /XObject /Subtype /Image /Width " + im.PixelWidth + " /Height " + im.PixelHeight
                    + " /ColorSpace /DeviceRGB /BitsPerComponent 8 /Filter /DCTDecode /Length " + im.JpegData.Length + " >>", im.JpegData);

            StringBuilder res = new StringBuilder("<< /ProcSet [/PDF /Text /ImageC] /Font <<");
            for (int i = 0; i < fonts.Count; i++) res.Append(" /F" + (i + 1) + " " + (firstFont + i) + " 0 R");
            res.Append(" >> /XObject <<");
            for (int i = 0; i < images.Count; i++) res.Append(" /Im" + (i + 1) + " " + (firstImage + i) + " 0 R");
            res.Append(" >> >>");
            Rectangle ps = doc.PageSize;
            for (int i = 0; i < pages.Count; i++)
            {
                obj("<< /Type /Page /Parent 2 0 R /MediaBox [" + N(ps.Left) + " " + N(ps.Bottom) + " " + N(ps.Right) + " " + N(ps.Top) + "] /Resources " + res
                    + " /Contents " + (firstPage + 2 * i + 1) + " 0 R >>", null);
                byte[] content = Encoding.ASCII.GetBytes(pages[i].Content.ToString());
                obj("<< /Length " + content.Length + " >>", content);
            }

            long xref = pos;
            StringBuilder x = new StringBuilder("xref\n0 " + (offsets.Count + 1) + "\n0000000000 65535 f \n");
            foreach (long o in offsets) x.Append(o.ToString("D10", CultureInfo.InvariantCulture) + " 00000 n \n");
            x.Append("trailer\n<< /Size " + (offsets.Count + 1) + " /Root 1 0 R >>\nstartxref\n" + xref + "\n%%EOF\n");
            puts(x.ToString());
            os.Flush();
            PageCount = pages.Count;
        }

        private static string N(float v)
        {
            return v.ToString("0.###", CultureInfo.InvariantCulture);
        }

        // A literal string in WinAnsi (code page 1252): ( ) \ escaped, bytes outside printable
        // ASCII written as octal so the content stream stays ASCII.
        private static string PdfString(string s)
        {
            StringBuilder b = new StringBuilder("(");
            foreach (byte c in Encoding.GetEncoding(1252).GetBytes(s))
            {
                if (c == '(' || c == ')' || c == '\\') b.Append('\\').Append((char)c);
                else if (c < 32 || c > 126) b.Append('\\').Append(Convert.ToString(c, 8).PadLeft(3, '0'));
                else b.Append((char)c);
            }
            return b.Append(')').ToString();
        }
    }
}
