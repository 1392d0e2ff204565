/*
 * Draws an image onto one page of an existing PDF, optionally resized and rotated first. The
 * request overload unpacks the request into a point and size and calls the byte-array overload.
 * That overload prepares the image through GetImageStream, validates the page number and
 * coordinates, and draws at the given point with the size the helper reports. Any other failure
 * during this step puts the image on a new page appended to the document instead.
 */
using obletec.Pdf.Interfaces;
using obletec.Pdf.Model.AddImage;
using obletec.Pdf.Helper;
using Microsoft.Extensions.Logging;
using Syncfusion.Drawing;
using Syncfusion.Pdf;
using Syncfusion.Pdf.Graphics;
using Syncfusion.Pdf.Parsing;
using System;
using System.IO;
using System.Threading.Tasks;

namespace obletec.Pdf.Services;

public class PdfAddImageService : IPdfAddImageService
{
    private readonly ILogger<PdfAddImageService> _Logger;

    public PdfAddImageService(ILogger<PdfAddImageService> logger)
    {
        _Logger = logger;
    }

    public Task<byte[]> AddImageAsync(IAddImageRequest request)
    {
        return AddImageAsync(request.PDFFile, request.PageNumber, request.ImageSettings.Image, new PointF(request.ImageSettings.Location.X, request.ImageSettings.Location.Y), new SizeF(request.ImageSettings.Size.Width, request.ImageSettings.Size.Height), request.ImageSettings.RotationAngle);
    }

    public async Task<byte[]> AddImageAsync(byte[] pdfFile, int pageNumber, byte[] imageFile, PointF point, SizeF size, float rotationAngle)
    {
        return await Task.Run(() =>
        {
            using PdfBitmap image = new(GetImageStream(imageFile, size, rotationAngle, out SizeF newSize));
            using var memStm = new MemoryStream();
            try
            {
                using (PdfLoadedDocument loadedDocument = new(pdfFile))
                {
                    int pageCount = loadedDocument.Pages.Count;
                    // Page numbers are one-based. For a 3-page PDF, 1 to 3 are valid, while 0 or 4
                    // throws.
                    if (pageNumber <= 0 || pageNumber > pageCount)
                    {
                        throw new IndexOutOfRangeException("PageNumber must always be from 1 to Total Page");
                    }

                    PdfPageBase page = loadedDocument.Pages[pageNumber - 1];
                    float width = page.Graphics.ClientSize.Width;
                    float height = page.Graphics.ClientSize.Height;

                    // Only coordinates beyond the client width or height are rejected, and a point
                    // exactly on the edge passes.
                    if (point.X > width)
                    {
                        throw new ArgumentOutOfRangeException(nameof(point.X), "Image x coordinate is set outside the PDF Page bounds");
                    }

                    if (point.Y > height)
                    {
                        throw new ArgumentOutOfRangeException(nameof(point.Y), "Image y coordinate is set outside the PDF Page bounds");
                    }

                    // newSize comes from the rotation step, so a rotated image is drawn at its
                    // rotated size.
                    page.Graphics.DrawImage(image, point.X, point.Y, newSize.Width, newSize.Height);
                    loadedDocument.Save(memStm);
                    _ = loadedDocument.Close(true);
                }

                return memStm.ToArray();
            }
            catch (Exception ex) when (ex is not IndexOutOfRangeException and not ArgumentOutOfRangeException)
            {
                using MemoryStream pdfStream = new(pdfFile);
                using PdfLoadedDocument loadedDocument = new(pdfStream);
                // The fallback reloads the original bytes, appends a blank page and draws the
                // image at that page's origin at its own size. The requested page and point are
                // ignored.
                PdfPageBase page = loadedDocument.Pages.Add();
                page.Graphics.DrawImage(image, 0, 0);
                loadedDocument.Save(memStm);
                _ = loadedDocument.Close(true);

                return memStm.ToArray();
            }
        }).ConfigureAwait(false);
    }

    private static MemoryStream GetImageStream(byte[] imageFile, SizeF size, float rotationAngle, out SizeF newSize)
    {
        MemoryStream imageStream = null;
        // Resizing happens only when both width and height are nonzero. A zero in either keeps the
        // original dimensions.
        if (size.Width != 0 && size.Height != 0)
        {
            imageStream = ImageHelper.Resize(imageFile, Convert.ToInt32(size.Width), Convert.ToInt32(size.Height), out newSize);
        }
        // Rotation always runs, even at angle zero, and the newSize it reports replaces any size
        // set by Resize.
        return ImageHelper.Rotate(imageStream == null ? imageFile : imageStream.ToArray(), rotationAngle, out newSize);
    }
}
