// Stand-in for Syncfusion.Pdf pages, graphics and units: only the members this project calls, on PDFsharp.
using System.Collections;
using PdfSharp.Drawing;
using Syncfusion.Drawing;
using Syncfusion.Pdf.Graphics;
using SharpPage = PdfSharp.Pdf.PdfPage;

namespace Syncfusion.Pdf
{
    public abstract class PdfPageBase
    {
        internal readonly PdfDocumentBase Owner;
        internal SharpPage Page;
        internal readonly PdfMargins Margins;
        private PdfGraphics _Graphics;

        internal PdfPageBase(PdfDocumentBase owner, SharpPage page, PdfMargins margins)
        {
            Owner = owner;
            Page = page;
            Margins = margins;
        }

        public PdfGraphics Graphics => _Graphics ??= new PdfGraphics(this);

        public SizeF Size => new((float)Page.MediaBox.Width, (float)Page.MediaBox.Height);

        public PdfTemplate CreateTemplate() => new(Owner.GetBytes(), Owner.IndexOf(this));
    }

    public class PdfPage : PdfPageBase
    {
        internal PdfPage(PdfDocumentBase owner, SharpPage page, PdfMargins margins) : base(owner, page, margins)
        {
        }
    }

    public class PdfLoadedPage : PdfPageBase
    {
        internal PdfLoadedPage(PdfDocumentBase owner, SharpPage page) : base(owner, page, new PdfMargins())
        {
        }
    }

    public class PdfPageCollection : IEnumerable<PdfPageBase>
    {
        private readonly PdfDocumentBase _Document;

        internal PdfPageCollection(PdfDocumentBase document) => _Document = document;

        public int Count => _Document.PageObjects.Count;

        public PdfPageBase this[int index] => _Document.PageObjects[index];

        /// <summary>Adds a page of the document's page settings (A4 for a loaded document).</summary>
        public PdfPage Add()
        {
            // Add takes the size and margins from these settings but not Rotate, so pages added
            // after PageSettings.Rotate is set stay unrotated; in Syncfusion that rotation applies
            // to pages added afterwards.
            var settings = (_Document as PdfDocument)?.PageSettings ?? new PdfPageSettings();
            var page = _Document.Document.AddPage();
            page.MediaBox = new PdfSharp.Pdf.PdfRectangle(new XPoint(0, 0), new XPoint(settings.Size.Width, settings.Size.Height));
            var pdfPage = new PdfPage(_Document, page, settings.Margins.Clone());
            _Document.PageObjects.Add(pdfPage);
            return pdfPage;
        }

        public IEnumerator<PdfPageBase> GetEnumerator() => _Document.PageObjects.GetEnumerator();

        IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();
    }

    /// <summary>The stand-in keeps one section a page: section i holds page i.</summary>
    public class PdfSectionCollection
    {
        private readonly PdfDocumentBase _Document;

        internal PdfSectionCollection(PdfDocumentBase document) => _Document = document;

        public PdfSection this[int index] => new(_Document.PageObjects[index].Page);
    }

    public class PdfSection
    {
        internal PdfSection(SharpPage page) => PageSettings = new PdfPageSettings(page);

        public PdfPageSettings PageSettings { get; }
    }

    public class PdfPageSettings
    {
        private readonly SharpPage _Page;
        private PdfPageRotateAngle _Rotate;

        public PdfPageSettings()
        {
        }

        internal PdfPageSettings(SharpPage page) => _Page = page;

        public SizeF Size { get; set; } = PdfPageSize.A4;
        public PdfMargins Margins { get; } = new();

        public PdfPageRotateAngle Rotate
        {
            get => _Rotate;
            set
            {
                _Rotate = value;
                if (_Page != null)
                {
                    _Page.Rotate = (int)value * 90;
                }
            }
        }
    }

    public class PdfMargins
    {
        public float Left { get; set; }
        public float Top { get; set; }
        public float Right { get; set; }
        public float Bottom { get; set; }

        public float All
        {
            set => Left = Top = Right = Bottom = value;
        }

        internal PdfMargins Clone() => (PdfMargins)MemberwiseClone();
    }

    public enum PdfPageRotateAngle
    {
        RotateAngle0 = 0,
        RotateAngle90 = 1,
        RotateAngle180 = 2,
        RotateAngle270 = 3,
    }

