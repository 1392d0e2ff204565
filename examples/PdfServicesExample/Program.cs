// Turns the images named on the command line into one PDF with obletec.Pdf's images-to-PDF service.
// Usage: dotnet run --project examples/PdfServicesExample -- output.pdf image1.png [image2.jpg ...]
using Microsoft.Extensions.DependencyInjection;
using obletec.Pdf.Extensions;
using obletec.Pdf.Interfaces;
using obletec.Pdf.Model.Enums.ImagetoPDF;
using obletec.Pdf.Models.ImageToPdf;
using WebFile = obletec.WebApi.BaseModel.Common.v2.File;

// The output path plus at least one image are required, so fewer than two arguments prints the
// usage and exits with 1.
if (args.Length < 2)
{
    Console.Error.WriteLine("Usage: PdfServicesExample output.pdf image1 [image2 ...]");
    return 1;
}

var services = new ServiceCollection().AddLogging().AddPdfServices(Path.Combine(Path.GetTempPath(), "obletec.Pdf"));
using var provider = services.BuildServiceProvider();
var imageToPdf = provider.CreateScope().ServiceProvider.GetRequiredService<IImageToPdfService>();

// Every argument after the output path becomes one file of the job, read whole into memory and
// tagged with the generic MIME "image"; the page size is A4.
var result = await imageToPdf.ConvertImageToPdfAsync(new JobOptions
{
    Size = PDFPageSize.A4,
    Files = args.Skip(1).Select(path => new WebFile { Data = File.ReadAllBytes(path), Mime = "image" }).ToList(),
});

// A non-null ExceptionMessage alone marks failure: nothing is written and the exit code is 1.
if (result.ExceptionMessage != null)
{
    Console.Error.WriteLine(result.ExceptionMessage);
    return 1;
}

File.WriteAllBytes(args[0], result.File.Data);
Console.WriteLine($"Wrote {args[0]} ({result.File.Data.Length} bytes) in {result.ProcessingTimeInMilliseconds} ms.");
return 0;
