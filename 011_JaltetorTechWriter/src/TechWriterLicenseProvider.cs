/*
 * Supplies licenses through the .NET LicenseProvider mechanism and offers static helpers to
 * validate keys, open the purchase page and work out trial or beta status. GetLicense builds a
 * license on the first successful request and keeps it in a static field; later requests return it
 * without reading the instance's settings again. A product whose FeatureCodes setting is "Trial"
 * gets a trial license whose age is measured from a stored start date. Any other product has its
 * key checked by Validate, and a failed check leaves nothing cached. EnforceTrialPeriod turns the
 * day count into a message and sets the expired and cancelled flags.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using System.Diagnostics;
using Jaltetor.TechWriter.Common;
using System.Xml;

namespace Jaltetor.TechWriter
{
  // This class is for validating the TechWriter license at run-time.
  class TechWriterLicenseProvider: LicenseProvider
  {
    /// <summary>
    /// Static, so every instance of this provider shares one license; once set, this class never
    /// rebuilds or clears it.
    /// </summary>
    private static TechWriterLicense mLicense;
    /// <summary>
    /// Time elapsed since the trial start; used only while building a trial license.
    /// </summary>
    private TimeSpan usage;

    public override License GetLicense(LicenseContext context, Type type, object instance, bool allowExceptions)
    {
      if (context == null) {
        throw new ArgumentNullException("context");
      }
      if (type == null) {
        throw new ArgumentNullException("type");
      }
      if (instance == null) {
        throw new ArgumentNullException("instance");
      }
      
      string message = null;

      // If we have not verified that the license is valid yet then do so.
      if (mLicense == null) {

        ILicensedProduct product = instance as ILicensedProduct;

        // If this is a licensed product then check its license.
        if (product != null) {

          // Check for trial version.
          string featureCodes = product.Settings["FeatureCodes"] as string;
          // Only the exact string "Trial" selects the trial path; null or any other value goes to
          // key validation.
          if (featureCodes != "Trial") {

            // Get the license settings.
            string key = product.Settings["LicenseKey"] as string;
            // The unboxing cast throws if the LicenseVersion setting is missing or is not an int.
            int version = (int)product.Settings["LicenseVersion"];
            string user = product.Settings["LicenseUser"] as string;
            string productCode = product.Settings["ProductCode"] as string;
            string supportExpires = product.Settings["SupportExpires"] as string;

            // Verify that the license is valid.
            if (Validate(key, version, user, productCode, featureCodes, supportExpires)) {
              // Built only when Validate succeeds. Otherwise mLicense stays null, so the next call
              // validates again, and this call ends in a LicenseException when allowExceptions is
              // set.
              mLicense = new TechWriterLicense(key, version, user,
                LicenseType.Full, 0, featureCodes);
            }

          } else {

            // First see when the trial period started.
            // This conversion must use the server datetime format in order to compare correctly.
            string strStartDate = Encryption.Decrypt(product.Settings["TrialStartDate"].ToString());
            // A null result counts as a start at DateTime.MinValue. That makes the day count very
            // large, so EnforceTrialPeriod marks the trial both expired and cancelled.
            if (strStartDate == null) {
              usage = DateTime.Now.Subtract(DateTime.MinValue);
            } else {
              DateTime dateStart = XmlConvert.ToDateTime(strStartDate, XmlDateTimeSerializationMode.Local);
              usage = DateTime.Now.Subtract(dateStart);
            }

            // Passes the elapsed days where the full license passes 0, and is cached just like a
            // full license.
            mLicense = new TechWriterLicense(featureCodes, 2, featureCodes,
              LicenseType.Trial, usage.TotalDays, "STE");

          }
        }
      }

      // If we still don't have a license that means the license was invalid.
      if (allowExceptions && mLicense == null) {
        if (message == null) {
          throw new LicenseException(type);
        } else {
          throw new LicenseException(type, instance, message);
        }
      }

      // With allowExceptions false, a failed key check, or an instance that is not an
      // ILicensedProduct, returns null here.
      return mLicense;
    }

    public static bool Validate(string key, int version, string user,
      string productCode, string featureCodes, string supportExpires)
    {
      if (key == null) {
        throw new ArgumentNullException("key");
      }
      if (user == null) {
        throw new ArgumentNullException("user");
      }
      if (productCode == null) {
        throw new ArgumentNullException("productCode");
      }
      if (featureCodes == null) {
        throw new ArgumentNullException("featureCodes");
      }
      if (supportExpires == null) {
        throw new ArgumentNullException("supportExpires");
      }

      // The key is checked against these five values in this order: the machine fingerprint for
      // the given version, product code, feature codes, support expiry, then user.
      List<string> products = new List<string>();
      products.Add(MachineFingerPrint.Value(version));
      products.Add(productCode);
      products.Add(featureCodes);
      products.Add(supportExpires);
      products.Add(user);

      return TechWriterLicenseManager.ValidateLicense(key, products);
    }

    public static int Buy(ILicensedProduct product, string edition, IProductLicense license)
    {
      if (product == null) {
        throw new ArgumentNullException("product");
      }
      if (license == null) {
        throw new ArgumentNullException("license");
      }

      string url = string.Format("http://www.vendor.example/buynow.aspx");
      if (ShowWebPage(url, true)) {
        return 1928;
      }

      // Reached when neither the default handler nor the fallback browser could open the page;
      // ShowWebPage has already shown its message.
      return -1;
    }

    public static string EnforceTrialPeriod(IProductLicense license)
    {
      const int TrialDays = 15;
      const int BetaTestDays = 15;

      string message = null;

      // For a trial, TrialDays counts upward. At 10 days the message says 5 days left. At 15 or 16
      // days the trial is expired, and above 16 it is also cancelled.
      if (license.LicenseType == LicenseType.Trial) {
        if (license.TrialDays >= TrialDays) {
          message = "Your trial period has expired.";
          license.Expired = true;
        } else {
          message = string.Format("There are {0} days left in your trial.", Convert.ToInt32(TrialDays - license.TrialDays));
          license.Expired = false;
        }

        // Don't allow trial if someone sets their clock back too far.
        if (license.TrialDays > (TrialDays + 1)) {
          license.Cancelled = true;
        }
      } else if (license.LicenseType == LicenseType.Beta) {
        // For a beta, TrialDays is read as days remaining. A value of 3 reports 3 days left, -1
        // marks the beta expired, and anything below -15 also cancels it. Other license types
        // return null and change no flag.
        if (license.TrialDays < 0) {
          message = "Beta Release: The beta test period has expired.";
          license.Expired = true;
        } else {
          message = string.Format("Beta Release: {0} days left for beta testing.", Convert.ToInt32(license.TrialDays));
        }

        // Don't allow beta if someone sets their clock back too far.
        if (license.TrialDays < (-BetaTestDays)) {
          license.Cancelled = true;
        }
      }

      return message;
    }

    /// <summary>
    /// Tries the default handler for the address first, then Internet Explorer by executable name.
    /// Only a Win32Exception triggers the fallback; any other exception propagates.
    /// </summary>
    private static bool ShowWebPage(string url, bool showError)
    {
      try {
        Process.Start(url);
      } catch (Win32Exception) {
        try {
          Process.Start("iexplore.exe", url);
        } catch (Win32Exception) {
          if (showError) {
            MessageBox.Show(
              "Please start our web browser and enter the following address into the command line:\n\n" + url,
              "Unable to start your default web browser.");
          }
          return false;
        }
      }
      return true;
    }
  }
}
