namespace GoogleMobileAds.Api
{
    /// <summary>
    /// Constants used to indicate an Ad Request's gender value.
    /// </summary>
    public enum Gender
    {
        /// <summary>
        /// Unknown comes first, so it is 0 and the default.
        /// </summary>
        Unknown,
        Male,
        Female
    }
}
