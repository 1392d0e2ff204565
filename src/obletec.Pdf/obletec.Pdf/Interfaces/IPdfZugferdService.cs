/*
 * Declares the asynchronous ZUGFeRD operations: two invoice-creation variants, extraction of the
 * PDF or the invoice, attachment extraction, validation, and a combined extract-and-validate call.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using obletec.Pdf.Model.Zugferd;

namespace obletec.Pdf.Interfaces;

public interface IPdfZugferdService
{
    Task<byte[]> ExtractPdfAsync(IExtractRequest request);
    Task<byte[]> CreateInvoiceAsync(ICreateRequest request);
    Task<byte[]> CreateInvoiceV2Async(ICreateRequest request);
    /// <summary>
    /// Attachments come back as a dictionary keyed by string, with raw bytes as values.
    /// </summary>
    Task<Dictionary<string, byte[]>> ExtractAttachmentsAsync(IExtractRequest request);
    Task<byte[]> ExtractInvoiceAsync(IExtractRequest request);
    Task<IExtractAndValidateResponse> ExtractAndValidateInvoiceAsync(IExtractRequest request);
    Task<List<ZugferdValidationItem>> ValidateAsync(IExtractRequest request);
}
