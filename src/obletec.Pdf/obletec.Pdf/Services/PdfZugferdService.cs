/*
 * Builds ZUGFeRD/Factur-X invoices by importing the pages of a base PDF into a new PDF/A-3B
 * document and embedding the invoice XML as an attachment, and reads such files back by extracting
 * their attachments, pages or invoice XML and validating that XML. CreateInvoiceAsync builds
 * straight from the supplied PDF. CreateInvoiceV2Async first preflights the PDF and validates the
 * XML, then converts the PDF to PDF/A-3B with SkiaSharp font substitution, builds the invoice, and
 * re-reads the result to check pages, conformance and attachment. Validation combines System.Xml
 * schema validation with a Saxon XSLT run whose output is read as an SVRL report. All schema and
 * stylesheet files are resolved under one directory fixed at construction, and every public method
 * does its work inside Task.Run.
 */
using obletec.Pdf.Model.Enums.General;
using obletec.Pdf.Model.Enums.Zugferd;
using obletec.Pdf.Model.Zugferd;
using obletec.Pdf.Interfaces;
using obletec.Pdf.Models;
using javax.xml.transform.stream;
using Microsoft.Extensions.Logging;
using Microsoft.Extensions.Options;
using net.sf.saxon.s9api;
using SkiaSharp;
using Syncfusion.Pdf;
using Syncfusion.Pdf.Graphics;
using Syncfusion.Pdf.Interactive;
using Syncfusion.Pdf.Parsing;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Threading.Tasks;
using System.Xml;
using System.Xml.Schema;
using System.Xml.XPath;
using BdResourceExtractor = obletec.Pdf.Model.ResourceExtractor;
using Version = obletec.Pdf.Model.Enums.Zugferd.Version;
using PdfDocument = Syncfusion.Pdf.PdfDocument;
using File = System.IO.File;

namespace obletec.Pdf.Services;

public class PdfZugferdService : IPdfZugferdService
{
    private readonly ILogger _Logger;
    /// <summary>
    /// Directory holding the XSD, XSLT and code list resources, resolved once from the configured
    /// base target directory; GetResourceFileName combines every resource name with it.
    /// </summary>
    private readonly string _ZugferdFilePath;

    public PdfZugferdService(ILogger<PdfZugferdService> logger, IOptions<ResourceSettings> resourceSettings)
    {
        _Logger = logger;
        _ZugferdFilePath = BdResourceExtractor.GetZugferdFilePath(resourceSettings.Value.BaseTargetDir);
    }

    public async Task<byte[]> CreateInvoiceAsync(ICreateRequest request)
    {
        // A null request yields a null base PDF here, and CreateInvoice's ValidateCreateRequest
        // then throws ArgumentNullException, so the fault surfaces when the returned task is
        // awaited.
        return await Task.Run(() => CreateInvoice(request, request?.BasePdf)).ConfigureAwait(false);
    }

    public async Task<byte[]> CreateInvoiceV2Async(ICreateRequest request)
    {
        // Argument checks run before any PDF parsing, so an empty PDF or XML fails with
        // ArgumentException rather than a parser error. CreateInvoice repeats the same check
        // later.
        ValidateCreateRequest(request);

        return await Task.Run(() =>
        {
            // The page count is taken from the original input and later compared against the
            // finished invoice, so page loss during PDF/A conversion or import is detected.
            int expectedPageCount = PreflightInputPdf(request.BasePdf);
            ValidateZugferdXmlForCreation(request.ZUGFeRDXml);

            // The PDF/A-3B conversion result, not the raw input, is handed to CreateInvoice as the
            // source of the pages.
            byte[] pdfA3 = ConvertToPdfA3B(request.BasePdf);
            byte[] invoice = CreateInvoice(request, pdfA3);
            // This re-opens the saved bytes, so it checks what a reader of the output will
            // actually see, not the in-memory document.
            ValidateFinalInvoiceStructure(invoice, request, expectedPageCount);

            return invoice;
        }).ConfigureAwait(false);
    }

