/*
 * Records that implement the library's request and option interfaces, so tests can build requests
 * from positional values and vary them with with-expressions. The defaults keep tests short:
 * DocumentSettings titles the document "Test" and leaves every option group null. MergeRequest and
 * StationeryRequest start with a fresh DocumentSettings that a test replaces through init.
 */
using obletec.Barcode.Model;
using obletec.Pdf.Model;
using obletec.Pdf.Model.AddBarcode;
using obletec.Pdf.Model.AddImage;
using obletec.Pdf.Model.Enums.General;
using obletec.Pdf.Model.Enums.Merge;
using obletec.Pdf.Model.Merge;
using obletec.Pdf.Model.Stationery;
using obletec.Pdf.Model.Zugferd;
using Syncfusion.Pdf;
using StationeryType = obletec.Pdf.Model.Enums.Stationery.Type;

namespace obletec.Pdf.Tests;

// The request types a caller of the library implements, as the tests use them.

public record DocumentSettings : IDocumentSettings
{
    public ConformanceLevel ConformanceLevel { get; init; }
    public bool Compress { get; init; }
    public string Title { get; init; } = "Test";
    /// <summary>
    /// A null option group means the feature is not requested; null! only silences nullable
    /// warnings, so services really receive null.
    /// </summary>
    public IEnumerable<IAttachment> Attachments { get; init; } = null!;
    public IZugferdOptions ZugferdOptions { get; init; } = null!;
    public IDigitalSignOptions SigningOptions { get; init; } = null!;
    public IBrandingOptions BrandingOptions { get; init; } = null!;
    public ISecurityOptions SecurityOptions { get; init; } = null!;
}

/// <summary>
/// Copies defaults to 1 and CopyOrder to Document, so a request with only files merges them once,
/// in the given order.
/// </summary>
internal record MergeRequest(IEnumerable<IFileMergeOption> FileMergeOptions, int Copies = 1, CopyOrder CopyOrder = CopyOrder.Document) : IMergeRequest
{
    public IDocumentSettings DocumentSettings { get; init; } = new DocumentSettings();
}

/// <summary>
/// Rotation defaults to none; RotateAngle90 turns every page of that one file, as the merge test
/// shows.
/// </summary>
internal record FileMergeOption(byte[] Data, PdfPageRotateAngle Rotation = PdfPageRotateAngle.RotateAngle0) : IFileMergeOption;

internal record StationeryRequest(IStationeryOptions StationeryOptions) : IStationeryRequest
{
    public IDocumentSettings DocumentSettings { get; init; } = new DocumentSettings();
}

internal record StationeryOptions(byte[] BasePdf, IEnumerable<IStationeryPageSetting> StationeryPageSettings) : IStationeryOptions;

internal record StationeryPageSetting(StationeryType Type, byte[] Data) : IStationeryPageSetting;

/// <summary>
/// PageNumber counts from 1, and a number past the last page makes the service throw.
/// </summary>
internal record AddImageRequest(byte[] PDFFile, int PageNumber, IImageSettings ImageSettings) : IAddImageRequest;

/// <summary>
/// As the image test uses them, Location is the top-left corner in points measured down from the
/// page top, Size is the box the image is fitted into with its aspect ratio kept, and RotationAngle
/// is in degrees.
/// </summary>
internal record ImageSettings(byte[] Image, System.Drawing.PointF Location, System.Drawing.SizeF Size, float RotationAngle) : IImageSettings;

internal record AddBarcodeRequest(byte[] PDFFile, BarcodeEncodeOptions BarcodeEncodeOptions, Model.Enums.AddBarcode.Type Type, BarcodePosition BarcodePosition, int RotationAngle = 0) : IAddBarcodeRequest;

internal record SigningOptions(byte[] Data, string Password) : IDigitalSignOptions;

internal record BrandingOptions(string CreatorTool, string Producer) : IBrandingOptions;

/// <summary>
/// Mode is a flag set. Validation refuses an empty user password under UserPassword and a null
/// owner password under OwnerPassword, while the password of a mode that is not set may be null.
/// </summary>
internal record SecurityOptions(Model.Enums.Security.ProtectionMode Mode, string UserPassword, string OwnerPassword,
    Syncfusion.Pdf.Security.PdfPermissionsFlags Permissions) : ISecurityOptions;

/// <summary>
/// MimeType defaults to text/plain, which the attachment test reads back as the embedded file's
/// subtype.
/// </summary>
internal record Attachment(string FileName, byte[] Data, string Description, DateTime ModificationDate, string MimeType = "text/plain") : IAttachment;

internal record SignRequest(byte[] BasePdf, IDigitalSignOptions SigningOptions, IBrandingOptions BrandingOptions) : ISignRequest;

internal record CreateRequest(byte[] BasePdf, byte[] ZUGFeRDXml, Model.Enums.Zugferd.Version ZugferdVersion, string InvoiceDescription = "Invoice") : ICreateRequest;

internal record ExtractRequest(byte[] BasePdf) : IExtractRequest;

internal record HtmlToPdfRequest(string Html, Model.Enums.HtmlToPDF.PDFPageSize PageSize) : Model.HtmlToPdf.IHtmlToPdfRequest;
