/*
 * Tests the ZUGFeRD service: creating invoice PDFs by two methods, extracting the XML, the pages
 * and the attachments, and validating. Invoice yields one valid EN 16931 document, and tests break
 * it through literal replacements such as _WrongTotal to trigger specific findings. Input PDFs
 * come from TestFiles. Results are inspected with PdfPig for XMP, embedded files and text, and
 * with PdfSharp for the raw font objects. Every test resolves fresh services, so no state carries
 * over between calls or tests.
 */
using System.Text;
using obletec.Pdf.Interfaces;
using obletec.Pdf.Model.Enums.Zugferd;
using PdfSharp.Pdf;
using PdfSharp.Pdf.IO;
using PigDocument = UglyToad.PdfPig.PdfDocument;
using Version = obletec.Pdf.Model.Enums.Zugferd.Version;

namespace obletec.Pdf.Tests;

public class ZugferdJobTests
{
    /// <summary>An EN 16931 invoice; each replacement (old, new) changes it.</summary>
    internal static byte[] Invoice(params (string Old, string New)[] replacements)
    {
        var xml = """
            <?xml version="1.0" encoding="UTF-8"?>
            <rsm:CrossIndustryInvoice xmlns:rsm="urn:un:unece:uncefact:data:standard:CrossIndustryInvoice:100" xmlns:ram="urn:un:unece:uncefact:data:standard:ReusableAggregateBusinessInformationEntity:100" xmlns:udt="urn:un:unece:uncefact:data:standard:UnqualifiedDataType:100">
              <rsm:ExchangedDocumentContext>
                <ram:GuidelineSpecifiedDocumentContextParameter><ram:ID>urn:cen.eu:en16931:2017</ram:ID></ram:GuidelineSpecifiedDocumentContextParameter>
              </rsm:ExchangedDocumentContext>
              <rsm:ExchangedDocument>
                <ram:ID>INV-4711</ram:ID>
                <ram:TypeCode>380</ram:TypeCode>
                <ram:IssueDateTime><udt:DateTimeString format="102">20261210</udt:DateTimeString></ram:IssueDateTime>
              </rsm:ExchangedDocument>
              <rsm:SupplyChainTradeTransaction>
                <ram:ApplicableHeaderTradeAgreement>
                  <ram:SellerTradeParty><ram:Name>Seller GmbH</ram:Name><ram:PostalTradeAddress><ram:CountryID>DE</ram:CountryID></ram:PostalTradeAddress></ram:SellerTradeParty>
                  <ram:BuyerTradeParty><ram:Name>Buyer AG</ram:Name></ram:BuyerTradeParty>
                </ram:ApplicableHeaderTradeAgreement>
                <ram:ApplicableHeaderTradeDelivery/>
                <ram:ApplicableHeaderTradeSettlement>
                  <ram:InvoiceCurrencyCode>EUR</ram:InvoiceCurrencyCode>
                  <ram:SpecifiedTradeSettlementHeaderMonetarySummation>
                    <ram:TaxBasisTotalAmount>100.00</ram:TaxBasisTotalAmount>
                    <ram:TaxTotalAmount currencyID="EUR">19.00</ram:TaxTotalAmount>
                    <ram:GrandTotalAmount>119.00</ram:GrandTotalAmount>
                    <ram:DuePayableAmount>119.00</ram:DuePayableAmount>
                  </ram:SpecifiedTradeSettlementHeaderMonetarySummation>
                </ram:ApplicableHeaderTradeSettlement>
              </rsm:SupplyChainTradeTransaction>
            </rsm:CrossIndustryInvoice>
            """;
        foreach (var (old, replacement) in replacements)
        {
            // Fails the test when a replacement no longer matches the template, so a stale pair
            // cannot quietly leave the invoice valid. Replace changes every occurrence, so an old
            // string should occur only where the change is meant.
            Assert.Contains(old, xml);
            xml = xml.Replace(old, replacement);
        }
        // GetBytes writes no byte-order mark, and identical replacements give identical arrays,
        // which the byte-for-byte comparisons rely on.
        return Encoding.UTF8.GetBytes(xml);
    }

    /// <summary>
    /// Raises the tax to 20.00 while the basis stays 100.00 and the grand total 119.00. Since
    /// 100.00 + 20.00 = 120.00 ≠ 119.00, the tests expect rule BR-CO-15 to be reported.
    /// </summary>
    private static readonly (string, string) _WrongTotal = ("19.00</ram:TaxTotalAmount>", "20.00</ram:TaxTotalAmount>");
    /// <summary>
    /// Deletes the invoice number element, so TypeCode comes first where the schema wants ID; tests
    /// expect a schema error naming TypeCode plus rule BR-02.
    /// </summary>
    private static readonly (string, string) _NoInvoiceNumber = ("<ram:ID>INV-4711</ram:ID>", "");

