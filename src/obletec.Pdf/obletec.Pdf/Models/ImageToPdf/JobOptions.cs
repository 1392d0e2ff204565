/*
 * Input for image-to-PDF conversion: the list of files to convert and the PDF page size to use.
 */
using System.Collections.Generic;
using obletec.WebApi.BaseModel.Common.v2;
using File = obletec.WebApi.BaseModel.Common.v2.File;
using obletec.Pdf.Model.Enums.ImagetoPDF;

namespace obletec.Pdf.Models.ImageToPdf
{
    public class JobOptions
    {
        public List<File> Files { get; set; }

        public PDFPageSize Size { get; set; }
    }
}
