// Stand-in for Luban's runtime SerializationException (library not available here): thrown when a config row does not match its fields.
namespace Luban
{
    public class SerializationException : System.Exception
    {
        public SerializationException() : base("config data does not match its bean fields") { }
    }
}
