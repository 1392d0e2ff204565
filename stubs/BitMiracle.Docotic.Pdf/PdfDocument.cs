// Stand-in for BitMiracle.Docotic.Pdf: only the members this project calls, on PDFsharp.
using System.Security.Cryptography;
using System.Text;
using System.Text.RegularExpressions;
using PdfSharp.Pdf;
using PdfSharp.Pdf.Advanced;
using PdfSharp.Pdf.IO;
using SharpDocument = PdfSharp.Pdf.PdfDocument;
using SharpPage = PdfSharp.Pdf.PdfPage;

namespace BitMiracle.Docotic
{
    public static class LicenseManager
    {
        /// <summary>The stand-in accepts no key: documents stay unlicensed and carry the notice.</summary>
        public static void AddLicenseData(string licenseKey, string licensee)
        {
        }
    }
}

namespace BitMiracle.Docotic.Pdf
{
    public sealed class PdfDocument : IDisposable
    {
        private static readonly string[] _ResourceCategories = ["/XObject", "/Font", "/ExtGState", "/ColorSpace", "/Pattern", "/Shading", "/Properties"];
        private readonly SharpDocument _Document;

        public PdfDocument(byte[] bytes)
        {
            _Document = PdfReader.Open(new MemoryStream(bytes), PdfDocumentOpenMode.Modify);
            Metadata = new PdfMetadata(_Document);
            Info = new PdfInfo(_Document);
            Pages = _Document.Pages.Cast<SharpPage>().Select(p => new PdfPage(p)).ToList();
        }

        public PdfMetadata Metadata { get; }
        public PdfInfo Info { get; }
        /// <summary>
        /// This is a read-only list built once when the document is opened, unlike Docotic.Pdf,
        /// where pages can be added to and removed from a document.
        /// </summary>
        public IReadOnlyList<PdfPage> Pages { get; }

        private IEnumerable<PdfDictionary> Dictionaries => _Document.Internals.GetAllObjects().OfType<PdfDictionary>();

        /// <summary>
        /// Streams with the same dictionary and the same data become one object, round by round, since streams that
        /// refer to duplicates (an image to its soft mask) become the same only once those are one.
        /// </summary>
        public void ReplaceDuplicateObjects()
        {
            while (true)
            {
                var first = new Dictionary<string, PdfReference>();
                var duplicates = new Dictionary<PdfObjectID, PdfReference>();
                foreach (var stream in Dictionaries.Where(d => d.Stream != null && d.Reference != null))
                {
                    var key = string.Join("|", stream.Elements.Where(e => e.Key != "/Length").OrderBy(e => e.Key, StringComparer.Ordinal).Select(e => e.Key + "=" + e.Value))
                        + "|" + Convert.ToHexString(SHA256.HashData(stream.Stream.Value));
                    if (!first.TryAdd(key, stream.Reference))
                    {
                        duplicates[stream.Reference.ObjectID] = first[key];
                    }
                }

                if (duplicates.Count == 0)
                {
                    return;
                }
                foreach (var dictionary in Dictionaries.ToList())
                {
                    Redirect(dictionary, duplicates);
                }
                foreach (var id in duplicates.Keys)
                {
                    _Document.Internals.RemoveObject(_Document.Internals.GetObject(id));
                }
            }
        }

        private static void Redirect(PdfItem item, Dictionary<PdfObjectID, PdfReference> duplicates)
        {
            if (item is PdfDictionary dictionary)
            {
                foreach (var key in dictionary.Elements.Keys.ToList())
                {
                    if (Redirected(dictionary.Elements[key], duplicates) is { } target)
                    {
                        dictionary.Elements[key] = target;
                    }
                }
            }
            else if (item is PdfArray array)
            {
                for (var i = 0; i < array.Elements.Count; i++)
                {
                    if (Redirected(array.Elements[i], duplicates) is { } target)
                    {
                        array.Elements[i] = target;
                    }
                }
            }
        }

        /// <summary>The canonical object for a reference to a duplicate; nested dictionaries and arrays are redirected in place.</summary>
        private static PdfReference Redirected(PdfItem value, Dictionary<PdfObjectID, PdfReference> duplicates)
        {
            if (value is PdfReference reference)
            {
                return duplicates.GetValueOrDefault(reference.ObjectID);
            }
            Redirect(value, duplicates);
            return null;
        }

        /// <summary>Drops the logical structure: the structure tree, the mark info and the structure parents.</summary>
        public void RemoveStructureInformation()
        {
            _Document.Internals.Catalog.Elements.Remove("/StructTreeRoot");
            _Document.Internals.Catalog.Elements.Remove("/MarkInfo");
            foreach (var dictionary in Dictionaries)
            {
                dictionary.Elements.Remove("/StructParents");
                dictionary.Elements.Remove("/StructParent");
            }
        }

