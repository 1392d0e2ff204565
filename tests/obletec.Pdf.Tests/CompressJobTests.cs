/*
 * These tests cover the PDF compression service and the Compress switch of the merge and
 * stationery services. BloatedPdf builds a three-page PDF with PdfPig, then reopens it in PDFsharp
 * to uncompress its streams and add the features each compression flag should remove. ShapeOf
 * reduces any PDF to a Shape record of those features, so a test states the whole expected outcome
 * in one record. Services come from TestFiles.Service. The ZUGFeRD test helpers supply an invoice
 * whose XMP must survive.
 */
using obletec.Pdf.Interfaces;
using obletec.Pdf.Model.Compress;
using PdfSharp.Pdf;
using PdfSharp.Pdf.IO;
using SkiaSharp;
using UglyToad.PdfPig.Writer;
using PigDocument = UglyToad.PdfPig.PdfDocument;

namespace obletec.Pdf.Tests;

public class CompressJobTests
{
    /// <summary>
    /// One On value drives every flag except ClearXMPData. That flag is init-only and stays false
    /// unless set, so XMP clearing is tested on its own.
    /// </summary>
    private record CompressRequest(byte[] PDFFile, bool On) : ICompressRequest
    {
        public bool ReplaceDuplicateObjects => On;
        public bool RemoveStructureInformation => On;
        public bool FlattenControls => On;
        public bool ClearXMPData { get; init; }
        public bool ClearBasicMetaData => On;
        public bool RemoveUnusedResources => On;
        public bool RemoveUnusedFontGlyphs => On;
        public bool RemovePieceInfo => On;
        public bool MergeContentStreams => On;
    }

    /// <summary>
    /// Three pages showing the same noisy image (three images, each with its soft mask), uncompressed streams, a form field, structure
    /// information, an unused font resource, two content streams on the first page, PieceInfo and document information.
    /// </summary>
    private static byte[] BloatedPdf()
    {
        // The fixed seed 7 gives the same noise on every run. OR-ing 0xFF000000 makes every pixel
        // fully opaque in SKColor's ARGB value. Random pixels leave the PNG hardly compressible,
        // so the image bytes weigh heavily in the file size.
        using var noise = new SKBitmap(120, 120);
        var random = new Random(7);
        for (var x = 0; x < 120; x++) for (var y = 0; y < 120; y++) noise.SetPixel(x, y, new SKColor((uint)random.Next() | 0xFF000000));
        var png = noise.Encode(SKEncodedImageFormat.Png, 100).ToArray();

        var builder = new PdfDocumentBuilder();
        var font = builder.AddStandard14Font(UglyToad.PdfPig.Fonts.Standard14Fonts.Standard14Font.Helvetica);
        // Every page gets the same PNG bytes, so the three image objects are duplicates. Counted
        // with their soft masks, they make the six /Image objects of the input shape.
        foreach (var text in new[] { "Page1", "Page2", "Page3" })
        {
            var page = builder.AddPage(UglyToad.PdfPig.Content.PageSize.A4);
            page.AddText(text, 12, new(50, 700), font);
            page.AddPng(png, new UglyToad.PdfPig.Core.PdfRectangle(50, 300, 250, 500));
        }

        // Modify mode is needed because the document is changed and saved again.
        using var document = PdfReader.Open(new MemoryStream(builder.Build()), PdfDocumentOpenMode.Modify);
        // With NoCompression set and every filtered stream uncompressed, the saved input has no
        // compressed streams. Its AllStreamsCompressed is therefore false.
        document.Options.NoCompression = true;
        foreach (var stream in document.Internals.GetAllObjects().OfType<PdfDictionary>().Where(d => d.Stream?.IsFiltered() == true))
        {
            stream.Stream.TryUncompress();
        }
        document.Info.Title = "Bloated";
        document.Info.Author = "Tests";

        var catalog = document.Internals.Catalog;
        catalog.Elements["/StructTreeRoot"] = Dictionary(document, ("/Type", new PdfName("/StructTreeRoot")));
        catalog.Elements["/MarkInfo"] = Dictionary(document, ("/Marked", new PdfBoolean(true)));

        var first = document.Pages[0];
        first.Elements["/PieceInfo"] = Dictionary(document, ("/Tests", Dictionary(document)));
        // The added stream is "q Q", which saves and restores the graphics state and draws
        // nothing. It gives the first page its second content stream.
        first.Contents.AppendContent().CreateStream("q Q"u8.ToArray());
        var resources = first.Elements.GetDictionary("/Resources")!;
        var helvetica = Dictionary(document, ("/Type", new PdfName("/Font")), ("/Subtype", new PdfName("/Type1")), ("/BaseFont", new PdfName("/Helvetica")));
        // No operator on the page uses /UnusedFont. The same dictionary also serves as /Helv in
        // the field appearance's own resources.
        resources.Elements.GetDictionary("/Font")!.Elements["/UnusedFont"] = helvetica;

        var appearance = Dictionary(document, ("/Type", new PdfName("/XObject")), ("/Subtype", new PdfName("/Form")),
            ("/BBox", new PdfRectangle(new PdfSharp.Drawing.XPoint(0, 0), new PdfSharp.Drawing.XPoint(150, 20))),
            ("/Resources", Dictionary(document, ("/Font", Dictionary(document, ("/Helv", helvetica))))));
        // The appearance shows FieldValue. After flattening, that text must still be on page 1
        // (checked in the first compression test).
        appearance.CreateStream("BT /Helv 10 Tf 2 6 Td (FieldValue) Tj ET"u8.ToArray());
        document.Internals.AddObject(appearance);
        var widget = Dictionary(document, ("/Type", new PdfName("/Annot")), ("/Subtype", new PdfName("/Widget")), ("/FT", new PdfName("/Tx")),
            ("/T", new PdfString("name")), ("/V", new PdfString("FieldValue")),
            ("/Rect", new PdfRectangle(new PdfSharp.Drawing.XPoint(50, 600), new PdfSharp.Drawing.XPoint(200, 620))));
        widget.Elements.SetReference("/P", first);
        var normal = Dictionary(document);
        normal.Elements.SetReference("/N", appearance);
        widget.Elements["/AP"] = normal;
        document.Internals.AddObject(widget);
        // The widget is both the page's only annotation and the form's only field. ShapeOf reports
        // a form while either the AcroForm entry or a non-empty /Annots array remains.
        first.Elements["/Annots"] = new PdfArray(document, widget.Reference!);
        catalog.Elements["/AcroForm"] = Dictionary(document, ("/Fields", new PdfArray(document, widget.Reference!)));

        var output = new MemoryStream();
        // NoCompression still holds here, so the streams are saved uncompressed.
        document.Save(output);
        return output.ToArray();
    }

