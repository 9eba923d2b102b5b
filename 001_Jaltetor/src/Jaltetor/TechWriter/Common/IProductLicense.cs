/*
 * License record for a product, with a read-only key, version and trial days and settable state
 * flags; Update takes new key, user, product, feature and support details and returns a bool.
 */
namespace Jaltetor.TechWriter.Common
{
    public interface IProductLicense
    {
        string LicenseKey { get; }
        int LicenseVersion { get; }

        bool Expired { get; set; }
        string FeatureCodes { get; set; }
        LicenseType LicenseType { get; set; }
        double TrialDays { get; }
        string UserName { get; set; }
        bool Cancelled { get; set; }

        bool Update(ILicensedProduct product, string key, int version, string user,
                    string productCode, string featureCodes, string supportExpires);
    }
}
