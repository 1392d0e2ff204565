/*
 * Static helpers shared by the merge and stationery services. CreatePdfDocument validates the
 * document settings and creates the Syncfusion document. It also adds any ZUGFeRD and other
 * attachments and writes creator and producer metadata. After a caller has filled and saved the
 * document, it passes the bytes to Compress and then to Protect, as both services do. Compress
 * uses Docotic to shrink the bytes. Protect reloads the bytes in Syncfusion to sign and encrypt
 * them, so it has to run last or its result would be rewritten.
 */
global using System.Collections.Generic;
global using System.IO;
global using System.Linq;
global using System.Threading.Tasks;
global using System;
global using obletec.Barcode;
global using obletec.Barcode.Model;
global using obletec.Pdf.Interfaces;
global using BitMiracle.Docotic.Pdf;
global using obletec.Pdf.Models;
global using static System.Convert;
global using System.Globalization;
global using System.Security.Cryptography;
global using obletec.Pdf.Models.Compress;
global using obletec.Pdf.Model.Enums.Stationery;
global using obletec.Pdf.Helper;
global using System.Text.RegularExpressions;
global using System.Text;
global using obletec.Pdf.Model;
global using System.Threading;
global using System.Collections.Generic;
global using System.Threading.Tasks;
global using System.Diagnostics;
global using System.Text;
global using obletec.Pdf.Models.PdfToImage;
global using obletec.Pdf.Interfaces;
global using PdfiumViewer;
global using obletec.Pdf.Helper;
global using obletec.WebApi.BaseModel.Common.v2;
global using obletec.Pdf.Model;
global using Syncfusion.Pdf;
global using Syncfusion.Pdf.Parsing;
global using obletec.Pdf.Model.Merge;
global using obletec.Pdf.Model.Enums.Merge;
global using Microsoft.Extensions.Logging;
global using Syncfusion.Drawing;
using FluentValidation;
using obletec.Pdf.Model.Compress;
using obletec.Pdf.Model.Enums.Security;

namespace obletec.Pdf.Services;

internal static class PdfProcessing
{
    /// <summary>
    /// Written as creator and producer whenever the request carries no branding options.
    /// </summary>
    private static readonly string _CreatorTool = "Created by Contoso API Service.";

    internal static Syncfusion.Pdf.PdfDocument CreatePdfDocument(IDocumentSettings documentSettings)
    {
        // ValidatorOptions.Global is process-wide, so turning off localized messages here affects
        // every FluentValidation validator in the process.
        ValidatorOptions.Global.LanguageManager.Enabled = false;
        // Invalid settings throw a ValidationException before any document is created.
        new DocumentSettingsValidator().ValidateAndThrow(documentSettings);
        // The settings' conformance value is cast straight to Syncfusion's enum, so its numeric
        // values must match PdfConformanceLevel.
        var pdfDocument = new Syncfusion.Pdf.PdfDocument((PdfConformanceLevel)documentSettings.ConformanceLevel)
        {
            DocumentInformation = { Title = documentSettings.Title }
        };

        // The ZUGFeRD attachment always gets the MIME type application/xml and takes its
        // relationship from the options.
        if (documentSettings.ZugferdOptions != null)
        {
            pdfDocument.ZugferdVersion = documentSettings.ZugferdOptions.Version;
            pdfDocument.ZugferdConformanceLevel = documentSettings.ZugferdOptions.ConformanceLevel;
            var attachment = new Syncfusion.Pdf.Interactive.PdfAttachment(documentSettings.ZugferdOptions.FileName, documentSettings.ZugferdOptions.Data)
            {
                Relationship = documentSettings.ZugferdOptions.Relationship,
                ModificationDate = documentSettings.ZugferdOptions.ModificationDate,
                Description = documentSettings.ZugferdOptions.Description,
                MimeType = "application/xml",
            };
            pdfDocument.Attachments.Add(attachment);
        }

        // A null attachment list is skipped; otherwise every attachment is added in list order
        // after any ZUGFeRD attachment.
        if (documentSettings.Attachments != null)
        {
            foreach (var item in documentSettings.Attachments)
            {
                var attachment = new Syncfusion.Pdf.Interactive.PdfAttachment(item.FileName, item.Data)
                {
                    ModificationDate = item.ModificationDate,
                    Description = item.Description,
                    MimeType = item.MimeType,
                };

                pdfDocument.Attachments.Add(attachment);
            }
        }

        // Branding is applied last and sets both the XMP metadata and the document information
        // entries.
        SetBranding(pdfDocument, documentSettings.BrandingOptions);

        return pdfDocument;
    }

    /// <summary>
    /// Does nothing when the options are null. Otherwise it loads a certificate from Data using the
    /// password and places a signature on the first page, so the document needs at least one page.
    /// The PdfSignature object is discarded because its constructor ties it to the document and
    /// page.
    /// </summary>
    internal static void DigitalSign(this PdfLoadedDocument pdfDocument, IDigitalSignOptions? digitalSignOptions)
    {
        if (digitalSignOptions != null)
        {
            using var _MemoryStream = new MemoryStream(digitalSignOptions.Data);
            var _PdfCertificate = new Syncfusion.Pdf.Security.PdfCertificate(_MemoryStream, digitalSignOptions.Password);
            _ = new Syncfusion.Pdf.Security.PdfSignature(pdfDocument, pdfDocument.Pages[0], _PdfCertificate, "Signature");
        }
    }