    /// <summary>
    /// Entries are set in the given order, so a repeated key keeps its last value.
    /// </summary>
    private static PdfDictionary Dictionary(PdfDocument document, params (string Key, PdfItem Value)[] entries)
    {
        var dictionary = new PdfDictionary(document);
        foreach (var (key, value) in entries) dictionary.Elements[key] = value;
        return dictionary;
    }

    /// <summary>
    /// Record equality compares every field, so one Assert.Equal checks all features at once and
    /// shows both records on failure.
    /// </summary>
    private sealed record Shape(int Images, bool Form, bool Structure, bool UnusedFont, int FirstPageContents, bool PieceInfo, string Author, bool Xmp, bool AllStreamsCompressed);

    private static Shape ShapeOf(byte[] pdf)
    {
        using var document = PdfReader.Open(new MemoryStream(pdf), PdfDocumentOpenMode.Import);
        var objects = document.Internals.GetAllObjects().OfType<PdfDictionary>().ToList();
        var catalog = document.Internals.Catalog.Elements;
        var first = document.Pages[0];
        // Images counts image XObjects and soft masks alike. FirstPageContents is 1 when /Contents
        // is a single stream rather than an array. Author is null when the information dictionary
        // has no /Author entry.
        return new Shape(
            objects.Count(o => o.Elements.GetName("/Subtype") == "/Image"),
            catalog.ContainsKey("/AcroForm") || first.Elements.ContainsKey("/Annots") && first.Elements.GetArray("/Annots")!.Elements.Count > 0,
            catalog.ContainsKey("/StructTreeRoot"),
            first.Elements.GetDictionary("/Resources")!.Elements.GetDictionary("/Font")!.Elements.ContainsKey("/UnusedFont"),
            first.Elements["/Contents"] is PdfArray contents ? contents.Elements.Count : 1,
            first.Elements.ContainsKey("/PieceInfo"),
            document.Info.Elements.ContainsKey("/Author") ? document.Info.Author : null,
            catalog.ContainsKey("/Metadata"),
            // PDFsharp unpacks object streams as it reads them.
            objects.Where(o => o.Stream != null && o.Elements.GetName("/Type") is not ("/Metadata" or "/ObjStm")).All(o => o.Elements.ContainsKey("/Filter")));
    }

