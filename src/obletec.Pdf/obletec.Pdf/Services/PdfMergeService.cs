/*
 * Merges several input PDFs into one new document built from the request's document settings. Each
 * input's pages are rotated as requested, and the result can be repeated into copies, compressed
 * and then protected or signed. MergePdfAsync does all the work on a thread-pool task. It first
 * builds the combined document with PdfProcessing.CreatePdfDocument. When copies are needed, it
 * saves that document to bytes, reloads it and re-imports its pages into a second document.
 * Compression and Protect run last on the saved bytes, so any encryption or signature covers the
 * final, already compressed output.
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
global using System.Collections.Generic;
global using System.IO;
global using System.Threading.Tasks;
global using obletec.Pdf.Interfaces;
using Microsoft.Extensions.Logging;

namespace obletec.Pdf.Services;

public class PdfMergeService : IPdfMergeService
{
    private readonly ILogger<PdfMergeService> _Logger;

    public PdfMergeService(ILogger<PdfMergeService> logger)
    {
        _Logger = logger;
    }

    ///<inheritdoc/>
    public async Task<byte[]> MergePdfAsync(IMergeRequest mergeRequest)
    {
        // The Syncfusion calls are synchronous, so Task.Run moves them off the caller's thread,
        // and ConfigureAwait(false) lets the await resume without the captured context.
        return await Task.Run(() =>
        {
            try
            {
                _Logger.LogDebug("PDF Merge: Starting...");
                using var ms = new MemoryStream();

                using var pdfDocument = PdfProcessing.CreatePdfDocument(mergeRequest.DocumentSettings);
                pdfDocument.EnableMemoryOptimization = true;

                foreach (var fileMergeOption in mergeRequest.FileMergeOptions)
                {
                    // The page count before the import marks where this file's pages begin, so
                    // only the newly added pages get this file's rotation. With 3 pages already
                    // merged and a 2-page input, indices 3 and 4 are rotated.
                    var pageCount = pdfDocument.PageCount;

                    using var loadedDocument = new PdfLoadedDocument(fileMergeOption.Data)
                    {
                        EnableMemoryOptimization = true
                    };

                    // The range 0 to Count - 1 imports every page of the input file.
                    pdfDocument.ImportPageRange(loadedDocument, 0, loadedDocument.Pages.Count - 1);

                    for (int i = pageCount; i < pdfDocument.PageCount; i++)
                    {
                        pdfDocument.Sections[i].PageSettings.Rotate = fileMergeOption.Rotation;
                    }
                }

                // Zero or negative copy counts are treated as a single copy.
                var copiesToApply = Math.Max(1, mergeRequest.Copies);
                var copyOrder = mergeRequest.CopyOrder;

                byte[]? fileBytes;
                // The copy layout runs for more than one copy, or for FullFile order even with one
                // copy; the single-copy Document case saves the merged document directly.
                if (copiesToApply > 1 || copyOrder == CopyOrder.FullFile)
                {
                    _Logger.LogDebug($"PDF Merge: Applying copy layout ({copiesToApply}x, {copyOrder})...");
                    byte[] singleCopyBytes;
                    using (var tempStream = new MemoryStream())
                    {
                        // The merged document is saved and reloaded because ImportPageRange takes
                        // a PdfLoadedDocument as its source.
                        pdfDocument.Save(tempStream);
                        singleCopyBytes = tempStream.ToArray();
                    }

                    using var finalDocument = PdfProcessing.CreatePdfDocument(mergeRequest.DocumentSettings);
                    using var sourceStream = new MemoryStream(singleCopyBytes, false);
                    using var sourceDoc = new PdfLoadedDocument(sourceStream);
                    finalDocument.EnableMemoryOptimization = true;

                    // Document order repeats the whole sequence: pages 1, 2, 3 with 2 copies
                    // become 1, 2, 3, 1, 2, 3.
                    if (copyOrder == CopyOrder.Document)
                    {
                        for (int i = 0; i < copiesToApply; i++)
                        {
                            // pdfDocument's page count equals sourceDoc's page count, because
                            // sourceDoc was saved from it.
                            finalDocument.ImportPageRange(sourceDoc, 0, pdfDocument.Pages.Count - 1);
                        }
                    }
                    else if (copyOrder == CopyOrder.FullFile)
                    {
                        // FullFile order repeats each page in place: pages 1, 2, 3 with 2 copies
                        // become 1, 1, 2, 2, 3, 3.
                        for (int i = 0; i < pdfDocument.Pages.Count; i++)
                        {
                            for (int c = 0; c < copiesToApply; c++)
                            {
                                finalDocument.ImportPageRange(sourceDoc, i, i);
                            }
                        }
                    }

                    finalDocument.Save(ms);
                    fileBytes = ms.ToArray();
                }
                else
                {
                    pdfDocument.Save(ms);
                    fileBytes = ms.ToArray();
                }

                if (mergeRequest.DocumentSettings.Compress)
                {
                    // Compression works on the saved bytes with DefaultConcatenateCompress options
                    // and returns new bytes.
                    fileBytes = PdfProcessing.Compress(new DefaultConcatenateCompress { PDFFile = fileBytes });
                }

                // Protect returns the bytes unchanged when there are neither security nor signing
                // options.
                fileBytes = fileBytes.Protect(mergeRequest.DocumentSettings.SecurityOptions, mergeRequest.DocumentSettings.SigningOptions);

                _Logger.LogDebug("PDF Merge: Completed...");
                return fileBytes;
            }
            catch (Exception ex)
            {
                // The exception is logged and rethrown with its original stack trace intact.
                _Logger.LogError(ex, "Error while PDF Merge");
                throw;
            }
        }).ConfigureAwait(false);
    }
}
