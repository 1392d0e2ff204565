/*
 * Contracts for the options applied to a produced PDF: conformance level, compression, title, file
 * attachments, an embedded ZUGFeRD invoice, a digital signature, creator and producer branding,
 * and password protection. The security options combine a flags mode with user and owner passwords
 * and Syncfusion permission flags. A separate sign request pairs a base PDF with signing and
 * branding options.
 */
using obletec.Pdf.Model.Enums.General;
using obletec.Pdf.Model.Enums.Security;
using obletec.Pdf.Model.Zugferd;
using Syncfusion.Pdf.Security;

namespace obletec.Pdf.Model;

public interface IDocumentSettings
{
    ConformanceLevel ConformanceLevel { get; }
    bool Compress { get; }
    string Title { get; }
    IEnumerable<IAttachment> Attachments { get; }
    IZugferdOptions ZugferdOptions { get; }
    IDigitalSignOptions SigningOptions { get; }
    IBrandingOptions BrandingOptions { get; }
    ISecurityOptions SecurityOptions { get; }
}

public interface IAttachment
{
    string FileName { get; }
    byte[] Data { get; }
    DateTime ModificationDate { get; }
    string Description { get; }
    string MimeType { get; }
}

public interface IDigitalSignOptions
{
    byte[] Data { get; }
    string Password { get; }
}

public interface IBrandingOptions
{
    string CreatorTool { get; }
    string Producer { get; }
}

public interface ISecurityOptions
{
    ProtectionMode Mode { get; }
    string UserPassword { get; }
    string OwnerPassword { get; }
    PdfPermissionsFlags Permissions { get; }
}

public interface ISignRequest
{
    byte[] BasePdf { get; }
    IDigitalSignOptions SigningOptions { get; }
    IBrandingOptions BrandingOptions { get; }
}
