// Stand-in for Syncfusion.Pdf.Parsing, .Security and .Interactive: only the members this project calls, on PDFsharp.
using System.Collections;
using System.Security.Cryptography.X509Certificates;
using System.Text;
using PdfSharp.Pdf;
using PdfSharp.Pdf.IO;
using PdfSharp.Pdf.Signatures;
using Syncfusion.Pdf.Graphics;
using Syncfusion.Pdf.Interactive;
using Syncfusion.Pdf.Security;
using SharpDocument = PdfSharp.Pdf.PdfDocument;

namespace Syncfusion.Pdf.Parsing
{
    public class PdfLoadedDocument : PdfDocumentBase
    {
        public delegate void PdfFontEventHandler(object sender, PdfFontEventArgs args);

        public event PdfFontEventHandler SubstituteFont;

        public PdfLoadedDocument(byte[] file) : this(new MemoryStream(file))
        {
        }

        public PdfLoadedDocument(Stream file)
        {
            Document = PdfReader.Open(file, PdfDocumentOpenMode.Modify);
            foreach (var page in Document.Pages)
            {
                PageObjects.Add(new PdfLoadedPage(this, page));
            }
            Pages = new PdfPageCollection(this);
            Security = new PdfSecurity();
            LoadedXmp = StandIn.XmpPacket.Read(Document);
            Conformance = Metadata.ReadConformance(LoadedXmp);
            Attachments = PdfAttachmentCollection.ReadFrom(Document);
        }

        public PdfPageCollection Pages { get; }
        public PdfSecurity Security { get; }

        /// <summary>
        /// Declares the conformance level. Each font of the pages that is not embedded raises SubstituteFont, and the
        /// TrueType program the handler gives is embedded, cut down to the glyphs the pages show.
        /// </summary>
        public void ConvertToPDFA(PdfConformanceLevel conformanceLevel)
        {
            var shown = new Dictionary<PdfDictionary, HashSet<byte>>(ReferenceEqualityComparer.Instance);
            foreach (var page in Document.Pages)
            {
                var fonts = page.Elements.GetDictionary("/Resources")?.Elements.GetDictionary("/Font");
                foreach (var name in fonts?.Elements.Keys ?? [])
                {
                    var font = fonts.Elements.GetDictionary(name);
                    if (font != null && !IsEmbedded(font) && !shown.ContainsKey(font))
                    {
                        shown[font] = [];
                    }
                }
                foreach (var (name, codes) in StandIn.ContentText.ShownStrings(StandIn.ContentText.PageContent(page)))
                {
                    if (fonts?.Elements.GetDictionary(name) is { } font && shown.TryGetValue(font, out var set))
                    {
                        set.UnionWith(codes);
                    }
                }
            }

            foreach (var (font, codes) in shown)
            {
                var baseFont = font.Elements.GetName("/BaseFont").TrimStart('/');
                var style = (baseFont.Contains("Bold") ? PdfFontStyle.Bold : 0) | (baseFont.Contains("Italic") || baseFont.Contains("Oblique") ? PdfFontStyle.Italic : 0);
                var args = new PdfFontEventArgs { FontName = baseFont, FontStyle = style };
                SubstituteFont?.Invoke(this, args);
                if (args.FontStream != null && font.Elements.GetName("/Subtype") is "/Type1" or "/TrueType" or "/MMType1")
                {
                    using var program = new MemoryStream();
                    args.FontStream.CopyTo(program);
                    EmbedTrueType(font, baseFont, program.ToArray(), codes);
                }
            }

            Conformance = conformanceLevel;
        }

        private static bool IsEmbedded(PdfDictionary font)
        {
            var described = font.Elements.GetArray("/DescendantFonts")?.Elements.GetDictionary(0) ?? font;
            var descriptor = described.Elements.GetDictionary("/FontDescriptor");
            return font.Elements.GetName("/Subtype") == "/Type3"
                || descriptor != null && (descriptor.Elements.ContainsKey("/FontFile") || descriptor.Elements.ContainsKey("/FontFile2") || descriptor.Elements.ContainsKey("/FontFile3"));
        }

