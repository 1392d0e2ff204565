// Stand-in for Syncfusion.Pdf: only the members this project calls, on PDFsharp.
using PdfSharp.Pdf.IO;
using Syncfusion.Pdf.Graphics;
using Syncfusion.Pdf.Interactive;
using Syncfusion.Pdf.Security;
using SharpDocument = PdfSharp.Pdf.PdfDocument;

namespace Syncfusion.Pdf
{
    public abstract class PdfDocumentBase : IDisposable
    {
        internal SharpDocument Document;
        internal readonly List<PdfPageBase> PageObjects = [];
        internal readonly List<PdfGraphics> OpenGraphics = [];
        internal PdfSignature Signature;
        internal string LoadedXmp;

        public PdfDocumentInformation DocumentInformation { get; } = new();
        /// <summary>
        /// This value is only stored and nothing in this stub reads it, while in Syncfusion it
        /// lowers memory use when pages are imported.
        /// </summary>
        public bool EnableMemoryOptimization { get; set; }
        public PdfAttachmentCollection Attachments { get; protected set; } = new();
        public PdfConformanceLevel Conformance { get; protected set; }

        internal int IndexOf(PdfPageBase page) => PageObjects.IndexOf(page);

        internal void Flush()
        {
            foreach (var graphics in OpenGraphics.ToList())
            {
                graphics.Flush();
            }
            OpenGraphics.Clear();
        }

        /// <summary>
        /// The document as it stands now, for importing its pages or drawing them as templates. PDFsharp saves a
        /// document only once, so the document is opened again from the bytes and the pages are bound to it.
        /// </summary>
        internal byte[] GetBytes()
        {
            Flush();
            using var ms = new MemoryStream();
            Document.Save(ms, false);
            var bytes = ms.ToArray();
            Document.Dispose();
            Document = PdfReader.Open(new MemoryStream(bytes), PdfDocumentOpenMode.Modify);
            for (var i = 0; i < PageObjects.Count; i++)
            {
                PageObjects[i].Page = Document.Pages[i];
            }
            return bytes;
        }

        public void Save(Stream stream)
        {
            Flush();
            DocumentInformation.WriteTo(Document);
            OnSaving();
            Metadata.AddOutputIntent(this);
            Signature?.Apply(this);
            StandIn.UnlicensedSave.Save(Document, stream, Metadata.CreateXmp(this));
        }

        internal virtual void OnSaving()
        {
        }

        /// <summary>
        /// The completely argument is ignored: each call disposes the document as Close(true) does
        /// in Syncfusion, and the method always returns true.
        /// </summary>
        public bool Close(bool completely)
        {
            Dispose();
            return true;
        }

        public void Dispose()
        {
            Flush();
            Document?.Dispose();
            GC.SuppressFinalize(this);
        }
    }

    public class PdfDocument : PdfDocumentBase
    {
        public PdfDocument() : this(PdfConformanceLevel.None)
        {
        }

        public PdfDocument(PdfConformanceLevel conformanceLevel)
        {
            Document = new SharpDocument();
            Conformance = conformanceLevel;
            Pages = new PdfPageCollection(this);
            Sections = new PdfSectionCollection(this);
        }

        public PdfPageSettings PageSettings { get; } = new();
        public PdfPageCollection Pages { get; }
        public PdfSectionCollection Sections { get; }
        public int PageCount => Pages.Count;
        public ZugferdVersion ZugferdVersion { get; set; }
        public ZugferdConformanceLevel ZugferdConformanceLevel { get; set; }

        internal override void OnSaving() => Attachments.WriteTo(Document);

        public void ImportPage(Parsing.PdfLoadedDocument loadedDocument, PdfPageBase page)
        {
            var index = loadedDocument.IndexOf(page);
            ImportPageRange(loadedDocument, index, index);
        }

        public void ImportPageRange(Parsing.PdfLoadedDocument loadedDocument, int startIndex, int endIndex)
        {
            using var source = PdfReader.Open(new MemoryStream(loadedDocument.GetBytes()), PdfDocumentOpenMode.Import);
            for (var i = startIndex; i <= endIndex; i++)
            {
                PageObjects.Add(new PdfPage(this, Document.AddPage(source.Pages[i]), new PdfMargins()));
            }
        }
    }

    public class PdfDocumentInformation
    {
        public string Title { get; set; }
        public string Creator { get; set; }
        public string Producer { get; set; }
        public Xmp.XmpMetadata XmpMetadata { get; } = new();

        /// <summary>Writes the information dictionary; the XMP creator tool and dates win over the plain values.</summary>
        internal void WriteTo(SharpDocument document)
        {
            var basic = XmpMetadata.BasicSchema;
            var (creator, producer) = (basic.CreatorTool ?? Creator, XmpMetadata.PDFSchema.Producer ?? Producer);
            if (Title != null) document.Info.Title = Title;
            if (creator != null) document.Info.Creator = creator;
            if (producer != null) document.Info.Elements.SetString("/Producer", producer);
            if (basic.CreateDate != default) document.Info.CreationDate = basic.CreateDate;
            if (basic.ModifyDate != default) document.Info.ModificationDate = basic.ModifyDate;
        }
    }

    public enum PdfConformanceLevel
    {
        None = 0,
        Pdf_A3B = 8,
    }

    public enum ZugferdVersion
    {
        ZugferdVersion1_0,
        ZugferdVersion2_0,
        ZugferdVersion3_0,
    }

    public enum ZugferdConformanceLevel
    {
        None,
        Minimum,
        Basic,
        Comfort,
        Extended,
        EN16931,
        BasicWL,
    }
}

namespace Syncfusion.Pdf.Xmp
{
    public class XmpMetadata
    {
        public BasicSchema BasicSchema { get; } = new();
        public PDFSchema PDFSchema { get; } = new();
    }

    public class BasicSchema
    {
        public string CreatorTool { get; set; }
        public DateTime CreateDate { get; set; }
        public DateTime MetadataDate { get; set; }
        public DateTime ModifyDate { get; set; }
    }

    public class PDFSchema
    {
        public string Producer { get; set; }
    }
}
