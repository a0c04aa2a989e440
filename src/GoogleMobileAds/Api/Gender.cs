/*
 * Gender values; Unknown comes first, so it is the enum's default.
 */
namespace GoogleMobileAds.Api
{
    public enum Gender
    {
        Unknown,

        Male,

        Female
    }
}
