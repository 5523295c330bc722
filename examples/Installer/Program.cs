/*
 * Registers ServerMask with IIS 7 through p80IIS7configutil: the filter element for the OS's
 * bitness, the CGI restriction and the IIS Manager module, in that order. It then prints site
 * information and the native compression state. The steps are joined with &&, so the first failure
 * skips the rest; the exit code is 0 on success and 1 otherwise.
 */
using System;
using Melvevio.P80MetabaseUtility;

namespace Installer
{
    /// <summary>
    /// An installer's part: registers ServerMask with IIS 7 in the configuration under %windir%.
    /// </summary>
    public static class Program
    {
        public static int Main()
        {
            p80IIS7configutil util = new p80IIS7configutil();
            String sFilter = "C:\\Program Files\\Melvevio\\ServerMask\\ServerMask.dll";

            bool ok = util.AddFilterElement("ServerMask", sFilter, Environment.Is64BitOperatingSystem ? GDefines.BIT_64 : GDefines.BIT_32)
                && util.AddCGIRestriction(sFilter, "ServerMask")
                && util.AddIISManModule("ServerMask", "ServerMaskServer.ServerMaskServerProvider, ServerMaskServer, Version=1.1.0.7, Culture=neutral, PublicKeyToken=c2052bc567904453");
            Console.WriteLine(ok ? "ServerMask registered with IIS." : "Registering ServerMask failed.");
            Console.WriteLine("Sites: " + util.getSiteInfo());
            Console.WriteLine("Native compression: " + (util.CheckForNativeCompression() ? "on" : "off"));
            return ok ? 0 : 1;
        }
    }
}
