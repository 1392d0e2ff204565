using System.Threading.Tasks;
using obletec.Pdf.Models.ImageToPdf;

namespace obletec.Pdf.Interfaces;

public interface IImageToPdfService
{
    Task<ConvertResult> ConvertImageToPdfAsync(JobOptions options);
}
