/*
 * Tests the document settings that merge and stationery share (signing, branding, encryption,
 * attachments and PDF/A conformance), and also the standalone and old signing services. Each test
 * builds input with TestFiles, runs a service, and inspects the result with PdfPig or by searching
 * its raw Latin-1 text for PDF keys. Signatures.Verify checks each signature over its byte range
 * against the one self-signed PFX the class shares.
 */
using System.Security.Cryptography;
using FluentValidation;
using obletec.Pdf.Interfaces;
using obletec.Pdf.Model;
using obletec.Pdf.Model.Enums.Security;
using Syncfusion.Pdf.Security;
using UglyToad.PdfPig;
using UglyToad.PdfPig.Tokens;
using PigDocument = UglyToad.PdfPig.PdfDocument;

namespace obletec.Pdf.Tests;

public class SigningJobTests
{
    /// <summary>
    /// The key pair and certificate are made once, when the class is first used, and every test
    /// signs with them.
    /// </summary>
    private static readonly byte[] _Pfx = Signatures.Pfx("secret");

    /// <summary>
    /// Returns the Info dictionary's Creator and Producer together with the XMP CreatorTool, so a
    /// test can see that branding reached both metadata stores; it fails if the file has no XMP.
    /// </summary>
    private static (string Creator, string Producer, string CreatorTool) Branding(byte[] pdf)
    {
        using var document = PigDocument.Open(pdf);
        Assert.True(document.TryGetXmpMetadata(out var xmp));
        var creatorTool = xmp.GetXDocument().Descendants().First(e => e.Name.LocalName == "CreatorTool").Value;
        return (document.Information.Creator, document.Information.Producer, creatorTool);
    }

    [Fact]
    public async Task MergePdf_WithSigningAndBranding_GivesASignedPdfWithThatCreatorAndProducer()
    {
        var service = TestFiles.Service<IPdfMergeService>();
        var files = new[] { new FileMergeOption(TestFiles.Pdf("A1", "A2")) };
        var settings = new DocumentSettings { SigningOptions = new SigningOptions(_Pfx, "secret"), BrandingOptions = new BrandingOptions("Tool X", "Producer Y") };

        var signed = await service.MergePdfAsync(new MergeRequest(files) { DocumentSettings = settings });

        Assert.Equal("CN=obletec test signer", Signatures.Verify(signed).Subject);
        // The CreatorTool branding value fills both Creator and the XMP CreatorTool, and Producer
        // fills Producer.
        Assert.Equal(("Tool X", "Producer Y", "Tool X"), Branding(signed));
        Assert.Equal(2, TestFiles.Pages(signed).Count);

        var unbranded = await service.MergePdfAsync(new MergeRequest(files));
        // Without BrandingOptions, all three fields get the service's fixed default text.
        Assert.Equal(("Created by Contoso API Service.", "Created by Contoso API Service.", "Created by Contoso API Service."), Branding(unbranded));
    }

    [Fact]
    public async Task MergeAndStationery_SignedCompressedAndProtected_KeepAValidSignature()
    {
        // Signing, compression and owner-password encryption are combined here. The signature
        // verifies over the final bytes only if nothing rewrites the file after it is signed.
        var settings = new DocumentSettings
        {
            SigningOptions = new SigningOptions(_Pfx, "secret"),
            Compress = true,
            SecurityOptions = new SecurityOptions(ProtectionMode.OwnerPassword, null!, "owner", PdfPermissionsFlags.Print),
        };
        var files = new[] { new FileMergeOption(TestFiles.Pdf("A1", "A2")) };
        var stationery = new StationeryOptions(TestFiles.Pdf("C1"), [new StationeryPageSetting(Model.Enums.Stationery.Type.AnyPage, TestFiles.Pdf("Letterhead"))]);

        // Two copies of the two-page file give four pages.
        var merged = await TestFiles.Service<IPdfMergeService>().MergePdfAsync(new MergeRequest(files, 2) { DocumentSettings = settings });
        var letter = await TestFiles.Service<IPdfStationeryService>().StationeryAsync(new StationeryRequest(stationery) { DocumentSettings = settings });

        Assert.All([merged, letter], pdf => Assert.Equal("CN=obletec test signer", Signatures.Verify(pdf).Subject));
        // The /AESV2 crypt filter name in the raw bytes shows the output is AES-encrypted.
        Assert.All([merged, letter], pdf => Assert.Contains("/AESV2", System.Text.Encoding.Latin1.GetString(pdf)));
        Assert.Equal(4, TestFiles.Pages(merged).Count);
        Assert.Contains("Letterhead", Assert.Single(TestFiles.Texts(letter)));
    }

