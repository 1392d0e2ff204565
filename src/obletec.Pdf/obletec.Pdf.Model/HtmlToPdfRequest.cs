using obletec.Pdf.Model.Enums.HtmlToPDF;

namespace obletec.Pdf.Model.HtmlToPdf;

public interface IHtmlToPdfRequest
{
    /// <summary>The HTML document, base64 encoded (UTF-8).</summary>
    string Html { get; }
    PDFPageSize PageSize { get; }
}
