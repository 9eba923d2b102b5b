using System;
using System.ComponentModel;
using System.IO;

namespace Jaltetor.TechWriter.Common
{
    /// <summary>
    /// Determines what type of license is associated with a TechWriter document based on the serial number
    /// provided to the TechWriter application.
    /// </summary>
    public class TechWriterLicenseProvider : LicenseProvider
    {
        /// <summary>
        /// Shared by every caller for the life of the process. Once set it is never cleared, so a
        /// later purchase or key change only takes effect in a new process.
        /// </summary>
        private static TechWriterLicense mLicense = null;

        /// <summary>
        /// Gets the license for TechWriter.
        /// </summary>
        /// <param name="context">A LicenseContext indicating the locations in which you can use the licensed object.</param>
        /// <param name="type">A Type representing the type of object the license is requested for.</param>
        /// <param name="instance">An object representing the instance that is requesting the license. If null, you are requesting a static license.</param>
        /// <param name="allowExceptions">true to throw a LicenseException if a valid license cannot be granted; false to examine the context parameter without throwing an exception. You typically supply a false value when you use the LicenseManager to explicitly ask whether the end developer owns a license for this object.</param>
        /// <returns>An instance of the TechWriterLicense class.</returns>
        public override License GetLicense(LicenseContext context, Type type, object instance, bool allowExceptions)
        {
            // Check parameters
            if (context == null)
            {
                throw new ArgumentNullException("context");
            }
            else if (type == null)
            {
                throw new ArgumentNullException("type");
            }
            else if (instance == null)
            {
                throw new ArgumentNullException("instance");
            }
            
            // Never assigned, so a failure below always throws the single-argument
            // LicenseException.
            string exception = null;

            // The license is kept static as in you can't have some TechWriter trial documents
            // mixed with TechWriter Full License documents generated.
            if (TechWriterLicenseProvider.mLicense == null)
            {
                // An instance that is not an ILicensedProduct leaves the license null, which
                // throws when allowExceptions is true and returns null otherwise.
                if (instance is ILicensedProduct)
                {
                    ILicensedProduct product = instance as ILicensedProduct;
                    string key = product.Settings["LicenseKey"] as string;
                    // Keys that do not begin with the product code are treated as trial. This
                    // includes a blank key, while a null key throws here.
                    if (key.StartsWith(product.ProductCode))
                    {
                        string user = product.Settings["LicenseUser"] as string;
                        // A key with the right prefix that fails validation leaves the license
                        // null rather than falling back to trial.
                        if (Validate(key, user))
                        {
                            TechWriterLicenseProvider.mLicense = new TechWriterLicense(key, user, LicenseType.Full, 0.0);
                        }
                    }
                    else
                    {
                        // This is a Trial version.  To prevent the user from simply removing the TechWriter
                        // application and re-installing the application to remove the Trial period limit,
                        // the trial period is measured from the creation date of the assembly file.
                        string assemblyFile = System.Reflection.Assembly.GetAssembly(type).Location;
                        FileInfo info = new FileInfo(assemblyFile);
                        // The trial age is in fractional days, e.g. an assembly file created 10.5
                        // days ago gives 10.5. Copying the file to a new location resets its
                        // creation time.
                        TimeSpan days = DateTime.Now.Subtract(info.CreationTime);
                        // The key is passed as both key and user name because a trial has no
                        // registered user.
                        TechWriterLicenseProvider.mLicense = new TechWriterLicense(key, key, LicenseType.Trial, days.TotalDays);
                    }  
                }
            } 

            if (allowExceptions && TechWriterLicenseProvider.mLicense == null)
            {
                if (exception == null)
                {
                    throw new LicenseException(type);
                }
                else
                {
                    throw new LicenseException(type, instance, exception);
                }                
            }
            return TechWriterLicenseProvider.mLicense;
        }

        /// <summary>
        /// Returns true only when the store control reports a positive result. Zero and negative
        /// results both mean invalid.
        /// </summary>
        public static bool Validate(string key, string user)
        {
            // Check parameters
            if (key == null)
            {
                throw new ArgumentNullException("key");
            }
            else if (user == null)
            {
                throw new ArgumentNullException("user");
            }

            ESELLERATECONTROL350Lib.eSellerClass eSellerObj = new ESELLERATECONTROL350Lib.eSellerClass();

            int ret = eSellerObj.ValidateSerialNumber(key, user, "", "YOUR_STORE_ID"); 

            if (ret > 0)
            {
                return true;
            }
            else
            {
                return false;
            }
        }

        /// <summary>
        /// Returns the store control's purchase result unchanged. Only zero is treated as success,
        /// and only then are the license and settings updated.
        /// </summary>
        public static int Buy(ILicensedProduct product, TechWriterLicense license)
        {
            // Check parameters
            if (product == null)
            {
                throw new ArgumentNullException("product");
            }
            else if (license == null)
            {
                throw new ArgumentNullException("license");
            }

            ESELLERATECONTROL350Lib.eSellerClass eSellerObj = new ESELLERATECONTROL350Lib.eSellerClass();

            int ret = eSellerObj.Purchase(
                    "YOUR_PUBLISHER_ID", 
                    product.StoreCode, 
                    "", // OrderReference 
                    "http://www.vendor.example/",
                    "", // Promotion
                    "", // UserName
                    0, // ChargeType
                    "", // code1
                    "", // code2
                    "", // code3
                    "", // code4
                    "" // code5
                    );
            if (ret == 0)
            {
                int count = eSellerObj.GetSerialNumberCount();
                // The serial number is fetched at the last index, so if several are returned the
                // final one is used.
                license.SetLicenseKey(eSellerObj.GetSerialNumber(count));
                license.UserName = eSellerObj.GetSerialNumberKey(1);
                license.LicenseType = LicenseType.Full;
                product.Settings["LicenseKey"] = license.LicenseKey;
                product.Settings["LicenseUser"] = license.UserName;
                // The key and user are persisted so that the next GetLicense call in a new process
                // finds a full license.
                product.Settings.Save();
            }
            return ret;
        }
    }
}
