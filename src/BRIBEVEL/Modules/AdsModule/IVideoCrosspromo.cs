/*
 * An interface with no members, so implementing it adds nothing to a class.
 */
namespace BRIBEVEL.Modules.AdsModule
{
    public interface IVideoCrosspromo
    {
    }
}
