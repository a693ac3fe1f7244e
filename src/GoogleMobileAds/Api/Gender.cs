namespace GoogleMobileAds.Api
{
    // Enum for gender used in ad requests.
    public enum Gender
    {
        /// <summary>
        /// 0, so it is the default value of any Gender field.
        /// </summary>
        Unknown = 0,
        Male,
        Female
    }
}
