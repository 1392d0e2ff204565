/*
 * Builds inputs for the tests and reads their results back. It makes PDFs of plain Helvetica text
 * and solid-colour PNGs, and reads PDFs as pages or page texts through PdfPig. It also resolves
 * services from a container whose PDF services are given a new temporary directory.
 */
using Microsoft.Extensions.DependencyInjection;
using obletec.Pdf.Extensions;
using SkiaSharp;
using UglyToad.PdfPig.Content;
using UglyToad.PdfPig.Fonts.Standard14Fonts;
using UglyToad.PdfPig.Writer;
using PigDocument = UglyToad.PdfPig.PdfDocument;

namespace obletec.Pdf.Tests;

/// <summary>Makes the PDFs and images the tests work on, and reads results back.</summary>
internal static class TestFiles
{
    public static T Service<T>() where T : notnull
    {
        // Each call builds its own container and its own temporary subdirectory, so services
        // resolved by separate calls share no state. Neither the provider nor the scope is
        // disposed.
        var provider = new ServiceCollection().AddLogging().AddPdfServices(Directory.CreateTempSubdirectory().FullName).BuildServiceProvider();
        return provider.CreateScope().ServiceProvider.GetRequiredService<T>();
    }

    /// <summary>A PDF with one page per text, the text in standard Helvetica (not embedded).</summary>
    public static byte[] Pdf(PageSize size, params string[] pageTexts)
    {
        var builder = new PdfDocumentBuilder();
        var font = builder.AddStandard14Font(Standard14Font.Helvetica);
        foreach (var text in pageTexts)
        {
            // Each string is placed at (50, 400) in 12 pt on its own page, so page n holds exactly
            // pageTexts[n].
            builder.AddPage(size).AddText(text, 12, new UglyToad.PdfPig.Core.PdfPoint(50, 400), font);
        }
        return builder.Build();
    }

    public static byte[] Pdf(params string[] pageTexts) => Pdf(PageSize.A4, pageTexts);

    public static byte[] Png(int width, int height, SKColor color)
    {
        using var bitmap = new SKBitmap(width, height);
        bitmap.Erase(color);
        return bitmap.Encode(SKEncodedImageFormat.Png, 100).ToArray();
    }

    public static List<Page> Pages(byte[] pdf)
    {
        using var document = PigDocument.Open(pdf);
        return document.GetPages().ToList();
    }

    public static string[] Texts(byte[] pdf) => Pages(pdf).Select(p => p.Text).ToArray();
}
