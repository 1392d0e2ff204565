/*
 * Lays each page of a base PDF over a stationery PDF page chosen by the page's position, building
 * a new document from the request's document settings. For each base page, StationeryAsync picks
 * stationery data by type and loads the first page of that stationery. It draws the content page
 * onto it as a template and imports the result; a page with no matching stationery is imported
 * unchanged. The saved bytes are then compressed and protected in the same order the merge service
 * uses.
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
using obletec.Pdf.Model.Stationery;
using StationeryPageType = obletec.Pdf.Model.Enums.Stationery.Type;

namespace obletec.Pdf.Services;

public class PdfStationeryService : IPdfStationeryService
{
    private readonly ILogger _Logger;

    public PdfStationeryService(ILogger<PdfStationeryService> logger)
    {
        _Logger = logger;
    }


    ///<inheritdoc/>
    public async Task<byte[]> StationeryAsync(IStationeryRequest request)
    {
        return await Task.Run(() =>
        {
            using var baseDocument = new PdfLoadedDocument(request.StationeryOptions.BasePdf);
            using var mergedMemoryStream = new MemoryStream();
            using var document = PdfProcessing.CreatePdfDocument(request.DocumentSettings);

            document.EnableMemoryOptimization = true;
            baseDocument.EnableMemoryOptimization = true;

            var numberOfPages = baseDocument.Pages.Count;
            // Page settings take zero margins and the size of the first base page.
            document.PageSettings.Margins.All = 0;
            document.PageSettings.Size = baseDocument.Pages[0].Size;
            var stationeryPageSettings = request.StationeryOptions.StationeryPageSettings;

            // The loop counter is 1-based so it can be compared directly with numberOfPages, and i
            // - 1 is the page index.
            for (int i = 1; i <= numberOfPages; i++)
            {
                var contentPage = baseDocument.Pages[i - 1];
                byte[]? stationeryData = null;

                // An AnyPage entry overrides every other type and is used on all pages.
                if (stationeryPageSettings.Any(s => s.Type == StationeryPageType.AnyPage))
                {
                    // When several entries share a type, FirstOrDefault takes the first one in the
                    // list.
                    stationeryData = stationeryPageSettings.FirstOrDefault(s => s.Type == StationeryPageType.AnyPage)?.Data;
                }
                else
                {
                    // Priority is first page, then last page, then second-to-last page, then
                    // Default. In a 2-page document, page 1 is both first and second-to-last, so
                    // FirstPage wins when present; otherwise SecondLast applies. When nothing
                    // matches, stationeryData stays null.
                    if (i == 1 && stationeryPageSettings.Any(s => s.Type == StationeryPageType.FirstPage))
                    {
                        stationeryData = stationeryPageSettings.FirstOrDefault(s => s.Type == StationeryPageType.FirstPage)?.Data;
                    }
                    else if (numberOfPages == i && stationeryPageSettings.Any(s => s.Type == StationeryPageType.LastPage))
                    {
                        stationeryData = stationeryPageSettings.FirstOrDefault(s => s.Type == StationeryPageType.LastPage)?.Data;
                    }
                    else if (numberOfPages - 1 == i && stationeryPageSettings.Any(s => s.Type == StationeryPageType.SecondLast))
                    {
                        stationeryData = stationeryPageSettings.FirstOrDefault(s => s.Type == StationeryPageType.SecondLast)?.Data;
                    }
                    else if (stationeryPageSettings.Any(s => s.Type == StationeryPageType.Default))
                    {
                        stationeryData = stationeryPageSettings.FirstOrDefault(s => s.Type == StationeryPageType.Default)?.Data;
                    }
                }

                if (stationeryData != null)
                {
                    using var loadedPdfStationery = new PdfLoadedDocument(stationeryData);
                    loadedPdfStationery.EnableMemoryOptimization = true;
                    // Only the stationery's first page is used. The content page is drawn over it
                    // as a template at the origin and stretched to the content page's size, so the
                    // content sits on top of the stationery artwork.
                    var template = contentPage.CreateTemplate();
                    var stationeryPage = loadedPdfStationery.Pages[0];
                    stationeryPage.Graphics.DrawPdfTemplate(template, new PointF(0, 0), contentPage.Size);
                    document.ImportPage(loadedPdfStationery, stationeryPage);
                    // The stationery document is closed only after its page has been imported.
                    loadedPdfStationery.Close(true);
                }
                else
                {
                    document.ImportPage(baseDocument, contentPage);
                }
            }

            // The document is saved before both documents are closed, and the bytes are read from
            // the stream afterwards.
            document.Save(mergedMemoryStream);
            document.Close(true);
            baseDocument.Close(true);
            var data = mergedMemoryStream.ToArray();

            if (request.DocumentSettings.Compress)
            {
                data = PdfProcessing.Compress(new DefaultConcatenateCompress { PDFFile = data });
            }

            // Protect runs after compression so that the signature and encryption cover the final
            // bytes.
            data = data.Protect(request.DocumentSettings.SecurityOptions, request.DocumentSettings.SigningOptions);
            return data;
        }).ConfigureAwait(false);
    }
}