    /// <summary>
    /// Returns the page count of the input PDF. Any failure other than its own checks is rewrapped
    /// as InvalidDataException, so callers only need to handle one exception type for bad input.
    /// </summary>
    private static int PreflightInputPdf(byte[] basePdf)
    {
        try
        {
            using PdfLoadedDocument document = new PdfLoadedDocument(basePdf);
            var pageCount = document.Pages.Count;

            if (pageCount == 0)
            {
                throw new InvalidDataException("The input PDF does not contain any pages.");
            }

            // Each entry of the page collection is checked for null, because an unresolvable page
            // reference would otherwise only fail later during import.
            foreach (PdfPageBase page in document.Pages)
            {
                if (page == null)
                {
                    throw new InvalidDataException("The input PDF contains an invalid page reference.");
                }
            }

            return pageCount;
        }
        catch (InvalidDataException)
        {
            // This catch has to stay ahead of the general one; otherwise the specific messages
            // above would be wrapped in the generic "cannot be processed" message.
            throw;
        }
        catch (Exception ex)
        {
            throw new InvalidDataException("The input PDF cannot be processed. It may be damaged, encrypted or structurally invalid.", ex);
        }
    }

    /// <summary>
    /// Uses the same XSD and XSLT checks as ValidateAsync, but keeps only error messages and turns
    /// them into one exception. Warnings never block creation.
    /// </summary>
    private void ValidateZugferdXmlForCreation(byte[] zugferdXml)
    {
        var errors = new List<string>();

        // Both validators write into the shared list, and XSD errors are added first. If the XSD
        // check alone yields 10 errors, no XSLT messages appear in the exception text.
        AddValidationErrors(ValidateXmlAgainstXsd(zugferdXml), errors);
        AddValidationErrors(ValidateXmlAgainstXslt(zugferdXml), errors);

        if (errors.Count > 0)
        {
            throw new InvalidDataException("The ZUGFeRD XML is invalid: " + string.Join(" | ", errors));
        }
    }

    /// <summary>
    /// Copies error messages into the list until it holds 10 entries. Warnings and any errors past
    /// the tenth are dropped; for example, 15 errors give 10 messages.
    /// </summary>
    private static void AddValidationErrors(IEnumerable<ZugferdValidationItem> validationItems, ICollection<string> errors)
    {
        foreach (ZugferdValidationItem validationItem in validationItems)
        {
            if (validationItem.Severity == Severity.Error && errors.Count < 10)
            {
                errors.Add(validationItem.Message);
            }
        }
    }

    /// <summary>
    /// Every check throws InvalidDataException with the observed value. The order is page count,
    /// declared conformance, presence of the expected attachment name, relationship, MIME type, and
    /// then byte-for-byte content.
    /// </summary>
    private static void ValidateFinalInvoiceStructure(byte[] invoice, ICreateRequest request, int expectedPageCount)
    {
        using PdfLoadedDocument document = new PdfLoadedDocument(invoice);

        if (document.Pages.Count != expectedPageCount)
        {
            throw new InvalidDataException($"The generated invoice contains {document.Pages.Count} pages; expected {expectedPageCount}.");
        }

        if (document.Conformance != PdfConformanceLevel.Pdf_A3B)
        {
            throw new InvalidDataException($"The generated invoice declares {document.Conformance} instead of PDF/A-3B.");
        }

        (string expectedFileName, PdfAttachmentRelationship expectedRelationship) = GetAttachmentSettings(request.ZugferdVersion);
        // The lookup uses the same file name that CreateInvoice derived from the requested
        // version, matched case-insensitively; the first match wins.
        PdfAttachment attachment = null;

        foreach (PdfAttachment candidate in document.Attachments)
        {
            if (string.Equals(candidate.FileName, expectedFileName, StringComparison.OrdinalIgnoreCase))
            {
                attachment = candidate;
                break;
            }
        }

        if (attachment == null)
        {
            throw new InvalidDataException("The generated invoice does not contain " + expectedFileName + ".");
        }

        if (attachment.Relationship != expectedRelationship)
        {
            throw new InvalidDataException($"The ZUGFeRD attachment relationship is {attachment.Relationship}; expected {expectedRelationship}.");
        }

        if (!string.Equals(attachment.MimeType, "text/xml", StringComparison.OrdinalIgnoreCase))
        {
            throw new InvalidDataException("The ZUGFeRD attachment does not use the text/xml MIME type.");
        }

        // The comparison is exact down to the byte, so the XML is expected to be embedded
        // unchanged, with no re-encoding or reformatting.
        if (!ByteArraysEqual(attachment.Data, request.ZUGFeRDXml))
        {
            throw new InvalidDataException("The embedded ZUGFeRD XML differs from the supplied invoice XML.");
        }
    }