        /// <summary>Draws each form field's appearance into its page's content and removes the fields.</summary>
        public void FlattenControls()
        {
            foreach (var page in _Document.Pages)
            {
                var annotations = page.Elements.GetArray("/Annots");
                if (annotations == null)
                {
                    continue;
                }

                var content = new StringBuilder();
                for (var i = annotations.Elements.Count - 1; i >= 0; i--)
                {
                    var widget = annotations.Elements.GetDictionary(i);
                    if (widget?.Elements.GetName("/Subtype") != "/Widget")
                    {
                        continue;
                    }

                    annotations.Elements.RemoveAt(i);
                    var appearance = widget.Elements.GetDictionary("/AP")?.Elements.GetDictionary("/N");
                    if (appearance != null && appearance.Stream == null)
                    {
                        appearance = appearance.Elements.GetDictionary(widget.Elements.GetName("/AS"));
                    }
                    if (appearance?.Stream == null)
                    {
                        continue;
                    }

                    appearance.Elements.SetName("/Type", "/XObject");
                    appearance.Elements.SetName("/Subtype", "/Form");
                    var name = "/Flattened" + PdfInternals.GetObjectNumber(appearance);
                    var resources = page.Elements.GetDictionary("/Resources") ?? new PdfDictionary(_Document);
                    var xObjects = resources.Elements.GetDictionary("/XObject") ?? new PdfDictionary(_Document);
                    xObjects.Elements.SetReference(name, appearance);
                    resources.Elements["/XObject"] = xObjects;
                    page.Elements["/Resources"] = resources;

                    var rect = widget.Elements.GetRectangle("/Rect");
                    var box = appearance.Elements.GetRectangle("/BBox");
                    var (sx, sy) = (box.Width == 0 ? 1 : rect.Width / box.Width, box.Height == 0 ? 1 : rect.Height / box.Height);
                    content.Append(FormattableString.Invariant($"q {sx} 0 0 {sy} {rect.X1 - box.X1 * sx} {rect.Y1 - box.Y1 * sy} cm {name} Do Q\n"));
                }

                if (content.Length > 0)
                {
                    page.Contents.AppendContent().CreateStream(Encoding.ASCII.GetBytes(content.ToString()));
                }
            }
            _Document.Internals.Catalog.Elements.Remove("/AcroForm");
        }

        /// <summary>Removes the resources that no page content names.</summary>
        public void RemoveUnusedResources()
        {
            var used = new Dictionary<PdfDictionary, HashSet<string>>(ReferenceEqualityComparer.Instance);
            foreach (var page in _Document.Pages)
            {
                var resources = page.Elements.GetDictionary("/Resources");
                if (resources != null)
                {
                    var names = used.TryGetValue(resources, out var set) ? set : used[resources] = [];
                    names.UnionWith(ContentNames(page));
                }
            }

            foreach (var (resources, names) in used)
            {
                foreach (var category in _ResourceCategories.Select(c => resources.Elements.GetDictionary(c)).Where(c => c != null))
                {
                    foreach (var key in category.Elements.Keys.Where(k => !names.Contains(k)).ToList())
                    {
                        category.Elements.Remove(key);
                    }
                }
            }
        }

        private static IEnumerable<string> ContentNames(SharpPage page) =>
            Regex.Matches(Encoding.Latin1.GetString(StandIn.ContentText.PageContent(page)), @"/[^\s/\[\]()<>{}%]+").Select(m => m.Value);

        /// <summary>Blanks the outlines of the glyphs no text shows, in embedded TrueType fonts addressed by glyph id (Identity-H).</summary>
        public void RemoveUnusedFontGlyphs()
        {
            var usedGlyphs = new Dictionary<PdfDictionary, HashSet<int>>(ReferenceEqualityComparer.Instance);
            foreach (var page in _Document.Pages)
            {
                var fonts = page.Elements.GetDictionary("/Resources")?.Elements.GetDictionary("/Font");
                foreach (var (fontName, codes) in StandIn.ContentText.ShownStrings(StandIn.ContentText.PageContent(page)))
                {
                    var font = fonts?.Elements.GetDictionary(fontName);
                    if (font?.Elements.GetName("/Encoding") != "/Identity-H")
                    {
                        continue;
                    }
                    var glyphs = usedGlyphs.TryGetValue(font, out var set) ? set : usedGlyphs[font] = [0];
                    for (var i = 0; i + 1 < codes.Length; i += 2)
                    {
                        glyphs.Add(codes[i] << 8 | codes[i + 1]);
                    }
                }
            }

            foreach (var (font, glyphs) in usedGlyphs)
            {
                var descendant = font.Elements.GetArray("/DescendantFonts")?.Elements.GetDictionary(0);
                var fontFile = descendant?.Elements.GetDictionary("/FontDescriptor")?.Elements.GetDictionary("/FontFile2");
                if (fontFile?.Stream != null && descendant.Elements.GetName("/CIDToGIDMap") is "" or "/Identity")
                {
                    var subset = StandIn.TrueTypeGlyphs.KeepOnly(fontFile.Stream.UnfilteredValue, glyphs);
                    fontFile.Elements.Remove("/Filter");
                    fontFile.Elements.Remove("/DecodeParms");
                    fontFile.Stream.Value = subset;
                    fontFile.Elements.SetInteger("/Length1", subset.Length);
                }
            }
        }

