/*
 * Holds one settable base target directory path, which starts empty rather than null.
 */
namespace obletec.Pdf.Models;

public class ResourceSettings
{
    public string BaseTargetDir { get; set; } = string.Empty;
}