    /// <summary>
    /// Returns false whenever either side is null, even when both are, and compares lengths before
    /// walking the bytes.
    /// </summary>
    private static bool ByteArraysEqual(byte[] left, byte[] right)
    {
        if (left == null || right == null || left.Length != right.Length)
        {
            return false;
        }

        for (int index = 0; index < left.Length; index++)
        {
            if (left[index] != right[index])
            {
                return false;
            }
        }

        return true;
    }

    /// <summary>
    /// Converts the whole document in place to PDF/A-3B and returns the saved bytes.
    /// </summary>
    private byte[] ConvertToPdfA3B(byte[] basePdf)
    {
        using PdfLoadedDocument loadedDocument = new PdfLoadedDocument(basePdf);
        using MemoryStream outputStream = new MemoryStream();
        // The handler must be attached before ConvertToPDFA, because the conversion raises
        // SubstituteFont for fonts it needs to embed. Without it, such fonts get no data from this
        // code.
        loadedDocument.SubstituteFont += new PdfLoadedDocument.PdfFontEventHandler(LoadedDocument_SubstituteFont);
        loadedDocument.ConvertToPDFA(PdfConformanceLevel.Pdf_A3B);
        loadedDocument.Save(outputStream);
        return outputStream.ToArray();
    }

    /// <summary>
    /// Builds a fresh PDF/A-3B document from the pages of basePdf and attaches the request XML
    /// under the version-specific file name. The three using declarations are disposed in reverse
    /// order: document, then stream, then the loaded source. The source therefore stays open until
    /// after Save.
    /// </summary>
    private byte[] CreateInvoice(ICreateRequest request, byte[] basePdf)
    {
        ValidateCreateRequest(request);

        using PdfLoadedDocument loadedDocument = new PdfLoadedDocument(basePdf);
        using MemoryStream ms = new MemoryStream();
        using PdfDocument document = new PdfDocument(PdfConformanceLevel.Pdf_A3B);

        // The ZUGFeRD version comes from the request enum, while the conformance level is read
        // from the guideline ID inside the XML itself, so the two can disagree if the caller's
        // version and the XML profile differ.
        document.ZugferdVersion = GetSyncfusionZugferdVersion(request.ZugferdVersion);
        document.ZugferdConformanceLevel = GetZugferdConformanceLevel(request.ZUGFeRDXml);

        foreach (PdfPageBase page in loadedDocument.Pages)
        {
            document.ImportPage(loadedDocument, page);
        }

        (string filename, PdfAttachmentRelationship relationship) = GetAttachmentSettings(request.ZugferdVersion);

        // ModificationDate uses local time. Description may be whatever the request carries,
        // including null.
        PdfAttachment attachment = new PdfAttachment(filename, request.ZUGFeRDXml)
        {
            Relationship = relationship,
            ModificationDate = DateTime.Now,
            Description = request.InvoiceDescription,
            MimeType = "text/xml"
        };

        document.Attachments.Add(attachment);
        document.Save(ms);

        return ms.ToArray();
    }

    /// <summary>
    /// Translates the request's Version into the PDF library's ZugferdVersion. FACTURX_BASIC and
    /// XRechnung share one target, and any other value throws ArgumentOutOfRangeException.
    /// </summary>
    private static ZugferdVersion GetSyncfusionZugferdVersion(Version version)
    {
        return version switch
        {
            Version.FACTURX_MINIMUM => ZugferdVersion.ZugferdVersion1_0,
            Version.FACTURX_BASIC_WL => ZugferdVersion.ZugferdVersion2_0,
            Version.FACTURX_BASIC => ZugferdVersion.ZugferdVersion3_0,
            Version.XRechnung => ZugferdVersion.ZugferdVersion3_0,
            _ => throw new ArgumentOutOfRangeException(nameof(version), version, "Unsupported ZUGFeRD version.")
        };
    }

