// Stand-in for the PDFreactor web service: the SOAP (rpc/encoded) calls of the PDFreactor 7 client: render from
// content, URL or bytes, as a PDF or (AsArray) as one PNG per page; of the configuration it reads the document
// information (title, author, subject, keywords, creator).
using System.Text;
using System.Xml.Linq;

namespace PDFreactorServer;

internal static class Soap
{
    private static readonly XNamespace _Envelope = "http://schemas.xmlsoap.org/soap/envelope/";
    private static readonly XNamespace _Encoding = "http://schemas.xmlsoap.org/soap/encoding/";
    private static readonly XNamespace _Xsi = "http://www.w3.org/2001/XMLSchema-instance";
    private static readonly XNamespace _Xsd = "http://www.w3.org/2001/XMLSchema";
    private static readonly XNamespace _Service = "http://webservice.pdfreactor.velrilin.com/";
    private static readonly XNamespace _Types = "http://soapinterop.org/xsd";

    internal static async Task<IResult> HandleAsync(HttpRequest request)
    {
        var body = (await XDocument.LoadAsync(request.Body, LoadOptions.None, request.HttpContext.RequestAborted)).Root!.Element(_Envelope + "Body")!;
        var call = body.Elements().First();
        var method = call.Name.LocalName;
        var input = Resolve(body, call.Element("in0"));

        string html;
        if (method.StartsWith("renderDocumentFromByteArray", StringComparison.Ordinal))
        {
            html = Encoding.UTF8.GetString(Convert.FromBase64String(input?.Value ?? ""));
        }
        else if (method.StartsWith("renderDocumentFromURL", StringComparison.Ordinal))
        {
            html = await LoadAsync(new Uri(input!.Value));
        }
        else if (method.StartsWith("renderDocumentFromContent", StringComparison.Ordinal))
        {
            html = input?.Value;
        }
        else
        {
            return Results.Text(Envelope(method, new XElement(method + "Return", new XAttribute(_Xsi + "type", "xsd:string"), "PDFreactor stand-in 7.0")), "text/xml; charset=utf-8");
        }

        var configuration = Resolve(body, call.Element("in1"));
        // Only these document information entries are read from the configuration, and every other
        // setting is ignored, unlike PDFreactor, which applies its configuration to the rendering.
        var information = new[] { "title", "author", "subject", "keywords", "creator" }
            .Select(key => (key, value: configuration?.Element(key))).Where(e => e.value != null && (string)e.value.Attribute(_Xsi + "nil") != "true")
            .ToDictionary(e => e.key, e => e.value.Value);
        var document = new Rendering(html, Rendering.A4Width, Rendering.A4Height, information);
        var asArray = method.EndsWith("AsArray", StringComparison.Ordinal);
        var pngs = asArray && document.Error == null ? document.Pngs().ToList() : [];
        var result = new XElement(method + "Return", new XAttribute(_Xsi + "type", "q1:PDFreactorWebserviceResult"),
            Value("PDF", "base64Binary", asArray || document.Error != null ? null : Convert.ToBase64String(document.Pdf())),
            Value("error", "string", document.Error),
            Value("exceedingContents", "string", null),
            Value("log", "string", document.Error ?? $"Rendered {document.Pages.Count} page(s)."),
            Value("numberOfPages", "int", document.Pages.Count.ToString()),
            Value("numberOfPagesPDF", "int", document.Pages.Count.ToString()),
            asArray && document.Error == null
                ? new XElement("outputArray", new XAttribute(_Xsi + "type", "soapenc:Array"), new XAttribute(_Encoding + "arrayType", $"q1:ByteArrayWrapper[{pngs.Count}]"),
                    pngs.Select(png => new XElement("Item", new XAttribute(_Xsi + "type", "q1:ByteArrayWrapper"), Value("byteArray", "base64Binary", Convert.ToBase64String(png)))))
                : Value("outputArray", "string", null));
        return Results.Text(Envelope(method, result), "text/xml; charset=utf-8");
    }

    /// <summary>A value given inline, or by reference (href="#id") to a multi-reference element of the body.</summary>
    private static XElement Resolve(XElement body, XElement value) =>
        value?.Attribute("href") is { } href ? body.Elements().First(e => (string)e.Attribute("id") == href.Value.TrimStart('#')) : value;

    private static async Task<string> LoadAsync(Uri url)
    {
        if (url.IsFile)
        {
            return await File.ReadAllTextAsync(url.LocalPath);
        }
        using var client = new HttpClient();
        return await client.GetStringAsync(url);
    }

    private static XElement Value(string name, string type, string value) => value == null
        ? new XElement(name, new XAttribute(_Xsi + "nil", "true"))
        : new XElement(name, new XAttribute(_Xsi + "type", "xsd:" + type), value);

    private static string Envelope(string method, XElement result)
    {
        var envelope = new XElement(_Envelope + "Envelope",
            new XAttribute(XNamespace.Xmlns + "soap", _Envelope), new XAttribute(XNamespace.Xmlns + "soapenc", _Encoding),
            new XAttribute(XNamespace.Xmlns + "xsi", _Xsi), new XAttribute(XNamespace.Xmlns + "xsd", _Xsd),
            new XAttribute(XNamespace.Xmlns + "tns", _Service), new XAttribute(XNamespace.Xmlns + "q1", _Types),
            new XElement(_Envelope + "Body", new XAttribute(_Envelope + "encodingStyle", _Encoding.NamespaceName),
                new XElement(_Service + (method + "Response"), result)));
        return new XDeclaration("1.0", "utf-8", null) + envelope.ToString(SaveOptions.DisableFormatting);
    }
}
