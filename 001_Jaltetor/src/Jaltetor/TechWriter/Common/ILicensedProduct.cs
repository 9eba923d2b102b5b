using System.Configuration;

namespace Jaltetor.TechWriter.Common
{
    /// <summary>
    /// Support for a licensed product
    /// </summary>
    public interface ILicensedProduct
    {
        /// <summary>
        /// Application settings
        /// </summary>
        ApplicationSettingsBase Settings
        {
            // TechWriterLicense.Update writes "LicenseUser" and "LicenseKey" here and calls Save,
            // so both settings must exist.
            get;
        }

        /// <summary>
        /// Product code
        /// </summary>
        string ProductCode
        {
            // Every license key accepted by TechWriterLicense.Update must start with this code.
            get;
        }

        /// <summary>
        /// Current e-Seller store code
        /// </summary>
        string StoreCode
        {
            get;
        }
    }
}
