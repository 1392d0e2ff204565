// Shared by the Syncfusion and the Docotic stand-in (linked into both): saving a PDFsharp document as the unlicensed
// libraries do, with one line of notice on its first page, and without what PDFsharp writes there on its own.
using System.Text;
using System.Text.RegularExpressions;
using System.Xml;
using System.Xml.Linq;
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

    /// <summary>
    /// Saves the document with the notice; <paramref name="xmp"/>, the document's own packet, replaces PDFsharp's, none
    /// drops it. Blanks added to the keywords make PDFsharp's packet at least as long as the document's own.
    /// </summary>
    internal static void Save(PdfDocument document, Stream stream, string xmp)
    {
        AddNotice(document);
        var info = document.Info.Elements;
        var room = xmp == null || document.SecuritySettings.IsEncrypted ? 0 : Encoding.UTF8.GetByteCount(xmp);
        using var output = new SavedDocumentStream(xmp, room, info.ContainsKey("/Creator"), info.ContainsKey("/Producer"));
        if (room > 0)
        {
            document.Info.Keywords += new string(' ', room);
        }
        document.Internals.Catalog.Elements.Remove("/Metadata"); // PDFsharp writes its own; the old one is dropped.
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

/// <summary>
/// A document's own XMP packet: the properties a stand-in sets take the place of the packet's ones of the same name,
/// every other property (PDF/A identification, Factur-X, …) stays.
/// </summary>
internal static class XmpPacket
{
    internal const string DateFormat = "yyyy-MM-ddTHH:mm:sszzz";
    internal static readonly XNamespace Rdf = "http://www.w3.org/1999/02/22-rdf-syntax-ns#";
    internal static readonly XNamespace Xmp = "http://ns.adobe.com/xap/1.0/";
    private static readonly XNamespace _X = "adobe:ns:meta/";
    private static readonly XNamespace _Pdf = "http://ns.adobe.com/pdf/1.3/";
    private static readonly XNamespace _Dc = "http://purl.org/dc/elements/1.1/";

    /// <summary>The packet in the document's catalog, if any.</summary>
    internal static string Read(PdfDocument document)
    {
        var xmp = document.Internals.Catalog.Elements.GetDictionary("/Metadata")?.Stream?.UnfilteredValue;
        return xmp == null ? null : Encoding.UTF8.GetString(xmp);
    }

    /// <summary>The document information's producer, creator, dates and title as XMP properties.</summary>
    internal static XElement InfoDescription(PdfDocumentInformation info)
    {
        var description = Description(("pdf", _Pdf), ("xmp", Xmp), ("dc", _Dc));
        var elements = info.Elements;
        if (elements.ContainsKey("/Producer")) description.Add(new XElement(_Pdf + "Producer", info.Producer));
        if (elements.ContainsKey("/Creator")) description.Add(new XElement(Xmp + "CreatorTool", info.Creator));
        if (elements.ContainsKey("/CreationDate")) description.Add(new XElement(Xmp + "CreateDate", info.CreationDate.ToString(DateFormat)));
        if (elements.ContainsKey("/ModDate")) description.Add(new XElement(Xmp + "ModifyDate", info.ModificationDate.ToString(DateFormat)));
        if (elements.ContainsKey("/Title"))
        {
            description.Add(new XElement(_Dc + "title", new XElement(Rdf + "Alt",
                new XElement(Rdf + "li", new XAttribute(XNamespace.Xml + "lang", "x-default"), info.Title))));
        }
        return description;
    }

    /// <summary>An empty rdf:Description about the document, declaring the given prefixes.</summary>
    internal static XElement Description(params (string Prefix, XNamespace Namespace)[] prefixes) =>
        new(Rdf + "Description", new XAttribute(Rdf + "about", ""), prefixes.Select(p => new XAttribute(XNamespace.Xmlns + p.Prefix, p.Namespace)));

    /// <summary>The packet with the descriptions' properties in place of its own ones of the same name; a new packet without one.</summary>
    internal static string Merge(string packet, params XElement[] descriptions)
    {
        var root = Parse(packet) ?? new XElement(_X + "xmpmeta", new XAttribute(XNamespace.Xmlns + "x", _X),
            new XElement(Rdf + "RDF", new XAttribute(XNamespace.Xmlns + "rdf", Rdf)));
        var rdf = root.DescendantsAndSelf(Rdf + "RDF").First();
        foreach (var description in descriptions.Where(d => d.HasElements))
        {
            var names = description.Elements().Select(e => e.Name).ToHashSet();
            foreach (var own in rdf.Elements(Rdf + "Description").ToList())
            {
                own.Elements().Where(e => names.Contains(e.Name)).Remove();
                own.Attributes().Where(a => names.Contains(a.Name)).Remove();
                if (!own.HasElements && own.Attributes().All(a => a.IsNamespaceDeclaration || a.Name == Rdf + "about"))
                {
                    own.Remove();
                }
            }
            rdf.Add(description);
        }
        foreach (var description in rdf.Elements(Rdf + "Description"))
        {
            var used = description.DescendantsAndSelf().SelectMany(e => e.Attributes().Select(a => a.Name.Namespace).Append(e.Name.Namespace)).ToHashSet();
            description.Attributes().Where(a => a.IsNamespaceDeclaration && !used.Contains(a.Value)).Remove();
        }
        return "<?xpacket begin=\"\uFEFF\" id=\"W5M0MpCehiHzreSzNTczkc9d\"?>\n" + root + "\n";
    }

    private static XElement Parse(string packet)
    {
        try
        {
            var root = packet == null ? null : XElement.Parse(Regex.Replace(packet, @"<\?xpacket[^>]*\?>", "").Trim('\uFEFF', '\0', ' ', '\t', '\r', '\n'));
            return root?.DescendantsAndSelf(Rdf + "RDF").Any() == true ? root : null;
        }
        catch (XmlException)
        {
            return null; // A packet that is no XML is not kept.
        }
    }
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
/// blanks added to the keywords to make room in its XMP packet, and the packet itself, which the stand-in's replaces
/// (or, with none, the catalog's reference to it is dropped). Every rewrite keeps the length, so offsets stay right.
/// Nothing is rewritten in an encrypted document.
/// </summary>
internal sealed class SavedDocumentStream(string xmp, int room, bool hadCreator, bool hadProducer) : MemoryStream
{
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

        // The keywords as PDFsharp writes them: a literal string, or UTF-16 in hex.
        var keywords = room == 0 ? Match.Empty : Regex.Match(text, @"/Keywords(?:\(((?:[^()\\]|\\.)*?) {" + room + @"}\)|<(FEFF(?:[0-9A-F]{4})*?)(?:0020){" + room + "}>)");
        if (keywords.Success)
        {
            var (literal, hex) = (keywords.Groups[1], keywords.Groups[2]);
            Overwrite(data, keywords, hex.Success ? "/Keywords<" + hex.Value + ">" : literal.Length > 0 ? "/Keywords(" + literal.Value + ")" : "");
        }

        var packet = Regex.Match(text, @"<\?xpacket begin=(?:(?!<\?xpacket end=).)*? {" + room + @"}</pdf:Keywords>.*?<\?xpacket end=[^>]*\?>", RegexOptions.Singleline);
        // The blanks that make up the length stand after the packet's end.
        var replacement = xmp == null ? null : Encoding.UTF8.GetBytes(xmp + "<?xpacket end=\"w\"?>");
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
