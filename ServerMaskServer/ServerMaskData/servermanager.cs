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
            string logSource = "ServerMask";
            eLog = new EventLog();
            eLog.Source = logSource;
        }
        public bool GetWebFolderInfo()
        {
            string[] arrbind;
            Microsoft.Web.Administration.ServerManager iis_host = null;
            webInfo.Clear();

            try 
            { 
                iis_host = new Microsoft.Web.Administration.ServerManager();
                Microsoft.Web.Administration.Configuration my_config = iis_host.GetApplicationHostConfiguration();
                Microsoft.Web.Administration.ConfigurationSection iis_config = my_config.GetSection("system.applicationHost/sites");
                Microsoft.Web.Administration.ConfigurationElementCollection configurationSites = iis_config.GetCollection();

                foreach (Microsoft.Web.Administration.ConfigurationElement ielement in configurationSites)
                {
                     WebEntry item = null ;
                     try
                     {
                              item = new WebEntry();
                            
                              Microsoft.Web.Administration.ConfigurationElementCollection configBindings = ielement.GetCollection("bindings");
                              foreach (Microsoft.Web.Administration.ConfigurationElement element in configBindings)
                              {
                                     if ((element.Schema.Name != null) && (element.Schema.Name == "binding"))
                                     {
                                            // Only http and https bindings have the form IP:port:host.
                                            if (element.Attributes["bindingInformation"].Value != null && Convert.ToString(element.Attributes["protocol"].Value).StartsWith("http"))
                                            {
                                                   string binding = element.Attributes["bindingInformation"].Value.ToString();
                                                   arrbind = binding.Split(':');
                                                   // An IPv6 address holds colons of its own: the port and host are the last two parts.
                                                   if (arrbind.Length > 3)
                                                          arrbind = new string[] { String.Join(":", arrbind, 0, arrbind.Length - 2), arrbind[arrbind.Length - 2], arrbind[arrbind.Length - 1] };
                                                   if (arrbind.Length > 0)
                                                   {
                                                          item.binfo.ipaddress = (arrbind[0] == "*" ? "" : arrbind[0]);
                                                   }
                                                   if (arrbind.Length > 1)
                                                   {
                                                          item.binfo.port = Int32.Parse(arrbind[1]);
                                                   }
                                                   if (arrbind.Length > 2)
                                                   {
                                                          item.binfo.hostname = arrbind[2];
                                                   }
                                                   break;
                                            }
                                     }
                              }
                     }
                     catch (Exception ex)
                     {
                              eLog.WriteEntry(ex.Message + " GetWebFolderInfo (0)", EventLogEntryType.Warning);
                              return false;
                     }
                     try
                     {
                              Microsoft.Web.Administration.ConfigurationElementCollection collection = ielement.GetCollection();
                              foreach (Microsoft.Web.Administration.ConfigurationElement element2 in collection)
                              {
                                     if (((element2.Schema != null) && (element2.Schema.Name != null)) && (element2.Schema.Name == "application"))
                                     {
                                            if ((element2.Attributes.Count > 0) && (element2.Attributes[0].Name != null))
                                            {
                                                   if (element2.Attributes[0].Name == "path")
                                                   {
                                                          if (element2.Attributes["path"].Value != null)
                                                                 item.path = element2.Attributes["path"].Value.ToString();                                                   
                                                          break;
                                                   }
                                            }
                                     }
                              }
                              if (ielement.Attributes["name"].Value != null)
                                item.name = ielement.Attributes["name"].Value.ToString();
                              if (ielement.Attributes["id"].Value != null)
                                item.id = ielement.Attributes["id"].Value.ToString();

                              this.webInfo.Add(item);
                     }
                     catch (Exception ex)
                     {
                              eLog.WriteEntry(ex.Message + " GetWebFolderInfo (1)", EventLogEntryType.Warning);
                              return (false);
                     }
                }
            }
            catch (Exception ex5)
            {
              eLog.WriteEntry(ex5.Message + " GetWebFolderInfo (2)", EventLogEntryType.Warning);
              return (false);
            }
            finally
            {
                if (iis_host != null)
                    iis_host.Dispose();
            }
            return (true);
        }
        public class WebEntry
        {
            public string id ;
            public string name ;
            public string path ;
            public binding_information binfo = new binding_information();
            public class binding_information
            {
                    public string ipaddress ;
                    public int port ;
                    public string hostname ;
            }
        }
    }
}
