/*
 * Registers the PDF library with a dependency-injection container in one call. It first registers
 * licenses for the Docotic and Syncfusion libraries, then stores the target directory as singleton
 * options. Next it calls ResourceExtractor.ExtractResources with that directory, and finally maps
 * each service interface to its implementation with scoped lifetime. The license and extraction
 * steps run eagerly while the container is being set up, not when a service is first resolved, so
 * they repeat each time this method is called.
 */
using obletec.Pdf.Interfaces;
using obletec.Pdf.Model;
using obletec.Pdf.Models;
using BitMiracle.Docotic;
using obletec.Pdf.Services;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.Options;

namespace obletec.Pdf.Extensions;

public static class ServiceCollectionExtensions
{
    public static IServiceCollection AddPdfServices(this IServiceCollection services, string baseTargetDir)
    {
        // Add license information for Docotic PDF
        LicenseManager.AddLicenseData("DOCOTIC-LICENSE-KEY-PLACEHOLDER", "Example Company GmbH (company.example)");
            
        // Registers the Syncfusion license through the SyncFusion helper, before any
        // Syncfusion-based service can be resolved.
        SyncFusion.License.Init.RegisterLicense();
        
        // Add resource settings
        var resourceSettings = new ResourceSettings {BaseTargetDir = baseTargetDir};
        // Options.Create wraps the settings so services can depend on IOptions<ResourceSettings>.
        // As a singleton, every scope shares this one instance.
        services.AddSingleton(Options.Create(resourceSettings));
        
        // Extract resources
        ResourceExtractor.ExtractResources(baseTargetDir);
            
        // Add services
        services.AddScoped<IPdfAddBarcodeService, PdfAddBarcodeService>();
        // Scoped lifetime gives each DI scope its own instance of each service, shared within that
        // scope.
        services.AddScoped<IPdfAddImageService, PdfAddImageService>();
        services.AddScoped<IHtmlToPdfService, HtmlToPdfService>();
        services.AddScoped<IImageToPdfService, ImageToPdfService>();
        services.AddScoped<IPdfMergeService, PdfMergeService>();
        services.AddScoped<IOldPdfService, OldPdfService>();
        services.AddScoped<IPdfToImageService, PdfToImageService>();
        services.AddScoped<IPdfZugferdService, PdfZugferdService>();
        services.AddScoped<IPdfStationeryService, PdfStationeryService>();
        services.AddScoped<IPdfDigitalSignService, PdfDigitalSignService>();
        services.AddScoped<IPdfCompressService, PdfCompressService>();
            
        // Returns the same collection so registrations can be chained.
        return services;
    }
}
