// Stand-in for BitMiracle.Docotic.Pdf: only the members this project calls, on PDFsharp.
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
        public PdfDocument(byte[] bytes) => throw new NotSupportedException("Compression is not done by the stand-in yet.");

        public PdfMetadata Metadata { get; } = new();
        public PdfInfo Info { get; } = new();
        public IEnumerable<PdfPage> Pages { get; } = [];

        public void ReplaceDuplicateObjects() => throw new NotSupportedException();
        public void RemoveStructureInformation() => throw new NotSupportedException();
        public void FlattenControls() => throw new NotSupportedException();
        public void RemoveUnusedResources() => throw new NotSupportedException();
        public void RemoveUnusedFontGlyphs() => throw new NotSupportedException();
        public void RemovePieceInfo() => throw new NotSupportedException();
        public void Save(Stream stream, PdfSaveOptions options) => throw new NotSupportedException();
        public void Dispose()
        {
        }
    }

    public sealed class PdfPage
    {
        public void MergeContentStreams() => throw new NotSupportedException();
    }

    public sealed class PdfMetadata
    {
        public bool ShouldBeEmbedded() => throw new NotSupportedException();
        public void Unembed() => throw new NotSupportedException();
    }

    public sealed class PdfInfo
    {
        public void Clear(bool clearCustomProperties) => throw new NotSupportedException();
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
