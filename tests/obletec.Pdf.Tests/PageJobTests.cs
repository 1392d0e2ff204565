/*
 * Tests the page-level PDF services: merge, stationery, the old stationery call, image and barcode
 * stamping, and images to PDF. Each test builds small inputs through TestFiles, resolves the
 * service from it, and reads the output back with PdfPig to check page order, rotation, sizes,
 * text and image boxes. Word reduces a merged page's text to its marker, Decode reads a barcode
 * from an embedded PNG with ZXing, and ToleranceComparer compares sizes within half a point.
 */
using obletec.Barcode.Model;
using obletec.Pdf.Interfaces;
using obletec.Pdf.Model.AddBarcode;
using obletec.Pdf.Model.Enums.AddBarcode;
using obletec.Pdf.Model.Enums.ImagetoPDF;
using obletec.Pdf.Model.Enums.Merge;
using SkiaSharp;
using Syncfusion.Pdf;
using UglyToad.PdfPig.Content;
using ZXing;
using StationeryType = obletec.Pdf.Model.Enums.Stationery.Type;
using WebFile = obletec.WebApi.BaseModel.Common.v2.File;

namespace obletec.Pdf.Tests;

public class PageJobTests
{
    [Fact]
    public async Task MergePdf_KeepsOrderRotatesEachFileAndRepeatsCopiesInBothOrders()
    {
        var service = TestFiles.Service<IPdfMergeService>();
        var files = new[]
        {
            new FileMergeOption(TestFiles.Pdf("A1", "A2")),
            new FileMergeOption(TestFiles.Pdf(PageSize.Letter, "B1"), PdfPageRotateAngle.RotateAngle90),
        };

        // With CopyOrder.Document the whole merged set repeats. Rotation applies only to the pages
        // of the second file, and its MediaBox keeps the Letter width of 612 pt, so the turn is a
        // page rotation rather than a resized box.
        var byDocument = await service.MergePdfAsync(new MergeRequest(files, 2, CopyOrder.Document));
        var pages = TestFiles.Pages(byDocument);
        Assert.Equal(["A1", "A2", "B1", "A1", "A2", "B1"], pages.Select(p => Word(p.Text)));
        Assert.Equal([0, 0, 90, 0, 0, 90], pages.Select(p => p.Rotation.Value));
        Assert.Equal(612, pages[2].MediaBox.Bounds.Width, 0.5);

        // With CopyOrder.FullFile each page repeats next to itself, giving A1 A1 A2 A2 B1 B1 for
        // the same two files.
        var byPage = await service.MergePdfAsync(new MergeRequest(files, 2, CopyOrder.FullFile));
        Assert.Equal(["A1", "A1", "A2", "A2", "B1", "B1"], TestFiles.Pages(byPage).Select(p => Word(p.Text)));
    }

    [Fact]
    public async Task Stationery_PutsEachSettingsPageUnderTheRightPages()
    {
        var service = TestFiles.Service<IPdfStationeryService>();
        // Each settings PDF carries its own type's name as text, so a page's text shows which
        // stationery was laid under it.
        var settings = new[] { StationeryType.FirstPage, StationeryType.LastPage, StationeryType.SecondLast, StationeryType.Default }
            .Select(t => new StationeryPageSetting(t, TestFiles.Pdf("Stationery" + t))).ToList();

        var result = await service.StationeryAsync(new StationeryRequest(new StationeryOptions(TestFiles.Pdf("C1", "C2", "C3", "C4"), settings)));

        var pages = TestFiles.Pages(result);
        Assert.Equal(4, pages.Count);
        // For four pages, page 1 takes FirstPage, page 2 falls back to Default, page 3 takes
        // SecondLast and page 4 takes LastPage. The base text stays on each page and the A4 width
        // of 595 pt is kept.
        string[] expected = ["StationeryFirstPage", "StationeryDefault", "StationerySecondLast", "StationeryLastPage"];
        for (var i = 0; i < 4; i++)
        {
            Assert.Contains($"C{i + 1}", pages[i].Text);
            Assert.Contains(expected[i], pages[i].Text);
            Assert.Equal(595, pages[i].Width, 0.5);
        }

        // Adding an AnyPage entry to the same list makes every page use it, whatever the
        // FirstPage, LastPage or Default entries say.
        var anyPage = settings.Append(new StationeryPageSetting(StationeryType.AnyPage, TestFiles.Pdf("StationeryAny")));
        var overridden = await service.StationeryAsync(new StationeryRequest(new StationeryOptions(TestFiles.Pdf("C1", "C2"), anyPage)));
        Assert.All(TestFiles.Texts(overridden), t => Assert.Contains("StationeryAny", t));
    }

