/*
 * Response for image-to-PDF conversion, carrying the output File, an exception message and the
 * processing time in milliseconds.
 */
using obletec.Pdf.Model.Enums.General;
using obletec.WebApi.BaseModel.Common.v2;
using File = obletec.WebApi.BaseModel.Common.v2.File;

namespace obletec.Pdf.Models.ImageToPdf;

public class ConvertResult : IResponse
{
    public string ExceptionMessage { get; set; }
    public long ProcessingTimeInMilliseconds { get; set; }
    public File File { get; set; }
}
