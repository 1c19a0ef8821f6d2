namespace GoogleMobileAds.Api
{
    /// <summary>
    /// Types of native ads that can be requested.
    /// </summary>
    public enum NativeAdType
    {
        /// <summary>
        /// This is the only member, and its explicit 0 is also the type's default.
        /// </summary>
        CustomTemplate = 0
    }
}