    /// <summary>
    /// Gives the embedded file name and relationship per version; each case here uses Alternative.
    /// ExtractInvoiceAsync calls this for every Version member, so a new enum member needs a case
    /// here or that lookup throws.
    /// </summary>
    private static (string Filename, PdfAttachmentRelationship Relationship) GetAttachmentSettings(Version version)
    {
        return version switch
        {
            Version.FACTURX_MINIMUM => ("ZUGFeRD-invoice.xml", PdfAttachmentRelationship.Alternative),
            Version.FACTURX_BASIC_WL => ("zugferd-invoice.xml", PdfAttachmentRelationship.Alternative),
            Version.FACTURX_BASIC => ("factur-x.xml", PdfAttachmentRelationship.Alternative),
            Version.XRechnung => ("factur-x.xml", PdfAttachmentRelationship.Alternative),
            _ => throw new ArgumentOutOfRangeException(nameof(version), version, "Unsupported ZUGFeRD version.")
        };
    }

    /// <summary>
    /// Loads the XML with DTD processing prohibited and no resolver, so a DOCTYPE causes an
    /// XmlException, and nothing outside the byte array is loaded.
    /// </summary>
    private ZugferdConformanceLevel GetZugferdConformanceLevel(byte[] zugferdXml)
    {
        XmlReaderSettings readerSettings = new XmlReaderSettings
        {
            DtdProcessing = DtdProcessing.Prohibit,
            XmlResolver = null
        };

        XmlDocument guidelineIdDocument = new XmlDocument { XmlResolver = null };

        using (MemoryStream stream = new MemoryStream(zugferdXml, false))
        {
            using (XmlReader reader = XmlReader.Create(stream, readerSettings))
            {
                guidelineIdDocument.Load(reader);
            }
        }

        // local-name() matching ignores namespace prefixes, so the first
        // GuidelineSpecifiedDocumentContextParameter/ID anywhere in the document is found whatever
        // prefix it uses. A missing node becomes an empty string and falls through to the EN16931
        // fallback.
        var guidelineId = guidelineIdDocument
            .SelectSingleNode("//*[local-name()='GuidelineSpecifiedDocumentContextParameter']/*[local-name()='ID']")
            ?.InnerText?.Trim() ?? string.Empty;

        var guideline = guidelineId.ToLowerInvariant();

        // An XRechnung guideline is rejected with NotSupportedException, even though
        // Version.XRechnung itself maps cleanly in the version and attachment switches.
        if (guideline.Contains("xrechnung"))
        {
            throw new NotSupportedException(
                "The XRechnung profile requires a Syncfusion version that supports ZugferdConformanceLevel.XRechnung.");
        }

        // The order of these substring tests decides the result. An ID containing both "en16931"
        // and "extended" returns Extended, and "basicwl" is tested before plain "basic".
        if (guideline.Contains("extended"))
        {
            return ZugferdConformanceLevel.Extended;
        }

        if (guideline.Contains("basicwl") || guideline.Contains("basic-wl") || guideline.Contains("basic_wl"))
        {
            return ZugferdConformanceLevel.BasicWL;
        }

        // An ID containing both "en16931" and "basic" skips this branch, passes the minimum and
        // comfort tests, and ends as Basic.
        if (guideline.Contains("en16931") && !guideline.Contains("basic"))
        {
            return ZugferdConformanceLevel.EN16931;
        }

        if (guideline.Contains("minimum"))
        {
            return ZugferdConformanceLevel.Minimum;
        }

        if (guideline.Contains("comfort"))
        {
            return ZugferdConformanceLevel.Comfort;
        }

        if (guideline.Contains("basic"))
        {
            return ZugferdConformanceLevel.Basic;
        }

        // The fallback is only logged, not thrown, so an unrecognised guideline still produces an
        // invoice declared as EN16931.
        _Logger.LogWarning(
            "Could not determine the ZUGFeRD conformance level from guideline ID {GuidelineId}; EN16931 is used as fallback.",
            guidelineId);

        return ZugferdConformanceLevel.EN16931;
    }