        /// <summary>Turns a simple font into a TrueType font (WinAnsi encoding) whose program is embedded.</summary>
        private void EmbedTrueType(PdfDictionary font, string baseFont, byte[] program, HashSet<byte> codes)
        {
            var winAnsi = CodePagesEncodingProvider.Instance.GetEncoding(1252)!;
            var metrics = new StandIn.TrueTypeFont(program);
            int GlyphOf(int code) => metrics.GlyphOf(winAnsi.GetString([(byte)code])[0]);

            var subset = StandIn.TrueTypeGlyphs.KeepOnly(program, [0, .. codes.Select(c => GlyphOf(c))]);
            var file = new PdfDictionary(Document);
            file.CreateStream(subset);
            file.Elements.SetInteger("/Length1", subset.Length);
            file.Stream.Zip();
            Document.Internals.AddObject(file);

            var descriptor = new PdfDictionary(Document);
            descriptor.Elements.SetName("/Type", "/FontDescriptor");
            descriptor.Elements.SetName("/FontName", "/" + baseFont);
            descriptor.Elements.SetInteger("/Flags", 32);
            descriptor.Elements["/FontBBox"] = new PdfArray(Document, [.. metrics.BoundingBox.Select(v => new PdfInteger(v))]);
            descriptor.Elements.SetInteger("/ItalicAngle", 0);
            descriptor.Elements.SetInteger("/Ascent", metrics.Ascent);
            descriptor.Elements.SetInteger("/Descent", metrics.Descent);
            descriptor.Elements.SetInteger("/CapHeight", metrics.Ascent);
            descriptor.Elements.SetInteger("/StemV", 80);
            descriptor.Elements.SetReference("/FontFile2", file);
            Document.Internals.AddObject(descriptor);

            font.Elements.SetName("/Subtype", "/TrueType");
            font.Elements.SetName("/Encoding", "/WinAnsiEncoding");
            font.Elements.SetInteger("/FirstChar", 32);
            font.Elements.SetInteger("/LastChar", 255);
            font.Elements["/Widths"] = new PdfArray(Document, [.. Enumerable.Range(32, 224).Select(c => new PdfInteger(metrics.AdvanceWidth(GlyphOf(c))))]);
            font.Elements.SetReference("/FontDescriptor", descriptor);
        }

        /// <summary>
        /// Unlike PdfDocument, a loaded document writes no attachments when it is saved, so
        /// attachments added to its Attachments are left out of the file, whereas Syncfusion embeds
        /// attachments added to a loaded document. Attachments read from the file stay in it
        /// unchanged.
        /// </summary>
        internal override void OnSaving()
        {
            base.OnSaving();
            Security.Apply(Document);
        }
    }

    public class PdfFontEventArgs : EventArgs
    {
        public string FontName { get; internal set; }
        public PdfFontStyle FontStyle { get; internal set; }
        public Stream FontStream { get; set; }
    }
}

namespace Syncfusion.Pdf.Security
{
    public class PdfSecurity
    {
        public PdfEncryptionKeySize KeySize { get; set; }
        public PdfEncryptionAlgorithm Algorithm { get; set; }
        public string UserPassword { get; set; }
        public string OwnerPassword { get; set; }
        public PdfPermissionsFlags Permissions { get; set; }

        internal void Apply(PdfSharp.Pdf.PdfDocument document)
        {
            if (string.IsNullOrEmpty(UserPassword) && string.IsNullOrEmpty(OwnerPassword))
            {
                return;
            }

            var settings = document.SecuritySettings;
            settings.UserPassword = UserPassword ?? "";
            settings.OwnerPassword = OwnerPassword ?? "";
            // With AES this stub always uses PDFsharp's 128-bit AES (V4) and ignores KeySize,
            // while Syncfusion takes the AES key length from KeySize.
            if (Algorithm == PdfEncryptionAlgorithm.AES)
            {
                document.SecurityHandler.SetEncryptionToV4UsingAES(true);
            }
            else if (KeySize == PdfEncryptionKeySize.Key128Bit)
            {
                document.SecurityHandler.SetEncryptionToV2With128Bits();
            }
            else
            {
                document.SecurityHandler.SetEncryptionToV1();
            }

            if (!string.IsNullOrEmpty(OwnerPassword))
            {
                settings.PermitPrint = Permissions.HasFlag(PdfPermissionsFlags.Print);
                settings.PermitModifyDocument = Permissions.HasFlag(PdfPermissionsFlags.EditContent);
                settings.PermitExtractContent = Permissions.HasFlag(PdfPermissionsFlags.CopyContent);
                settings.PermitAnnotations = Permissions.HasFlag(PdfPermissionsFlags.EditAnnotations);
                settings.PermitFormsFill = Permissions.HasFlag(PdfPermissionsFlags.FillFields);
                settings.PermitAssembleDocument = Permissions.HasFlag(PdfPermissionsFlags.AssembleDocument);
                settings.PermitFullQualityPrint = Permissions.HasFlag(PdfPermissionsFlags.FullQualityPrint);
            }
        }
    }