    [Fact]
    public async Task MergePdf_WithPasswords_OpensOnlyWithTheUserPasswordAndKeepsThePermissions()
    {
        var security = new SecurityOptions(ProtectionMode.UserPassword | ProtectionMode.OwnerPassword, "user", "owner",
            PdfPermissionsFlags.Print | PdfPermissionsFlags.CopyContent);
        var request = new MergeRequest([new FileMergeOption(TestFiles.Pdf("A1"))]) { DocumentSettings = new DocumentSettings { SecurityOptions = security } };

        var protectedPdf = await TestFiles.Service<IPdfMergeService>().MergePdfAsync(request);

        // Without the password PdfPig cannot read the page; any exception type is accepted.
        Assert.ThrowsAny<Exception>(() => PigDocument.Open(protectedPdf).GetPage(1));
        using (var opened = PigDocument.Open(protectedPdf, new ParsingOptions { Password = "user" }))
        {
            Assert.Contains("A1", opened.GetPage(1).Text);
        }
        // /P holds the permission bits as a negative 32-bit number, where bits 4, 8 and 16 mean
        // print, modify and copy. Print | CopyContent must therefore give 4 and 16 set and 8
        // clear.
        var permissions = int.Parse(System.Text.RegularExpressions.Regex.Match(System.Text.Encoding.Latin1.GetString(protectedPdf), @"/P\s*(-\d+)").Groups[1].Value);
        Assert.Equal((4, 0, 16), (permissions & 4, permissions & 8, permissions & 16));
        Assert.Contains("/AESV2", System.Text.Encoding.Latin1.GetString(protectedPdf));
    }

    [Fact]
    public async Task MergePdf_WithAttachments_EmbedsTheFiles()
    {
        var attachments = new[]
        {
            new Attachment("notes.txt", "hello"u8.ToArray(), "Meeting notes", new DateTime(2026, 1, 2)),
            new Attachment("data.csv", "a;b"u8.ToArray(), "Figures", new DateTime(2026, 1, 3), "text/csv"),
        };
        var request = new MergeRequest([new FileMergeOption(TestFiles.Pdf("A1"))]) { DocumentSettings = new DocumentSettings { Attachments = attachments } };

        var pdf = await TestFiles.Service<IPdfMergeService>().MergePdfAsync(request);

        using var document = PigDocument.Open(pdf);
        Assert.True(document.Advanced.TryGetEmbeddedFiles(out var files));
        // Embedded files live in a PDF name tree, which is kept sorted by name, so data.csv comes
        // before notes.txt whatever the request order.
        Assert.Equal(["a;b", "hello"], files.Select(f => System.Text.Encoding.UTF8.GetString(f.Bytes.ToArray())));
        Assert.Equal(["data.csv", "notes.txt"], files.Select(f => f.Name));
        // The MIME type is stored as the embedded stream's /Subtype name; a file without one shows
        // as null.
        Assert.Equal(["text/csv", "text/plain"], files.Select(f => f.Stream.StreamDictionary.TryGet<NameToken>(NameToken.Subtype, out var subtype) ? subtype.Data : null));
    }

    [Fact]
    public async Task MergePdf_WithConformanceLevelPdfA3B_DeclaresItWithAnOutputIntent()
    {
        var settings = new DocumentSettings { ConformanceLevel = Model.Enums.General.ConformanceLevel.PDF_A3B };

        var pdf = await TestFiles.Service<IPdfMergeService>().MergePdfAsync(new MergeRequest([new FileMergeOption(TestFiles.Pdf("A1"))]) { DocumentSettings = settings });

        // The PDF/A-3 markers checked are part 3 in the XMP pdfaid entry and a /GTS_PDFA1 output
        // intent.
        Assert.Contains("<pdfaid:part>3</pdfaid:part>", ZugferdJobTests.Xmp(pdf));
        Assert.Contains("/GTS_PDFA1", System.Text.Encoding.Latin1.GetString(pdf));
    }

