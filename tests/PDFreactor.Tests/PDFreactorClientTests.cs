/*
 * Four xUnit facts drive a PDFreactor client through conversions from HTML content, from bytes and
 * from file URLs. Their results are checked with PdfPig, with PNG signatures, and with the page
 * count, log and error text the client reports. Each test builds its own client. The style-sheet
 * test reads the client's private configuration by reflection to see what its next request would
 * carry.
 */
using System;
using System.IO;
using System.Linq;
using System.Text;
using Xunit;
using PigDocument = UglyToad.PdfPig.PdfDocument;

namespace PDFreactorClient.Tests
{
    /// <summary>The PDFreactor 7 client against the stand-in service on localhost:9423.</summary>
    public class PDFreactorClientTests
    {
        /// <summary>
        /// PNG files begin with these four bytes. The image test compares the first four bytes of
        /// each returned image with them.
        /// </summary>
        private static readonly byte[] _PngSignature = { 0x89, (byte)'P', (byte)'N', (byte)'G' };

        private static string Lines(int count) =>
            "<html><body>" + string.Concat(Enumerable.Range(1, count).Select(i => "<p>Line " + i + "</p>")) + "</body></html>";

        [Fact]
        public void RenderDocument_FromContentAndFromBytes_GivesThePdfWithItsSettingsAndItsPageCount()
        {
            var client = new PDFreactor();
            client.SetTitle("Delivery note 17");
            client.SetAuthor("Dispatch");
            var html = "<html><head><title>t</title></head><body><h1>Delivery note</h1><p>Item &amp; price</p></body></html>";

            // Title and author are set once before both calls, so both PDFs must carry them.
            var fromContent = client.RenderDocumentFromContent(html);
            var fromBytes = client.RenderDocumentFromByteArray(Encoding.UTF8.GetBytes(html));

            // The error text is checked only after the second conversion. It also serves as the
            // assertion message, so a failure shows what the service reported.
            Assert.True(string.IsNullOrEmpty(client.GetError()), client.GetError());
            Assert.Equal(1, client.GetNumberOfPages(true));
            Assert.Contains("Rendered 1 page", client.GetLog());
            foreach (var pdf in new[] { fromContent, fromBytes })
            {
                using (var document = PigDocument.Open(pdf))
                {
                    // PdfPig's page text joins the letters without the break between heading and
                    // paragraph. The &amp; entity must come back as a plain ampersand.
                    Assert.Equal("Delivery noteItem & price", document.GetPage(1).Text);
                    Assert.Equal(("Delivery note 17", "Dispatch"), (document.Information.Title, document.Information.Author));
                }
            }
        }

        [Fact]
        public void RemoveAllUserStyleSheetsScriptsAndXsltStyleSheets_ThenAddingOne_KeepsOnlyTheNewOne()
        {
            var client = new PDFreactor();
            client.AddUserStyleSheet("p { color: red }", null, null, null);
            client.AddUserScript("var removed;", null, false);
            client.AddXSLTStyleSheet("<removed/>", null);

            client.RemoveAllUserStyleSheets();
            client.RemoveAllUserScripts();
            client.RemoveAllXSLTStyleSheets();
            client.AddUserStyleSheet("h1 { color: blue }", null, null, null);
            client.AddUserScript("var added;", null, false);
            client.AddXSLTStyleSheet("<added/>", null);

            // What the client sends to the service with its next conversion.
            var configuration = (PDFreactorWebserviceConfiguration)typeof(PDFreactor)
                .GetField("pdfReactorWebserviceConfiguration", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).GetValue(client);
            // Each list must hold exactly the one entry added after the RemoveAll calls, in the
            // order added.
            Assert.Equal(new[] { "h1 { color: blue }" }, configuration.userStyleSheets.Select(s => s.content));
            Assert.Equal(new[] { "var added;" }, configuration.userScripts.Select(s => s.content));
            Assert.Equal(new[] { "<added/>" }, configuration.XSLTStyleSheets.Select(s => s.content));
        }

        [Fact]
        public void RenderDocumentAsArray_FromUrl_GivesOnePngPerPage()
        {
            var file = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".html");
            File.WriteAllText(file, Lines(60));
            var client = new PDFreactor();

            // The path is passed as a file URL.
            var images = client.RenderDocumentFromURLAsArray(new Uri(file).AbsoluteUri);

            Assert.NotNull(images);
            // Sixty paragraphs give two pages, and so two PNG images.
            Assert.Equal(2, images.Length);
            Assert.All(images, png => Assert.Equal(_PngSignature, png.Take(4)));
            Assert.Equal(2, client.GetNumberOfPages(false));
        }

        [Fact]
        public void RenderDocument_OfAnEmptyDocument_GivesNoPdfAndTheServicesError()
        {
            var client = new PDFreactor();
            var emptyFile = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".html");
            File.WriteAllText(emptyFile, "");
            const string error = "The document is empty: there is nothing to render.";

            // A body with no content counts as empty too. Each of the four inputs (empty body,
            // empty string, zero bytes, empty file) must give null and the same error text.
            Assert.Null(client.RenderDocumentFromContent("<html><body></body></html>"));
            Assert.Equal(error, client.GetError());
            // As images: the service's result has an error and no output array.
            Assert.Null(client.RenderDocumentFromContentAsArray(""));
            Assert.Equal(error, client.GetError());
            Assert.Null(client.RenderDocumentFromByteArrayAsArray(new byte[0]));
            Assert.Equal(error, client.GetError());
            Assert.Null(client.RenderDocumentFromURLAsArray(new Uri(emptyFile).AbsoluteUri));
            Assert.Equal(error, client.GetError());
        }
    }
}
