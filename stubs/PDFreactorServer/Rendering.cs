// Stand-in for the PDFreactor web service: the text of an HTML document laid out on pages, as a PDF (with the document
// information the configuration gives) or as PNG images.
using System.Globalization;
using System.Net;
using System.Text.RegularExpressions;
using SkiaSharp;
using UglyToad.PdfPig.Fonts.Standard14Fonts;
using UglyToad.PdfPig.Writer;

namespace PDFreactorServer;

internal sealed class Rendering
{
    internal const double A4Width = 595;
    internal const double A4Height = 842;
    private const double _Margin = 36;
    private const double _FontSize = 12;
    private const double _LineHeight = 14.4;

    private readonly IReadOnlyDictionary<string, string> _Information;
    private readonly double _Width;
    private readonly double _Height;

    public Rendering(string html, double width, double height, IReadOnlyDictionary<string, string> information = null)
    {
        _Information = information ?? new Dictionary<string, string>();
        (_Width, _Height) = (width, height);
        // Only the text is laid out here; tags, styles and scripts are dropped and no CSS is
        // applied, unlike PDFreactor, which renders the HTML with its CSS layout.
        var lines = Text(html ?? "").SelectMany(Wrap).ToList();
        var perPage = Math.Max(1, (int)((height - 2 * _Margin) / _LineHeight));
        Pages = lines.Chunk(perPage).ToList();
        Error = Pages.Count == 0 ? "The document is empty: there is nothing to render." : null;
    }

    public IReadOnlyList<string[]> Pages { get; }
    public string Error { get; }

    /// <summary>A CSS length (px, pt, mm, cm, in; px when no unit is given) in points.</summary>
    internal static double Points(string length)
    {
        var match = Regex.Match(length ?? "", @"^\s*([\d.]+)\s*(px|pt|mm|cm|in)?\s*$");
        var value = double.Parse(match.Groups[1].Value, CultureInfo.InvariantCulture);
        return value * match.Groups[2].Value switch { "pt" => 1, "mm" => 72 / 25.4, "cm" => 72 / 2.54, "in" => 72, _ => 0.75 };
    }

    /// <summary>The text of the body: no head, scripts or styles; blocks and line breaks start new lines.</summary>
    private static IEnumerable<string> Text(string html)
    {
        var text = Regex.Replace(html, @"<(head|script|style)\b.*?</\1\s*>", "", RegexOptions.Singleline | RegexOptions.IgnoreCase);
        text = Regex.Replace(text, @"<(br|/?(p|div|h[1-6]|li|tr|table|ul|ol|section|article|header|footer|body))\b[^>]*>", "\n", RegexOptions.IgnoreCase);
        text = WebUtility.HtmlDecode(Regex.Replace(text, "<[^>]*>", ""));
        // Any character above U+00FF becomes '?' here, unlike PDFreactor, which draws Unicode text
        // with its fonts.
        return text.Split('\n').Select(l => Regex.Replace(l, @"\s+", " ").Trim()).Where(l => l.Length > 0)
            .Select(l => new string([.. l.Select(c => c <= '\u00FF' ? c : '?')]));
    }

    private IEnumerable<string> Wrap(string line)
    {
        var perLine = Math.Max(1, (int)((_Width - 2 * _Margin) / (_FontSize * 0.55)));
        for (var start = 0; start < line.Length; start += perLine)
        {
            yield return line.Substring(start, Math.Min(perLine, line.Length - start));
        }
    }

    private double LineY(int index) => _Height - _Margin - _FontSize - index * _LineHeight;

    public byte[] Pdf()
    {
        var builder = new PdfDocumentBuilder();
        builder.DocumentInformation.Title = _Information.GetValueOrDefault("title");
        builder.DocumentInformation.Author = _Information.GetValueOrDefault("author");
        builder.DocumentInformation.Subject = _Information.GetValueOrDefault("subject");
        builder.DocumentInformation.Keywords = _Information.GetValueOrDefault("keywords");
        builder.DocumentInformation.Creator = _Information.GetValueOrDefault("creator");
        var font = builder.AddStandard14Font(Standard14Font.Helvetica);
        foreach (var page in Pages)
        {
            var pageBuilder = builder.AddPage(_Width, _Height);
            for (var i = 0; i < page.Length; i++)
            {
                pageBuilder.AddText(page[i], _FontSize, new UglyToad.PdfPig.Core.PdfPoint(_Margin, LineY(i)), font);
            }
        }
        return builder.Build();
    }

    /// <summary>Each page as a PNG image, a point to a pixel.</summary>
    public IEnumerable<byte[]> Pngs()
    {
        using var font = new SKFont(SKTypeface.Default, (float)_FontSize);
        using var paint = new SKPaint { Color = SKColors.Black, IsAntialias = true };
        foreach (var page in Pages)
        {
            using var bitmap = new SKBitmap((int)_Width, (int)_Height);
            using (var canvas = new SKCanvas(bitmap))
            {
                canvas.Clear(SKColors.White);
                for (var i = 0; i < page.Length; i++)
                {
                    canvas.DrawText(page[i], (float)_Margin, (float)(_Height - LineY(i)), SKTextAlign.Left, font, paint);
                }
            }
            yield return bitmap.Encode(SKEncodedImageFormat.Png, 100).ToArray();
        }
    }
}