    /// <summary>
    /// Each entry turns an option group on but leaves out its required data. They are, in order: an
    /// empty certificate, an empty user password under UserPassword, a null owner password under
    /// OwnerPassword, an attachment with no name, and one with no bytes.
    /// </summary>
    public static TheoryData<DocumentSettings> RefusedSettings => new()
    {
        new DocumentSettings { SigningOptions = new SigningOptions([], "secret") },
        new DocumentSettings { SecurityOptions = new SecurityOptions(ProtectionMode.UserPassword, "", "owner", 0) },
        new DocumentSettings { SecurityOptions = new SecurityOptions(ProtectionMode.OwnerPassword, "user", null!, 0) },
        new DocumentSettings { Attachments = [new Attachment("", [1], "d", default)] },
        new DocumentSettings { Attachments = [new Attachment("a.txt", [], "d", default)] },
    };

    [Theory]
    [MemberData(nameof(RefusedSettings))]
    public async Task MergePdf_RefusesSettingsWithoutTheirData_BeforeAnyWork(DocumentSettings settings)
    {
        // The PDF is not even read: an unreadable file still gives the validation error.
        var request = new MergeRequest([new FileMergeOption([1, 2, 3])]) { DocumentSettings = settings };

        // The three bytes are not a PDF, so only validation that runs before any parsing can
        // produce the expected ValidationException.
        await Assert.ThrowsAsync<ValidationException>(() => TestFiles.Service<IPdfMergeService>().MergePdfAsync(request));
    }

    [Fact]
    public async Task DigitalSign_GivesASignedPdfWithTheBrandingThatKeepsItsOwnXmp()
    {
        // The input is first made a ZUGFeRD invoice so that it has its own XMP; signing must add
        // its branding without dropping the PDF/A part and conformance level entries.
        var invoice = await ZugferdJobTests.InvoicePdf(TestFiles.Pdf("S1", "S2"));
        var request = new SignRequest(invoice, new SigningOptions(_Pfx, "secret"), new BrandingOptions("Signer Tool", "Signer Producer"));

        var signed = await TestFiles.Service<IPdfDigitalSignService>().SignAsync(request);

        Signatures.Verify(signed);
        Assert.Equal(("Signer Tool", "Signer Producer", "Signer Tool"), Branding(signed));
        Assert.Contains("S2", TestFiles.Texts(signed)[1]);
        var xmp = ZugferdJobTests.Xmp(signed);
        Assert.Contains("<pdfaid:part>3</pdfaid:part>", xmp);
        Assert.Contains("<fx:ConformanceLevel>EN 16931</fx:ConformanceLevel>", xmp);
        Assert.Contains("<pdf:Producer>Signer Producer</pdf:Producer>", xmp);
    }

    [Fact]
    public void OldSign_GivesASignedPdfWithItsCreatorToolAndDates()
    {
#pragma warning disable CS0618
        // The old call takes the certificate and password as a PdfCertificate and returns the
        // signed bytes synchronously.
        var signed = TestFiles.Service<IOldPdfService>().Sign(TestFiles.Pdf("O1"), new Models.PdfCertificate(_Pfx, "secret"));
#pragma warning restore CS0618

        Signatures.Verify(signed);
        // The old path writes its own fixed CreatorTool text, since it takes no branding options.
        Assert.Equal("Signed by Example Document API Service.", Branding(signed).CreatorTool);
        using var document = PigDocument.Open(signed);
        Assert.True(document.TryGetXmpMetadata(out var xmp));
        var modified = DateTimeOffset.Parse(xmp.GetXDocument().Descendants().First(e => e.Name.LocalName == "ModifyDate").Value);
        // The XMP ModifyDate must be the signing time: no later than now and at most five minutes
        // earlier.
        Assert.InRange(DateTimeOffset.Now - modified, TimeSpan.Zero, TimeSpan.FromMinutes(5));
    }

    [Fact]
    public void OldSign_WithAWrongPassword_Fails()
    {
#pragma warning disable CS0618
        // A wrong PFX password must surface as a CryptographicException or a subclass of it.
        Assert.ThrowsAny<CryptographicException>(() =>
            TestFiles.Service<IOldPdfService>().Sign(TestFiles.Pdf("O1"), new Models.PdfCertificate(_Pfx, "wrong")));
#pragma warning restore CS0618
    }
}
