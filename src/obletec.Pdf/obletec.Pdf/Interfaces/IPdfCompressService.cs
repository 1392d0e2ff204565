/*
 * Declares one asynchronous operation that applies a compression request and returns bytes.
 */
using System.Threading.Tasks;
using obletec.Pdf.Model.Compress;

namespace obletec.Pdf.Interfaces;

public interface IPdfCompressService
{
    Task<byte[]> CompressAsync(ICompressRequest request);
}