        /// <summary>Drops the private data of the applications that made the document (PieceInfo).</summary>
        public void RemovePieceInfo()
        {
            foreach (var dictionary in Dictionaries.Append(_Document.Internals.Catalog))
            {
                dictionary.Elements.Remove("/PieceInfo");
            }
        }

        public void Save(Stream stream, PdfSaveOptions options)
        {
            if (options.Compression == PdfCompression.Flate)
            {
                _Document.Options.CompressContentStreams = true;
                _Document.Options.FlateEncodeMode = PdfFlateEncodeMode.BestCompression;
                // Page content is compressed as PDFsharp writes it; every other stream is compressed here.
                var contents = _Document.Pages.Cast<SharpPage>().SelectMany(p => p.Contents.Elements.OfType<PdfReference>()).Select(r => r.Value).ToHashSet();
                foreach (var dictionary in Dictionaries.Where(d => d.Stream != null && !d.Stream.IsFiltered() && !contents.Contains(d)))
                {
                    dictionary.Stream.Zip();
                }
            }
            if (options.WriteWithoutFormatting)
            {
                _Document.Options.Layout = PdfWriterLayout.Compact;
            }

            var info = _Document.Info;
            var (created, modified, creator, producer) = (info.CreationDate, info.ModificationDate, info.Creator, info.Producer);
            if (options.UpdateCreationDate) info.CreationDate = DateTime.Now;
            if (options.UpdateModifiedDate) info.ModificationDate = DateTime.Now;
            if (options.UpdateCreator) info.Creator = "BitMiracle.Docotic.Pdf stand-in";
            // Producer gets fixed text here, whereas Docotic.Pdf writes its own library name.
            if (options.UpdateProducer) info.Elements.SetString("/Producer", "BitMiracle.Docotic.Pdf stand-in");

            // PDFsharp drops the objects nothing reaches whenever it saves (RemoveUnusedObjects, OptimizeIndirectObjects).
            using var saved = new MemoryStream();
            var packet = Metadata.Packet;
            StandIn.UnlicensedSave.Save(_Document, saved, packet == null ? null : StandIn.XmpPacket.Merge(packet, StandIn.XmpPacket.InfoDescription(info)));
            var bytes = saved.ToArray();
            if (options.UseObjectStreams)
            {
                var streams = Dictionaries.Where(d => d.Stream != null).Select(PdfInternals.GetObjectNumber).ToHashSet();
                bytes = ObjectStreams.Pack(bytes, streams);
            }
            stream.Write(bytes);
        }

        public void Dispose() => _Document.Dispose();
    }

    public sealed class PdfPage
    {
        private readonly SharpPage _Page;

        internal PdfPage(SharpPage page) => _Page = page;

        public void MergeContentStreams() => StandIn.UnlicensedSave.MergeContent(_Page);
    }

    public sealed class PdfMetadata
    {
        private readonly string _Packet;
        private bool _Embedded = true;

        internal PdfMetadata(SharpDocument document)
        {
            _Packet = StandIn.XmpPacket.Read(document);
        }

        /// <summary>The document's own XMP packet, while it stays embedded.</summary>
        internal string Packet => _Embedded ? _Packet : null;

        /// <summary>Whether the document needs its metadata: a PDF/A document does.</summary>
        public bool ShouldBeEmbedded() => _Packet?.Contains("http://www.aiim.org/pdfa/ns/id/") == true;

        public void Unembed() => _Embedded = false;
    }

    public sealed class PdfInfo
    {
        private static readonly string[] _Keys = ["/Title", "/Author", "/Subject", "/Keywords", "/Creator", "/Producer", "/CreationDate", "/ModDate", "/Trapped"];
        private readonly SharpDocument _Document;

        internal PdfInfo(SharpDocument document) => _Document = document;

        /// <summary>Removes the document information entries, and with <paramref name="clearCustomProperties"/> the custom ones too.</summary>
        public void Clear(bool clearCustomProperties)
        {
            foreach (var key in _Document.Info.Elements.Keys.Where(k => clearCustomProperties || _Keys.Contains(k)).ToList())
            {
                _Document.Info.Elements.Remove(key);
            }
        }
    }

    public enum PdfCompression
    {
        None,
        Flate,
    }

    public sealed class PdfSaveOptions
    {
        public PdfCompression Compression { get; set; }
        public bool UseObjectStreams { get; set; }
        public bool RemoveUnusedObjects { get; set; }
        public bool OptimizeIndirectObjects { get; set; }
        public bool WriteWithoutFormatting { get; set; }
        public bool UpdateCreationDate { get; set; } = true;
        public bool UpdateCreator { get; set; } = true;
        public bool UpdateModifiedDate { get; set; } = true;
        public bool UpdateProducer { get; set; } = true;
    }
}
