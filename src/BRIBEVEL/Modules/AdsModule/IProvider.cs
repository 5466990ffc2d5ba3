/*
 * An ad provider names itself by Id, and Ads calls Initialize on it after the first scene loads.
 */
namespace BRIBEVEL.Modules.AdsModule
{
    public interface IProvider
    {
        string Id { get; }

        void Initialize();
    }
}
