/*
 * Exposes the program's persisted settings through ApplicationSettingsBase, with one property per
 * key. Each property reads and writes the base indexer under its own name. A single synchronized
 * instance, Default, is shared by all callers. User-scoped values are stored per user with string,
 * bool or int defaults. The two service addresses are application-scoped and have no setter here.
 * Dates and codes are kept as strings that stay empty until set.
 */
using System.Configuration;

namespace Jaltetor.TechWriter.Properties
{
    /// <summary>
    /// The program's settings: every key the code reads, user-scoped but for the service addresses. A fresh install is a
    /// trial (FeatureCodes "Trial") whose start date the first window start records (CallUpgrade).
    /// </summary>
    internal sealed class Settings : ApplicationSettingsBase
    {
        /// <summary>
        /// Synchronized wraps the instance so calls from several threads are serialized. The
        /// instance is created once, when the class is first used.
        /// </summary>
        private static Settings defaultInstance = (Settings)Synchronized(new Settings());

        public static Settings Default { get { return defaultInstance; } }

        /// <summary>
        /// Defaults are text converted to the property's type, so "True" yields true and "2"
        /// further down yields the int 2.
        /// </summary>
        [UserScopedSetting, DefaultSettingValue("True")]
        public bool CallUpgrade { get { return (bool)this["CallUpgrade"]; } set { this["CallUpgrade"] = value; } }

        [UserScopedSetting, DefaultSettingValue("True")]
        public bool CheckForUpdates { get { return (bool)this["CheckForUpdates"]; } set { this["CheckForUpdates"] = value; } }

        /// <summary>
        /// Kept as a string; an empty value means it has never been set.
        /// </summary>
        [UserScopedSetting, DefaultSettingValue("")]
        public string LastUpdate { get { return (string)this["LastUpdate"]; } set { this["LastUpdate"] = value; } }

        [UserScopedSetting, DefaultSettingValue("")]
        public string TrackingCode { get { return (string)this["TrackingCode"]; } set { this["TrackingCode"] = value; } }

        [UserScopedSetting, DefaultSettingValue("")]
        public string InstallTrackingCode { get { return (string)this["InstallTrackingCode"]; } set { this["InstallTrackingCode"] = value; } }

        [UserScopedSetting, DefaultSettingValue("")]
        public string InstallTrialStartDate { get { return (string)this["InstallTrialStartDate"]; } set { this["InstallTrialStartDate"] = value; } }

        [UserScopedSetting, DefaultSettingValue("")]
        public string TrialStartDate { get { return (string)this["TrialStartDate"]; } set { this["TrialStartDate"] = value; } }

        /// <summary>
        /// Defaults to the text Trial rather than to empty, unlike the other license fields.
        /// </summary>
        [UserScopedSetting, DefaultSettingValue("Trial")]
        public string FeatureCodes { get { return (string)this["FeatureCodes"]; } set { this["FeatureCodes"] = value; } }

        [UserScopedSetting, DefaultSettingValue("")]
        public string LicenseKey { get { return (string)this["LicenseKey"]; } set { this["LicenseKey"] = value; } }

        [UserScopedSetting, DefaultSettingValue("")]
        public string LicenseUser { get { return (string)this["LicenseUser"]; } set { this["LicenseUser"] = value; } }

        [UserScopedSetting, DefaultSettingValue("")]
        public string ProductCode { get { return (string)this["ProductCode"]; } set { this["ProductCode"] = value; } }

        [UserScopedSetting, DefaultSettingValue("")]
        public string SupportExpires { get { return (string)this["SupportExpires"]; } set { this["SupportExpires"] = value; } }

        /// <summary>
        /// The only int setting; it defaults to 2.
        /// </summary>
        [UserScopedSetting, DefaultSettingValue("2")]
        public int LicenseVersion { get { return (int)this["LicenseVersion"]; } set { this["LicenseVersion"] = value; } }

        /// <summary>
        /// Five fixed slots numbered 0 to 4 instead of one list; each slot is empty while unused.
        /// </summary>
        [UserScopedSetting, DefaultSettingValue("")]
        public string RecentProject0 { get { return (string)this["RecentProject0"]; } set { this["RecentProject0"] = value; } }

        [UserScopedSetting, DefaultSettingValue("")]
        public string RecentProject1 { get { return (string)this["RecentProject1"]; } set { this["RecentProject1"] = value; } }

        [UserScopedSetting, DefaultSettingValue("")]
        public string RecentProject2 { get { return (string)this["RecentProject2"]; } set { this["RecentProject2"] = value; } }

        [UserScopedSetting, DefaultSettingValue("")]
        public string RecentProject3 { get { return (string)this["RecentProject3"]; } set { this["RecentProject3"] = value; } }

        [UserScopedSetting, DefaultSettingValue("")]
        public string RecentProject4 { get { return (string)this["RecentProject4"]; } set { this["RecentProject4"] = value; } }

        /// <summary>
        /// This and the next two build options default to off.
        /// </summary>
        [UserScopedSetting, DefaultSettingValue("False")]
        public bool ShowDialogBeforeBuild { get { return (bool)this["ShowDialogBeforeBuild"]; } set { this["ShowDialogBeforeBuild"] = value; } }

        [UserScopedSetting, DefaultSettingValue("False")]
        public bool OpenOutputFolderAfterBuild { get { return (bool)this["OpenOutputFolderAfterBuild"]; } set { this["OpenOutputFolderAfterBuild"] = value; } }

        [UserScopedSetting, DefaultSettingValue("False")]
        public bool ViewOutputAfterBuild { get { return (bool)this["ViewOutputAfterBuild"]; } set { this["ViewOutputAfterBuild"] = value; } }

        [UserScopedSetting, DefaultSettingValue("")]
        public string RegisteredUser { get { return (string)this["RegisteredUser"]; } set { this["RegisteredUser"] = value; } }

        [UserScopedSetting, DefaultSettingValue("")]
        public string RegisteredEmail { get { return (string)this["RegisteredEmail"]; } set { this["RegisteredEmail"] = value; } }

        // The addresses of the product update and crash-report services, as generated web service proxies read theirs:
        // the stand-in server (stubs/VendorServices) on this machine.
        [ApplicationScopedSetting, SpecialSetting(SpecialSetting.WebServiceUrl), DefaultSettingValue("http://127.0.0.1:8424/services/ProductUpdate.asmx")]
        public string ProductUpdateUrl { get { return (string)this["ProductUpdateUrl"]; } }

        /// <summary>
        /// Application-scoped, so it has only a getter. Like ProductUpdateUrl, it is marked as a
        /// web service address, and the ProductUpdate constructor reads that one.
        /// </summary>
        [ApplicationScopedSetting, SpecialSetting(SpecialSetting.WebServiceUrl), DefaultSettingValue("http://127.0.0.1:8424/services/CrashReport.asmx")]
        public string CrashReportUrl { get { return (string)this["CrashReportUrl"]; } }
    }
}
