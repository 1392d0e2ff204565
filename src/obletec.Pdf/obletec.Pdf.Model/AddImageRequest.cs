/*
 * Input for placing an image on one page of a PDF, with its location, size and rotation.
 */
namespace obletec.Pdf.Model.AddImage;

public interface IAddImageRequest
{
    byte[] PDFFile { get; }
    int PageNumber { get; }
    IImageSettings ImageSettings { get; }
}

public interface IImageSettings
{
    byte[] Image { get; }
    System.Drawing.PointF Location { get; }
    System.Drawing.SizeF Size { get; }
    float RotationAngle { get; }
}
