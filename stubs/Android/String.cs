// Stand-in for Java's java.lang.String, reached through the JNI stand-in: a text value.
namespace java.lang
{
    public class String
    {
        private readonly string _value;

        public String(string value)
        {
            _value = value;
        }

        public override string ToString()
        {
            return _value;
        }
    }
}
