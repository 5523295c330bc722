/*
 * Collects the IIS sites from the applicationHost configuration into webInfo, one WebEntry per
 * site. Each entry holds the site's id and name, the path of its first application element, and
 * its first http or https binding split into address, port and host. webInfo is cleared at the
 * start of every call, and readConfig reads it directly afterwards. Any exception logs a warning
 * to the "ServerMask" source and returns false, keeping the entries added so far. The
 * ServerManager is disposed on every exit path.
 */
namespace ServerMaskData
{
    using System;
    using System.Collections;
    using System.Diagnostics;
    using System.Security.Principal;
    using Microsoft.Web.Administration;
    public class servermanager
    {

        public EventLog eLog;
        public ArrayList webInfo = new ArrayList();
        public servermanager()
        {
            // WriteEntry needs a Source, and every warning in this class and in readConfig goes
            // out under this one.
            eLog = new EventLog();
            eLog.Source = "ServerMask";
        }
        public bool GetWebFolderInfo()
        {
            string[] arrbind;
            Microsoft.Web.Administration.ServerManager iis_host = null;
            // Cleared first so repeated calls do not duplicate sites in the list.
            webInfo.Clear();

            try 
            { 
                iis_host = new Microsoft.Web.Administration.ServerManager();
                Microsoft.Web.Administration.Configuration config = iis_host.GetApplicationHostConfiguration();
                Microsoft.Web.Administration.ConfigurationSection sitesSection = config.GetSection("system.applicationHost/sites");
                Microsoft.Web.Administration.ConfigurationElementCollection configurationSites = sitesSection.GetCollection();

                foreach (Microsoft.Web.Administration.ConfigurationElement site in configurationSites)
                {
                     // Declared outside the first try so the second try can finish filling the
                     // same entry.
                     WebEntry item = null ;
                     try
                     {
                              item = new WebEntry();
                            
                              Microsoft.Web.Administration.ConfigurationElementCollection configBindings = site.GetCollection("bindings");
                              foreach (Microsoft.Web.Administration.ConfigurationElement element in configBindings)
                              {
                                     if ((element.Schema.Name != null) && (element.Schema.Name == "binding"))
                                     {
                                            // Only http and https bindings have the form IP:port:host.
                                            if (element.Attributes["bindingInformation"].Value != null && Convert.ToString(element.Attributes["protocol"].Value).StartsWith("http"))
                                            {
                                                   string binding = element.Attributes["bindingInformation"].Value.ToString();
                                                   // For example, "*:80:" splits into "*", "80" and "",
                                                   // giving ipaddress "", port 80 and hostname "".
                                                   // "[::1]:443:h" splits into five parts, which are
                                                   // rejoined as "[::1]", "443" and "h".
                                                   arrbind = binding.Split(':');
                                                   // An IPv6 address holds colons of its own: the port and host are the last two parts.
                                                   if (arrbind.Length > 3)
                                                          arrbind = new string[] { String.Join(":", arrbind, 0, arrbind.Length - 2), arrbind[arrbind.Length - 2], arrbind[arrbind.Length - 1] };
                                                   if (arrbind.Length > 0)
                                                   {
                                                          // "*" is the IIS wildcard for any address; it is
                                                          // stored as an empty string.
                                                          item.binfo.ipaddress = (arrbind[0] == "*" ? "" : arrbind[0]);
                                                   }
                                                   if (arrbind.Length > 1)
                                                   {
                                                          // A non-numeric port throws here, which aborts the
                                                          // scan of every remaining site, not only this one.
                                                          item.binfo.port = Int32.Parse(arrbind[1]);
                                                   }
                                                   if (arrbind.Length > 2)
                                                   {
                                                          item.binfo.hostname = arrbind[2];
                                                   }
                                                   // Only the first http or https binding of a site is
                                                   // kept; ports and hosts of later bindings are
                                                   // ignored.
                                                   break;
                                            }
                                     }
                              }
                     }
                     catch (Exception ex)
                     {
                              // One bad site ends the whole scan with false; the finally block
                              // still disposes the manager.
                              eLog.WriteEntry(ex.Message + " GetWebFolderInfo (0)", EventLogEntryType.Warning);
                              return false;
                     }
                     try
                     {
                              // The site's default collection holds its application elements; only
                              // the first one whose first attribute is "path" is used.
                              Microsoft.Web.Administration.ConfigurationElementCollection collection = site.GetCollection();
                              foreach (Microsoft.Web.Administration.ConfigurationElement application in collection)
                              {
                                     if (((application.Schema != null) && (application.Schema.Name != null)) && (application.Schema.Name == "application"))
                                     {
                                            if ((application.Attributes.Count > 0) && (application.Attributes[0].Name != null))
                                            {
                                                   if (application.Attributes[0].Name == "path")
                                                   {
                                                          if (application.Attributes["path"].Value != null)
                                                                 item.path = application.Attributes["path"].Value.ToString();                                                   
                                                          // Stops at that application even when its path value
                                                          // is null, leaving item.path null.
                                                          break;
                                                   }
                                            }
                                     }
                              }
                              if (site.Attributes["name"].Value != null)
                                item.name = site.Attributes["name"].Value.ToString();
                              // The id is kept as a string; readConfig matches profile sites
                              // against it through FindSite.
                              if (site.Attributes["id"].Value != null)
                                item.id = site.Attributes["id"].Value.ToString();

                              // Added only after both phases succeed, so a failing site never
                              // appears in webInfo.
                              this.webInfo.Add(item);
                     }
                     catch (Exception ex)
                     {
                              eLog.WriteEntry(ex.Message + " GetWebFolderInfo (1)", EventLogEntryType.Warning);
                              return (false);
                     }
                }
            }
            catch (Exception ex)
            {
              eLog.WriteEntry(ex.Message + " GetWebFolderInfo (2)", EventLogEntryType.Warning);
              return (false);
            }
            finally
            {
                // Runs on the early false returns as well as on success.
                if (iis_host != null)
                    iis_host.Dispose();
            }
            return (true);
        }
        /// <summary>
        /// A plain holder for the site data. binfo is created together with the entry so the
        /// binding parser can assign its fields directly.
        /// </summary>
        public class WebEntry
        {
            public string id ;
            public string name ;
            public string path ;
            public binding_information binfo = new binding_information();
            public class binding_information
            {
                    public string ipaddress ;
                    /// <summary>
                    /// Stays 0 when the binding string has no port part.
                    /// </summary>
                    public int port ;
                    public string hostname ;
            }
        }
    }
}
