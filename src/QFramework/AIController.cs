/*
 * Controller subclass whose only member is an empty public constructor.
 */
namespace QFramework
{
    
    public class AIController : Controller
    {
        public AIController()
        {
        }
    }
}
