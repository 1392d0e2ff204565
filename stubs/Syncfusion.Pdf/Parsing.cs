// Stand-in for Syncfusion.Pdf.Parsing, .Security and .Interactive: only the members this project calls, on PDFsharp.
using System.Collections;
using System.Security.Cryptography.X509Certificates;
using PdfSharp.Pdf.IO;
using PdfSharp.Pdf.Signatures;
using Syncfusion.Pdf.Graphics;
using Syncfusion.Pdf.Interactive;
using Syncfusion.Pdf.Security;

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
        }

        public PdfPageCollection Pages { get; }
        public PdfSecurity Security { get; }
        public PdfConformanceLevel Conformance => PdfConformanceLevel.None;

        public void ConvertToPDFA(PdfConformanceLevel conformanceLevel)
        {
            throw new NotSupportedException("PDF/A conversion is not done by the stand-in yet.");
        }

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

            throw new NotSupportedException("Encryption is not done by the stand-in yet.");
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
        AccessibilityCopyContent = 512,
        AssembleDocument = 1024,
        FullQualityPrint = 2048,
    }

    public class PdfCertificate
    {
        public PdfCertificate(Stream pfx, string password)
        {
            throw new NotSupportedException("Certificates are not read by the stand-in yet.");
        }
    }

    public class PdfSignature
    {
        public PdfSignature(PdfDocumentBase document, PdfPageBase page, PdfCertificate certificate, string signatureName)
        {
            throw new NotSupportedException("Signatures are not made by the stand-in yet.");
        }

        internal void Apply(PdfDocumentBase document)
        {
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
    }
}
