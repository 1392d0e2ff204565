/*
 * Plain data holder for IResponse: an exception message, a processing time in milliseconds and a
 * list of Files.
 */
using System;
using System.Collections.Generic;
using obletec.WebApi.BaseModel.Common.v2;
using File = obletec.WebApi.BaseModel.Common.v2.File;

namespace obletec.Pdf.Models.PdfToImage;

public class ConvertResult : IResponse
{

    public String ExceptionMessage
    {
        get;set;
    }

    public long ProcessingTimeInMilliseconds
    {
        get;set;
    }

    /// <summary>
    /// Files has no initializer, so it stays null until assigned.
    /// </summary>
    public List<File> Files
    {
        get;
        set;
    }
}
