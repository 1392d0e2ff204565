/*
 * Supplies the path of the native pdfium library when PdfiumViewer raises its resolve event,
 * choosing the folder by hosting environment and process bitness.
 */
using System;
using System.IO;
using PdfiumViewer;
using System.Reflection;
namespace obletec.Pdf.Helper;

internal static class PdfiumResolver
{
    internal static void ResolvePdfiumDll(object sender, PdfiumResolveEventArgs e)
    {
        // A non-empty WEBSITE_INSTANCE_ID selects the runtimes/win-x64 or win-x86/native layout
        // beside this assembly; otherwise the library is expected in an x64 or x86 subfolder.
        if (!string.IsNullOrEmpty(Environment.GetEnvironmentVariable("WEBSITE_INSTANCE_ID")))
        {
            // The library's bitness must match the process, because a 32-bit process cannot load a
            // 64-bit native library.
            if(Environment.Is64BitProcess)
            {
                e.PdfiumFileName = Path.Combine(Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location), 
                    "runtimes", "win-x64", "native", "pdfium.dll");
            }
            else
            {
                e.PdfiumFileName = Path.Combine(Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location), 
                    "runtimes", "win-x86", "native", "pdfium.dll");
            }
        }
        else
        {
            if(Environment.Is64BitProcess)
            {
                e.PdfiumFileName = Path.Combine(Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location), "x64", "pdfium.dll");
            }
            else
            {
                e.PdfiumFileName = Path.Combine(Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location), "x86", "pdfium.dll");
            }
        }
    }
}
