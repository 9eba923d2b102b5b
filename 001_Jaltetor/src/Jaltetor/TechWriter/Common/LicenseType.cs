namespace Jaltetor.TechWriter.Common
{
    /// <summary>
    /// The license type, used by the object model
    /// </summary>
    public enum LicenseType
    {
        /// <summary>
        /// Not set
        /// </summary>
        None,
        
        /// <summary>
        /// Trial version
        /// </summary>
        Trial,
        
        /// <summary>
        /// Full edition
        /// </summary>
        Full,
        Expired, Beta, Site, Starter, Demo, LimitedVolume, NormalLicense = Full, Registered = Full, Evaluation = Trial, BetaTest = Beta
    }
}
