/*
 * Input for shrinking a PDF: the file plus one on/off switch for each optimization, each set
 * independently.
 */
namespace obletec.Pdf.Model.Compress;

public interface ICompressRequest
{
    byte[] PDFFile { get; }
    bool ReplaceDuplicateObjects { get; }
    bool RemoveStructureInformation { get; }
    bool FlattenControls { get; }
    bool ClearXMPData { get; }
    bool ClearBasicMetaData { get; }
    bool RemoveUnusedResources { get; }
    bool RemoveUnusedFontGlyphs { get; }
    bool RemovePieceInfo { get; }
    bool MergeContentStreams { get; }
}
