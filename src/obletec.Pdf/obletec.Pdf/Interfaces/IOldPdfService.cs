/*
 * Declares two members marked obsolete: synchronous signing of PDF bytes with a certificate, and
 * asynchronous combination of a base PDF with a stationery PDF.
 */
using obletec.Pdf.Models;
using System.Threading.Tasks;

namespace obletec.Pdf.Interfaces;

public interface IOldPdfService
{
    [System.Obsolete("Use Digital Sign method in pdf class")]
    byte[] Sign(byte[] pdfFile, PdfCertificate certificate);
    
    [System.Obsolete("Used by V2 Api")]
    Task<byte[]> StationeryAsync(byte[] basePdf, byte[] stationeryPdf);
}
