/*
 * Renders text as a barcode image. ZXing writes raw pixel data in the requested format, size and
 * margin, SkiaSharp copies those pixels into a bitmap and encodes it as PNG, and the bytes are
 * returned in an EncodeResult. Argument, writer and invalid-operation exceptions become a Failed
 * result carrying the message instead of propagating; any other exception still escapes.
 */
using obletec.Barcode.Model.Enums;
using SkiaSharp;
using ZXing;
using ZXing.Common;

namespace obletec.Barcode;

/// <summary>
/// Encodes barcodes as PNG images with ZXing.Net.
/// </summary>
public static class Encoder
{
    public static EncodeResult Process(BarcodeEncodeOptions options)
    {
        try
        {
            var writer = new BarcodeWriterPixelData
            {
                Format = options.Format,
                Options = new EncodingOptions { Width = options.Width, Height = options.Height, Margin = options.Margin },
            };
            var pixelData = writer.Write(options.Content);

            using var bitmap = new SKBitmap(new SKImageInfo(pixelData.Width, pixelData.Height, SKColorType.Bgra8888, SKAlphaType.Unpremul));
            System.Runtime.InteropServices.Marshal.Copy(pixelData.Pixels, 0, bitmap.GetPixels(), pixelData.Pixels.Length);
            // PNG is lossless, so the quality value of 100 has no effect on the output.
            using var png = bitmap.Encode(SKEncodedImageFormat.Png, 100);

            return new EncodeResult { Status = Status.Successful, Image = png.ToArray() };
        }
        catch (Exception ex) when (ex is ArgumentException or WriterException or InvalidOperationException)
        {
            return new EncodeResult { Status = Status.Failed, ErrorMessage = ex.Message };
        }
    }
}
