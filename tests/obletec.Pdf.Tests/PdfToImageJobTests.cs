/*
 * Tests PDF-to-image conversion on a PDF built with PdfPig that has one A4, one Letter and one A5
 * page, each with large bold text near the bottom left. The first test checks for one PNG per
 * page, sized from the page's points at the requested dpi, with its ink in the bottom band. The
 * second test checks that a page list stops at the first number past the end, and that the
 * PdfiumViewer resolver hook is removed afterwards.
 */
using obletec.Pdf.Interfaces;
using SkiaSharp;
using UglyToad.PdfPig.Content;
using UglyToad.PdfPig.Fonts.Standard14Fonts;
using UglyToad.PdfPig.Writer;
using JobOptions = obletec.Pdf.Models.PdfToImage.JobOptions;

namespace obletec.Pdf.Tests;

public class PdfToImageJobTests
{
    private static byte[] ThreePages()
    {
        var builder = new PdfDocumentBuilder();
        var font = builder.AddStandard14Font(Standard14Font.HelveticaBold);
        foreach (var size in new[] { PageSize.A4, PageSize.Letter, PageSize.A5 })
        {
            // Large black text at the bottom left of each page.
            builder.AddPage(size).AddText("MMMM", 60, new UglyToad.PdfPig.Core.PdfPoint(20, 20), font);
        }
        return builder.Build();
    }

    /// <summary>
    /// Counts pixels whose red channel is below 100 inside the rectangle, with right and bottom
    /// excluded; on black text over white this measures ink.
    /// </summary>
    private static int DarkPixels(SKBitmap bitmap, SKRectI area)
    {
        var dark = 0;
        for (var x = area.Left; x < area.Right; x++)
            for (var y = area.Top; y < area.Bottom; y++)
                if (bitmap.GetPixel(x, y).Red < 100) dark++;
        return dark;
    }

    [Fact]
    public async Task ConvertPdfToImages_GivesOnePngPerPageOfTheDpiSizeShowingTheText()
    {
        var result = await TestFiles.Service<IPdfToImageService>().ConvertImageToPdfAsync(new JobOptions { FileBytes = ThreePages(), DpiX = 100, DpiY = 100 });

        Assert.Equal(3, result.Files.Count);
        // Pixels are points times dpi over 72, truncated: A4's 595 x 842 pt at 100 dpi gives 826 x
        // 1169.
        var expected = new[] { (595, 842), (612, 792), (420, 595) }.Select(s => ((int)(s.Item1 * 100 / 72), (int)(s.Item2 * 100 / 72)));
        var images = result.Files.Select(f => { Assert.Equal("image/png", f.Mime); return SKBitmap.Decode(f.Data); }).ToList();
        Assert.Equal(expected, images.Select(i => (i.Width, i.Height)));
        foreach (var image in images)
        {
            // The text stands in the bottom left band; the top half is blank.
            Assert.True(DarkPixels(image, new SKRectI(0, image.Height - 110, 300, image.Height)) > 2000);
            Assert.Equal(0, DarkPixels(image, new SKRectI(0, 0, image.Width, image.Height / 2)));
        }
    }

    [Fact]
    public async Task ConvertPdfToImages_StopsAtTheFirstPagePastTheEnd()
    {
        // Pages are 1-based: page 3 converts, page 4 does not exist and ends the run, so page 1 is
        // never reached.
        var options = new JobOptions { FileBytes = ThreePages(), PagesToConvert = [3, 4, 1], DpiX = 50, DpiY = 50 };

        var result = await TestFiles.Service<IPdfToImageService>().ConvertImageToPdfAsync(options);

        var only = Assert.Single(result.Files);
        // Page 3 is A5, 420 pt wide, which at 50 dpi truncates to 291 pixels.
        Assert.Equal((int)(420 * 50 / 72), SKBitmap.Decode(only.Data).Width);
        // The handler the conversion hooks to PdfiumViewer's static Resolve event is unhooked when it is done.
        Assert.Null(typeof(PdfiumViewer.PdfiumResolver).GetField("Resolve", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Static)!.GetValue(null));
    }
}
