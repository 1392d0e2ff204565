/*
 * Signs the first page of a PDF with a certificate supplied as bytes plus a password, applies
 * branding through PdfProcessing.SetBranding, and returns the saved document. All of this runs on
 * a thread-pool thread.
 */
using obletec.Pdf.Interfaces;
using obletec.Pdf.Model;
using Microsoft.Extensions.Logging;
using Syncfusion.Pdf;
using Syncfusion.Pdf.Parsing;
using Syncfusion.Pdf.Security;
using System;
using System.IO;
using System.Threading.Tasks;
using PdfCertificate = Syncfusion.Pdf.Security.PdfCertificate;

namespace obletec.Pdf.Services;

public class PdfDigitalSignService : IPdfDigitalSignService
{
    private readonly ILogger<PdfDigitalSignService> _Logger;

    public PdfDigitalSignService(ILogger<PdfDigitalSignService> logger)
    {
        _Logger = logger;
    }

    public async Task<byte[]> SignAsync(ISignRequest signRequest)
    {
        return await Task.Run(() =>
        {
            using MemoryStream ms = new();
            using MemoryStream certStream = new(signRequest.SigningOptions.Data);
            using PdfLoadedDocument loadedDocument = new(signRequest.BasePdf);
            PdfPageBase basePage = loadedDocument.Pages[0];
            PdfCertificate pdfCertificate = new(certStream, signRequest.SigningOptions.Password);
            // Constructing the signature attaches it to the document, so the reference is not
            // kept.
            _ = new PdfSignature(
                loadedDocument,
                basePage,
                pdfCertificate,
                "Signature"
            );
            // Branding is applied after the signature is added and before saving, so both land in
            // the same output.
            PdfProcessing.SetBranding(loadedDocument, signRequest.BrandingOptions);
            loadedDocument.Save(ms);
            loadedDocument.Close(true);
            return ms.ToArray();
        }).ConfigureAwait(false);
    }
}
