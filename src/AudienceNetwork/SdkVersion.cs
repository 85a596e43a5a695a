/*
 * Returns a constant build version string for this ad library.
 */
namespace AudienceNetwork
{
    public class SdkVersion
    {
        public static string Build
        {
            get { return "4.99.1"; }
        }
    }
}
