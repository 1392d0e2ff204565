namespace obletec.Pdf.Model;

/// <summary>
/// Writes the ZUGFeRD resources embedded in this assembly (schemas, rule set, code list) into a folder under the base directory.
/// </summary>
public static class ResourceExtractor
{
    private const string _ZugferdResourcePrefix = "Zugferd/";

    public const string ZugferdSchemaFileName = "FACTUR-X_EN16931";

    public static string GetZugferdFilePath(string baseTargetDir) => Path.Combine(baseTargetDir, "Zugferd");

    public static void ExtractResources(string baseTargetDir)
    {
        var targetDir = Directory.CreateDirectory(GetZugferdFilePath(baseTargetDir)).FullName;
        var assembly = typeof(ResourceExtractor).Assembly;

        foreach (var resourceName in assembly.GetManifestResourceNames().Where(n => n.StartsWith(_ZugferdResourcePrefix)))
        {
            using var resource = assembly.GetManifestResourceStream(resourceName)!;
            using var target = System.IO.File.Create(Path.Combine(targetDir, resourceName[_ZugferdResourcePrefix.Length..]));
            resource.CopyTo(target);
        }
    }
}
