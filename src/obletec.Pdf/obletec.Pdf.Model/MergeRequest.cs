/*
 * Input for merging PDFs: data and rotation for each file, a copy count, a copy order, and
 * settings for the result.
 */
using obletec.Pdf.Model.Enums.Merge;

namespace obletec.Pdf.Model.Merge;

public interface IMergeRequest
{
    IDocumentSettings DocumentSettings { get; }
    IEnumerable<IFileMergeOption> FileMergeOptions { get; }
    int Copies { get; }
    CopyOrder CopyOrder { get; }
}

public interface IFileMergeOption
{
    byte[] Data { get; }
    PdfPageRotateAngle Rotation { get; }
}
