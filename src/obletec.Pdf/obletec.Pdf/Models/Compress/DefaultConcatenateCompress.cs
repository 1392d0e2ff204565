/*
 * Internal compression request with no initializers, so every flag starts false and PDFFile starts
 * null. Unlike DefaultCompressRequest, it applies no optimization unless a caller sets flags
 * explicitly.
 */
using obletec.Pdf.Model.Compress;

namespace obletec.Pdf.Models.Compress;

internal class DefaultConcatenateCompress : ICompressRequest
{
    public byte[] PDFFile { get; set; }
    public bool ReplaceDuplicateObjects { get; set; }
    public bool RemoveStructureInformation { get; set; }
    public bool FlattenControls { get; set; }
    public bool ClearXMPData { get; set; }
    public bool ClearBasicMetaData { get; set; }
    public bool RemoveUnusedResources { get; set; }
    public bool RemoveUnusedFontGlyphs { get; set; }
    public bool RemovePieceInfo { get; set; }
    public bool MergeContentStreams { get; set; }
}
