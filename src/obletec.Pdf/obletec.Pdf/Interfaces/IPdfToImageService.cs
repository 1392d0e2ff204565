/*
 * Declares ConvertImageToPdfAsync, which takes the PdfToImage job options with pages and DPI.
 */
using System.Threading.Tasks;
using obletec.Pdf.Models.PdfToImage;

namespace obletec.Pdf.Interfaces;

public interface IPdfToImageService
{
    Task<ConvertResult> ConvertImageToPdfAsync(JobOptions options);
}
