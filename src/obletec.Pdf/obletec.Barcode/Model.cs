/*
 * Input and output of barcode encoding: the options default to a 200 by 200 QR code with margin 1
 * and empty content, and a result carries a status, an error message and the image bytes.
 */
using obletec.Barcode.Model.Enums;
using ZXing;

namespace obletec.Barcode.Model;

public class BarcodeEncodeOptions
{
    public string Content { get; set; } = string.Empty;
    public BarcodeFormat Format { get; set; } = BarcodeFormat.QR_CODE;
    public int Width { get; set; } = 200;
    public int Height { get; set; } = 200;
    public int Margin { get; set; } = 1;
}

public class EncodeResult
{
    public Status Status { get; set; }
    public string ErrorMessage { get; set; }
    /// <summary>The barcode as PNG.</summary>
    public byte[] Image { get; set; } = [];
}
