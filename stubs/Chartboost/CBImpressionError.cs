// Stand-in for the Chartboost SDK (an ad network): why an ad could not be shown.
namespace ChartboostSDK
{
    public enum CBImpressionError
    {
        NoAdFound
    }
}
