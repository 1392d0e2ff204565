// Stand-in for Syncfusion.Drawing and Syncfusion.Licensing: only the members this project calls.
namespace Syncfusion.Drawing
{
    public struct PointF(float x, float y)
    {
        public float X { get; set; } = x;
        public float Y { get; set; } = y;
    }

    public struct SizeF(float width, float height)
    {
        public float Width { get; set; } = width;
        public float Height { get; set; } = height;
    }
}

namespace Syncfusion.Licensing
{
    public static class SyncfusionLicenseProvider
    {
        /// <summary>The stand-in accepts no key: documents stay unlicensed and carry the notice.</summary>
        public static void RegisterLicense(string licenseKey)
        {
        }
    }
}
