/*
 * Declares the single asynchronous operation that converts an image job, described by its options,
 * into a conversion result.
 */
using System.Threading.Tasks;
using obletec.Pdf.Models.ImageToPdf;
using ConvertResult = obletec.Pdf.Models.ImageToPdf.ConvertResult;
using JobOptions = obletec.Pdf.Models.ImageToPdf.JobOptions;

namespace obletec.Pdf.Interfaces;

public interface IImageToPdfService
{
    Task<ConvertResult> ConvertImageToPdfAsync(JobOptions options);
}