    /// <summary>
    /// True when every font descriptor has a /FontFile2 stream and every font has a descriptor or
    /// descendant fonts. The non-embedded standard Helvetica of TestFiles.Pdf fails this. A PDF
    /// with no fonts passes, as both All calls are then vacuously true.
    /// </summary>
    private static bool AllFontsEmbedded(byte[] pdf)
    {
        using var document = PdfReader.Open(new MemoryStream(pdf), PdfDocumentOpenMode.Import);
        return document.Internals.GetAllObjects().OfType<PdfDictionary>().Where(d => d.Elements.GetName("/Type") == "/FontDescriptor")
            .All(d => d.Elements.ContainsKey("/FontFile2"))
            && document.Internals.GetAllObjects().OfType<PdfDictionary>().Where(d => d.Elements.GetName("/Type") == "/Font")
                .All(f => f.Elements.ContainsKey("/FontDescriptor") || f.Elements.ContainsKey("/DescendantFonts"));
    }

    /// <summary>A Factur-X invoice that CreateInvoiceV2Async makes of the PDF.</summary>
    internal static Task<byte[]> InvoicePdf(byte[] pdf) =>
        TestFiles.Service<IPdfZugferdService>().CreateInvoiceV2Async(new CreateRequest(pdf, Invoice(), Version.FACTURX_BASIC));

    /// <summary>
    /// Fails the calling test when there is no XMP packet; otherwise returns it as XML text for
    /// literal substring checks.
    /// </summary>
    internal static string Xmp(byte[] pdf)
    {
        using var document = PigDocument.Open(pdf);
        Assert.True(document.TryGetXmpMetadata(out var xmp));
        return xmp.GetXDocument().ToString();
    }

    [Fact]
    public async Task CreateInvoice_GivesAPdfA3BWithTheXmlAttachedUnderTheVersionsName()
    {
        // The template's guideline ID is plain EN 16931, and the expected level is EN 16931
        // although FACTURX_BASIC is requested.
        var invoice = await TestFiles.Service<IPdfZugferdService>().CreateInvoiceAsync(new CreateRequest(TestFiles.Pdf("Invoice page"), Invoice(), Version.FACTURX_BASIC));

        var xmp = Xmp(invoice);
        Assert.Contains("<pdfaid:part>3</pdfaid:part>", xmp);
        Assert.Contains("<pdfaid:conformance>B</pdfaid:conformance>", xmp);
        Assert.Contains("<fx:ConformanceLevel>EN 16931</fx:ConformanceLevel>", xmp);
        Assert.Contains("<fx:DocumentFileName>factur-x.xml</fx:DocumentFileName>", xmp);
        using var document = PigDocument.Open(invoice);
        Assert.True(document.Advanced.TryGetEmbeddedFiles(out var files));
        Assert.Equal(Invoice(), Assert.Single(files, f => f.Name == "factur-x.xml").Bytes.ToArray());
        Assert.Contains("Invoice page", document.GetPage(1).Text);

        // Only the guideline ID changes while the Version stays the same, and the level becomes
        // BASIC, so the level follows the XML.
        var basicXml = Invoice(("en16931:2017</ram:ID>", "en16931:2017#compliant#urn:factur-x.eu:1p0:basic</ram:ID>"));
        var basic = await TestFiles.Service<IPdfZugferdService>().CreateInvoiceAsync(new CreateRequest(TestFiles.Pdf("Invoice page"), basicXml, Version.FACTURX_BASIC));
        Assert.Contains("<fx:ConformanceLevel>BASIC</fx:ConformanceLevel>", Xmp(basic));
    }

    [Fact]
    public async Task CreateInvoiceV2_EmbedsTheFontsAndTheXmlComesBackByteForByteAndValidatesClean()
    {
        var service = TestFiles.Service<IPdfZugferdService>();
        var basePdf = TestFiles.Pdf("Invoice page 1", "Invoice page 2");
        // Makes sure the input really lacks embedded fonts, so the later check proves the
        // conversion embedded them.
        Assert.False(AllFontsEmbedded(basePdf));

        var invoice = await service.CreateInvoiceV2Async(new CreateRequest(basePdf, Invoice(), Version.FACTURX_BASIC_WL));

        Assert.True(AllFontsEmbedded(invoice));
        // Only each page's "Invoice page N" match is compared, checking that both texts and their
        // order survive.
        Assert.Equal(["Invoice page 1", "Invoice page 2"], TestFiles.Texts(invoice).Select(t => System.Text.RegularExpressions.Regex.Match(t, @"Invoice page \d").Value));
        Assert.Contains("<pdfaid:part>3</pdfaid:part>", Xmp(invoice));
        Assert.Equal(Invoice(), await service.ExtractInvoiceAsync(new ExtractRequest(invoice)));
        // CreateInvoiceV2Async names the attachment zugferd-invoice.xml, not factur-x.xml as
        // CreateInvoiceAsync does, and adds nothing else.
        Assert.Equal("zugferd-invoice.xml", Assert.Single(await service.ExtractAttachmentsAsync(new ExtractRequest(invoice))).Key);
        Assert.Empty(await service.ValidateAsync(new ExtractRequest(invoice)));
    }

