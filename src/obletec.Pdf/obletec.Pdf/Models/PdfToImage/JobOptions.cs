/*
 * Options for rendering PDF pages: the PDF bytes, the pages to convert, and the horizontal and
 * vertical DPI, both 200 by default.
 */
using System.Collections.Generic;
using Syncfusion.Pdf.Parsing;

namespace obletec.Pdf.Models.PdfToImage;

public class JobOptions
{
    public byte[]? FileBytes { get; set; }
    private List<int> _PagesToConvert;
    public List<int> PagesToConvert
    {
        get
        {
            // The list is filled only when FileBytes is set and the list is null or empty. For
            // example, a 3-page file yields [1, 2, 3], using 1-based page numbers inclusive of the
            // last page. With FileBytes null, the getter returns whatever was assigned, possibly
            // null.
            if (FileBytes != null && (_PagesToConvert == null || _PagesToConvert.Count == 0))
            {
                _PagesToConvert = [];
                var lastPDFPage = GetLastPDFPage(FileBytes);

                for (var page = 1; page <= lastPDFPage; page++)
                {
                    _PagesToConvert.Add(page);
                }
            }

            return _PagesToConvert;
        }
        set => _PagesToConvert = value;
    }

    public float DpiX { get; set; }
    public float DpiY { get; set; }

    public JobOptions()
    {
        DpiX = 200;
        DpiY = 200;
    }

    private static int GetLastPDFPage(byte[] fileBytes)
    {
        // The using declaration disposes the loaded document once the page count has been read.
        using var pdfDocument = new PdfLoadedDocument(fileBytes);
        return pdfDocument.Pages.Count;
    }
}
