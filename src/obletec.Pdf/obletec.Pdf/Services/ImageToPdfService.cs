/*
 * Builds a PDF with one page per input image, scaling each image down to fit the page's client
 * area without distortion. ConvertImageToPdfAsync maps the requested size onto a Syncfusion page
 * size and reads each image's pixel dimensions with SkiaSharp. It draws each image through a
 * Syncfusion bitmap at the top-left corner and saves the document to bytes. Exceptions are logged
 * and reported in ExceptionMessage rather than thrown, and the elapsed time is filled in on both
 * paths.
 */
using obletec.Pdf.Interfaces;
using obletec.Pdf.Model.Enums.ImagetoPDF;
using obletec.Pdf.Models.ImageToPdf;
using Microsoft.Extensions.Logging;
using SkiaSharp;
using Syncfusion.Drawing;
using Syncfusion.Pdf;
using Syncfusion.Pdf.Graphics;
using System;
using System.Diagnostics;
using System.IO;
using System.Threading.Tasks;
using ConvertResult = obletec.Pdf.Models.ImageToPdf.ConvertResult;
using JobOptions = obletec.Pdf.Models.ImageToPdf.JobOptions;
using PDFtoImageJobOptions = obletec.Pdf.Models.ImageToPdf.JobOptions;
using PdfDocument = Syncfusion.Pdf.PdfDocument;
using PdfPage = Syncfusion.Pdf.PdfPage;

namespace obletec.Pdf.Services;

public class ImageToPdfService : IImageToPdfService
{
    private readonly ILogger<ImageToPdfService> _Logger;

    public ImageToPdfService(ILogger<ImageToPdfService> logger)
    {
        _Logger = logger;
    }

    /// <summary>
    /// Converts the Image to PDF
    /// </summary>
    /// <exception cref="ArgumentNullException"></exception>
    public async Task<ConvertResult> ConvertImageToPdfAsync(JobOptions options)
    {
        return await Task.Run(() =>
        {
            Stopwatch watch = new();
            watch.Start();
            // Starts empty. On success File is set; on failure the whole object is replaced, so
            // only ExceptionMessage and the timing remain.
            ConvertResult result = new();

            try
            {
                // This is thrown inside the try, so null options reach the caller as an
                // ExceptionMessage, not as an exception.
                if (options is null) { throw new ArgumentNullException(nameof(PDFtoImageJobOptions)); }

                using PdfDocument doc = new();
                // Sets the size for every page added afterwards, so it must come before the loop.
                // An enum value without a mapping throws NotImplementedException, which is also
                // caught below.
                doc.PageSettings.Size = options.Size switch
                {
                    PDFPageSize.Letter => PdfPageSize.Letter,
                    PDFPageSize.HalfLetter => PdfPageSize.HalfLetter,
                    PDFPageSize.Flsa => PdfPageSize.Flsa,
                    PDFPageSize.ArchA => PdfPageSize.ArchA,
                    PDFPageSize.ArchB => PdfPageSize.ArchB,
                    PDFPageSize.ArchC => PdfPageSize.ArchC,
                    PDFPageSize.ArchD => PdfPageSize.ArchD,
                    PDFPageSize.ArchE => PdfPageSize.ArchE,
                    PDFPageSize.B5 => PdfPageSize.B5,
                    PDFPageSize.B4 => PdfPageSize.B4,
                    PDFPageSize.B3 => PdfPageSize.B3,
                    PDFPageSize.B2 => PdfPageSize.B2,
                    PDFPageSize.B1 => PdfPageSize.B1,
                    PDFPageSize.Letter11x17 => PdfPageSize.Letter11x17,
                    PDFPageSize.B0 => PdfPageSize.B0,
                    PDFPageSize.A9 => PdfPageSize.A9,
                    PDFPageSize.A8 => PdfPageSize.A8,
                    PDFPageSize.A7 => PdfPageSize.A7,
                    PDFPageSize.A6 => PdfPageSize.A6,
                    PDFPageSize.A5 => PdfPageSize.A5,
                    PDFPageSize.A4 => PdfPageSize.A4,
                    PDFPageSize.A3 => PdfPageSize.A3,
                    PDFPageSize.A2 => PdfPageSize.A2,
                    PDFPageSize.A1 => PdfPageSize.A1,
                    PDFPageSize.A0 => PdfPageSize.A0,
                    PDFPageSize.Legal => PdfPageSize.Legal,
                    PDFPageSize.Note => PdfPageSize.Note,
                    PDFPageSize.A10 => PdfPageSize.A10,
                    PDFPageSize.Ledger => PdfPageSize.Ledger,
                    _ => throw new NotImplementedException($"Unknown PDF Page Size '{options.Size}'"),
                };

                // Pages follow the order of Files, one image per page. An empty Files list adds no
                // pages here.
                foreach (WebApi.BaseModel.Common.v2.File file in options.Files)
                {
                    PdfPage page = doc.Pages.Add();
                    PdfGraphics pageGraphics = page.Graphics;

                    using MemoryStream stream = new(file.Data);

                    using SKImage image = SKImage.FromEncodedData(stream);
                    using PdfBitmap img = new(stream);

                    float maxWidth = page.Graphics.ClientSize.Width;
                    float maxHeight = page.Graphics.ClientSize.Height;

                    // Dimensions come from the SkiaSharp decode and are compared directly with the
                    // page's ClientSize values.
                    float imageWidth = image.Width;
                    float imageHeight = image.Height;

                    // Width is fitted first and height second, keeping the aspect ratio, and
                    // images that already fit are never enlarged. With a 500 by 700 client area, a
                    // 1000 by 800 image gets factor 2 and becomes 500 by 400, which fits the
                    // height. A 400 by 1400 image passes the width test, then factor 2 makes it
                    // 200 by 700.
                    float scaleFactor;
                    if (imageWidth > maxWidth)
                    {
                        scaleFactor = imageWidth / maxWidth;
                        imageWidth = maxWidth;
                        imageHeight /= scaleFactor;
                    }

                    if (imageHeight > maxHeight)
                    {
                        scaleFactor = imageHeight / maxHeight;
                        imageHeight = maxHeight;
                        imageWidth /= scaleFactor;
                    }

                    // The image is drawn at the client area's origin, so any unused space lies to
                    // the right and below.
                    pageGraphics.DrawImage(img, 0, 0, imageWidth, imageHeight);
                }

                using var ms = new MemoryStream();
                doc.Save(ms);
                ms.Position = 0;
                // Close(true) releases the document after its bytes are written to ms.
                doc.Close(true);
                result.File = new() { Data = ms.ToArray(), Mime = "application/pdf" };
            }
            catch (Exception ex)
            {
                // This also catches null options, unmapped sizes and undecodable image data, so a
                // single bad file fails the whole conversion.
                _Logger.LogError(ex, "Error while converting image to PDF");
                result = new()
                {
                    ExceptionMessage = $"{ex.Message}{Environment.NewLine}************* STACK *************{Environment.NewLine}{ex.StackTrace}"
                };
            }
            finally
            {
                watch.Stop();
                // Runs in finally, so the time is recorded whether conversion succeeded or failed.
                result.ProcessingTimeInMilliseconds = watch.ElapsedMilliseconds;
            }

            return result;
        }).ConfigureAwait(false);
    }
}