    /// <summary>
    /// Writes a minimal PDF by hand whose catalog, object 1, points to an empty page tree, object
    /// 2. StringBuilder lengths serve as byte offsets, which holds only because all the text is
    /// ASCII.
    /// </summary>
    private static byte[] PdfWithoutPages()
    {
        var pdf = new StringBuilder("%PDF-1.4\n");
        var offsets = new List<int>();
        foreach (var body in new[] { "<</Type/Catalog/Pages 2 0 R>>", "<</Type/Pages/Kids[]/Count 0>>" })
        {
            offsets.Add(pdf.Length);
            // Adding the offset first makes offsets.Count the object number, 1 then 2, matching
            // the "2 0 R" reference.
            pdf.Append($"{offsets.Count} 0 obj\n{body}\nendobj\n");
        }
        var xref = pdf.Length;
        // Entry 0 is the free-list head and /Size 3 counts it. Offsets are padded to ten digits;
        // after the 9-byte header the first entry reads 0000000009.
        pdf.Append("xref\n0 3\n0000000000 65535 f \n").Append(string.Concat(offsets.Select(o => $"{o:D10} 00000 n \n")));
        pdf.Append($"trailer\n<</Size 3/Root 1 0 R>>\nstartxref\n{xref}\n%%EOF\n");
        return Encoding.ASCII.GetBytes(pdf.ToString());
    }

    [Fact]
    public async Task CreateInvoiceV2_RefusesAnInvalidXmlADamagedPdfAndAPdfWithoutPages()
    {
        var service = TestFiles.Service<IPdfZugferdService>();
        var pdf = TestFiles.Pdf("Invoice page");
        var noPages = PdfWithoutPages();

        var invalidXml = await Assert.ThrowsAsync<InvalidDataException>(() => service.CreateInvoiceV2Async(new CreateRequest(pdf, Invoice(_WrongTotal), Version.FACTURX_BASIC)));
        Assert.StartsWith("The ZUGFeRD XML is invalid: [BR-CO-15]", invalidXml.Message);
        // Keeps only the first 200 bytes, cutting off the end of the file where the
        // cross-reference data and trailer are.
        var damaged = await Assert.ThrowsAsync<InvalidDataException>(() => service.CreateInvoiceV2Async(new CreateRequest(pdf[..200], Invoice(), Version.FACTURX_BASIC)));
        Assert.StartsWith("The input PDF cannot be processed.", damaged.Message);
        var empty = await Assert.ThrowsAsync<InvalidDataException>(() => service.CreateInvoiceV2Async(new CreateRequest(noPages, Invoice(), Version.FACTURX_BASIC)));
        Assert.Equal("The input PDF does not contain any pages.", empty.Message);
    }

    [Fact]
    public async Task ExtractPdf_GivesThePagesWithoutTheAttachments()
    {
        var service = TestFiles.Service<IPdfZugferdService>();
        var invoice = await service.CreateInvoiceAsync(new CreateRequest(TestFiles.Pdf("P1", "P2"), Invoice(), Version.FACTURX_MINIMUM));

        var pdf = await service.ExtractPdfAsync(new ExtractRequest(invoice));

        Assert.Equal(2, TestFiles.Pages(pdf).Count);
        using var document = PigDocument.Open(pdf);
        // Passes both when there is no embedded-files tree and when the tree is empty.
        Assert.False(document.Advanced.TryGetEmbeddedFiles(out var files) && files.Count > 0);
        Assert.Empty(await service.ExtractAttachmentsAsync(new ExtractRequest(pdf)));
    }

