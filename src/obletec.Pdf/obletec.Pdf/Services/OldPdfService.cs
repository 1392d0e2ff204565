/*
 * Keeps two older entry points. Sign puts a certificate signature on the first page of a PDF and
 * refreshes its XMP metadata. StationeryAsync wraps a base PDF and a stationery PDF into the
 * request shape IPdfStationeryService expects and forwards it.
 */
using obletec.Pdf.Interfaces;
using obletec.Pdf.Model.Enums.General;
using obletec.Pdf.Model.Enums.Stationery;
using obletec.Pdf.Models;
using obletec.Pdf.Models.Compatible;
using Syncfusion.Pdf;
using Syncfusion.Pdf.Parsing;
using Syncfusion.Pdf.Security;
using System;
using System.Collections.Generic;
using System.IO;
using System.Threading.Tasks;

namespace obletec.Pdf.Services;

public class OldPdfService : IOldPdfService
{
    private readonly IPdfStationeryService _StationeryService;

    public OldPdfService(IPdfStationeryService stationeryService)
    {
        _StationeryService = stationeryService;
    }

    [Obsolete("Use Digital Sign method in pdf class")]
    public byte[] Sign(byte[] pdfFile, Models.PdfCertificate certificate)
    {
        using MemoryStream ms = new();
        using PdfLoadedDocument loadedDocument = new(pdfFile);
        // The signature is tied to the first page only.
        PdfPageBase basePage = loadedDocument.Pages[0];
        Syncfusion.Pdf.Security.PdfCertificate pdfCertificate = new(certificate.CertificateStream, certificate.Password);
        // Constructing PdfSignature attaches it to the loaded document, so the instance itself is
        // discarded.
        _ = new PdfSignature(
            loadedDocument,
            basePage,
            pdfCertificate,
            "Signature"
        );

        Syncfusion.Pdf.Xmp.BasicSchema schema = loadedDocument.DocumentInformation.XmpMetadata.BasicSchema;
        schema.CreatorTool = "Signed by Example Document API Service.";
        // The XMP create, metadata and modify dates are all set to local time at signing,
        // replacing the file's previous values.
        schema.CreateDate = DateTime.Now;
        schema.MetadataDate = DateTime.Now;
        schema.ModifyDate = DateTime.Now;
        // Saving comes after both the signature and the metadata changes, so both are written to
        // the output.
        loadedDocument.Save(ms);
        loadedDocument.Close(true);
        return ms.ToArray();
    }

    [Obsolete("Used by V2 Api")]
    public async Task<byte[]> StationeryAsync(byte[] basePdf, byte[] stationeryPdf)
    {
        // Delegates with conformance NONE and compression off. A single page setting of Type
        // FullScale carries the whole stationery PDF.
        return await _StationeryService.StationeryAsync(
            new InternalStationeryRequest
            {
                DocumentSettings = new InternalDocumentSettings
                {
                    ConformanceLevel = ConformanceLevel.NONE,
                    Compress = false,
                },
                StationeryOptions = new InternalStationeryOptions
                {
                    BasePdf = basePdf,
                    StationeryPageSettings = new List<InternalStationeryPageSetting>
                {
                    new InternalStationeryPageSetting
                    {
                        Data = stationeryPdf,
                        Type = Model.Enums.Stationery.Type.FullScale
                    }
                }
                }
            }
            ).ConfigureAwait(false);
    }
}
