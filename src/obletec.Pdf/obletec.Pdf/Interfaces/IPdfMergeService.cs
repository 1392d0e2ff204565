/*
 * Declares one asynchronous operation that merges according to a request and returns bytes.
 */
using System.Threading.Tasks;
using obletec.Pdf.Model.Merge;

namespace obletec.Pdf.Interfaces;

public interface IPdfMergeService
{
    Task<byte[]> MergePdfAsync(IMergeRequest request);
}
