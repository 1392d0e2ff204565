// Renders the HTML given on the command line to a PDF file through the PDFreactor 7 client and prints the page count,
// or the client's error. Needs a PDFreactor service on localhost:9423 (the README says how to start the stand-in).
// Usage: mono examples/PDFreactorExample/bin/Debug/net48/PDFreactorExample.exe "<html>...</html>" output.pdf
using System;
using System.IO;

internal static class Program
{
    private static int Main(string[] args)
    {
        if (args.Length != 2)
        {
            Console.Error.WriteLine("Usage: PDFreactorExample.exe \"<html>...</html>\" output.pdf");
            return 2;
        }

        var pdfReactor = new PDFreactor();
        var pdf = pdfReactor.RenderDocumentFromContent(args[0]);
        if (pdf == null)
        {
            Console.Error.WriteLine("PDFreactor error: " + pdfReactor.GetError());
            return 1;
        }

        File.WriteAllBytes(args[1], pdf);
        Console.WriteLine("Wrote " + args[1] + ": " + pdfReactor.GetNumberOfPages(true) + " page(s).");
        return 0;
    }
}
