namespace SyncFusion.License;

public static class Init
{
    /// <summary>Hands the key from SYNCFUSION_LICENSE_KEY, if any, to the Syncfusion licence provider.</summary>
    public static void RegisterLicense()
    {
        var key = Environment.GetEnvironmentVariable("SYNCFUSION_LICENSE_KEY");
        if (!string.IsNullOrEmpty(key))
        {
            Syncfusion.Licensing.SyncfusionLicenseProvider.RegisterLicense(key);
        }
    }
}
