// Shared by the Syncfusion and the Docotic stand-in (linked into both): saving a PDFsharp document as the unlicensed
// libraries do, with one line of notice on its first page, and without what PDFsharp writes there on its own.
using System.Text;
using System.Text.RegularExpressions;
using PdfSharp.Drawing;
using PdfSharp.Fonts;
using PdfSharp.Pdf;

namespace StandIn;

internal static class UnlicensedSave
{
    internal const string NoticeText = "Made without a licence (PDF library stand-in).";

    static UnlicensedSave()
    {
        GlobalFontSettings.FontResolver ??= new StandInFontResolver();
    }

    /// <summary>Saves the document with the notice; <paramref name="xmp"/> replaces PDFsharp's XMP packet, none drops it.</summary>
    internal static void Save(PdfDocument document, Stream stream, string xmp)
    {
        AddNotice(document);
        var info = document.Info.Elements;
        using var output = new SavedDocumentStream(xmp, info.ContainsKey("/Creator"), info.ContainsKey("/Producer"));
        if (string.IsNullOrEmpty(document.Info.Keywords))
        {
            document.Info.Keywords = new string(' ', SavedDocumentStream.XmpRoom);
        }
        document.Save(output, false);
        output.Patch();
        output.WriteTo(stream);
    }

    private static void AddNotice(PdfDocument document)
    {
        // A page that came from a document the stand-ins saved already shows the notice.
        if (document.PageCount == 0 || ContentText.ShownStrings(ContentText.PageContent(document.Pages[0])).Any(s => Encoding.Latin1.GetString(s.Codes) == NoticeText))
        {
            return;
        }

        var firstPage = document.Pages[0];
        var singleContent = firstPage.Contents.Elements.Count <= 1;
        using (var gfx = XGraphics.FromPdfPage(firstPage, XGraphicsPdfPageOptions.Append))
        {
            gfx.DrawString(NoticeText, new XFont(StandInFontResolver.FamilyName, 6), XBrushes.Red, 2, 8);
        }
        if (singleContent)
        {
            MergeContent(firstPage);
        }
    }

    /// <summary>Makes one content stream of the page's content streams.</summary>
    internal static void MergeContent(PdfPage page) =>
        page.Contents.ReplaceContent(PdfSharp.Pdf.Content.ContentReader.ReadContent(page.Contents.CreateSingleContent().Stream.UnfilteredValue));
}

/// <summary>Resolves every font the stand-ins draw with to a TrueType font of this machine (DejaVu Sans where present).</summary>
internal sealed class StandInFontResolver : IFontResolver
{
    internal const string FamilyName = "StandInSans";
    private static readonly Lazy<byte[]> _Font = new(() => File.ReadAllBytes(
        Directory.EnumerateFiles("/usr/share/fonts", "*.ttf", SearchOption.AllDirectories)
            .OrderBy(f => Path.GetFileName(f) != "DejaVuSans.ttf").FirstOrDefault()
        ?? throw new FileNotFoundException("No TrueType font under /usr/share/fonts (install fonts-dejavu-core).")));

    public FontResolverInfo ResolveTypeface(string familyName, bool bold, bool italic) => new(FamilyName);

    public byte[] GetFont(string faceName) => _Font.Value;
}

/// <summary>
/// The stream PDFsharp saves into. Before anything reads it back (the signature handler) and before it is handed on,
/// it takes back what PDFsharp writes on its own: the creator and producer it adds or prefixes with its name, the
/// keywords placeholder that made room in its XMP packet, and the packet itself, which the stand-in's replaces (or,
/// with none, the catalog's reference to it is dropped). Every rewrite keeps the length, so offsets stay right.
/// Nothing is rewritten in an encrypted document.
/// </summary>
internal sealed class SavedDocumentStream(string xmp, bool hadCreator, bool hadProducer) : MemoryStream
{
    internal const int XmpRoom = 2048;
    private const string _PdfSharpString = @"\(PDFsharp(?:[^()\\]|\\.|\([^()]*\))*\)";
    private bool _Patched;

    public override int Read(byte[] buffer, int offset, int count)
    {
        Patch();
        return base.Read(buffer, offset, count);
    }

    public override int Read(Span<byte> buffer)
    {
        Patch();
        return base.Read(buffer);
    }

    internal void Patch()
    {
        if (_Patched)
        {
            return;
        }
        _Patched = true;

        var data = GetBuffer();
        var text = Encoding.Latin1.GetString(data, 0, (int)Length);

        var producer = Regex.Match(text, hadProducer ? @"/Producer\(PDFsharp [^()]*\\\(Original: (.*?)\\\)\)" : "/Producer" + _PdfSharpString);
        if (producer.Success)
        {
            Overwrite(data, producer, hadProducer ? "/Producer(" + producer.Groups[1].Value + ")" : "");
        }

        var creator = hadCreator ? Match.Empty : Regex.Match(text, "/Creator" + _PdfSharpString);
        if (creator.Success)
        {
            Overwrite(data, creator, "");
        }

        var placeholder = Regex.Match(text, "/Keywords\\( {" + XmpRoom + "}\\)");
        if (placeholder.Success)
        {
            Overwrite(data, placeholder, "");
        }

        var packet = Regex.Match(text, @"<\?xpacket begin=.*?(?=<\?xpacket end=)", RegexOptions.Singleline);
        var replacement = xmp == null ? null : Encoding.UTF8.GetBytes(xmp);
        if (replacement == null)
        {
            var catalog = text.IndexOf("/Type/Catalog", StringComparison.Ordinal);
            var reference = catalog < 0 ? Match.Empty : new Regex(@"/Metadata \d+ \d+ R").Match(text, catalog);
            if (reference.Success)
            {
                Overwrite(data, reference, "");
            }
        }
        else if (packet.Success && replacement.Length <= packet.Length)
        {
            Overwrite(data, packet, replacement);
        }
    }

    private static void Overwrite(byte[] data, Match match, string replacement) => Overwrite(data, match, Encoding.Latin1.GetBytes(replacement));

    private static void Overwrite(byte[] data, Match match, byte[] replacement)
    {
        replacement.CopyTo(data, match.Index);
        Array.Fill(data, (byte)' ', match.Index + replacement.Length, match.Length - replacement.Length);
    }
}
