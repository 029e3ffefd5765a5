// Stand-in for the document model of the PDF library the add-in uses to export the map
// (namespace iTextSharp.text): only the members Export.cs calls. The document keeps what is added
// in memory (Document.Elements) and, on Close, has its PdfWriter write a real PDF: paragraphs as
// text in a standard font from the top margin down, images as JPEG. Written from the callers.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;

namespace iTextSharp.text
{
    /// <summary>Anything that can be added to a Document: Paragraph or Image.</summary>
    public interface IElement { }

    public class DocumentException : Exception
    {
        public DocumentException() { }
        public DocumentException(string message) : base(message) { }
    }

    /// <summary>A rectangle in points (1/72 inch), origin at the bottom left.</summary>
    public class Rectangle
    {
        public Rectangle(float llx, float lly, float urx, float ury) { Left = llx; Bottom = lly; Right = urx; Top = ury; }
        public Rectangle(float urx, float ury) : this(0, 0, urx, ury) { }

        public float Left { get; private set; }
        public float Bottom { get; private set; }
        public float Right { get; private set; }
        public float Top { get; private set; }
        public float Width { get { return Right - Left; } }
        public float Height { get { return Top - Bottom; } }
    }

    public static class PageSize
    {
        public static readonly Rectangle LETTER = new Rectangle(612, 792);
        public static readonly Rectangle A4 = new Rectangle(595, 842);
    }

    public class BaseColor
    {
        public static readonly BaseColor BLACK = new BaseColor(0, 0, 0);
        public static readonly BaseColor WHITE = new BaseColor(255, 255, 255);

        public BaseColor(int red, int green, int blue) { R = red; G = green; B = blue; }

        public int R { get; private set; }
        public int G { get; private set; }
        public int B { get; private set; }
    }

    public class Font
    {
        public enum FontFamily { COURIER, HELVETICA, TIMES_ROMAN, SYMBOL, ZAPFDINGBATS, UNDEFINED }

        public const int NORMAL = 0, BOLD = 1, ITALIC = 2, BOLDITALIC = 3;

        /// <summary>Helvetica, 12 points, normal, black.</summary>
        public Font() : this(FontFamily.HELVETICA, 12, NORMAL, BaseColor.BLACK) { }

        public Font(FontFamily family, float size, int style, BaseColor color)
        {
            Family = family;
            Size = size;
            Style = style;
            Color = color ?? BaseColor.BLACK;
        }

        public FontFamily Family { get; private set; }
        public float Size { get; private set; }
        public int Style { get; private set; }
        public BaseColor Color { get; private set; }

        /// <summary>The name of the standard PDF font used for this family and style.</summary>
        public string BaseFontName
        {
            get
            {
                int s = Style & BOLDITALIC;
                switch (Family)
                {
                    case FontFamily.COURIER: return new[] { "Courier", "Courier-Bold", "Courier-Oblique", "Courier-BoldOblique" }[s];
                    case FontFamily.TIMES_ROMAN: return new[] { "Times-Roman", "Times-Bold", "Times-Italic", "Times-BoldItalic" }[s];
                    case FontFamily.SYMBOL: return "Symbol";
                    case FontFamily.ZAPFDINGBATS: return "ZapfDingbats";
                    default: return new[] { "Helvetica", "Helvetica-Bold", "Helvetica-Oblique", "Helvetica-BoldOblique" }[s];
                }
            }
        }
    }

    public class Paragraph : IElement
    {
        public Paragraph(string str) : this(str, new Font()) { }
        public Paragraph(string str, Font font) { Content = str ?? ""; Font = font ?? new Font(); }

        public string Content { get; private set; }
        public Font Font { get; private set; }
    }

    public class Image : IElement
    {
        private Image(byte[] jpeg, int width, int height)
        {
            JpegData = jpeg;
            PixelWidth = width;
            PixelHeight = height;
            ScaledWidth = width;
            ScaledHeight = height;
        }

        /// <summary>The picture is put on white (for transparency) and kept as JPEG whatever the
        /// format asked for. Throws ArgumentNullException for a null image.</summary>
        public static Image GetInstance(System.Drawing.Image image, ImageFormat format)
        {
            if (image == null) throw new ArgumentNullException("image");
            using (Bitmap rgb = new Bitmap(image.Width, image.Height, PixelFormat.Format24bppRgb))
            using (MemoryStream ms = new MemoryStream())
            {
                using (Graphics g = Graphics.FromImage(rgb))
                {
                    g.Clear(System.Drawing.Color.White);
                    g.DrawImage(image, 0, 0, image.Width, image.Height);
                }
                rgb.Save(ms, ImageFormat.Jpeg);
                return new Image(ms.ToArray(), image.Width, image.Height);
            }
        }

        /// <summary>The JPEG bytes that go into the PDF.</summary>
        public byte[] JpegData { get; private set; }
        public int PixelWidth { get; private set; }
        public int PixelHeight { get; private set; }
        /// <summary>Unscaled size in points: one point per pixel.</summary>
        public float Width { get { return PixelWidth; } }
        public float Height { get { return PixelHeight; } }
        public float ScaledWidth { get; private set; }
        public float ScaledHeight { get; private set; }

        /// <summary>Scales up or down, keeping the aspect ratio, to the largest size within the box.</summary>
        public void ScaleToFit(float fitWidth, float fitHeight)
        {
            float k = Math.Min(fitWidth / Width, fitHeight / Height);
            ScaledWidth = Width * k;
            ScaledHeight = Height * k;
        }
    }

    public class Document
    {
        private bool open, closed;

        public Document(Rectangle pageSize, float marginLeft, float marginRight, float marginTop, float marginBottom)
        {
            PageSize = pageSize;
            LeftMargin = marginLeft;
            RightMargin = marginRight;
            TopMargin = marginTop;
            BottomMargin = marginBottom;
            Elements = new List<IElement>();
        }

        public Rectangle PageSize { get; private set; }
        public float LeftMargin { get; private set; }
        public float RightMargin { get; private set; }
        public float TopMargin { get; private set; }
        public float BottomMargin { get; private set; }

        /// <summary>Stand-in: what was added, in order.</summary>
        public List<IElement> Elements { get; private set; }

        internal pdf.PdfWriter Writer { get; set; }

        public bool IsOpen() { return open; }

        public void Open()
        {
            if (!closed) open = true;
        }

        /// <summary>Throws DocumentException unless the document is open.</summary>
        public bool Add(IElement element)
        {
            if (!open) throw new DocumentException("The document is not open.");
            if (element == null) throw new ArgumentNullException("element");
            Elements.Add(element);
            return true;
        }

        /// <summary>Writes the PDF through the writer (if open and there is one) and closes its
        /// stream. Later calls do nothing.</summary>
        public void Close()
        {
            if (closed) return;
            closed = true;
            bool wasOpen = open;
            open = false;
            if (Writer != null) Writer.Close(wasOpen);
        }
    }
}
