// Stand-in for the PDFreactor web service: the SOAP calls of the PDFreactor 7 client (not answered yet).
namespace PDFreactorServer;

internal static class Soap
{
    internal static Task<IResult> HandleAsync(HttpRequest request) =>
        Task.FromResult(Results.StatusCode(StatusCodes.Status501NotImplemented));
}
