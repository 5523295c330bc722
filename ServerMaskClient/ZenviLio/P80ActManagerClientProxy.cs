/*
 * Client-side proxy through which IIS Manager calls the server module service's GetConfigSettings
 * and SaveConfigSettings by name, passing a PropertyBag each way.
 */
using Microsoft.Web.Management.Client;
using Microsoft.Web.Management.Server;

namespace ZenviLio
{
    public class P80ActManagerClientProxy : ModuleServiceProxy
    {
        public PropertyBag GetConfigSettings(PropertyBag pbdata)
        {
            return (PropertyBag)Invoke("GetConfigSettings", pbdata);
        }

        public void SaveConfigSettings(PropertyBag pbdata)
        {
            Invoke("SaveConfigSettings", pbdata);
        }
    }
}
