/*
 * Renders the requested PDF pages to PNG images with PdfiumViewer and returns each image as a File
 * with the MIME type image/png. ConvertImageToPdfAsync registers a native library resolver for the
 * length of the call and removes it in finally. Pages are rendered in the order given, and the
 * loop stops at the first page number larger than the page count.
 */
global using System.Collections.Generic;
global using System.IO;
global using System.Linq;
global using System.Threading.Tasks;
global using System;
global using obletec.Barcode;
global using obletec.Barcode.Model;
global using obletec.Pdf.Interfaces;
global using BitMiracle.Docotic.Pdf;
global using obletec.Pdf.Models;
global using static System.Convert;
global using System.Globalization;
global using System.Security.Cryptography;
global using obletec.Pdf.Models.Compress;
global using obletec.Pdf.Model.Enums.Stationery;
global using obletec.Pdf.Helper;
global using System.Text.RegularExpressions;
global using System.Text;
global using obletec.Pdf.Model;
global using System.Threading;
global using System.Collections.Generic;
global using System.Threading.Tasks;
global using System.Diagnostics;
global using System.Text;
global using obletec.Pdf.Models.PdfToImage;
global using obletec.Pdf.Interfaces;
global using PdfiumViewer;
global using obletec.Pdf.Helper;
global using obletec.WebApi.BaseModel.Common.v2;
global using obletec.Pdf.Model;
global using Syncfusion.Pdf;
global using Syncfusion.Pdf.Parsing;
global using obletec.Pdf.Model.Merge;
global using obletec.Pdf.Model.Enums.Merge;
global using Microsoft.Extensions.Logging;
global using Syncfusion.Drawing;
using Microsoft.Extensions.Logging;
using File = obletec.WebApi.BaseModel.Common.v2.File;

namespace obletec.Pdf.Services;

public class PdfToImageService : IPdfToImageService
{
    private readonly ILogger _Logger;

    public PdfToImageService(ILogger<PdfToImageService> logger)
    {
        _Logger = logger;
    }

    ///<inheritdoc/>
    public async Task<ConvertResult> ConvertImageToPdfAsync(JobOptions options)
    {
        // Rendering is synchronous, so it runs on a thread-pool task.
        return await Task.Run(() =>
        {
            var result = new ConvertResult
            {
                Files = new List<File>(),
            };

            // The resolver is attached before PdfDocument.Load so that the Pdfium native library
            // can be found. The finally block detaches it, so handlers do not pile up on the
            // static event over repeated calls.
            PdfiumViewer.PdfiumResolver.Resolve += obletec.Pdf.Helper.PdfiumResolver.ResolvePdfiumDll;

            try
            {
                using (var pdfDoc = PdfiumViewer.PdfDocument.Load(new MemoryStream(options.FileBytes)))
                {
                    // Page numbers are 1-based, so each one is reduced by 1 for Pdfium's index.
                    foreach (var pageToConvert in options.PagesToConvert)
                    {
                        if (pageToConvert > pdfDoc.PageCount)
                        {
                            // This is break, not continue: later valid numbers are skipped too.
                            // With [1, 9, 2] on a 3-page file, only page 1 is rendered.
                            break;
                        }

                        // The page's width and height from PageSizes are truncated to int and
                        // passed together with the requested DPI and the CorrectFromDpi flag.
                        using (var image = pdfDoc.Render(pageToConvert - 1, (int)pdfDoc.PageSizes[pageToConvert - 1].Width, (int)pdfDoc.PageSizes[pageToConvert - 1].Height, options.DpiX, options.DpiY, PdfRenderFlags.CorrectFromDpi))
                        {
                            using (var ms = new MemoryStream())
                            {
                                image.Save(ms, System.Drawing.Imaging.ImageFormat.Png);
                                // Each PNG is added in render order, so result.Files lines up with
                                // the page numbers that were actually rendered.
                                result.Files.Add(new File
                                {
                                    Data = ms.ToArray(),
                                    Mime = "image/png",
                                });
                            }
                        }
                    }
                }
                return result;
            }
            catch (Exception e)
            {
                // The error is logged and rethrown, and finally still removes the resolver.
                _Logger.LogError(e, "Error converting PDF to Image");
                throw;
            }
            finally
            {
                PdfiumViewer.PdfiumResolver.Resolve -= obletec.Pdf.Helper.PdfiumResolver.ResolvePdfiumDll;
            }
        }).ConfigureAwait(false);
    }
}
