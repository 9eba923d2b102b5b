/*
 * Holds the product's license state and applies license keys entered by the user. Update accepts a
 * key in one of two ways. A key that TechWriterLicenseProvider.Validate approves becomes a normal
 * license, and its fields are written to the product's settings. A trial reset key restarts the
 * trial by storing a new encrypted start date. Expired and Cancelled are plain settable flags;
 * Update changes Expired and the trial days only on a reset.
 */
using System;
using System.Security.Cryptography;
using System.Windows.Forms;
using System.ComponentModel;

using Jaltetor.TechWriter.Common;
using System.Xml;
using System.Reflection;

namespace Jaltetor.TechWriter
{
    internal class TechWriterLicense : License, IProductLicense
    {
        private string mLicenseKey;
        private string mUserName;
        private string mProductCode;
        private string mFeatureCodes;
        private string mSupportExpires;
        private LicenseType mLicenseType;
        private double mTrialDays;
        private bool mCancelled;
        private bool mExpired;
        private int mLicenseVersion;

        public TechWriterLicense()
        {
        }

        /// <summary>
        /// Builds a license from values that are already known. key and user must not be null, but
        /// featureCodes may be. The product code and the support expiry stay null here and are set
        /// only by a successful Update.
        /// </summary>
        public TechWriterLicense(
            string key, 
            int version, 
            string user,
            LicenseType type,
            double trialDays, 
            string featureCodes)
        {
            if (key == null)
            {
                throw new ArgumentNullException("key");
            }

            if (user == null)
            {
                throw new ArgumentNullException("user");
            }
            
            mLicenseKey = key;
            mLicenseVersion = version;
            mUserName = user;
            mLicenseType = type;
            mTrialDays = trialDays;
            mFeatureCodes = featureCodes;
        }

        public string UserName
        {
            get
            {
                return mUserName;
            }
            set
            {
                mUserName = value;
            }
        }

        public override string LicenseKey
        {
            get
            {
                return mLicenseKey;
            }
        }

        public LicenseType LicenseType
        {
            get
            {
                return mLicenseType;
            }
            set
            {
                mLicenseType = value;
            }
        }

        public int LicenseVersion
        {
            get
            {
                return mLicenseVersion;
            }
        }
        
        public string FeatureCodes
        {
            get
            {
                return mFeatureCodes;
            }
            set
            {
                mFeatureCodes = value;
            }
        }

        public bool Expired
        {
            get
            {
                return mExpired;
            }
            set
            {
                mExpired = value;
            }
        }

        public bool Cancelled
        {
            get
            {
                return mCancelled;
            }
            set
            {
                mCancelled = value;
            }
        }

        public double TrialDays
        {
            get
            {
                return mTrialDays;
            }
        }

        public void SetLicenseKey(string key)
        {
            mLicenseKey = key;
        }
        
        /// <summary>
        /// Every argument is required, and a null one throws ArgumentNullException before anything
        /// is validated or changed. Returns true when either a full key or a reset key is accepted.
        /// A rejected key leaves both the license and the settings unchanged.
        /// </summary>
        public bool Update(
            ILicensedProduct product,
            string key,
            int version,
            string user,
            string productCode,
            string featureCodes,
            string supportExpires)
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

            if (featureCodes == null)
            {
                throw new ArgumentNullException("featureCodes");
            }

            if (productCode == null)
            {
                throw new ArgumentNullException("productCode");
            }

            if (supportExpires == null)
            {
                throw new ArgumentNullException("supportExpires");
            }

            try
            {
                if (TechWriterLicenseProvider.Validate(
                    key,
                    version,
                    user,
                    productCode,
                    featureCodes,
                    supportExpires))
                {
                    // The fields are set before the settings are written because those writes read
                    // the fields; Save then makes them persist.
                    mLicenseType = LicenseType.NormalLicense;
                    mUserName = user;
                    mLicenseKey = key;
                    mLicenseVersion = version;
                    mProductCode = productCode;
                    mFeatureCodes = featureCodes;
                    mSupportExpires = supportExpires;

                    product.Settings["LicenseUser"] = mUserName;
                    product.Settings["LicenseKey"] = mLicenseKey;
                    product.Settings["LicenseVersion"] = mLicenseVersion;
                    product.Settings["ProductCode"] = mProductCode;
                    product.Settings["FeatureCodes"] = mFeatureCodes;
                    product.Settings["SupportExpires"] = mSupportExpires;

                    product.Settings.Save();

                    return true;
                }
                else if (key.StartsWith("RESET:"))
                {
                    if (ValidateReset(key))
                    {
                        // The current time is stored in TrialStartDate as an encrypted XML UTC
                        // timestamp, and the license is marked unexpired with one trial day.
                        string time = XmlConvert.ToString(DateTime.Now, XmlDateTimeSerializationMode.Utc);
                        string encrypted = Encryption.Encrypt(time);
                        product.Settings["TrialStartDate"] = encrypted;
                        product.Settings.Save();

                        mExpired = false;
                        mTrialDays = 1;

                        return true;
                    }
                    else
                    {
                        return false;
                    }
                }
                else
                {
                    return false;
                }
            }
            catch (System.IO.FileLoadException)
            {
                // A FileLoadException raised during validation is shown to the user as an
                // installation problem, and the key is treated as rejected. Other exceptions
                // propagate to the caller.
                MessageBox.Show("A problem with the installation of TechWriter is preventing your license information from being validated. To resolve this problem, please make sure you have the Visual C++ runtime installed.\n\nSee http://www.microsoft.com/downloads/en/details.aspx?FamilyID=a5c84275-3b97-4ab7-a40d-3802b2af5fc2 for download information.", "Unable to validate license.", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                return false;
            }
        }

        public bool ValidateReset(string key)
        {
            Version v = Assembly.GetExecutingAssembly().GetName().Version;

            string trialResetKey = v.Revision.ToString() + v.Minor.ToString() + v.Build.ToString();

            char[] array = trialResetKey.ToCharArray();
            Array.Reverse(array);
            trialResetKey = new string(array);

            key = key.Substring(6);

            if (key.Length != trialResetKey.Length * 2)
            {
                return false;
            }

            for (int i = 0; i < trialResetKey.Length; i++)
            {
                if (key[i * 2 + 1] != trialResetKey[i])
                {
                    return false;
                }
            }

            return true;
        }

        /// <summary>
        /// The license holds nothing that needs releasing, so disposal does nothing.
        /// </summary>
        public override void Dispose()
        {
        }
    }
}
