// Stand-in for Luban's runtime BeanBase (library not available here): the base of generated config rows, each naming its type id.
namespace Luban
{
    public abstract class BeanBase
    {
        public abstract int GetTypeId();
    }
}
