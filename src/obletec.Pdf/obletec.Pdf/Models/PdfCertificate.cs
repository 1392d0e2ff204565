using System.IO;

namespace obletec.Pdf.Models;

public class PdfCertificate
{
    /// <summary>
    /// Password to sign the BasePdf.
    /// </summary>
    public string Password { get; set; }

    /// <summary>
    /// File in the <see cref="byte"/>[] that is needed to sign the BasePdf.
    /// </summary>
    public MemoryStream CertificateStream { get; private set; }

    /// <summary>
    /// Constructor, initialize the two parameters.
    /// </summary>
    /// <param name="certificate"></param>
    /// <param name="password"></param>
    public PdfCertificate(byte[] certificate, string password)
    {
        // The stream wraps the given array without copying it, so later changes to the array show
        // through the stream.
        CertificateStream = new MemoryStream(certificate);
        this.Password = password;
    }

    /// <summary>
    /// Constructor, initialize the two parameters
    /// </summary>
    /// <param name="certificate"></param>
    /// <param name="password"></param>
    public PdfCertificate(MemoryStream certificate, string password)
    {
        // The stream is stored as given, not copied, so reading starts at the caller's current
        // position.
        CertificateStream = certificate;
        this.Password = password;
    }
}
