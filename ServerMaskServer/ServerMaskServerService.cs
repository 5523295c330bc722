/*
 * Server-side service offering two pass-through methods to the client module. GetConfigSettings
 * returns a PropertyBag keyed 0 to n-1, whose values are the serialized profile byte arrays from
 * readConfig; if reading fails, the bag is empty. SaveConfigSettings expects a bag of the same
 * shape, deserializes each value back into a Profile, and passes the list to saveConfig, which
 * writes the profiles to the registry.
 */
using ZenviLio;
using Microsoft.Web.Management.Server;
using ServerMaskData;
using System.Collections;
using System.IO;
using System.Runtime.Serialization.Formatters.Binary;
namespace ServerMaskServer
{
	public class ServerMaskServerService : ZenviLio.P80ActManagerServerService
	{
        [ModuleServiceMethod(PassThrough = true)]
        public void SaveConfigSettings(PropertyBag pbdata)
        {
            // A null bag saves nothing and returns without error.
            if (pbdata == null)
            {
                return;
            }
            saveConfig config = new saveConfig();
            ArrayList alist = new ArrayList();
            MemoryStream mem;
            BinaryFormatter serializer = new BinaryFormatter();
            // Reads keys 0 to Count-1 as integers, matching the keys GetConfigSettings uses. Each
            // value must be a byte array holding one serialized Profile.
            for (int i = 0; i < pbdata.Count; i++)
            {
                mem = new MemoryStream();
                byte[] bytes = (byte[])(pbdata[i]);
                mem.Write(bytes, 0, bytes.Length);
                mem.Seek(0, System.IO.SeekOrigin.Begin);
                // Type resolution during Deserialize goes through Profile.DesBinder, which is set
                // on the shared formatter before every call.
                serializer.Binder = new Profile.DesBinder();
                alist.Add((Profile)serializer.Deserialize(mem));
            }
            config.saveconfiguration(alist);
        }
		
        [ModuleServiceMethod(PassThrough = true)] 
        public Microsoft.Web.Management.Server.PropertyBag GetConfigSettings(Microsoft.Web.Management.Server.PropertyBag pbdata)
        {
            Microsoft.Web.Management.Server.PropertyBag props = new Microsoft.Web.Management.Server.PropertyBag();
            readConfig inst = new readConfig();
            ArrayList alist = inst.readconfiguration();
            if (alist == null)
            {
                return (props);
            }
            for (int i = 0; i < alist.Count;i++ )
            {
                // The integer key i is the same index that SaveConfigSettings uses to read each
                // value back.
                props.Add(i, alist[i]);
            }
            return(props);
        }
    }
}