    [Fact]
    public async Task OldStationery_PutsItsStationeryOnEveryPage()
    {
#pragma warning disable CS0618
        // The old call takes raw bytes for the base and the stationery and lays the one stationery
        // page under each of the three pages.
        var result = await TestFiles.Service<IOldPdfService>().StationeryAsync(TestFiles.Pdf("C1", "C2", "C3"), TestFiles.Pdf("Letterhead"));
#pragma warning restore CS0618

        var texts = TestFiles.Texts(result);
        Assert.Equal(3, texts.Length);
        Assert.All(texts, t => Assert.Contains("Letterhead", t));
    }

    [Fact]
    public async Task AddImage_DrawsTheResizedRotatedImageAtItsPlace_AndRefusesAPlaceOutsideTheDocument()
    {
        var service = TestFiles.Service<IPdfAddImageService>();
        var image = TestFiles.Png(100, 50, SKColors.Red);
        // A 100 x 50 PNG goes on page 2 with its top-left corner at (100, 200), fitted into a 40 x
        // 40 box and turned by 90 degrees.
        var request = new AddImageRequest(TestFiles.Pdf("P1", "P2"), 2, new ImageSettings(image, new(100, 200), new(40, 40), 90));

        var result = await service.AddImageAsync(request);

        var pages = TestFiles.Pages(result);
        // PageNumber is 1-based, so page 1 must stay without images.
        Assert.Empty(pages[0].GetImages());
        var drawn = Assert.Single(pages[1].GetImages()).BoundingBox;
        // Resized to 40 x 20 keeping the aspect ratio, then turned by 90 degrees: 20 x 40, top left at (100, 200).
        Assert.Equal(100, drawn.Left, 0.5);
        // The location counts down from the top, while PdfPig's y axis counts up from the bottom,
        // so 200 down on an 842 pt A4 page is 642.
        Assert.Equal(842 - 200, drawn.Top, 0.5);
        Assert.Equal(20, drawn.Width, 0.5);
        Assert.Equal(40, drawn.Height, 0.5);

        // The test relies on two exact exception types: page 3 of a two-page file throws
        // IndexOutOfRangeException, and x = 600, past the 595 pt width, throws
        // ArgumentOutOfRangeException.
        await Assert.ThrowsAsync<IndexOutOfRangeException>(() => service.AddImageAsync(request with { PageNumber = 3 }));
        await Assert.ThrowsAsync<ArgumentOutOfRangeException>(() => service.AddImageAsync(request with { ImageSettings = new ImageSettings(image, new(600, 200), new(40, 40), 90) }));
    }

