/*
 * Stamps a generated barcode image onto a PDF at a position given in a caller-chosen unit.
 * AddBarcodeAsync encodes the barcode first and throws if encoding did not succeed. It then loads
 * the PDF and calls AddBarcodeToPage on every page or only the first, depending on the request
 * type, before saving. AddBarcodeToPage rotates the image, converts the position to points and
 * draws the image at its own size.
 */
using obletec.Barcode;
using obletec.Barcode.Model;
using obletec.Barcode.Model.Enums;
using obletec.Pdf.Interfaces;
using obletec.Pdf.Model.AddBarcode;
using obletec.Pdf.Model.Enums.AddBarcode;
using obletec.Pdf.Helper;
using Microsoft.Extensions.Logging;
using Syncfusion.Drawing;
using Syncfusion.Pdf;
using Syncfusion.Pdf.Graphics;
using Syncfusion.Pdf.Parsing;
using System;
using System.IO;
using System.Threading.Tasks;
using Encoder = obletec.Barcode.Encoder;

namespace obletec.Pdf.Services;

public class PdfAddBarcodeService : IPdfAddBarcodeService
{
    private readonly ILogger<PdfAddBarcodeService> _Logger;

    public PdfAddBarcodeService(ILogger<PdfAddBarcodeService> logger)
    {
        _Logger = logger;
    }

    public async Task<byte[]> AddBarcodeAsync(IAddBarcodeRequest request)
    {
        return await Task.Run(() =>
        {
            EncodeResult codeResult = Encoder.Process(request.BarcodeEncodeOptions);
            // The check runs before the PDF is loaded, so a failed encode never touches the
            // document. The encoder's error message goes into the thrown exception.
            if (codeResult.Status != Status.Successful)
            {
                throw new Exception($"Barcode generation failed! {codeResult.ErrorMessage}");
            }

            using var ms = new MemoryStream();
            using (PdfLoadedDocument loadedDocument = new(request.PDFFile))
            {
                int pageCount = loadedDocument.Pages.Count;
                // Type values other than AllPages and OnePage match no case, so the document is
                // saved unchanged.
                switch (request.Type)
                {
                    case Model.Enums.AddBarcode.Type.AllPages:
                        // Add barcode image in each page
                        for (int i = 1; i <= pageCount; i++)
                        {
                            // The loop counts pages from 1, so the zero-based indexer needs i - 1.
                            AddBarcodeToPage(loadedDocument.Pages[i - 1], codeResult.Image, request.RotationAngle, request.BarcodePosition);
                        }
                        break;
                    case Model.Enums.AddBarcode.Type.OnePage:
                        // Add barcode image in first page
                        AddBarcodeToPage(loadedDocument.Pages[0], codeResult.Image, request.RotationAngle, request.BarcodePosition);
                        break;

                }


                loadedDocument.Save(ms);
                loadedDocument.Close(true);
                return ms.ToArray();
            }
        }).ConfigureAwait(false);
    }

    private static void AddBarcodeToPage(PdfPageBase page, byte[] imageBytes, int rotationAngle, BarcodePosition position)
    {
        using PdfBitmap image = new(ImageHelper.Rotate(imageBytes, rotationAngle, out SizeF _));
        PdfUnitConverter converter = new();
        // Parsing is by name: the member name of position.Unit must exactly match a
        // PdfGraphicsUnit member, or this throws.
        if (!Enum.TryParse(position.Unit.ToString(), out PdfGraphicsUnit unit))
        {
            throw new Exception("Can not convert Unit to PdfGraphicsUnit!");
        }

        // Both coordinates are converted from the requested unit into points before drawing.
        float y = converter.ConvertUnits(position.YValue, unit, PdfGraphicsUnit.Point);
        float x = converter.ConvertUnits(position.XValue, unit, PdfGraphicsUnit.Point);
        page.Graphics.DrawImage(image, new PointF(x, y));
    }
}