    [Fact]
    public async Task ExtractAttachments_GivesEveryAttachment()
    {
        var attachments = new[]
        {
            new Attachment("a.txt", "first"u8.ToArray(), "First", default),
            new Attachment("b.txt", "second"u8.ToArray(), "Second", default),
        };
        // The merge service is used here just to produce a PDF carrying arbitrary named
        // attachments.
        var request = new MergeRequest([new FileMergeOption(TestFiles.Pdf("A1"))]) { DocumentSettings = new DocumentSettings { Attachments = attachments } };
        var pdf = await TestFiles.Service<IPdfMergeService>().MergePdfAsync(request);

        var extracted = await TestFiles.Service<IPdfZugferdService>().ExtractAttachmentsAsync(new ExtractRequest(pdf));

        // Sorting by key a.txt, b.txt keeps the check independent of the order extraction returns.
        Assert.Equal(["first", "second"], extracted.OrderBy(e => e.Key).Select(e => Encoding.UTF8.GetString(e.Value)));

        // Two attachments under one name: both come back, the second under a name of its own.
        request = request with { DocumentSettings = new DocumentSettings { Attachments = [attachments[0], attachments[0] with { Data = "again"u8.ToArray() }] } };
        extracted = await TestFiles.Service<IPdfZugferdService>().ExtractAttachmentsAsync(new ExtractRequest(await TestFiles.Service<IPdfMergeService>().MergePdfAsync(request)));
        // Only the sorted contents are compared, as the name the duplicate gets is not asserted.
        Assert.Equal(["again", "first"], extracted.Values.Select(v => Encoding.UTF8.GetString(v)).Order());
    }

    [Fact]
    public async Task ExtractInvoice_GivesTheXmlOfAPdfAndTheXmlItself()
    {
        var service = TestFiles.Service<IPdfZugferdService>();
        var invoice = await service.CreateInvoiceAsync(new CreateRequest(TestFiles.Pdf("P1"), Invoice(), Version.XRechnung));

        Assert.Equal(Invoice(), await service.ExtractInvoiceAsync(new ExtractRequest(invoice)));
        // Plain XML input is returned unchanged even when it breaks a rule, so extraction does not
        // validate.
        Assert.Equal(Invoice(_WrongTotal), await service.ExtractInvoiceAsync(new ExtractRequest(Invoice(_WrongTotal))));
        // A PDF without an invoice gives null, whereas ValidateAsync throws for the same input.
        Assert.Null(await service.ExtractInvoiceAsync(new ExtractRequest(TestFiles.Pdf("P1"))));

        // The invoice among other attachments, not the first of them.
        var attachments = new[] { new Attachment("a.txt", "first"u8.ToArray(), "First", default), new Attachment("factur-x.xml", Invoice(), "Invoice", default, "text/xml") };
        var request = new MergeRequest([new FileMergeOption(TestFiles.Pdf("P1"))]) { DocumentSettings = new DocumentSettings { Attachments = attachments } };
        Assert.Equal(Invoice(), await service.ExtractInvoiceAsync(new ExtractRequest(await TestFiles.Service<IPdfMergeService>().MergePdfAsync(request))));
    }

    [Fact]
    public async Task Validate_FindsSchemaErrorsAndBrokenRules()
    {
        var service = TestFiles.Service<IPdfZugferdService>();

        // The unmodified template has no findings, so each later finding comes from its
        // replacement alone.
        Assert.Empty(await service.ValidateAsync(new ExtractRequest(Invoice())));

        var missing = await service.ValidateAsync(new ExtractRequest(Invoice(_NoInvoiceNumber)));
        Assert.Contains(missing, i => i.Severity == Severity.Error && i.Message.Contains("TypeCode"));
        Assert.Contains(missing, i => i.Message.StartsWith("[BR-02]"));

        // Exactly one finding: the wrong tax keeps the schema valid and breaks only BR-CO-15.
        var broken = Assert.Single(await service.ValidateAsync(new ExtractRequest(Invoice(_WrongTotal))));
        Assert.Equal((Severity.Error, true), (broken.Severity, broken.Message.StartsWith("[BR-CO-15]")));

        // Input that is neither invoice XML nor a PDF with an invoice throws, including a
        // three-byte stub starting like a PDF header.
        await Assert.ThrowsAsync<ArgumentException>(() => service.ValidateAsync(new ExtractRequest(TestFiles.Pdf("no invoice"))));
        await Assert.ThrowsAsync<ArgumentException>(() => service.ValidateAsync(new ExtractRequest("%PD"u8.ToArray())));
    }

    [Fact]
    public async Task ExtractAndValidateInvoice_GivesTheXmlAndTheFindings()
    {
        var service = TestFiles.Service<IPdfZugferdService>();
        // CreateInvoiceAsync accepts the broken total that CreateInvoiceV2Async refuses, giving
        // the combined call a finding to report.
        var invoice = await service.CreateInvoiceAsync(new CreateRequest(TestFiles.Pdf("P1"), Invoice(_WrongTotal), Version.FACTURX_BASIC));

        var response = await service.ExtractAndValidateInvoiceAsync(new ExtractRequest(invoice));

        Assert.Equal(Invoice(_WrongTotal), response.ZUGFeRDXml);
        Assert.StartsWith("[BR-CO-15]", Assert.Single(response.ValidationResult).Message);
    }
}
