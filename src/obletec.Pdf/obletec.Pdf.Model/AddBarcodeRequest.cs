/*
 * Input for stamping a barcode into a PDF: the file, the encoding options, one page or all pages,
 * a rotation, and a position in a chosen unit.
 */
using obletec.Pdf.Model.Enums.AddBarcode;

namespace obletec.Pdf.Model.AddBarcode;

public interface IAddBarcodeRequest
{
    byte[] PDFFile { get; }
    BarcodeEncodeOptions BarcodeEncodeOptions { get; }
    Enums.AddBarcode.Type Type { get; }
    int RotationAngle { get; }
    BarcodePosition BarcodePosition { get; }
}

public class BarcodePosition
{
    public Unit Unit { get; set; }
    public float XValue { get; set; }
    public float YValue { get; set; }
}
