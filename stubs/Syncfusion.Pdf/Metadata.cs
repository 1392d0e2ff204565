// Stand-in for Syncfusion.Pdf: the document's XMP metadata (its own packet, with the basic and PDF schema, PDF/A
// identification, ZUGFeRD / Factur-X set on it), written over the packet PDFsharp makes on its own.
using System.Text.RegularExpressions;
using System.Xml.Linq;

namespace Syncfusion.Pdf
{
    internal static class Metadata
    {
        private static readonly XNamespace _PdfAId = "http://www.aiim.org/pdfa/ns/id/";

        /// <summary>The packet the document was loaded with, with the document information, PDF/A and ZUGFeRD set on it.</summary>
        internal static string CreateXmp(PdfDocumentBase document)
        {
            var info = document.Document.Info;
            var metadataDate = document.DocumentInformation.XmpMetadata.BasicSchema.MetadataDate;
            metadataDate = metadataDate == default ? info.ModificationDate : metadataDate;
            var description = StandIn.XmpPacket.Description(("xmp", StandIn.XmpPacket.Xmp));
            if (metadataDate != default)
            {
                description.Add(new XElement(StandIn.XmpPacket.Xmp + "MetadataDate", metadataDate.ToString(StandIn.XmpPacket.DateFormat)));
            }

            // Only PDF/A-3B gets pdfaid entries here, unlike Syncfusion, which identifies each
            // PDF/A level it supports.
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

            return StandIn.XmpPacket.Merge(document.LoadedXmp, StandIn.XmpPacket.InfoDescription(info), description);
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
        internal static PdfConformanceLevel ReadConformance(string xmp)
        {
            var text = xmp ?? "";
            var part = Regex.Match(text, @"pdfaid:part(?:>|=[""'])\s*(\d)").Groups[1].Value;
            var conformance = Regex.Match(text, @"pdfaid:conformance(?:>|=[""'])\s*([A-Za-z])").Groups[1].Value;
            // Any other part or conformance reads as None here, unlike Syncfusion, which
            // recognizes its other PDF/A levels too.
            return part == "3" && conformance.Equals("B", StringComparison.OrdinalIgnoreCase) ? PdfConformanceLevel.Pdf_A3B : PdfConformanceLevel.None;
        }
    }
}
