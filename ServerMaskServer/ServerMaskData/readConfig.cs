/*
 * Builds the list of profiles that goes to the client, in three phases. It reads the profile
 * subkeys from the registry and builds one Profile per subkey, each given the IIS site list that
 * servermanager collects. Any site found in no profile is then added to the profile named
 * "Emulate", if there is one. Finally each profile is binary-serialized into its own byte array.
 * Any exception in a phase logs a warning tagged 0, 1 or 2 and returns null instead of a partial
 * list.
 */
namespace ServerMaskData
{
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using System.Diagnostics;
    using System.IO;
    using System.Runtime.Serialization.Formatters.Binary;
    using Microsoft.Win32;

    public class readConfig
    {
        public servermanager m_srvman = new servermanager();
        public EventLog eLog;
        private StreamWriter wfile;
	    
        /// <summary>
        /// Shares the servermanager's event log, so both classes write under the "ServerMask"
        /// source.
        /// </summary>
        public readConfig(){ eLog = m_srvman.eLog; } 
        public ArrayList readconfiguration()
        {
            List<Profile> profiles = new List<Profile>();
            Profile defprofile = null;
            ArrayList alist = new ArrayList();

            try
            {
        			RegistryKey rk = Registry.LocalMachine.OpenSubKey("SOFTWARE\\Melvevio\\ServerMask\\Value", true);
        			string szPath = (string)rk.GetValue("ProgFiles");
        			
        			rk.Close();

                // Must run before the Profiles loop, because each Profile is constructed with
                // webInfo, which this call fills. Its bool result is not read, so after a failure
                // webInfo holds only the sites read before it.
                m_srvman.GetWebFolderInfo();
  			    rk = Registry.LocalMachine.OpenSubKey("SOFTWARE\\Melvevio\\ServerMask\\Value\\Profiles", true);
  			    foreach (string subkey in rk.GetSubKeyNames())
  			    {
  			    	  Profile item = new Profile(subkey,m_srvman.webInfo);
                      profiles.Add(item); 
                      // The match ignores case, so "emulate" also qualifies. If several subkeys
                      // match, the last one enumerated becomes the default profile.
                      if (String.Compare(item.name, "Emulate", true) == 0)
                      {
                          defprofile = item;
                      }
  			    }
  			    rk.Close();
            }
            catch (Exception ex)
            {
                eLog.WriteEntry(ex.Message + " readconfiguration (0)", EventLogEntryType.Warning);
                return null;
            }
            try
            {
                // Make sure every website in the system is represented at least once
                // each time a config read is made. The new websites will be placed in the Emulate profile.
                foreach (servermanager.WebEntry webEntry in m_srvman.webInfo)
                {
                    // Sites are matched by their IIS id string across all profiles. For example,
                    // site "3" counts as listed if any profile's FindSite("3") returns an entry.
                    bool siteListed = false;
                    foreach (Profile profile in profiles)
                    {
                        if (profile.FindSite(webEntry.id) != null)
                        {
                            siteListed = true;
                            break;
                        }
                    }
                    if (!siteListed)
                    {
                        var newsite = new Profile.Site(webEntry.id,webEntry.name,true,"127.0.0.1",false);
                        // With no Emulate profile, an unlisted site is dropped for this read and
                        // nothing is logged.
                        if (defprofile != null)
                        {
                            defprofile.AddSite(newsite);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                eLog.WriteEntry(ex.Message + " readconfiguration (1)", EventLogEntryType.Warning);
                return null;
            }
            try
            {
                foreach( Profile profile in profiles)
                {
                    MemoryStream memstream = new MemoryStream();
                    BinaryFormatter formatter = new BinaryFormatter();
                    formatter.Serialize(memstream, profile);
                    memstream.Seek(0, SeekOrigin.Begin);
                    // GetBuffer returns the stream's whole underlying array, whose length is its
                    // capacity rather than Length. The clone gives each list entry its own array.
                    byte[] bytes = (byte[])(memstream.GetBuffer().Clone());
                    alist.Add(bytes);
                }
            }
            catch (Exception ex)
            {
                eLog.WriteEntry(ex.Message + " readconfiguration (2)", EventLogEntryType.Warning);
                return null;
            }
            // Holds one byte array per profile, in registry subkey order. GetConfigSettings puts
            // them into its bag under keys 0 to n-1.
            return (alist);
        }
    }
}
