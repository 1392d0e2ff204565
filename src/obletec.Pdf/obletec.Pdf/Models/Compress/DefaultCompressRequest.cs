/*
 * Internal compression request with preset defaults. Every optimization flag starts true except
 * ClearXMPData, which starts false, so XMP metadata is kept unless a caller turns that flag on;
 * PDFFile starts null.
 */
using obletec.Pdf.Model.Compress;

namespace obletec.Pdf.Models.Compress;

internal class DefaultCompressRequest : ICompressRequest
{
    public byte[] PDFFile { get; set; }
    /// <summary>
    /// The one flag that defaults to false in this class.
    /// </summary>
    public bool ClearXMPData { get; set; } = false;
    public bool ReplaceDuplicateObjects { get; set; } = true;
    public bool RemoveStructureInformation { get; set; } = true;
    public bool FlattenControls { get; set; } = true;
    public bool ClearBasicMetaData { get; set; } = true;
    public bool RemoveUnusedResources { get; set; } = true;
    public bool RemoveUnusedFontGlyphs { get; set; } = true;
    public bool RemovePieceInfo { get; set; } = true;
    public bool MergeContentStreams { get; set; } = true;
}
