/*
 * Declares an empty internal class and an abstract ModuleService base whose constructor only calls
 * the base constructor.
 */
namespace ZenviLio
{
    using Microsoft.Web.Management.Server;

    internal sealed class p80Activation
    {

    }

    public abstract class P80ActManagerServerService : ModuleService
    {
        protected P80ActManagerServerService()
            : base()
        {
        }
    }
}