    /// <summary>Page sizes in points.</summary>
    public static class PdfPageSize
    {
        public static readonly SizeF A0 = new(2384, 3370);
        public static readonly SizeF A1 = new(1684, 2384);
        public static readonly SizeF A2 = new(1191, 1684);
        public static readonly SizeF A3 = new(842, 1191);
        public static readonly SizeF A4 = new(595, 842);
        public static readonly SizeF A5 = new(420, 595);
        public static readonly SizeF A6 = new(297, 420);
        public static readonly SizeF A7 = new(210, 297);
        public static readonly SizeF A8 = new(148, 210);
        public static readonly SizeF A9 = new(105, 148);
        public static readonly SizeF A10 = new(74, 105);
        public static readonly SizeF B0 = new(2835, 4008);
        public static readonly SizeF B1 = new(2004, 2835);
        public static readonly SizeF B2 = new(1417, 2004);
        public static readonly SizeF B3 = new(1001, 1417);
        public static readonly SizeF B4 = new(709, 1001);
        public static readonly SizeF B5 = new(499, 709);
        public static readonly SizeF Letter = new(612, 792);
        public static readonly SizeF HalfLetter = new(396, 612);
        public static readonly SizeF Letter11x17 = new(792, 1224);
        public static readonly SizeF Legal = new(612, 1008);
        public static readonly SizeF Ledger = new(1224, 792);
        public static readonly SizeF Note = new(540, 720);
        public static readonly SizeF Flsa = new(612, 936);
        public static readonly SizeF ArchA = new(648, 864);
        public static readonly SizeF ArchB = new(864, 1296);
        public static readonly SizeF ArchC = new(1296, 1728);
        public static readonly SizeF ArchD = new(1728, 2592);
        public static readonly SizeF ArchE = new(2592, 3456);
    }
}

namespace Syncfusion.Pdf.Graphics
{
    public class PdfGraphics
    {
        private readonly PdfPageBase _Page;
        private XGraphics _Graphics;

        internal PdfGraphics(PdfPageBase page) => _Page = page;

        public SizeF ClientSize => new(
            _Page.Size.Width - _Page.Margins.Left - _Page.Margins.Right,
            _Page.Size.Height - _Page.Margins.Top - _Page.Margins.Bottom);

        private XGraphics Gfx
        {
            get
            {
                if (_Graphics == null)
                {
                    _Graphics = XGraphics.FromPdfPage(_Page.Page, XGraphicsPdfPageOptions.Append);
                    _Graphics.TranslateTransform(_Page.Margins.Left, _Page.Margins.Top);
                    _Page.Owner.OpenGraphics.Add(this);
                }
                return _Graphics;
            }
        }

        internal void Flush()
        {
            _Graphics?.Dispose();
            _Graphics = null;
        }

        public void DrawImage(PdfImage image, PointF point) => DrawImage(image, point.X, point.Y);

        public void DrawImage(PdfImage image, float x, float y) => DrawImage(image, x, y, image.PhysicalWidth, image.PhysicalHeight);

        public void DrawImage(PdfImage image, float x, float y, float width, float height) => Gfx.DrawImage(image.Image, x, y, width, height);

        public void DrawPdfTemplate(PdfTemplate template, PointF location, SizeF size) => Gfx.DrawImage(template.Form, location.X, location.Y, size.Width, size.Height);
    }

    public abstract class PdfImage
    {
        internal XImage Image;

        /// <summary>Size in points, a pixel being 1/96 inch.</summary>
        internal float PhysicalWidth => Image.PixelWidth * 0.75f;
        internal float PhysicalHeight => Image.PixelHeight * 0.75f;
    }

    public class PdfBitmap : PdfImage, IDisposable
    {
        /// <summary>Reads the image from the start of the stream.</summary>
        public PdfBitmap(Stream stream)
        {
            stream.Position = 0;
            var copy = new MemoryStream();
            stream.CopyTo(copy);
            copy.Position = 0;
            Image = XImage.FromStream(copy);
        }

        public void Dispose() => Image.Dispose();
    }

    /// <summary>A page drawn as a form XObject.</summary>
    public class PdfTemplate
    {
        internal readonly XPdfForm Form;

        internal PdfTemplate(byte[] document, int pageIndex)
        {
            Form = XPdfForm.FromStream(new MemoryStream(document));
            Form.PageNumber = pageIndex + 1;
        }
    }

    public enum PdfGraphicsUnit
    {
        Point,
        Pixel,
        Inch,
        Centimeter,
        Millimeter,
        Pica,
        Document,
    }

    public class PdfUnitConverter
    {
        public float ConvertUnits(float value, PdfGraphicsUnit from, PdfGraphicsUnit to) => value * PointsPer(from) / PointsPer(to);

        private static float PointsPer(PdfGraphicsUnit unit) => unit switch
        {
            PdfGraphicsUnit.Point => 1f,
            PdfGraphicsUnit.Pixel => 72f / 96f,
            PdfGraphicsUnit.Inch => 72f,
            PdfGraphicsUnit.Centimeter => 72f / 2.54f,
            PdfGraphicsUnit.Millimeter => 72f / 25.4f,
            PdfGraphicsUnit.Pica => 12f,
            PdfGraphicsUnit.Document => 72f / 300f,
            _ => throw new ArgumentOutOfRangeException(nameof(unit)),
        };
    }

    [Flags]
    public enum PdfFontStyle
    {
        Regular = 0,
        Bold = 1,
        Italic = 2,
    }
}