    [Fact]
    public async Task AddBarcode_DrawsADecodableBarcodeAtThePositionInItsUnit()
    {
        var service = TestFiles.Service<IPdfAddBarcodeService>();
        var options = new BarcodeEncodeOptions { Content = "obletec-4711", Format = BarcodeFormat.QR_CODE, Width = 200, Height = 200 };
        // Millimetre positions become points at 72 / 25.4 per mm: 10 mm is about 28.35 pt from the
        // left, and 20 mm is about 56.69 pt down from the top.
        var position = new BarcodePosition { Unit = Unit.Millimeter, XValue = 10, YValue = 20 };

        var allPages = await service.AddBarcodeAsync(new AddBarcodeRequest(TestFiles.Pdf("P1", "P2"), options, Model.Enums.AddBarcode.Type.AllPages, position));
        var onePage = await service.AddBarcodeAsync(new AddBarcodeRequest(TestFiles.Pdf("P1", "P2"), options, Model.Enums.AddBarcode.Type.OnePage, position));

        var pages = TestFiles.Pages(allPages);
        Assert.All(pages, p => Assert.Single(p.GetImages()));
        var barcode = pages[1].GetImages().Single();
        Assert.Equal(10 * 72 / 25.4, barcode.BoundingBox.Left, 0.5);
        Assert.Equal(842 - 20 * 72 / 25.4, barcode.BoundingBox.Top, 0.5);
        Assert.True(barcode.TryGetPng(out var png));
        Assert.Equal("obletec-4711", Decode(png));
        // OnePage stamps only the first page, so the image counts are 1 and 0.
        Assert.Equal([1, 0], TestFiles.Pages(onePage).Select(p => p.GetImages().Count()));
    }

    [Fact]
    public async Task ImagesToPdf_GivesOnePageOfTheSizePerImageScaledToFit_AndAnUnknownSizeAMessage()
    {
        var service = TestFiles.Service<IImageToPdfService>();
        var files = new List<WebFile>
        {
            new() { Data = TestFiles.Png(1190, 400, SKColors.Blue), Mime = "image/png" },
            new() { Data = TestFiles.Png(300, 600, SKColors.Green), Mime = "image/png" },
        };

        var result = await service.ConvertImageToPdfAsync(new Models.ImageToPdf.JobOptions { Files = files, Size = PDFPageSize.A4 });

        Assert.Null(result.ExceptionMessage);
        Assert.Equal("application/pdf", result.File.Mime);
        var pages = TestFiles.Pages(result.File.Data);
        Assert.Equal(2, pages.Count);
        Assert.All(pages, p => Assert.Equal((595, 842), (p.Width, p.Height)));
        var wide = pages[0].GetImages().Single().BoundingBox;
        Assert.Equal((595, 200), (wide.Width, wide.Height), new ToleranceComparer());
        var tall = pages[1].GetImages().Single().BoundingBox;
        Assert.Equal((300, 600), (tall.Width, tall.Height), new ToleranceComparer());

        // An undefined page size does not throw: the result carries a message and a null file
        // instead.
        var unknown = await service.ConvertImageToPdfAsync(new Models.ImageToPdf.JobOptions { Files = files, Size = (PDFPageSize)999 });
        Assert.Contains("Unknown PDF Page Size", unknown.ExceptionMessage);
        Assert.Null(unknown.File);
    }

    /// <summary>
    /// Returns the first A or B followed by a digit, or an empty string if there is none, so each
    /// page compares by its marker alone.
    /// </summary>
    private static string Word(string text) => System.Text.RegularExpressions.Regex.Match(text, "[AB][0-9]").Value;

    internal static string Decode(byte[] png)
    {
        // The copy to Bgra8888 gives the byte layout that RGBLuminanceSource is told to expect
        // with BGRA32. Decode gives null when no barcode is found, and the ! lets that null reach
        // the assertion.
        using var bitmap = SKBitmap.Decode(png).Copy(SKColorType.Bgra8888);
        var source = new RGBLuminanceSource(bitmap.Bytes, bitmap.Width, bitmap.Height, RGBLuminanceSource.BitmapFormat.BGRA32);
        return new BarcodeReaderGeneric().Decode(source)?.Text!;
    }

    private sealed class ToleranceComparer : IEqualityComparer<(double, double)>
    {
        /// <summary>
        /// Both parts must differ by less than half a point. The constant hash keeps sizes that are
        /// equal within the tolerance from being told apart by their hash codes.
        /// </summary>
        public bool Equals((double, double) x, (double, double) y) => Math.Abs(x.Item1 - y.Item1) < 0.5 && Math.Abs(x.Item2 - y.Item2) < 0.5;
        public int GetHashCode((double, double) obj) => 0;
    }
}