    /// <summary>
    /// Returning without setting args.FontStream leaves the substitution to the PDF library. Each
    /// early return logs a warning so missing fonts can be traced.
    /// </summary>
    private void LoadedDocument_SubstituteFont(object sender, PdfFontEventArgs args)
    {
        string requestedFontName = NormalizeFontName(args.FontName);

        if (string.IsNullOrWhiteSpace(requestedFontName))
        {
            _Logger.LogWarning("PDF/A conversion requested a font without a usable family name.");
            return;
        }

        SKFontStyle skiaFontStyle = GetSkiaFontStyle(args.FontStyle);

        using SKTypeface typeface = SKTypeface.FromFamilyName(requestedFontName, skiaFontStyle);

        if (typeface == null)
        {
            _Logger.LogWarning(
                "No substitute font was found for {FontName} ({FontStyle}).",
                requestedFontName,
                args.FontStyle);

            return;
        }

        if (!string.Equals(typeface.FamilyName, requestedFontName, StringComparison.OrdinalIgnoreCase))
        {
            _Logger.LogWarning(
                "PDF/A conversion substitutes font {RequestedFont} with {ResolvedFont} ({FontStyle}).",
                requestedFontName,
                typeface.FamilyName,
                args.FontStyle);
        }

        using SKStreamAsset fontStream = typeface.OpenStream();

        if (fontStream == null || fontStream.Length <= 0)
        {
            _Logger.LogWarning(
                "The substitute font {FontName} could not be opened as a stream.",
                typeface.FamilyName);

            return;
        }

        // The font bytes are copied into an array before the typeface and its stream are disposed
        // at the end of the method, so the MemoryStream handed to the library does not depend on
        // them. It is created read-only.
        byte[] fontData = new byte[fontStream.Length];
        fontStream.Read(fontData, fontData.Length);
        args.FontStream = new MemoryStream(fontData, false);
    }

    /// <summary>
    /// Matches exact flag combinations only. A style such as Bold|Underline equals none of the
    /// three cases and maps to Normal.
    /// </summary>
    private static SKFontStyle GetSkiaFontStyle(PdfFontStyle fontStyle)
    {
        if (fontStyle == (PdfFontStyle.Bold | PdfFontStyle.Italic))
        {
            return SKFontStyle.BoldItalic;
        }

        if (fontStyle == PdfFontStyle.Bold)
        {
            return SKFontStyle.Bold;
        }

        if (fontStyle == PdfFontStyle.Italic)
        {
            return SKFontStyle.Italic;
        }

        return SKFontStyle.Normal;
    }

    /// <summary>
    /// Strips a trailing ",Style" part and a six-uppercase-letter subset prefix. For example,
    /// "ABCDEF+Arial,Bold" becomes "ABCDEF+Arial" after the split and then "Arial".
    /// </summary>
    private static string NormalizeFontName(string fontName)
    {
        if (string.IsNullOrWhiteSpace(fontName))
        {
            return string.Empty;
        }

        string normalized = fontName.Split(',')[0].Trim();

        // Length above 7 means a bare "ABCDEF+" with nothing after the plus is kept unchanged, and
        // a lowercase prefix such as "abcdef+Arial" fails the letter check and is also kept.
        if (normalized.Length > 7 && normalized[6] == '+')
        {
            bool isSubsetPrefix = true;

            for (int index = 0; index < 6; index++)
            {
                if (normalized[index] < 'A' || normalized[index] > 'Z')
                {
                    isSubsetPrefix = false;
                    break;
                }
            }

            if (isSubsetPrefix)
            {
                normalized = normalized.Substring(7);
            }
        }

        return normalized;
    }

    /// <summary>
    /// Shared by both creation paths; null and zero-length arrays are both rejected.
    /// </summary>
    private static void ValidateCreateRequest(ICreateRequest request)
    {
        if (request == null)
        {
            throw new ArgumentNullException(nameof(request));
        }

        if (request.BasePdf == null || request.BasePdf.Length == 0)
        {
            throw new ArgumentException("No base PDF was provided.", nameof(request));
        }

        if (request.ZUGFeRDXml == null || request.ZUGFeRDXml.Length == 0)
        {
            throw new ArgumentException("No ZUGFeRD XML was provided.", nameof(request));
        }
    }

