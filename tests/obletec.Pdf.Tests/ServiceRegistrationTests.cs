/*
 * Checks that AddPdfServices, given a fresh temp directory, registers services that each resolve
 * within a scope to their registered implementation type. It also checks that the ZUGFeRD schema,
 * transform and code list files are written, each non-empty, under that directory.
 */
using Microsoft.Extensions.DependencyInjection;
using obletec.Pdf.Extensions;
using obletec.Pdf.Model;

namespace obletec.Pdf.Tests;

public class ServiceRegistrationTests
{
    [Fact]
    public void AddPdfServices_ResolvesEveryServiceAndExtractsTheZugferdResources()
    {
        var baseDir = Directory.CreateTempSubdirectory().FullName;
        var services = new ServiceCollection().AddLogging().AddPdfServices(baseDir);

        using var provider = services.BuildServiceProvider();
        using var scope = provider.CreateScope();
        // Registrations are picked out by the namespace of their interface, and the count is fixed
        // at 11, so adding or removing a service means changing this number.
        var pdfServices = services.Where(d => d.ServiceType.Namespace == "obletec.Pdf.Interfaces").ToList();
        Assert.Equal(11, pdfServices.Count);
        // Resolving within a scope lets scoped registrations resolve along with singletons and
        // transients.
        Assert.All(pdfServices, d => Assert.IsType(d.ImplementationType!, scope.ServiceProvider.GetRequiredService(d.ServiceType)));

        var zugferdDir = ResourceExtractor.GetZugferdFilePath(baseDir);
        Assert.StartsWith(baseDir, zugferdDir);
        foreach (var suffix in new[] { ".xsd", ".xslt", "_codedb.xml",
                     "_urn_un_unece_uncefact_data_standard_ReusableAggregateBusinessInformationEntity_100.xsd",
                     "_urn_un_unece_uncefact_data_standard_QualifiedDataType_100.xsd",
                     "_urn_un_unece_uncefact_data_standard_UnqualifiedDataType_100.xsd" })
        {
            // The suffix is passed as the assertion message, so a failure names the missing or
            // empty file.
            Assert.True(new FileInfo(Path.Combine(zugferdDir, ResourceExtractor.ZugferdSchemaFileName + suffix)).Length > 0, suffix);
        }
    }
}
