/*
 * Turns Base64-encoded HTML into PDF bytes through the PDFreactor web service client. The
 * constructor loads the PDFreactor assembly from the folder of the executing assembly.
 * ConvertAsync decodes the HTML into a Configuration, lets SetPageSize append width and height
 * media feature values, converts on a thread-pool thread and returns the document bytes.
 */
using obletec.Pdf.Interfaces;
using obletec.Pdf.Model.Enums.HtmlToPDF;
using obletec.Pdf.Model.HtmlToPdf;
using Microsoft.Extensions.Logging;
using RealObjects.PDFreactor.Webservice.Client;
using System;
using System.Reflection;
using System.Text;

namespace obletec.Pdf.Services;

public class HtmlToPdfService : IHtmlToPdfService
{
    private readonly ILogger<HtmlToPdfService> _Logger;

    public HtmlToPdfService(ILogger<HtmlToPdfService> logger)
    {
        _Logger = logger;
        // Loads PDFreactor.dll from the same directory as the running assembly, so the file must
        // ship next to it. This runs each time the service is constructed.
        Assembly.LoadFrom(Path.Combine(Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location), "PDFreactor.dll"));
    }

    public async Task<byte[]> ConvertAsync(IHtmlToPdfRequest request)
    {
        // Conversion runs inside Task.Run, and ConfigureAwait(false) keeps the continuation off
        // any captured context.
        return await Task.Run(() =>
        {
            // request.Html must be valid Base64. Convert.FromBase64String throws FormatException
            // otherwise, and with no catch here that exception reaches the caller.
            var config = new Configuration { Document = Base64Decode(request.Html) };
            SetPageSize(request.PageSize, config);
            // A new client is created for each call, and only the Document property of the result
            // is returned.
            return new PDFreactor().Convert(config).Document;
        }).ConfigureAwait(false);
    }

    private static string Base64Decode(string base64EncodedData)
    {
        byte[] base64EncodedBytes = Convert.FromBase64String(base64EncodedData);
        // The decoded bytes are always read as UTF-8, so HTML saved in another charset before
        // Base64 encoding comes out with altered non-ASCII characters.
        return Encoding.UTF8.GetString(base64EncodedBytes);
    }

    private static void SetPageSize(PDFPageSize size, Configuration config)
    {
        // Both stay zero for any size no case below matches, and the media features are then added
        // as "0px".
        int pageWidth = 0;
        int pageHeight = 0;
        // Each case gives a portrait pixel width and height, and each height equals the width of
        // the next larger size in its series. For example, A4 is 2480 by 3508 and A3 is 3508 by
        // 4961. Legal and Letter share the width 2551.
        switch (size)
        {
            case PDFPageSize.A0:
                pageWidth = 9933;
                pageHeight = 14043;
                break;

            case PDFPageSize.A1:
                pageWidth = 7016;
                pageHeight = 9933;
                break;

            case PDFPageSize.A2:
                pageWidth = 4961;
                pageHeight = 7016;
                break;

            case PDFPageSize.A3:
                pageWidth = 3508;
                pageHeight = 4961;
                break;

            case PDFPageSize.A4:
                pageWidth = 2480;
                pageHeight = 3508;
                break;

            case PDFPageSize.A5:
                pageWidth = 1748;
                pageHeight = 2480;
                break;

            case PDFPageSize.A6:
                pageWidth = 1240;
                pageHeight = 1748;
                break;

            case PDFPageSize.B0:
                pageWidth = 11811;
                pageHeight = 16701;
                break;

            case PDFPageSize.B1:
                pageWidth = 8350;
                pageHeight = 11811;
                break;

            case PDFPageSize.B2:
                pageWidth = 5906;
                pageHeight = 8350;
                break;

            case PDFPageSize.B3:
                pageWidth = 4169;
                pageHeight = 5906;
                break;

            case PDFPageSize.B4:
                pageWidth = 2953;
                pageHeight = 4169;
                break;

            case PDFPageSize.B5:
                pageWidth = 2079;
                pageHeight = 2953;
                break;

            case PDFPageSize.B6:
                pageWidth = 1476;
                pageHeight = 2079;
                break;

            case PDFPageSize.B7:
                pageWidth = 1039;
                pageHeight = 1476;
                break;

            case PDFPageSize.B8:
                pageWidth = 732;
                pageHeight = 1039;
                break;

            case PDFPageSize.Legal:
                pageWidth = 2551;
                pageHeight = 4205;
                break;

            case PDFPageSize.Letter:
                pageWidth = 2551;
                pageHeight = 3295;
                break;
        }

        // Sets the CSS width and height media features that media queries in the HTML are
        // evaluated against; A4, for example, gives "2480px" and "3508px". The values are
        // appended, so entries already in MediaFeatureValues are kept.
        config.MediaFeatureValues.Add(new MediaFeatureValue
        {
            MediaFeature = MediaFeature.WIDTH,
            Value = $"{pageWidth}px"
        });
        config.MediaFeatureValues.Add(new MediaFeatureValue
        {
            MediaFeature = MediaFeature.HEIGHT,
            Value = $"{pageHeight}px"
        });
    }
}
