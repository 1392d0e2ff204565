/*
 * Declares one asynchronous operation that converts an HTML-to-PDF request into output bytes.
 */
using System.Threading.Tasks;
using obletec.Pdf.Model.HtmlToPdf;

namespace obletec.Pdf.Interfaces;

public interface IHtmlToPdfService
{
    Task<byte[]> ConvertAsync(IHtmlToPdfRequest request);
}
