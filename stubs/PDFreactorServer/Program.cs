// Stand-in for the PDFreactor web service (a renderer, so only a plain one): it puts the text of the HTML it gets on
// pages, as a PDF (PdfPig's builder, Helvetica) or as PNG images (SkiaSharp). It answers the REST convert call of the
// PDFreactor client stand-in and the SOAP calls of the PDFreactor 7 client (src/PDFreactor). Listens on 127.0.0.1:9423
// unless --urls says otherwise.
using System.Text.Json.Serialization;
using PDFreactorServer;
using RealObjects.PDFreactor.Webservice.Client;

var builder = WebApplication.CreateSlimBuilder(args);
builder.WebHost.UseUrls(builder.Configuration["urls"] ?? "http://127.0.0.1:9423");
builder.Services.ConfigureHttpJsonOptions(o => o.SerializerOptions.Converters.Add(new JsonStringEnumConverter()));
var app = builder.Build();

app.MapGet("/", () => "PDFreactor stand-in service");

app.MapPost("/service/rest/convert.json", (Configuration configuration) =>
{
    double Media(MediaFeature feature, double fallback) =>
        configuration.MediaFeatureValues?.FirstOrDefault(v => v.MediaFeature == feature) is { } value ? Rendering.Points(value.Value) : fallback;

    var document = new Rendering(configuration.Document, Media(MediaFeature.WIDTH, Rendering.A4Width), Media(MediaFeature.HEIGHT, Rendering.A4Height));
    return document.Error != null
        ? Results.UnprocessableEntity(new Result { Error = document.Error })
        : Results.Ok(new Result { Document = document.Pdf(), NumberOfPages = document.Pages.Count });
});

app.MapPost("/pdfreactor/services/PDFreactor", Soap.HandleAsync);

app.Run();
