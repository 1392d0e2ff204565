/*
 * Declares one asynchronous operation that applies a barcode request and returns bytes.
 */
using System.Threading.Tasks;
using obletec.Pdf.Model.AddBarcode;

namespace obletec.Pdf.Interfaces;

public interface IPdfAddBarcodeService
{
    Task<byte[]> AddBarcodeAsync(IAddBarcodeRequest request);
}
