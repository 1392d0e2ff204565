/*
 * Runs PdfProcessing.Compress for the request on a thread-pool thread and returns the bytes it
 * produces.
 */
using obletec.Pdf.Interfaces;
using obletec.Pdf.Model.Compress;
using System.Threading.Tasks;


namespace obletec.Pdf.Services;

public class PdfCompressService : IPdfCompressService
{
    public async Task<byte[]> CompressAsync(ICompressRequest request)
    {
        return await Task.Run(() =>
        {
            return PdfProcessing.Compress(request);
        }).ConfigureAwait(false);
    }
}
