// Stand-in for the Adjust SDK (attribution tracking): how much the SDK itself logs.
namespace com.adjust.sdk
{
    public enum AdjustLogLevel
    {
        Verbose,
        Debug,
        Info,
        Warn,
        Error,
        Assert,
        Suppress
    }
}
