using Microsoft.Web.Management.Client;

namespace ZenviLio
{
    /// <summary>
    /// This is the client-side proxy the page obtains through CreateProxy.
    /// </summary>
    public class P80ActManagerClientProxy : ModuleServiceProxy
    {
    }
}
