// Stand-in for Syncfusion.Pdf: the document's XMP metadata (basic and PDF schema, PDF/A identification, ZUGFeRD /
// Factur-X), written over the packet PDFsharp makes on its own.
using System.Text;
using System.Text.RegularExpressions;
using System.Xml.Linq;

namespace Syncfusion.Pdf
{
    internal static class Metadata
    {
        private static readonly XNamespace _X = "adobe:ns:meta/";
        private static readonly XNamespace _Rdf = "http://www.w3.org/1999/02/22-rdf-syntax-ns#";
        private static readonly XNamespace _Xmp = "http://ns.adobe.com/xap/1.0/";
        private static readonly XNamespace _Pdf = "http://ns.adobe.com/pdf/1.3/";
        private static readonly XNamespace _Dc = "http://purl.org/dc/elements/1.1/";
        private static readonly XNamespace _PdfAId = "http://www.aiim.org/pdfa/ns/id/";

        internal static string CreateXmp(PdfDocumentBase document)
        {
            var info = document.Document.Info;
            var created = info.CreationDate == DateTime.MinValue ? DateTime.Now : info.CreationDate;
            var modified = info.ModificationDate == DateTime.MinValue ? created : info.ModificationDate;
            var metadataDate = document.DocumentInformation.XmpMetadata.BasicSchema.MetadataDate;

            var description = new XElement(_Rdf + "Description", new XAttribute(_Rdf + "about", ""),
                new XAttribute(XNamespace.Xmlns + "xmp", _Xmp), new XAttribute(XNamespace.Xmlns + "pdf", _Pdf),
                new XAttribute(XNamespace.Xmlns + "dc", _Dc),
                new XElement(_Pdf + "Producer", info.Producer),
                new XElement(_Xmp + "CreatorTool", info.Creator),
                new XElement(_Xmp + "CreateDate", created.ToString("yyyy-MM-ddTHH:mm:sszzz")),
                new XElement(_Xmp + "ModifyDate", modified.ToString("yyyy-MM-ddTHH:mm:sszzz")),
                new XElement(_Xmp + "MetadataDate", (metadataDate == default ? modified : metadataDate).ToString("yyyy-MM-ddTHH:mm:sszzz")),
                new XElement(_Dc + "title", new XElement(_Rdf + "Alt",
                    new XElement(_Rdf + "li", new XAttribute(XNamespace.Xml + "lang", "x-default"), info.Title))));

            if (document.Conformance == PdfConformanceLevel.Pdf_A3B)
            {
                description.Add(new XAttribute(XNamespace.Xmlns + "pdfaid", _PdfAId),
                    new XElement(_PdfAId + "part", "3"), new XElement(_PdfAId + "conformance", "B"));
            }

            if (document is PdfDocument { ZugferdConformanceLevel: not ZugferdConformanceLevel.None } invoice)
            {
                var (ns, fileName, version) = invoice.ZugferdVersion switch
                {
                    ZugferdVersion.ZugferdVersion1_0 => ("urn:ferd:pdfa:CrossIndustryDocument:invoice:1p0#", "ZUGFeRD-invoice.xml", "1.0"),
                    ZugferdVersion.ZugferdVersion2_0 => ("urn:zugferd:pdfa:CrossIndustryDocument:invoice:2p0#", "zugferd-invoice.xml", "2p0"),
                    _ => ("urn:factur-x:pdfa:CrossIndustryDocument:invoice:1p0#", "factur-x.xml", "1.0"),
                };
                XNamespace fx = ns;
                var level = invoice.ZugferdConformanceLevel switch
                {
                    ZugferdConformanceLevel.EN16931 => "EN 16931",
                    ZugferdConformanceLevel.BasicWL => "BASIC WL",
                    var other => other.ToString().ToUpperInvariant(),
                };
                description.Add(new XAttribute(XNamespace.Xmlns + "fx", fx),
                    new XElement(fx + "DocumentType", "INVOICE"),
                    new XElement(fx + "DocumentFileName", invoice.Attachments.FirstOrDefault()?.FileName ?? fileName),
                    new XElement(fx + "Version", version),
                    new XElement(fx + "ConformanceLevel", level));
            }

            var xmpmeta = new XElement(_X + "xmpmeta", new XAttribute(XNamespace.Xmlns + "x", _X),
                new XElement(_Rdf + "RDF", new XAttribute(XNamespace.Xmlns + "rdf", _Rdf), description));
            return "<?xpacket begin=\"\uFEFF\" id=\"W5M0MpCehiHzreSzNTczkc9d\"?>\n" + xmpmeta + "\n";
        }

        /// <summary>A PDF/A document's output intent: sRGB, with the ICC profile that PDFsharp ships.</summary>
        internal static void AddOutputIntent(PdfDocumentBase document)
        {
            var catalog = document.Document.Internals.Catalog;
            if (document.Conformance == PdfConformanceLevel.None || catalog.Elements.ContainsKey("/OutputIntents"))
            {
                return;
            }

            using var icc = typeof(PdfSharp.Pdf.PdfDocument).Assembly.GetManifestResourceStream("PdfSharp.Resources.sRGB2014.icc")!;
            using var profileData = new MemoryStream();
            icc.CopyTo(profileData);
            var profile = new PdfSharp.Pdf.PdfDictionary(document.Document);
            profile.CreateStream(profileData.ToArray());
            profile.Elements.SetInteger("/N", 3);
            profile.Stream.Zip();
            document.Document.Internals.AddObject(profile);

            var intent = new PdfSharp.Pdf.PdfDictionary(document.Document);
            intent.Elements.SetName("/Type", "/OutputIntent");
            intent.Elements.SetName("/S", "/GTS_PDFA1");
            intent.Elements.SetString("/OutputConditionIdentifier", "sRGB");
            intent.Elements.SetReference("/DestOutputProfile", profile);
            catalog.Elements["/OutputIntents"] = new PdfSharp.Pdf.PdfArray(document.Document, intent);
        }

        /// <summary>PDF/A-3B when the document's XMP identifies it so.</summary>
        internal static PdfConformanceLevel ReadConformance(PdfSharp.Pdf.PdfDocument document)
        {
            var xmp = document.Internals.Catalog.Elements.GetDictionary("/Metadata")?.Stream?.UnfilteredValue;
            var text = xmp == null ? "" : Encoding.UTF8.GetString(xmp);
            var part = Regex.Match(text, @"pdfaid:part(?:>|=[""'])\s*(\d)").Groups[1].Value;
            var conformance = Regex.Match(text, @"pdfaid:conformance(?:>|=[""'])\s*([A-Za-z])").Groups[1].Value;
            return part == "3" && conformance.Equals("B", StringComparison.OrdinalIgnoreCase) ? PdfConformanceLevel.Pdf_A3B : PdfConformanceLevel.None;
        }
    }
}
