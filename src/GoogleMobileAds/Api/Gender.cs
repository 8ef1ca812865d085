namespace GoogleMobileAds.Api
{
    /// <summary>
    /// Gender options. Gender can be used for ad targetting.
    /// </summary>
    public enum Gender
    {
        /// <summary>
        /// The value used to indicate unknown gender.
        /// </summary>
        Unknown = 0,

        /// <summary>
        /// The value used to indicate male gender.
        /// </summary>
        Male = 1,

        /// <summary>
        /// The value used to indicate female gender.
        /// </summary>
        Female = 2
    }
}
