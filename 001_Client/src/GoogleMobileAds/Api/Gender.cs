namespace GoogleMobileAds.Api
{
    // Gender types to describe a user's gender for targeting.
    public enum Gender
    {
        Unknown = 0,
        Male = 1,
        Female = 2
    }
}
