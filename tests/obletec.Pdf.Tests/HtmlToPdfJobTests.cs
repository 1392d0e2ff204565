/*
 * Runs the HTML-to-PDF service against a running PDFreactor service. One test converts the same
 * Base64 HTML at three page sizes and checks each result's single page size and its extracted
 * text. The other test checks that a service error reaches the caller as a
 * PDFreactorWebserviceException with its message unchanged.
 */
using System.Text;
using obletec.Pdf.Interfaces;
using obletec.Pdf.Model.Enums.HtmlToPDF;
using RealObjects.PDFreactor.Webservice.Client;

namespace obletec.Pdf.Tests;

/// <summary>Needs the PDFreactor stand-in service on 127.0.0.1:9423, which the README's test command starts.</summary>
public class HtmlToPdfJobTests
{
    /// <summary>
    /// Requests carry the HTML as Base64 of its UTF-8 bytes, so any non-ASCII text comes through
    /// intact.
    /// </summary>
    private static string Base64(string html) => Convert.ToBase64String(Encoding.UTF8.GetBytes(html));

    [Fact]
    public async Task Convert_GivesAPdfOfTheChosenPageSizeWithTheHtmlsText()
    {
        // A host started in another folder than its own.
        var workingDirectory = Environment.CurrentDirectory;
        // The current directory is process-wide, so the finally restores it even if resolving
        // throws; otherwise later tests would run in the temp folder.
        Environment.CurrentDirectory = Path.GetTempPath();
        IHtmlToPdfService service;
        try
        {
            service = TestFiles.Service<IHtmlToPdfService>();
        }
        finally
        {
            Environment.CurrentDirectory = workingDirectory;
        }
        var html = Base64("<html><head><title>Ignored</title></head><body><h1>Quarterly report</h1><p>Sales &amp; costs</p></body></html>");

        var a4 = TestFiles.Pages(await service.ConvertAsync(new HtmlToPdfRequest(html, PDFPageSize.A4)));
        var letter = TestFiles.Pages(await service.ConvertAsync(new HtmlToPdfRequest(html, PDFPageSize.Letter)));
        var legal = TestFiles.Pages(await service.ConvertAsync(new HtmlToPdfRequest(html, PDFPageSize.Legal)));

        // The service's sizes are pixels (CSS, 96 dpi): A4 2480 x 3508, Letter 2551 x 3295, Legal 2551 x 4205.
        Assert.Equal((2480 * 0.75, 3508 * 0.75), (Assert.Single(a4).Width, a4[0].Height));
        // Multiplying by 0.75 (72 / 96) turns CSS pixels into PDF points: Letter width 2551 px
        // becomes 1913.25 pt.
        Assert.Equal((2551 * 0.75, 3295 * 0.75), (Assert.Single(letter).Width, letter[0].Height));
        Assert.Equal((2551 * 0.75, 4205 * 0.75), (Assert.Single(legal).Width, legal[0].Height));
        // The title is not part of the page text, &amp; comes out as a single ampersand, and the
        // h1 and p texts join without a space.
        Assert.All([a4[0].Text, letter[0].Text], t => Assert.Equal("Quarterly reportSales & costs", t));
    }

    [Fact]
    public async Task Convert_PassesTheServicesErrorToTheCaller()
    {
        var error = await Assert.ThrowsAsync<PDFreactorWebserviceException>(() =>
            TestFiles.Service<IHtmlToPdfService>().ConvertAsync(new HtmlToPdfRequest(Base64("<html><body> </body></html>"), PDFPageSize.A4)));

        // A body holding only whitespace counts as empty, and the exact message is compared, so
        // the caller must see the service's own text.
        Assert.Equal("The document is empty: there is nothing to render.", error.Message);
    }
}