    public enum PdfEncryptionKeySize
    {
        Key40Bit,
        Key128Bit,
    }

    public enum PdfEncryptionAlgorithm
    {
        RC4,
        AES,
    }

    [Flags]
    public enum PdfPermissionsFlags
    {
        Default = 0,
        Print = 4,
        EditContent = 8,
        CopyContent = 16,
        EditAnnotations = 32,
        FillFields = 256,
        AssembleDocument = 1024,
        FullQualityPrint = 2048,
    }

    public class PdfCertificate
    {
        /// <summary>Reads a PKCS#12 (PFX) certificate with its private key; a wrong password is a CryptographicException.</summary>
        public PdfCertificate(Stream pfx, string password)
        {
            using var bytes = new MemoryStream();
            pfx.CopyTo(bytes);
            Certificate = X509CertificateLoader.LoadPkcs12(bytes.ToArray(), password, X509KeyStorageFlags.Exportable);
        }

        internal X509Certificate2 Certificate { get; }
    }

    /// <summary>An invisible signature on the page; the document is signed when it is saved.</summary>
    public class PdfSignature
    {
        private readonly PdfPageBase _Page;
        private readonly PdfCertificate _Certificate;
        private readonly string _SignatureName;

        public PdfSignature(PdfDocumentBase document, PdfPageBase page, PdfCertificate certificate, string signatureName)
        {
            _Page = page;
            _Certificate = certificate;
            _SignatureName = signatureName;
            document.Signature = this;
        }

        internal void Apply(PdfDocumentBase document)
        {
            var signer = new PdfSharpDefaultSigner(_Certificate.Certificate, PdfMessageDigestType.SHA256, null);
            // The signatureName given to the constructor is written here as the signature's
            // Reason, whereas in Syncfusion it is the name of the signature field.
            DigitalSignatureHandler.ForDocument(document.Document, signer, new DigitalSignatureOptions
            {
                PageIndex = document.IndexOf(_Page),
                Reason = _SignatureName,
                AppName = document.Document.Info.Creator,
            });
        }
    }
}

namespace Syncfusion.Pdf.Interactive
{
    public class PdfAttachment
    {
        public PdfAttachment(string fileName, byte[] data)
        {
            FileName = fileName;
            Data = data;
        }

        public string FileName { get; }
        public byte[] Data { get; }
        public PdfAttachmentRelationship Relationship { get; set; } = PdfAttachmentRelationship.Unspecified;
        public DateTime ModificationDate { get; set; }
        public string Description { get; set; }
        public string MimeType { get; set; }
    }

    public enum PdfAttachmentRelationship
    {
        Source,
        Data,
        Alternative,
        Supplement,
        Unspecified,
    }

    public class PdfAttachmentCollection : IEnumerable<PdfAttachment>
    {
        private readonly List<PdfAttachment> _Attachments = [];

        public int Count => _Attachments.Count;

        public void Add(PdfAttachment attachment) => _Attachments.Add(attachment);

        public IEnumerator<PdfAttachment> GetEnumerator() => _Attachments.GetEnumerator();

        IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();

