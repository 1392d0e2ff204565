/*
 * Enumerations shared by the request contracts, one namespace per feature, so names such as
 * PDFPageSize and Type recur with different members.
 */
namespace obletec.Pdf.Model.Enums.General
{
    /// <summary>PDF conformance; the values match Syncfusion.Pdf.PdfConformanceLevel.</summary>
    public enum ConformanceLevel
    {
        NONE = 0,
        PDF_A3B = 8,
    }
}

namespace obletec.Pdf.Model.Enums.Security
{
    /// <summary>
    /// As flags, the values combine: None is 0, and 3 asks for both the user and the owner
    /// password.
    /// </summary>
    [Flags]
    public enum ProtectionMode
    {
        None = 0,
        UserPassword = 1,
        OwnerPassword = 2,
    }
}

namespace obletec.Pdf.Model.Enums.Stationery
{
    public enum Type
    {
        Default,
        FirstPage,
        LastPage,
        SecondLast,
        AnyPage,
        /// <summary>
        /// FullScale is an alias with the same value as AnyPage (4), so the two compare equal, and
        /// ToString of either may print either name.
        /// </summary>
        FullScale = AnyPage,
    }
}

namespace obletec.Pdf.Model.Enums.Merge
{
    public enum CopyOrder
    {
        Document,
        FullFile,
    }
}

namespace obletec.Pdf.Model.Enums.AddBarcode
{
    public enum Type
    {
        OnePage,
        AllPages,
    }

    /// <summary>Unit of a barcode position; the names parse as Syncfusion.Pdf.Graphics.PdfGraphicsUnit.</summary>
    public enum Unit
    {
        /// <summary>
        /// Parsing goes by name, so renaming a member breaks the conversion even when its value
        /// stays the same.
        /// </summary>
        Point,
        Pixel,
        Inch,
        Centimeter,
        Millimeter,
        Pica,
        Document,
    }
}

namespace obletec.Pdf.Model.Enums.HtmlToPDF
{
    public enum PDFPageSize
    {
        /// <summary>
        /// The HTML list and the image list agree only up to A6 (value 6); value 7 is B0 here but
        /// A7 in the image enum, so the two must not be cast into each other.
        /// </summary>
        A4, A0, A1, A2, A3, A5, A6, B0, B1, B2, B3, B4, B5, B6, B7, B8, Legal, Letter,
    }
}

namespace obletec.Pdf.Model.Enums.ImagetoPDF
{
    public enum PDFPageSize
    {
        A4, A0, A1, A2, A3, A5, A6, A7, A8, A9, A10, B0, B1, B2, B3, B4, B5,
        Letter, HalfLetter, Letter11x17, Legal, Ledger, Note, Flsa, ArchA, ArchB, ArchC, ArchD, ArchE,
    }
}

namespace obletec.Pdf.Model.Enums.Zugferd
{
    public enum Version
    {
        FACTURX_MINIMUM,
        FACTURX_BASIC_WL,
        FACTURX_BASIC,
        XRechnung,
    }

    public enum Severity
    {
        Error,
        Warning,
    }
}
