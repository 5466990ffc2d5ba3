// Stand-in for the Adjust SDK (attribution tracking): the environment the app tracks in.
namespace com.adjust.sdk
{
    public enum AdjustEnvironment
    {
        Sandbox,
        Production
    }
}