        /// <summary>Embeds the attachments: the catalog's EmbeddedFiles name tree and associated files (AF).</summary>
        internal void WriteTo(SharpDocument document)
        {
            if (Count == 0)
            {
                return;
            }

            var names = new PdfArray(document);
            var associatedFiles = new PdfArray(document);
            foreach (var attachment in _Attachments.OrderBy(a => a.FileName, StringComparer.Ordinal))
            {
                var parameters = new PdfDictionary(document);
                parameters.Elements.SetInteger("/Size", attachment.Data.Length);
                if (attachment.ModificationDate != default)
                {
                    parameters.Elements.SetDateTime("/ModDate", attachment.ModificationDate);
                }

                var file = new PdfDictionary(document);
                file.Elements.SetName("/Type", "/EmbeddedFile");
                if (!string.IsNullOrEmpty(attachment.MimeType))
                {
                    file.Elements.SetName("/Subtype", "/" + attachment.MimeType);
                }
                file.Elements["/Params"] = parameters;
                file.CreateStream(attachment.Data);
                document.Internals.AddObject(file);

                var embedded = new PdfDictionary(document);
                embedded.Elements.SetReference("/F", file);
                embedded.Elements.SetReference("/UF", file);

                var spec = new PdfDictionary(document);
                spec.Elements.SetName("/Type", "/Filespec");
                spec.Elements.SetString("/F", attachment.FileName);
                spec.Elements["/UF"] = new PdfString(attachment.FileName, PdfStringEncoding.Unicode);
                if (attachment.Description != null)
                {
                    spec.Elements["/Desc"] = new PdfString(attachment.Description, PdfStringEncoding.Unicode);
                }
                spec.Elements.SetName("/AFRelationship", "/" + attachment.Relationship);
                spec.Elements["/EF"] = embedded;
                document.Internals.AddObject(spec);

                names.Elements.Add(new PdfString(attachment.FileName, PdfStringEncoding.Unicode));
                names.Elements.Add(spec.Reference);
                associatedFiles.Elements.Add(spec.Reference);
            }

            var catalog = document.Internals.Catalog;
            var nameDictionary = catalog.Elements.GetDictionary("/Names") ?? new PdfDictionary(document);
            var tree = new PdfDictionary(document);
            tree.Elements["/Names"] = names;
            nameDictionary.Elements["/EmbeddedFiles"] = tree;
            catalog.Elements["/Names"] = nameDictionary;
            catalog.Elements["/AF"] = associatedFiles;
        }

        /// <summary>The files embedded in the catalog's EmbeddedFiles name tree; none gives an empty collection.</summary>
        internal static PdfAttachmentCollection ReadFrom(SharpDocument document)
        {
            var collection = new PdfAttachmentCollection();
            var tree = document.Internals.Catalog.Elements.GetDictionary("/Names")?.Elements.GetDictionary("/EmbeddedFiles");
            if (tree != null)
            {
                collection.ReadNode(tree);
            }
            return collection;
        }

        private void ReadNode(PdfDictionary node)
        {
            var kids = node.Elements.GetArray("/Kids");
            for (var i = 0; kids != null && i < kids.Elements.Count; i++)
            {
                ReadNode(kids.Elements.GetDictionary(i));
            }

            var names = node.Elements.GetArray("/Names");
            for (var i = 1; names != null && i < names.Elements.Count; i += 2)
            {
                var spec = names.Elements.GetDictionary(i);
                var embedded = spec?.Elements.GetDictionary("/EF");
                var file = embedded?.Elements.GetDictionary("/UF") ?? embedded?.Elements.GetDictionary("/F");
                if (file?.Stream == null)
                {
                    continue;
                }

                var fileName = spec.Elements.GetString("/UF");
                var subtype = file.Elements.GetName("/Subtype");
                _ = Enum.TryParse(spec.Elements.GetName("/AFRelationship").TrimStart('/'), out PdfAttachmentRelationship relationship);
                Add(new PdfAttachment(fileName.Length > 0 ? fileName : spec.Elements.GetString("/F"), file.Stream.UnfilteredValue)
                {
                    Description = spec.Elements.ContainsKey("/Desc") ? spec.Elements.GetString("/Desc") : null,
                    MimeType = subtype.Length > 1 ? subtype[1..] : null,
                    Relationship = spec.Elements.ContainsKey("/AFRelationship") ? relationship : PdfAttachmentRelationship.Unspecified,
                    ModificationDate = file.Elements.GetDictionary("/Params")?.Elements.GetDateTime("/ModDate", default) ?? default,
                });
            }
        }
    }
}