    /// <summary>
    /// Validation runs first and throws when the input is empty or holds no invoice, so the
    /// extraction below only runs once validation returned. ExtractInvoiceAsync is called again
    /// here, separately from the call inside ValidateAsync.
    /// </summary>
    public async Task<IExtractAndValidateResponse> ExtractAndValidateInvoiceAsync(IExtractRequest request)
    {
        return await Task.Run(async () =>
            {
                ExtractAndValidateResponse response = new ExtractAndValidateResponse();

                response.ValidationResult = await ValidateAsync(request).ConfigureAwait(false);
                response.ZUGFeRDXml = await ExtractInvoiceAsync(request).ConfigureAwait(false);

                return response;
            })
            .ConfigureAwait(false);
    }

    /// <summary>
    /// Returns every attachment keyed by file name, renaming duplicates so none are lost.
    /// </summary>
    public async Task<Dictionary<string, byte[]>> ExtractAttachmentsAsync(IExtractRequest request)
    {
        return await Task.Run(() =>
        {
            Dictionary<string, byte[]> attachments = new Dictionary<string, byte[]>();

            using (PdfLoadedDocument document = new PdfLoadedDocument(request.BasePdf))
            {
                foreach (PdfAttachment attachment in document.Attachments)
                {
                    string fileName = attachment.FileName;
                    // The loop rebuilds the name from the original each time. For a third "a.xml",
                    // "a (2).xml" is already taken, so copy becomes 3 and the key is "a (3).xml".
                    for (int copy = 2; attachments.ContainsKey(fileName); copy++)
                    {
                        fileName = $"{Path.GetFileNameWithoutExtension(attachment.FileName)} ({copy}){Path.GetExtension(attachment.FileName)}";
                    }

                    attachments.Add(fileName, attachment.Data);
                }
            }

            return attachments;
        }).ConfigureAwait(false);
    }

    /// <summary>
    /// Copies only the pages into a new plain PDF with no conformance level set, so attachments,
    /// including the embedded invoice XML, are left behind.
    /// </summary>
    public async Task<byte[]> ExtractPdfAsync(IExtractRequest request)
    {
        return await Task.Run(() =>
        {
            using (PdfLoadedDocument inputDocument = new PdfLoadedDocument(request.BasePdf))
            {
                using (MemoryStream ms = new MemoryStream())
                {
                    using PdfDocument outputDocument = new PdfDocument();

                    foreach (PdfPageBase page in inputDocument.Pages)
                    {
                        outputDocument.ImportPage(inputDocument, page);
                    }

                    outputDocument.Save(ms);

                    // Both documents are closed explicitly before the bytes are returned; the
                    // using blocks then dispose them again on exit.
                    outputDocument.Close(true);
                    inputDocument.Close(true);

                    return ms.ToArray();
                }
            }
        }).ConfigureAwait(false);
    }


    public async Task<byte[]> ExtractInvoiceAsync(IExtractRequest request)
    {
        return await Task.Run(() =>
        {
            // Only the first five bytes are decoded. An input that begins with "<?xml" is returned
            // as-is, so plain XML passes through this method untouched.
            string file = Encoding.UTF8.GetString(request.BasePdf.AsSpan(0, Math.Min(5, request.BasePdf.Length)));
            if (file.StartsWith("<?xml"))
            {
                return request.BasePdf!;
            }

            using (PdfLoadedDocument document = new PdfLoadedDocument(request.BasePdf))
            {
                // No attachments yields null rather than an exception, and callers such as
                // ValidateAsync turn that null into their own error.
                if (document.Attachments == null || document.Attachments.Count == 0)
                {
                    return null;
                }

                // The attachment under a ZUGFeRD / Factur-X invoice name first, else the first attachment.
                foreach (PdfAttachment attachment in document.Attachments.OrderBy(a => Enum.GetValues<Version>()
                             .Any(v => string.Equals(GetAttachmentSettings(v).Filename, a.FileName, StringComparison.OrdinalIgnoreCase)) ? 0 : 1))
                {
                    // OrderBy is a stable sort, so this returns the first attachment whose name
                    // matches a known invoice file name, or the first attachment in document order
                    // when none match.
                    return attachment.Data;
                }
            }

            return null;
        }).ConfigureAwait(false);
    }

