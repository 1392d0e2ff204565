/*
 * Rotates or downsizes encoded image bytes with SkiaSharp and re-encodes the result as PNG in a
 * new memory stream, reporting the output size through an out SizeF. Each method decodes the input
 * into a bitmap, draws it onto a freshly allocated bitmap through a canvas, then encodes that
 * bitmap, so no state is shared between calls.
 */
using Syncfusion.Drawing;
using SkiaSharp;
using System.IO;

namespace obletec.Pdf.Helper;

internal static class ImageHelper
{
    public static MemoryStream Rotate(byte[] imageBytes, float rotationAngle, out SizeF newSize)
    {
        var outputStream = new MemoryStream();

        using var skBitmap = SKBitmap.Decode(imageBytes);

        // Calculate new image size based on rotation angle
        var angleRadians = rotationAngle * System.Math.PI / 180.0;
        float cosValue = (float)System.Math.Abs(System.Math.Cos(angleRadians));
        float sinValue = (float)System.Math.Abs(System.Math.Sin(angleRadians));
        int originalWidth = skBitmap.Width;
        int originalHeight = skBitmap.Height;
        // The new size is the bounding box of the rotated rectangle. For 100x50 at 90 degrees, cos
        // is about 0 and sin is 1, which gives 50x100; the int cast truncates fractional pixels.
        int rotatedWidth = (int)(cosValue * originalWidth + sinValue * originalHeight);
        int rotatedHeight = (int)(cosValue * originalHeight + sinValue * originalWidth);

        using SKBitmap rotatedBitmap = new SKBitmap(rotatedWidth, rotatedHeight, false);
        using (var canvas = new SKCanvas(rotatedBitmap))
        {
            // Clearing leaves the corners outside the rotated image transparent.
            canvas.Clear();
            // Moving the origin to the new centre, rotating, and then shifting back by half the
            // original size keeps the image centred in the larger canvas.
            canvas.Translate(rotatedWidth / 2, rotatedHeight / 2);
            canvas.RotateDegrees(rotationAngle);
            canvas.Translate(-originalWidth / 2, -originalHeight / 2);
            canvas.DrawBitmap(skBitmap, new SKPoint());
            using var outputStreamImage = rotatedBitmap.Encode(SKEncodedImageFormat.Png, 100);
            outputStreamImage.SaveTo(outputStream);
        }

        newSize = new SizeF(rotatedBitmap.Width, rotatedBitmap.Height);

        // The stream is returned without rewinding, so its position is after the PNG bytes.
        return outputStream;
    }

    public static MemoryStream Resize(byte[] imageBytes, int width, int height, out SizeF newSize)
    {
        using var ms = new MemoryStream(imageBytes);
        using var managedStream = new SKManagedStream(ms);
        using var image = SKBitmap.Decode(managedStream);
        float x = image.Width;
        float y = image.Height;
        float ratio = x / y;
        int newWidth;
        int newHeight;
        // Wider images fit the requested width, while taller or square ones fit the height,
        // keeping the aspect ratio. For example, 400x200 with width 100 gives ratio 2 and an
        // output of 100x50.
        if (ratio > 1)
        {
            newWidth = width;
            newHeight = (int)(width / ratio);
        }
        else
        {
            newWidth = (int)(height * ratio);
            newHeight = height;
        }
        newSize = new SizeF(newWidth, newHeight);
        using var destImage = new SKBitmap(newWidth, newHeight);
        using (var sourceImage = SKImage.FromBitmap(image))
        using (var canvas = new SKCanvas(destImage))
        {
            canvas.DrawImage(
                sourceImage,
                new SKRect(0, 0, newWidth, newHeight),
                new SKSamplingOptions(SKCubicResampler.Mitchell));
        }
        var outputStream = new MemoryStream();
        using (var resimage = SKImage.FromBitmap(destImage))
        using (var encoded = resimage.Encode(SKEncodedImageFormat.Png, 100))
        {
            encoded.SaveTo(outputStream);
        }
        return outputStream;
    }
}
