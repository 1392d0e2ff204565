using System.Formats.Asn1;
using System.Security.Cryptography;
using System.Security.Cryptography.Pkcs;
using System.Security.Cryptography.X509Certificates;
using System.Text;
using System.Text.RegularExpressions;

namespace obletec.Pdf.Tests;

/// <summary>Self-signed certificates for the tests, and a check of a PDF's signature over its signed byte range.</summary>
internal static class Signatures
{
    public static byte[] Pfx(string password)
    {
        using var rsa = RSA.Create(2048);
        var request = new CertificateRequest("CN=obletec test signer", rsa, HashAlgorithmName.SHA256, RSASignaturePadding.Pkcs1);
        using var certificate = request.CreateSelfSigned(DateTimeOffset.Now.AddDays(-1), DateTimeOffset.Now.AddYears(1));
        return certificate.Export(X509ContentType.Pfx, password);
    }

    /// <summary>Checks that the signature covers the whole file but its own contents and verifies; returns the signer.</summary>
    public static X509Certificate2 Verify(byte[] pdf)
    {
        var text = Encoding.Latin1.GetString(pdf);
        var range = Regex.Match(text, @"/ByteRange\s*\[\s*(\d+)\s+(\d+)\s+(\d+)\s+(\d+)\s*\]");
        Assert.True(range.Success, "no signature");
        var (a, b, c, d) = (int.Parse(range.Groups[1].Value), int.Parse(range.Groups[2].Value), int.Parse(range.Groups[3].Value), int.Parse(range.Groups[4].Value));
        Assert.Equal((0, pdf.Length), (a, c + d));

        var contents = Convert.FromHexString(text[(a + b)..c].Trim().Trim('<', '>'));
        var signature = new AsnReader(contents, AsnEncodingRules.BER).ReadEncodedValue().ToArray();
        var cms = new SignedCms(new ContentInfo(pdf[a..(a + b)].Concat(pdf[c..(c + d)]).ToArray()), detached: true);
        cms.Decode(signature);
        cms.CheckSignature(verifySignatureOnly: true);
        return cms.SignerInfos[0].Certificate!;
    }
}
