// Stand-in for the Chartboost SDK (an ad network): a named place in the game where ads show.
namespace ChartboostSDK
{
    public sealed class CBLocation
    {
        private readonly string _name;

        private CBLocation(string name)
        {
            _name = name;
        }

        public static CBLocation locationFromName(string name)
        {
            return new CBLocation(name);
        }

        public override bool Equals(object obj)
        {
            CBLocation other = obj as CBLocation;
            return other != null && other._name == _name;
        }

        public override int GetHashCode()
        {
            return _name == null ? 0 : _name.GetHashCode();
        }

        public override string ToString()
        {
            return _name;
        }
    }
}
