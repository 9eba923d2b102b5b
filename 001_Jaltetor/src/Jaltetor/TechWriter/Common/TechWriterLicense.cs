using System;
using System.ComponentModel;

namespace Jaltetor.TechWriter.Common
{
    /// <summary>
    /// TechWriter license
    /// </summary>
    public class TechWriterLicense : License
    {
        // Local:
        private string  mLicenseKey;
        private string  mUserName;
        private LicenseType mLicenseType;
        private double mTrialDays;

        /// <summary>
        /// Constructor
        /// </summary>		
        public TechWriterLicense()
        {
        }

        /// <summary>    
        /// Constructor
        /// </summary>
        /// <param name="key">License key</param>
        /// <param name="user">License user name</param>
        /// <param name="type">License type</param>
        /// <param name="trialDays">Number of days in the trial</param>
        public TechWriterLicense(string key, string user, LicenseType type, double trialDays)
        {
            // Null key or user is rejected. Empty strings are accepted.
            if (key == null)
            {
                throw new ArgumentNullException("key");
            }
            if (user == null)
            {
                throw new ArgumentNullException("user");
            }
            
            this.mLicenseKey = key;
            this.mUserName = user;
            this.mLicenseType = type;
            this.mTrialDays = trialDays;
            
        }

        // Public:

        /// <summary>
        /// User of this license
        /// </summary>
        public string UserName
        {
            get { return mUserName; }
            set { mUserName = value; }
        }

        /// <summary>
        /// The key attached to this license
        /// </summary>
        public override string LicenseKey
        {
            get { return mLicenseKey; }
        }

        /// <summary>
        /// The type of license.
        /// </summary>
        public LicenseType LicenseType
        {
            get { return mLicenseType; }
            set { mLicenseType = value; }
        }

        /// <summary>
        /// Number of days in the trial
        /// </summary>
        public double TrialDays
        {
            // Read-only, so it can only be set through the constructor. The parameterless
            // constructor leaves it at 0, with the key and user null and the type None.
            get { return mTrialDays; }
        }

        ///<summary>
        ///Set the license key
        ///</summary>
        ///<param name="key">The new license key</param>
        public void SetLicenseKey(string key)
        {
            // No null check and no validation here, unlike the constructor and Update.
            this.mLicenseKey = key;
        }

        /// <summary>
        /// Update and validate a license
        /// </summary>
        /// <param name="product">(in) The licensed product</param>
        /// <param name="key">(in) The license key</param>
        /// <param name="user">(in) The license user</param>
        /// <returns>True if the license is valid</returns>
        public bool Update(ILicensedProduct product, string key, string user)
        {
            if (product == null)
            {
                throw new ArgumentNullException("product");
            }
            if (key == null)
            {
                throw new ArgumentNullException("key");
            }
            if (user == null)
            {
                throw new ArgumentNullException("user");
            }

            // A key is accepted only if it starts with the product code and the provider validates
            // it for this user. On failure nothing changes and false is returned.
            if (key.StartsWith(product.ProductCode) && TechWriterLicenseProvider.Validate(key, user)) // Valid
            {
                // The fields are updated before the settings are saved. If Save throws, this
                // instance already reports Full with the new key and user.
                mLicenseType = LicenseType.Full;
                mUserName = user;
                mLicenseKey = key;
                // Both values are written back under fixed setting names, so the product's
                // settings must define "LicenseUser" and "LicenseKey".
                product.Settings["LicenseUser"] = mUserName;
                product.Settings["LicenseKey"] = mLicenseKey;
                product.Settings.Save();
                return true;
            }

            return false;
        }

        /// <summary>
        /// De-allocates the license
        /// </summary>
        public override void Dispose()
        {
        }
    }

}
