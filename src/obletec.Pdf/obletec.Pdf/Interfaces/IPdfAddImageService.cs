/*
 * Declares two asynchronous ways to add an image to a PDF. One takes a request object; the other
 * takes page number, position, size and rotation angle directly.
 */
using System.Threading.Tasks;
using obletec.Pdf.Model.AddImage;
using Syncfusion.Drawing;

namespace obletec.Pdf.Interfaces;

public interface IPdfAddImageService
{
    Task<byte[]> AddImageAsync(IAddImageRequest request);
    Task<byte[]> AddImageAsync(byte[] pdfFile, int pageNumber, byte[] imageFile, PointF point, SizeF size, float rotationAngle);
}