    [Fact]
    public async Task Compress_GivesASmallerFileWithTheSamePages_EveryFlagDoingWhatItNames()
    {
        var input = BloatedPdf();
        Assert.Equal(new Shape(6, true, true, true, 2, true, "Tests", true, false), ShapeOf(input));

        var compressed = await TestFiles.Service<IPdfCompressService>().CompressAsync(new CompressRequest(input, true));

        // The output must be under half the input: for example, an input of 200,000 bytes must
        // come back under 100,000 bytes.
        Assert.True(compressed.Length < input.Length / 2, $"{compressed.Length} of {input.Length}");
        // Two images remain: the duplicates have become one image and one soft mask. Author is
        // gone with the basic metadata. Xmp stays because ClearXMPData is false in this request.
        Assert.Equal(new Shape(2, false, false, false, 1, false, null, true, true), ShapeOf(compressed));
        Assert.Contains("/Type/ObjStm", System.Text.Encoding.Latin1.GetString(compressed));
        // The flattened field's value must show up in page 1's text. The three pages must keep
        // their order.
        var texts = TestFiles.Texts(compressed);
        Assert.Equal(3, texts.Length);
        Assert.Contains("Page1", texts[0]);
        Assert.Contains("FieldValue", texts[0]);
        Assert.Contains("Page3", texts[2]);
        using var pig = PigDocument.Open(compressed);
        // Each page still shows exactly one image, so the single remaining image is used by all
        // three pages.
        Assert.All(pig.GetPages(), p => Assert.Single(p.GetImages()));
    }

    [Fact]
    public async Task Compress_WithEveryFlagOff_OnlyCompressesTheStreams()
    {
        var input = BloatedPdf();

        var compressed = await TestFiles.Service<IPdfCompressService>().CompressAsync(new CompressRequest(input, false));

        Assert.True(compressed.Length < input.Length);
        // With every flag off, the first page comes back with three content streams, one more than
        // the input's two. Every other feature stays, but all streams end up compressed.
        Assert.Equal(new Shape(6, true, true, true, 3, true, "Tests", true, true), ShapeOf(compressed));
    }

    [Fact]
    public async Task Compress_ClearXmpData_DropsTheMetadataUnlessThePdfANeedsIt()
    {
        var service = TestFiles.Service<IPdfCompressService>();

        // ClearXMPData alone, with every other flag off, must drop the catalog's /Metadata entry.
        var plain = await service.CompressAsync(new CompressRequest(BloatedPdf(), false) { ClearXMPData = true });
        Assert.False(ShapeOf(plain).Xmp);

        var invoice = await ZugferdJobTests.InvoicePdf(BloatedPdf());
        // Every flag is on here as well as ClearXMPData. The invoice's PDF/A-3 identification and
        // Factur-X properties must stay, and PDFsharp's name must not enter the packet.
        var kept = await service.CompressAsync(new CompressRequest(invoice, true) { ClearXMPData = true });
        var xmp = ZugferdJobTests.Xmp(kept);
        Assert.Contains("<pdfaid:part>3</pdfaid:part>", xmp);
        Assert.Contains("<fx:DocumentFileName>factur-x.xml</fx:DocumentFileName>", xmp);
        Assert.DoesNotContain("PDFsharp", xmp);
    }

    [Fact]
    public async Task MergeAndStationery_WithCompress_GiveSmallerFiles()
    {
        var bloated = BloatedPdf();
        var merge = TestFiles.Service<IPdfMergeService>();
        var stationery = TestFiles.Service<IPdfStationeryService>();
        var files = new[] { new FileMergeOption(bloated) };
        // The stationery is applied with the Default type to the pages of the bloated document.
        var stationeryOptions = new StationeryOptions(bloated, [new StationeryPageSetting(Model.Enums.Stationery.Type.Default, TestFiles.Pdf("S"))]);

        var merged = await merge.MergePdfAsync(new MergeRequest(files));
        var mergedCompressed = await merge.MergePdfAsync(new MergeRequest(files) { DocumentSettings = new DocumentSettings { Compress = true } });
        var withStationery = await stationery.StationeryAsync(new StationeryRequest(stationeryOptions));
        var withStationeryCompressed = await stationery.StationeryAsync(new StationeryRequest(stationeryOptions) { DocumentSettings = new DocumentSettings { Compress = true } });

        // Compression must shrink both services' output and keep the three pages of the bloated
        // input.
        Assert.True(mergedCompressed.Length < merged.Length, $"{mergedCompressed.Length} of {merged.Length}");
        Assert.True(ShapeOf(mergedCompressed).AllStreamsCompressed);
        Assert.Equal(3, TestFiles.Pages(mergedCompressed).Count);
        Assert.True(withStationeryCompressed.Length < withStationery.Length, $"{withStationeryCompressed.Length} of {withStationery.Length}");
        Assert.Equal(3, TestFiles.Pages(withStationeryCompressed).Count);
    }
}