    /// <summary>
    /// Writes each value to both the XMP schema and the document information dictionary, so the two
    /// metadata stores agree.
    /// </summary>
    internal static void SetBranding(this PdfDocumentBase document, IBrandingOptions? brandingOptions)
    {
        if (brandingOptions != null)
        {
            document.DocumentInformation.XmpMetadata.BasicSchema.CreatorTool = brandingOptions.CreatorTool;
            document.DocumentInformation.Creator = brandingOptions.CreatorTool;
            document.DocumentInformation.XmpMetadata.PDFSchema.Producer = brandingOptions.Producer;
            document.DocumentInformation.Producer = brandingOptions.Producer;
        }
        else
        {
            document.DocumentInformation.XmpMetadata.BasicSchema.CreatorTool = _CreatorTool;
            document.DocumentInformation.XmpMetadata.PDFSchema.Producer = _CreatorTool;
            document.DocumentInformation.Producer = _CreatorTool;
            document.DocumentInformation.Creator = _CreatorTool;
        }
    }

    /// <summary>
    /// Loads the bytes, signs them if signing options are given, and sets 128-bit AES whenever
    /// either option is present. Passwords are then applied according to the mode flags before the
    /// document is saved to new bytes.
    /// </summary>
    internal static byte[] Protect(this byte[] fileBytes, ISecurityOptions? securityOptions, IDigitalSignOptions? digitalSignOptions)
    {
        if (securityOptions == null && digitalSignOptions == null)
        {
            return fileBytes;
        }

        using var pdfLoadedDocument = new PdfLoadedDocument(fileBytes);
        using var ms = new MemoryStream();
        pdfLoadedDocument.DigitalSign(digitalSignOptions);

        var security = pdfLoadedDocument.Security;
        security.KeySize = Syncfusion.Pdf.Security.PdfEncryptionKeySize.Key128Bit;
        security.Algorithm = Syncfusion.Pdf.Security.PdfEncryptionAlgorithm.AES;

        // Mode is a flag set, so user and owner passwords can both apply. The "?. == true" form
        // also covers signing-only calls, where securityOptions is null.
        if (securityOptions?.Mode.HasFlag(ProtectionMode.UserPassword) == true)
        {
            security.UserPassword = securityOptions.UserPassword;
        }

        // Permissions are applied only together with the owner password.
        if (securityOptions?.Mode.HasFlag(ProtectionMode.OwnerPassword) == true)
        {
            security.OwnerPassword = securityOptions.OwnerPassword;
            security.Permissions = securityOptions.Permissions;
        }

        pdfLoadedDocument.Save(ms);
        return ms.ToArray();
    }

    /// <summary>
    /// Each request flag turns on one optional clean-up step on a Docotic copy of the bytes. The
    /// save options then write Flate-compressed object streams and drop unused objects. They also
    /// leave the creation date, creator, modified date and producer as they are, so branding
    /// survives unless ClearBasicMetaData removed it.
    /// </summary>
    internal static byte[] Compress(this ICompressRequest request)
    {
        using var _PdfDocument = new BitMiracle.Docotic.Pdf.PdfDocument(request.PDFFile);
        using var _MemoryStream = new MemoryStream();

        if (request.ReplaceDuplicateObjects)
        {
            _PdfDocument.ReplaceDuplicateObjects();
        }

        if (request.RemoveStructureInformation)
        {
            _PdfDocument.RemoveStructureInformation();
        }

        if (request.FlattenControls)
        {
            _PdfDocument.FlattenControls();
        }

        // XMP metadata is unembedded only when Docotic reports that it need not be embedded.
        if (request.ClearXMPData && _PdfDocument.Metadata.ShouldBeEmbedded() == false)
        {
            _PdfDocument.Metadata.Unembed();
        }

        if (request.ClearBasicMetaData)
        {
            _PdfDocument.Info.Clear(false);
        }

        if (request.RemoveUnusedResources)
        {
            _PdfDocument.RemoveUnusedResources();
        }

        if (request.RemoveUnusedFontGlyphs)
        {
            _PdfDocument.RemoveUnusedFontGlyphs();
        }

        if (request.RemovePieceInfo)
        {
            _PdfDocument.RemovePieceInfo();
        }

        if (request.MergeContentStreams)
        {
            // Content streams are merged separately for each page.
            foreach (BitMiracle.Docotic.Pdf.PdfPage page in _PdfDocument.Pages)
            {
                page.MergeContentStreams();
            }
        }

        var saveOptions = new BitMiracle.Docotic.Pdf.PdfSaveOptions
        {
            Compression = BitMiracle.Docotic.Pdf.PdfCompression.Flate,
            UseObjectStreams = true,
            RemoveUnusedObjects = true,
            OptimizeIndirectObjects = true,
            WriteWithoutFormatting = true,
            UpdateCreationDate = false,
            UpdateCreator = false,
            UpdateModifiedDate = false,
            UpdateProducer = false,
        };

        _PdfDocument.Save(_MemoryStream, saveOptions);
        return _MemoryStream.ToArray();
    }
}
