/*
 * An empty enum that declares no named states.
 */
namespace Bundles
{
    public enum BundlesDownloadState
    {
    }
}
