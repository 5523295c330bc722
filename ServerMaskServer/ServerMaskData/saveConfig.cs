/*
 * Writes profiles back to the registry: each list item is cast to Profile and saved under the
 * Profiles key path, with SaveProfile given that parent path.
 */
namespace ServerMaskData
{
    using System.Collections;
    using Microsoft.Win32;

    public class saveConfig
    {
        public void SignalChangeEvent(int ievent)
        {
            Global g = new Global();
        }
        public void saveconfiguration(ArrayList alist)
        {
            foreach (Profile profile in alist)
            {
                profile.SaveProfile("SOFTWARE\\Melvevio\\ServerMask\\Value\\Profiles\\");
            }
        }
    }
}
