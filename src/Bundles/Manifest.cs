/*
 * Manifest and its nested Bundle class declare no members and hold no data.
 */
namespace Bundles
{
    public class Manifest
    {
        public class Bundle
        {
        }
    }
}
