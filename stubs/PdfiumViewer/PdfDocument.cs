// Stand-in for PdfiumViewer: only the members this project calls, on PDFtoImage (PDFium) and SkiaSharp.
using System.Drawing;
using System.Drawing.Imaging;
using System.Reflection;
using System.Runtime.InteropServices;
using PDFtoImage;
using SkiaSharp;

namespace PdfiumViewer;

public class PdfiumResolveEventArgs : EventArgs
{
    public string? PdfiumFileName { get; set; }
}

public delegate void PdfiumResolveEventHandler(object sender, PdfiumResolveEventArgs e);

public static class PdfiumResolver
{
    private static string? _PdfiumFileName;

    public static event PdfiumResolveEventHandler? Resolve;

    static PdfiumResolver()
    {
        NativeLibrary.SetDllImportResolver(typeof(Conversion).Assembly, (name, assembly, path) =>
            name.Contains("pdfium", StringComparison.OrdinalIgnoreCase) && _PdfiumFileName != null
                ? NativeLibrary.Load(_PdfiumFileName)
                : IntPtr.Zero);
    }

    /// <summary>Raises Resolve: a file it names that exists is loaded, else the PDFium of the PDFtoImage package.</summary>
    internal static void RaiseResolve()
    {
        var args = new PdfiumResolveEventArgs();
        Resolve?.Invoke(null!, args);
        if (_PdfiumFileName == null && args.PdfiumFileName != null && File.Exists(args.PdfiumFileName))
        {
            _PdfiumFileName = args.PdfiumFileName;
        }
    }
}

[Flags]
public enum PdfRenderFlags
{
    None = 0,
    CorrectFromDpi = 0x10,
}

public sealed class PdfDocument : IDisposable
{
    private readonly byte[] _Pdf;

    private PdfDocument(byte[] pdf)
    {
        _Pdf = pdf;
        PageSizes = Conversion.GetPageSizes(pdf).Select(s => new SizeF(s.Width, s.Height)).ToList();
    }

    public static PdfDocument Load(Stream stream)
    {
        PdfiumResolver.RaiseResolve();
        using var ms = new MemoryStream();
        stream.CopyTo(ms);
        return new PdfDocument(ms.ToArray());
    }

    public int PageCount => PageSizes.Count;

    /// <summary>Page sizes in points.</summary>
    public IList<SizeF> PageSizes { get; }

    /// <summary>Renders a page; with CorrectFromDpi the width and height, in points, are scaled by dpi/72.</summary>
    public PdfImage Render(int page, int width, int height, float dpiX, float dpiY, PdfRenderFlags flags)
    {
        if (flags.HasFlag(PdfRenderFlags.CorrectFromDpi))
        {
            width = (int)(width * dpiX / 72);
            height = (int)(height * dpiY / 72);
        }

        return new PdfImage(Conversion.ToImage(_Pdf, page, options: new RenderOptions(Width: width, Height: height, WithAnnotations: true)));
    }

    /// <summary>
    /// Nothing is released because only a managed byte array is held, unlike PdfiumViewer, which
    /// closes its native PDFium document on Dispose.
    /// </summary>
    public void Dispose()
    {
    }
}

/// <summary>A rendered page.</summary>
public sealed class PdfImage(SKBitmap bitmap) : IDisposable
{
    public void Save(Stream stream, ImageFormat format)
    {
        // Only PNG and JPEG are written here, and other formats throw, unlike PdfiumViewer's
        // System.Drawing image, which also saves BMP, GIF, TIFF and more.
        var skFormat = format.Equals(ImageFormat.Png) ? SKEncodedImageFormat.Png
            : format.Equals(ImageFormat.Jpeg) ? SKEncodedImageFormat.Jpeg
            : throw new NotSupportedException($"Image format {format} is not written by the stand-in.");
        bitmap.Encode(stream, skFormat, 100);
    }

    public void Dispose() => bitmap.Dispose();
}
