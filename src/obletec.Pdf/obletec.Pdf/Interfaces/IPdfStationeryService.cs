/*
 * Declares one asynchronous operation that applies a stationery request and returns bytes.
 */
using System.Threading.Tasks;
using obletec.Pdf.Model.Stationery;

namespace obletec.Pdf.Interfaces;

public interface IPdfStationeryService
{
    Task<byte[]> StationeryAsync(IStationeryRequest request);
}
