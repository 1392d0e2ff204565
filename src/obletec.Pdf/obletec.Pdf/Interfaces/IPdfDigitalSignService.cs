/*
 * Declares one asynchronous operation that signs according to a sign request, returning bytes.
 */
using System.Threading.Tasks;
using obletec.Pdf.Model;

namespace obletec.Pdf.Interfaces;

public interface IPdfDigitalSignService
{
    Task<byte[]> SignAsync(ISignRequest signRequest);
}
