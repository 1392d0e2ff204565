// Stand-in for PDFreactor's .NET REST client (RealObjects.PDFreactor.Webservice.Client): only the members this project
// calls. It posts the configuration to a PDFreactor service as JSON and returns the service's result.
using System.Net.Http.Json;
using System.Text.Json;
using System.Text.Json.Serialization;

namespace RealObjects.PDFreactor.Webservice.Client;

public class PDFreactor(string url)
{
    public const string DefaultUrl = "http://localhost:9423/service/rest";

    internal static readonly JsonSerializerOptions JsonOptions = new(JsonSerializerDefaults.Web) { Converters = { new JsonStringEnumConverter() } };

    public PDFreactor() : this(DefaultUrl)
    {
    }

    public string Url { get; } = url;

    /// <summary>Converts the configuration's document; a service error, or no service, is a <see cref="PDFreactorWebserviceException"/>.</summary>
    public Result Convert(Configuration configuration)
    {
        using var client = new HttpClient();
        using var request = new HttpRequestMessage(HttpMethod.Post, Url.TrimEnd('/') + "/convert.json")
        {
            Content = JsonContent.Create(configuration, options: JsonOptions),
        };

        HttpResponseMessage response;
        try
        {
            response = client.Send(request);
        }
        catch (HttpRequestException ex)
        {
            throw new PDFreactorWebserviceException($"The PDFreactor service at {Url} could not be reached: {ex.Message}", ex);
        }

        using (response)
        {
            var body = response.Content.ReadAsStringAsync().GetAwaiter().GetResult();
            var result = string.IsNullOrEmpty(body) ? null : JsonSerializer.Deserialize<Result>(body, JsonOptions);
            if (!response.IsSuccessStatusCode || result?.Document == null)
            {
                throw new PDFreactorWebserviceException(result?.Error ?? $"The PDFreactor service answered {(int)response.StatusCode} {response.ReasonPhrase}.");
            }
            return result;
        }
    }
}

public class Configuration
{
    /// <summary>The document: its content, or a URL.</summary>
    public string Document { get; set; }
    public List<MediaFeatureValue> MediaFeatureValues { get; set; } = [];
}

public class MediaFeatureValue
{
    public MediaFeature MediaFeature { get; set; }
    public string Value { get; set; }
}

public enum MediaFeature
{
    WIDTH,
    HEIGHT,
}

public class Result
{
    public byte[] Document { get; set; }
    public int NumberOfPages { get; set; }
    public string Error { get; set; }
}

public class PDFreactorWebserviceException(string message, Exception innerException = null) : Exception(message, innerException);