    /// <summary>
    /// Accepts either a PDF with an embedded invoice or the invoice XML itself, and returns all XSD
    /// findings followed by all XSLT findings, warnings included.
    /// </summary>
    public async Task<List<ZugferdValidationItem>> ValidateAsync(IExtractRequest request)
    {
        return await Task.Run(async () =>
        {
            if (request.BasePdf == null || request.BasePdf.Length == 0)
            {
                throw new ArgumentException("No file provided!");
            }

            List<ZugferdValidationItem> result = new List<ZugferdValidationItem>();

            byte[] invoice = null;


            // Only exact "%PDF-" or "<?xml" starts are recognised. XML preceded by a byte order
            // mark or whitespace matches neither and ends in the "No ZUGFeRD invoice was found!"
            // exception.
            string file = Encoding.UTF8.GetString(request.BasePdf.AsSpan(0, Math.Min(5, request.BasePdf.Length)));

            if (file.StartsWith("%PDF-"))
            {
                invoice = await ExtractInvoiceAsync(request).ConfigureAwait(false);
            }
            else if (file.StartsWith("<?xml"))
            {
                invoice = request!.BasePdf;
            }

            if (invoice == null)
            {
                throw new ArgumentException("No ZUGFeRD invoice was found!");
            }



            result.AddRange(ValidateXmlAgainstXsd(invoice));
            result.AddRange(ValidateXmlAgainstXslt(invoice));

            return result;
        }).ConfigureAwait(false);
    }

    /// <summary>
    /// Both the .xslt file and the _codedb.xml resource must exist next to each other, because
    /// GetResourceFileName throws for either one missing.
    /// </summary>
    private IEnumerable<ZugferdValidationItem> ValidateXmlAgainstXslt(byte[] file)
    {
        List<ZugferdValidationItem> results = new List<ZugferdValidationItem>();

        string xslt = GetResourceFileName(BdResourceExtractor.ZugferdSchemaFileName + ".xslt");
        string supportive = GetResourceFileName(BdResourceExtractor.ZugferdSchemaFileName + "_codedb.xml");

        using (MemoryStream ms = new MemoryStream(file))
        {
            // The reader detects the encoding from a byte order mark, so UTF-16 or UTF-8 input
            // with a BOM is decoded before being passed on as a string.
            using (StreamReader reader = new StreamReader(ms, true))
            {
                var xml = reader.ReadToEnd();
                var svrl = Transform(File.ReadAllText(xslt), xml);

                XmlDocument doc = new XmlDocument();
                doc.LoadXml(svrl);

                XmlNamespaceManager nsmgr = new XmlNamespaceManager(doc.NameTable);
                nsmgr.AddNamespace("svrl", "http://purl.oclc.org/dsdl/svrl");

                // Only failed-assert entries are collected, and each one is reported as an error
                // whatever else the report says about it.
                var failed = doc.SelectNodes("//svrl:failed-assert", nsmgr);

                if (failed != null)
                {
                    foreach (XmlNode node in failed)
                    {
                        results.Add(new ZugferdValidationItem()
                        {
                            Severity = Severity.Error,
                            Message = node.SelectSingleNode("svrl:text", nsmgr)?.InnerText?
                                .Replace("\n", "").Replace("\t", "").Replace("\r", "").Trim() ?? "No Information"
                        });
                    }
                }
            }
        }


        return results;
    }

