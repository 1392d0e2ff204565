/*
 * Contracts for ZUGFeRD e-invoices: options for embedding the invoice XML as a PDF attachment, a
 * request to create such a PDF from a base PDF and XML, a request to extract the invoice from a
 * PDF, and a response that pairs the extracted XML with error and warning messages. The alias
 * makes Version mean the local enum here, not System.Version.
 */
using obletec.Pdf.Model.Enums.Zugferd;
using Syncfusion.Pdf.Interactive;
using Version = obletec.Pdf.Model.Enums.Zugferd.Version;

namespace obletec.Pdf.Model.Zugferd;

public interface IZugferdOptions
{
    ZugferdVersion Version { get; }
    ZugferdConformanceLevel ConformanceLevel { get; }
    string FileName { get; }
    byte[] Data { get; }
    PdfAttachmentRelationship Relationship { get; }
    DateTime ModificationDate { get; }
    string Description { get; }
}

public interface ICreateRequest
{
    byte[] BasePdf { get; }
    byte[] ZUGFeRDXml { get; }
    Version ZugferdVersion { get; }
    string InvoiceDescription { get; }
}

public interface IExtractRequest
{
    byte[] BasePdf { get; }
}

public interface IExtractAndValidateResponse
{
    List<ZugferdValidationItem> ValidationResult { get; }
    byte[] ZUGFeRDXml { get; }
}

public class ExtractAndValidateResponse : IExtractAndValidateResponse
{
    public List<ZugferdValidationItem> ValidationResult { get; set; }
    public byte[] ZUGFeRDXml { get; set; }
}

public class ZugferdValidationItem
{
    public Severity Severity { get; set; }
    public string Message { get; set; }
}
