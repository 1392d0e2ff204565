/*
 * Byte payload with a MIME type, plus an empty response marker interface.
 */
namespace obletec.WebApi.BaseModel.Common.v2;

public class File
{
    public byte[] Data { get; set; }
    public string Mime { get; set; }
}

public interface IResponse
{
}