    /// <summary>
    /// Runs an XSLT through Saxon's s9api and returns the result document serialised as a string.
    /// The stylesheet is compiled again on every call.
    /// </summary>
    private string Transform(string xsl, string xml, Dictionary<string, string>? parameters = null)
    {
        StreamSource xslt = new StreamSource(new java.io.StringReader(xsl));
        // These settings apply to the SAX parser that reads the input document only. External
        // general and parameter entities are not expanded, and no external DTD is loaded, while
        // the stylesheet is read through its own StreamSource.
        javax.xml.parsers.SAXParserFactory parserFactory = javax.xml.parsers.SAXParserFactory.newInstance();
        parserFactory.setNamespaceAware(true);
        parserFactory.setFeature("http://xml.org/sax/features/external-general-entities", false);
        parserFactory.setFeature("http://xml.org/sax/features/external-parameter-entities", false);
        parserFactory.setFeature("http://apache.org/xml/features/nonvalidating/load-external-dtd", false);
        org.xml.sax.XMLReader xmlReader = parserFactory.newSAXParser().getXMLReader();
        javax.xml.transform.sax.SAXSource source = new javax.xml.transform.sax.SAXSource(
            xmlReader, new org.xml.sax.InputSource(new java.io.StringReader(xml)));

        var xsltCompiler = new Processor(false).newXsltCompiler();

        if (parameters != null)
        {
            foreach (KeyValuePair<string, string> parameter in parameters)
            {
                // Parameters are set on the compiler before compile, so they take effect as
                // stylesheet parameters at compile time. Each value is passed as a string atomic
                // value.
                xsltCompiler.setParameter(new QName(parameter.Key), new XdmAtomicValue(parameter.Value));
            }
        }


        var xsltTransformer = xsltCompiler.compile(xslt).load30();

        XdmDestination writerDestination = new XdmDestination();
        xsltTransformer.transform(source, writerDestination);

        return writerDestination.getXdmNode().ToString();
    }

    /// <summary>
    /// Returns the full path of a resource under the configured directory, and throws a plain
    /// Exception naming both the resource and the path when the file is absent.
    /// </summary>
    private string GetResourceFileName(string resourceName)
    {
        string resourcePath = Path.Combine(_ZugferdFilePath, resourceName);

        if (!File.Exists(resourcePath))
        {
            throw new Exception($"Resource file '{resourceName}' not found at '{resourcePath}'.");
        }

        return resourcePath;
    }

    private IEnumerable<ZugferdValidationItem> ValidateXmlAgainstXsd(byte[] file)
    {
        List<ZugferdValidationItem> results = new List<ZugferdValidationItem>();

        XmlSchemaSet schemaSet = new XmlSchemaSet();

        string rootSchemaPath = GetResourceFileName(BdResourceExtractor.ZugferdSchemaFileName + ".xsd");
        // The root schema is added with a null target namespace, so the namespace is taken from
        // the schema file; the three UN/CEFACT schemas are registered under explicit namespace
        // URNs.
        schemaSet.Add(null, rootSchemaPath);

        schemaSet.Add("urn:un:unece:uncefact:data:standard:ReusableAggregateBusinessInformationEntity:100",
            GetResourceFileName(BdResourceExtractor.ZugferdSchemaFileName +
                                               "_urn_un_unece_uncefact_data_standard_ReusableAggregateBusinessInformationEntity_100.xsd"));
        schemaSet.Add("urn:un:unece:uncefact:data:standard:QualifiedDataType:100",
            GetResourceFileName(BdResourceExtractor.ZugferdSchemaFileName +
                                "_urn_un_unece_uncefact_data_standard_QualifiedDataType_100.xsd"));
        schemaSet.Add("urn:un:unece:uncefact:data:standard:UnqualifiedDataType:100",
            GetResourceFileName(BdResourceExtractor.ZugferdSchemaFileName +
                                "_urn_un_unece_uncefact_data_standard_UnqualifiedDataType_100.xsd"));


        XmlReaderSettings settings = new XmlReaderSettings
        {
            Schemas = schemaSet,
            ValidationType = ValidationType.Schema
        };

        // Because a handler is attached, schema warnings and errors are collected here instead of
        // being thrown. A document that is not well-formed still raises XmlException from Read.
        settings.ValidationEventHandler += (sender, e) =>
        {
            if (e.Severity == XmlSeverityType.Warning)
            {
                results.Add(new ZugferdValidationItem()
                    { Severity = Severity.Warning, Message = e.Message });
            }
            else if (e.Severity == XmlSeverityType.Error)
            {
                results.Add(new ZugferdValidationItem()
                    { Severity = Severity.Error, Message = e.Message });
            }
        };


        using (MemoryStream ms = new MemoryStream(file))
        {
            using (XmlReader? reader = XmlReader.Create(ms, settings))
            {
                // The whole document has to be read to the end for the validating reader to report
                // every finding into the results list.
                while (reader.Read())
                {
                    /* Zeile wird durch den Event gelesen */
                }
            }
        }

        return results;
    }
}
