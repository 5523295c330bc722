/*
 * Reads and edits IIS 7 configuration through Microsoft.Web.Administration's ServerManager. Most
 * methods work on the applicationHost configuration, and the module-provider methods work on the
 * administration configuration; others check registry component values and Windows services as
 * prerequisites. Each method creates its own ServerManager, so no manager is shared between calls,
 * and an edit is saved only by that method's own CommitChanges. Most methods catch exceptions and
 * return false, and many log the message as a warning to the event log set up in the constructor.
 * GetWebFolderInfo fills the shared webInfo list for callers to read afterwards, while StopIIS and
 * StartIIS control the W3SVC service directly.
 */
using System;
using System.DirectoryServices;
using Melvevio.MetabaseUtl;
using System.Collections;
using System.Collections.Generic;
using Melvevio.IIS7ConifgUitlRegistry;
using Melvevio.IIS7GeneralUtil;
using Microsoft.Web.Administration;
using System.IO;
using System.ServiceProcess;
using System.Diagnostics;

namespace Melvevio.P80MetabaseUtility
{
    /// <summary>
    /// Instance state is the event log and the webInfo list; every other value is read fresh from
    /// configuration, the registry or the service manager on each call.
    /// </summary>
    public class p80IIS7configutil
    {
        public String sError;
        /// <summary>
        /// Warnings from several catch blocks go here; the constructor must have set Source before
        /// WriteEntry is called, or writing an entry fails.
        /// </summary>
        public System.Diagnostics.EventLog eLog;
        /// <summary>
        /// Filled by GetWebFolderInfo with one WebEntry per configured site; that method clears the
        /// list first, so the list holds only the results of the latest call.
        /// </summary>
        public ArrayList webInfo = new ArrayList();

        public p80IIS7configutil()
        {
            eLog = new EventLog();

            // Sets the source once, so every warning logged by this instance carries the same
            // source name.
            eLog.Source = "P80InstallUtil";
        }
        /// <summary>
        /// Returns true only when idKeyExist reports an ISAPIFilter entry under the InetStp
        /// Components key, and false otherwise.
        /// </summary>
        public Boolean checkForIIS6FilterService()
        {

            RegistryUtil reg = new RegistryUtil();

            if (reg.idKeyExist("SOFTWARE\\Microsoft\\InetStp\\Components", "ISAPIFilter") == false)
                return false;
            return true;

        }

        /// <summary>
        /// All six compatibility components must be reported present. The checks run in order and
        /// stop at the first missing one, so if Metabase is missing, AdminService is never checked.
        /// </summary>
        public Boolean CheckForIIS6Compatability()
        {

            RegistryUtil reg = new RegistryUtil();

            if (reg.idKeyExist("SOFTWARE\\Microsoft\\InetStp\\Components", "LegacySnapin") == false)
                return false;

            if (reg.idKeyExist("SOFTWARE\\Microsoft\\InetStp\\Components", "LegacyScripts") == false)
                return false;


            if (reg.idKeyExist("SOFTWARE\\Microsoft\\InetStp\\Components", "WMICompatibility") == false)
                return false;

            if (reg.idKeyExist("SOFTWARE\\Microsoft\\InetStp\\Components", "ADSICompatibility") == false)
                return false;

            if (reg.idKeyExist("SOFTWARE\\Microsoft\\InetStp\\Components", "Metabase") == false)
                return false;

            if (reg.idKeyExist("SOFTWARE\\Microsoft\\InetStp\\Components", "AdminService") == false)
                return false;

            return true;

        }
        public  void sf1(string s1)
        {
            // Opens in append mode on every call, so earlier output is kept, and Close flushes
            // each line at once. If the folder does not exist, the constructor throws, and nothing
            // here catches it.
            StreamWriter w1 = new StreamWriter("c:\\mydir\\myfile.txt", true);
            // Each entry goes on its own line, wrapped in brackets; for example, "a" is written as
            // a line break followed by "[a]" and another line break.
            w1.Write("\r\n" + "[" + s1 + "]\r\n");
            w1.Close();

        }
        public void DisplaySections()
        {
            // The using block disposes the manager when the walk ends, including when an exception
            // leaves the method.
            using (ServerManager manager = new ServerManager())
            {
                Configuration config = manager.GetApplicationHostConfiguration();
                ConfigurationSection pathsSection = config.GetSection("configPaths");
                // Each configPaths element is one configuration path, and its own collection lists
                // the sections defined at that path.
                foreach (ConfigurationElement configPathElement in pathsSection.GetCollection())
                {
                    string path = (string)configPathElement["path"];
                    string locationPath = (string)configPathElement["locationPath"];
                    sf1("Config Path:" + path);
                    // An empty or null location path writes only the Config Path line for that
                    // element.
                    if (!string.IsNullOrEmpty(locationPath))
                    {
                        sf1("  <locationPath path=" + locationPath + "'>");
                    }
                    foreach (ConfigurationElement section in configPathElement.GetCollection())
                    {
                        sf1("    " + section["name"]); 
                    }
                }
            }
        }
        public Boolean IsServiceInstalled(string serviceName)
        {
            // Scans every installed service. The == comparison is ordinal and case sensitive, so
            // the name must match the service's registered name exactly.
            ServiceController[] services = ServiceController.GetServices();
            foreach (ServiceController service in services)
            {
                if (service.ServiceName == serviceName)
                    return true;
            }
            return false;
        }
        public Boolean IsAppHostConfigInstalled(string configpath, string configtype)
        {
            // Any exception, such as an unknown section path, gives false, the same result as not
            // finding the element.
            try
            {
                ServerManager manager = new ServerManager();
                Configuration config = manager.GetApplicationHostConfiguration();
                ConfigurationSection httpSection = config.GetSection(configpath);
                ConfigurationElementCollection elementCollection = httpSection.GetCollection();
                foreach (ConfigurationElement element  in elementCollection)
                {
                    // Compares the name attribute without regard to case and returns at the first
                    // match.
                    if (string.Equals((string)element.GetAttributeValue("name"), configtype, StringComparison.OrdinalIgnoreCase))
                    {

                        return true;
                    }
                }
                return false;
            }
            catch (Exception)
            {
                return false;
            }
        }
        public int CheckforPreReq()
        {
            // The service check comes first, so a machine missing both the service and the module
            // gets -1, not -2.
            if(IsServiceInstalled("IISADMIN") == false)
            {
                return -1;// not installed
            }
            // Looks for IsapiFilterModule in the globalModules list of the applicationHost file.
            if (IsAppHostConfigInstalled("system.webServer/globalModules", "IsapiFilterModule") == false)
            {
                return -2;// not installed
            }
            return 1;
 
        }

        public Boolean UpdateRegistrySettings(string sFrom, string sTo)
        {
            RegistryUtil ru = new RegistryUtil();
            // Starts true and only ever turns false, so one failed copy makes the result false
            // while the remaining sites are still processed.
            Boolean bCopied = true;


            try
            {
                ServerManager manager = new ServerManager();
                Microsoft.Web.Administration.Configuration config = manager.GetApplicationHostConfiguration();
                ConfigurationSection sitesSection = config.GetSection("system.applicationHost/sites");
                ConfigurationElementCollection sites = sitesSection.GetCollection();

                foreach (ConfigurationElement site in sites)
                {
                    // The target is sTo followed by a backslash and the site id; for example, sTo
                    // "Software\X" and site id 2 give "Software\X\2".
                    String spath = sTo + "\\" + site.GetAttributeValue("id").ToString();
                    if (!ru.CpyRegfolderFrmTo(sFrom, spath))
                        bCopied = false;
                }
            }
            catch (Exception)
            {
                // An exception stops the loop, so sites after the failing one get no copy, and
                // copies already made remain in place.
                return false;
            }

            return bCopied;
        }


        public void WriteMimeMapToRegsitry(string regpath, string regkey)
        {
            RegistryUtil ru = new RegistryUtil();
            // There is no try block here, so configuration or registry errors reach the caller.
            ServerManager manager = new ServerManager();
            Configuration config = manager.GetApplicationHostConfiguration();
            ConfigurationSection staticContent = config.GetSection("system.webServer/staticContent");
            ConfigurationElementCollection mimeMap = staticContent.GetCollection();
            List<String> strList = new List<String>();

            foreach (ConfigurationElement mimeEntry in mimeMap)
            {
                  // Each entry becomes "extension,mimeType", for example ".htm,text/html". All
                  // entries are stored together as one array value under regkey.
                  strList.Add(mimeEntry["fileExtension"] + "," + mimeEntry["mimeType"]);
            }
            ru.SaveRegKey(regpath, regkey, strList.ToArray());
        }

    

        ///
        /// copies a file to sites
        /// 
        public Boolean DistributeFilesToWebRoots(String sCpyFrom)
        {
            GenFileUtility guti = new GenFileUtility();
         
            // Walks site, then application, then virtualDirectory, and copies sCpyFrom to a file
            // named rules.cr in the physical folder of every virtual directory, not only site
            // roots.
            try
            {
                ServerManager manager = new ServerManager();
                Microsoft.Web.Administration.Configuration config = manager.GetApplicationHostConfiguration();
                ConfigurationSection sitesSection = config.GetSection("system.applicationHost/sites");
                ConfigurationElementCollection sites = sitesSection.GetCollection();

                foreach (ConfigurationElement site in sites)
                {
                    ConfigurationElementCollection applications = site.GetCollection();
                    foreach (ConfigurationElement application in applications)
                    {
                        // The true argument makes the tag comparison ignore case, and children
                        // whose tag is not application are skipped.
                        if (string.Compare(application.ElementTagName, "application", true) == 0)
                        {
                            ConfigurationElementCollection vdirs = application.GetCollection();
                            foreach (ConfigurationElement vdir in vdirs)
                            {
                                if (string.Compare(vdir.ElementTagName, "virtualDirectory", true) == 0)
                                {
                                    // Environment variables in the configured path are expanded,
                                    // so a value such as %SystemDrive%\inetpub\wwwroot becomes a
                                    // real drive path before the copy.
                                    String sFrom = Environment.ExpandEnvironmentVariables(vdir.Attributes["physicalPath"].Value.ToString());
                                    String sTo = sFrom + "\\rules.cr";// hardcode rules....
                                    guti.CopyFile(sCpyFrom,sTo);
                                }

                            }
                        }

                    }
                }

            }
            catch (Exception e)
            {
                // On an exception the message is logged and false returned, and the files copied
                // before the failure stay where they are.
                eLog.WriteEntry(e.Message, EventLogEntryType.Warning);
                return false;
            }

            return true;

        }
        public Boolean GetWebFolderInfo(Boolean bUseXml)
        {

            P80IISXmlConfigutil xutil = new P80IISXmlConfigutil();
            // In XML mode the applicationHost file is also opened through P80IISXmlConfigutil, and
            // physical paths are later read from it instead of from ServerManager.
            if (bUseXml)
            {
                
                // The Windows folder is read from the machine-level environment, and the config
                // file path is built under System32\inetsrv\config.
                String windir = Environment.GetEnvironmentVariable("windir", EnvironmentVariableTarget.Machine);
                String sfConfig = windir + "\\System32\\inetsrv\\config\\applicationHost.Config";
                xutil.OpenConfiguration(sfConfig);
            }
            // Clearing happens before the try, so after a failure the list keeps the entries added
            // before the exception.
            webInfo.Clear();
            try
            {
                ServerManager manager = new ServerManager();
                Microsoft.Web.Administration.Configuration config = manager.GetApplicationHostConfiguration();
                ConfigurationSection sitesSection = config.GetSection("system.applicationHost/sites");
                ConfigurationElementCollection sitelist = sitesSection.GetCollection();

                foreach (ConfigurationElement site in sitelist)
                {
                    WebEntry sinfo = new WebEntry();
                    // The entry's name holds the numeric site id and its comment holds the site's
                    // display name; the XML lookup below also uses the id.
                    sinfo.name = site.GetAttributeValue("id").ToString();
                    sinfo.comment = site.GetAttributeValue("name").ToString();
                    ConfigurationChildElementCollection siteChildren = site.ChildElements;
                    // Only the bindings child is examined, and each binding inside it is parsed.
                    foreach (ConfigurationElement siteChild in siteChildren)
                    {
                        if (string.Compare(siteChild.ElementTagName, "bindings", true) == 0)
                        {
                            ConfigurationElementCollection bindings = siteChild.GetCollection();
                            foreach (ConfigurationElement bind in bindings)
                            {
                                if (string.Compare(bind.ElementTagName, "binding", true) == 0)
                                {
                                    String binding = bind.Attributes["bindingInformation"].Value.ToString();
                                    // bindingInformation has the form address:port:host, so
                                    // "*:80:" splits into "*", "80" and an empty host and is still
                                    // added; a value with any other number of colon-separated
                                    // parts is skipped.
                                    String[] parts = binding.Split(':');
                                    if (parts.Length == 3)
                                    {
                                        sinfo.serverBindings.Add(new ServerBinding(parts[0], parts[1], parts[2]));
                                    }
                                }
                            }
                        }
                    }
                    
                    if (bUseXml)
                    {
                        // The physical path of the site's virtual directory is taken from the XML
                        // file by site id, and both path and phys get the same value.
                        sinfo.path = xutil.GetVertualDirVal("physicalPath", sinfo.name);
                        sinfo.phys = sinfo.path;
                        
                    }
                    else
                    {
                        // Without XML, each application's path is stored, then its virtual
                        // directories are searched for one with the same path. The first match
                        // sets phys and ends both loops; if none matches, path holds the last
                        // application's path and phys is not set here.
                        Boolean done = false;
                        ConfigurationElementCollection applist = site.GetCollection();
                        foreach (ConfigurationElement application in applist)
                        {

                            sinfo.path = application.GetAttributeValue("path").ToString();
                            ConfigurationElementCollection vdirs = application.GetCollection();
                            foreach (ConfigurationElement vdir in vdirs)
                            {
                                if (vdir.GetAttributeValue("path").ToString() == sinfo.path)
                                {
                                    sinfo.phys = vdir.GetAttributeValue("physicalPath").ToString();
                                    done = true;
                                    break;
                                }
                                if (done)
                                    break;
                            }
                            if (done)
                                break;
                        }
                        
                    }


                    // Every site is added whether or not a physical path was found.
                    webInfo.Add(sinfo);
                }

            }
            
            catch (Exception e)
            {
                eLog.WriteEntry(e.Message, EventLogEntryType.Warning);
                return false;
            }

            return true;
            
        }

        public Boolean AddRemoveGlobalModule(String modname, Boolean bAddRem)
        {
            try
            {
                using (ServerManager manager = new ServerManager())
                {
                    Microsoft.Web.Administration.Configuration config = manager.GetApplicationHostConfiguration();
                    ConfigurationSection httpSection = config.GetSection("system.webServer/globalModules");
                    ConfigurationElementCollection elementCollection = httpSection.GetCollection();

                    // A true flag removes the module and a false flag adds it. CommitChanges runs
                    // in both cases, even when no module matched.
                    if (bAddRem == true)
                    {
                        foreach (ConfigurationElement element in elementCollection)
                        {
                            // The name comparison ignores case, and the break leaves the loop at
                            // once because the collection has just changed during its own
                            // enumeration.
                            if (string.Equals(element["name"].ToString(), modname, StringComparison.OrdinalIgnoreCase))
                            {
                                elementCollection.Remove(element);
                                break;
                            }
                        }
                    }
                    else
                    {
                        // Adds without checking for an existing entry of the same name, and the
                        // image is always custerr.dll under inetsrv, whatever modname is.
                        ConfigurationElement moduleElement = elementCollection.CreateElement("add");
                        moduleElement["name"] = modname;
                        moduleElement["image"] = "%windir%\\System32\\inetsrv\\custerr.dll";
                        elementCollection.Add(moduleElement);
                    }
                    manager.CommitChanges();

                }
                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }
        // use hhtperrors on this site and below
        public Boolean SetErrorValueOnMode(String ssite, Boolean bRemove, String smode)
        {
            // Sets errorMode on httpErrors at location ssite, which applies to that site and the
            // paths under it. A mode value that configuration rejects throws, and the method then
            // returns false.
            try
            {
                using (ServerManager manager = new ServerManager())
                {
                    Microsoft.Web.Administration.Configuration config = manager.GetApplicationHostConfiguration();
                    ConfigurationSection httpSection = config.GetSection("system.webServer/httpErrors",ssite );
                    httpSection["errorMode"] = smode;       
                    manager.CommitChanges();
                }
                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }
        public Boolean RemoveIISManModule(String sname)
        {
            
            try
            {
                // Works on the administration configuration, not applicationHost, and the first
                // provider whose name matches without regard to case is removed.
                ServerManager manager = new ServerManager();
                Microsoft.Web.Administration.Configuration AdminConfig = manager.GetAdministrationConfiguration();
                ConfigurationSection ModulesSection = AdminConfig.GetSection("moduleProviders");
                ConfigurationElementCollection elementCollection = ModulesSection.GetCollection();
                foreach (ConfigurationElement element in elementCollection)
                {
                    if (string.Equals((string)element.GetAttributeValue("name"), sname, StringComparison.OrdinalIgnoreCase))
                    {
                        elementCollection.Remove(element);
                        break;
                    }
                }
                // Commits even when nothing was removed, so the result is true whenever no
                // exception occurs.
                manager.CommitChanges();

            }
            catch (Exception e)
            {
                eLog.WriteEntry(e.Message, EventLogEntryType.Warning);
                return false;
            }
            return true;
        }

        /// <summary>
        ///  Function maps modules to an assembly i.e. binary file. 
        /// </summary>
        /// <param name="sname"></param>
        /// <param name="sassemblyinfo"></param>
        /// <returns></returns>
        public Boolean AddIISManModule(String sname, String sassemblyinfo)
        {
            // Repeated calls are harmless: a provider with that name, compared without regard to
            // case, returns true at once without changing its type.
            try
            {
                ServerManager manager = new ServerManager();
                Microsoft.Web.Administration.Configuration AdminConfig = manager.GetAdministrationConfiguration();
                ConfigurationSection ModulesSection = AdminConfig.GetSection("moduleProviders");
                ConfigurationElementCollection elementCollection = ModulesSection.GetCollection();

                foreach (ConfigurationElement element in elementCollection)
                {
                    if (string.Equals((string)element.GetAttributeValue("name"), sname, StringComparison.OrdinalIgnoreCase))
                    {
                        return true;
                    }
                }

                // The new provider maps sname to the type string given in sassemblyinfo.
                ConfigurationElement providerElement = elementCollection.CreateElement("add");
                providerElement["name"] = sname;
                providerElement["type"] = sassemblyinfo;
                elementCollection.Add(providerElement);
                manager.CommitChanges();
                return true;
            }
            catch (Exception e)
            {
                eLog.WriteEntry(e.Message, EventLogEntryType.Warning);
                return false;
            }
            
        }
        /// <summary>
        ///  Remove ISAPI restriction on the dtp directory when installing. If the restriction is not there, the dtp will not execute
        /// </summary>
        /// <param name="sFilterPath"></param>
        /// <returns></returns>
        public Boolean RemoveCGIRestriction(String sFilterPath)
        {
            // Deletes the first isapiCgiRestriction entry whose path equals sFilterPath without
            // regard to case. A missing entry still commits and returns true.
            try
            {
                ServerManager manager = new ServerManager();
                Microsoft.Web.Administration.Configuration config = manager.GetApplicationHostConfiguration();
                ConfigurationSection httpSection = config.GetSection("system.webServer/security/isapiCgiRestriction");
                ConfigurationElementCollection elementCollection = httpSection.GetCollection();
                foreach (ConfigurationElement element in elementCollection)
                {
                    if (string.Equals((string)element.GetAttributeValue("path"), sFilterPath, StringComparison.OrdinalIgnoreCase))
                    {
                        elementCollection.Remove(element);
                        break;
                    }
                }
                manager.CommitChanges();
                return true;
                
            }
            catch (Exception e)
            {
                eLog.WriteEntry(e.Message, EventLogEntryType.Warning);
                return false;
            }
        }

        /// <summary>
        /// Gets A List of site names and root paths.
        /// </summary>
        /// <returns></returns>
        public string getSiteInfo()
        {
            // Builds "name,path;" for each site, for example "Default Web Site,/;Site2,/;". A site
            // with no applications adds only "name,;".
            string siteInfo = "";
            ServerManager serverManager = new ServerManager();
            SiteCollection sites = serverManager.Sites;
            foreach (Site site in sites)
            {
                // get the web info
                siteInfo += site.Name + ",";
                // get the application and home folders.
                // the first one is the home folder.
                foreach (Microsoft.Web.Administration.Application app in site.Applications)
                {
                    siteInfo += app.Path;
                    break;
                }
                siteInfo += (";");
            }
            return siteInfo;
        }

        public Boolean AddCGIRestriction(String sFilterPath, String sDescription)
        {
            // If an entry with this path already exists, true is returned at once; its description
            // and allowed flag are not updated.
            try
            {
                ServerManager manager = new ServerManager();
                Microsoft.Web.Administration.Configuration config = manager.GetApplicationHostConfiguration();
                ConfigurationSection httpSection = config.GetSection("system.webServer/security/isapiCgiRestriction");
                ConfigurationElementCollection elementCollection = httpSection.GetCollection();
                foreach (ConfigurationElement element in elementCollection)
                {
                    if (string.Equals((string)element.GetAttributeValue("path"), sFilterPath, StringComparison.OrdinalIgnoreCase))
                    {
                        return true;
                    }
                }

                ConfigurationElement restriction = httpSection.GetCollection().CreateElement("add");
                restriction["path"] = sFilterPath;
                restriction["description"] = sDescription;
                // New entries are always created as allowed.
                restriction["allowed"] = true;
                elementCollection.Add(restriction);
                manager.CommitChanges();
                return true;
            }
            catch (Exception e)
            {
                eLog.WriteEntry(e.Message, EventLogEntryType.Warning);
                return false;
            }
        }

        /// <summary>
        /// Adds an ISAPI filter unless one with that name is already registered.
        /// </summary>
        /// <param name="sFiltername"></param>
        /// <param name="sFilterPath"></param>
        /// <param name="iBitness"></param>
        /// <returns></returns>
        public Boolean AddFilterElement(String sFiltername, String sFilterPath, int iBitness)
        {
            // An existing filter name, compared without regard to case, returns true without
            // updating its path or bitness.
            try
            {
                ServerManager manager = new ServerManager();
                Microsoft.Web.Administration.Configuration config = manager.GetApplicationHostConfiguration();
                ConfigurationSection httpSection = config.GetSection("system.webServer/isapiFilters");
                ConfigurationElementCollection elementCollection = httpSection.GetCollection();

                foreach (ConfigurationElement element in elementCollection)
                {
                    if (string.Equals((string)element.GetAttributeValue("name"), sFiltername, StringComparison.OrdinalIgnoreCase))
                    {
                        return true;
                    }
                }
                ConfigurationElement filter = elementCollection.CreateElement("filter");
                filter["name"] = sFiltername;
                filter["path"] = sFilterPath;
                // Any iBitness other than GDefines.BIT_32 yields bitness64, so the precondition is
                // always one of the two.
                filter["preCondition"] = (iBitness == GDefines.BIT_32) ? "bitness32" : "bitness64";
                filter["enableCache"] = "true";
                elementCollection.Add(filter);
                manager.CommitChanges();

                return true;
            }
            catch (Exception e)
            {
                eLog.WriteEntry(e.Message, EventLogEntryType.Warning);
                return false;

            }
            
        }
        public Boolean RemoveFilterElement(String sFiltername)
        {
            // Removes the first filter whose name matches without regard to case, then commits
            // whether or not one was found.
            try
            {
                ServerManager manager = new ServerManager();
                Microsoft.Web.Administration.Configuration config = manager.GetApplicationHostConfiguration();
                ConfigurationSection httpSection = config.GetSection("system.webServer/isapiFilters");
                ConfigurationElementCollection elementCollection = httpSection.GetCollection();

                foreach (ConfigurationElement element in elementCollection)
                {
                    if (string.Equals((string)element.GetAttributeValue("name"), sFiltername, StringComparison.OrdinalIgnoreCase))
                    {
                        elementCollection.Remove(element);
                        break;// this step does a destructive iteration
                    }
                }
                manager.CommitChanges();
                return true;
            }
            catch (Exception e)
            {
                eLog.WriteEntry(e.Message, EventLogEntryType.Warning);
                return false;
            }
            
        }

        /// <summary>
        ///  get the settings for static and dynamic compression
        /// </summary>
        /// <returns></returns>
        public Boolean CheckForNativeCompression()
        {
            // Returns the value of whichever of doStaticCompression and doDynamicCompression comes
            // first in the attribute order; the other one is not read. If neither is found, or an
            // exception occurs, the result is false.
            try
            {
                ServerManager manager = new ServerManager();
                Microsoft.Web.Administration.Configuration config = manager.GetApplicationHostConfiguration();
                ConfigurationSection httpSection = config.GetSection("system.webServer/urlCompression");
                for (int i = 0; i < httpSection.Attributes.Count; ++i)
                {

                    if (string.Equals(httpSection.Attributes[i].Name, "doStaticCompression", StringComparison.OrdinalIgnoreCase))
                    {
                        return (Boolean)httpSection.Attributes[i].Value;
                    }
                    if (string.Equals(httpSection.Attributes[i].Name, "doDynamicCompression", StringComparison.OrdinalIgnoreCase))
                    {
                        return (Boolean)httpSection.Attributes[i].Value;
                    }
                }
                return false;
            }
            catch (Exception e)
            {
                eLog.WriteEntry(e.Message, EventLogEntryType.Warning);

                return false;
            }
        }
        /// <summary>
        /// set compression settings
        /// </summary>
        /// <param name="ArySstate"></param>
        public void SetNativeCompression(String[] ArySstate)
        {
            // At least two entries are required: the first for static compression, the second for
            // dynamic.
            if (ArySstate.Length < 2)
                return;
            // Both values are set from the strings, and only an exact, case-sensitive "true" turns
            // compression on, so "True" or "1" turns it off.
            try
            {
                ServerManager manager = new ServerManager();
                Microsoft.Web.Administration.Configuration config = manager.GetApplicationHostConfiguration();
                ConfigurationSection httpSection = config.GetSection("system.webServer/urlCompression");
                for (int i = 0; i < httpSection.Attributes.Count; ++i)
                {

                    if (string.Equals(httpSection.Attributes[i].Name, "doStaticCompression", StringComparison.OrdinalIgnoreCase))
                    {
                        httpSection.Attributes[i].Value = ArySstate[0] == "true";
                    }
                    if (string.Equals(httpSection.Attributes[i].Name, "doDynamicCompression", StringComparison.OrdinalIgnoreCase))
                    {
                        httpSection.Attributes[i].Value = ArySstate[1] == "true";
                    }
                }

                // Both attributes are saved by one commit after the loop; on an exception the
                // error is logged and nothing is returned to the caller.
                manager.CommitChanges();
            }
            catch (Exception e)
            {
                eLog.WriteEntry(e.Message, EventLogEntryType.Warning);
            }
        }

        public void StopIIS()
        {

            ServiceController svr = new ServiceController("W3SVC");
            if (svr == null)
            {
                return;
            }

            // Keeps refreshing until the service leaves every pending state, so a stop or start
            // already in progress finishes first.
            do
            {
                svr.Refresh();
            }
            while ((ServiceControllerStatus.ContinuePending == svr.Status) ||
                     (ServiceControllerStatus.PausePending == svr.Status) ||
                     (ServiceControllerStatus.StartPending == svr.Status) ||
                     (ServiceControllerStatus.StopPending == svr.Status));


            // Only a running or paused service is stopped, and WaitForStatus has no timeout, so
            // the call blocks until the service reports Stopped.
            if ((ServiceControllerStatus.Running == svr.Status) ||
                (ServiceControllerStatus.Paused == svr.Status))
            {
                svr.Stop();
                svr.WaitForStatus(ServiceControllerStatus.Stopped);
            }
            // Releases the controller handle; the service's own state is not affected.
            svr.Close();

        }

        public void StartIIS()
        {

            ServiceController svr = new ServiceController("W3SVC");
           
            if (svr == null)
            {
                return;
            }

            // Waits for any pending transition to end before choosing an action, so the status
            // checked below is a settled one.
            do
            {
                svr.Refresh();
            }
            while ((ServiceControllerStatus.ContinuePending == svr.Status) ||
                   (ServiceControllerStatus.PausePending == svr.Status) ||
                   (ServiceControllerStatus.StartPending == svr.Status) ||
                   (ServiceControllerStatus.StopPending == svr.Status));

            // A stopped service is started and a paused one resumed, and each waits without
            // timeout for Running. A service that is already running is left alone.
            if (ServiceControllerStatus.Stopped == svr.Status)
            {
                svr.Start();
                svr.WaitForStatus(ServiceControllerStatus.Running);
            }
            else if (ServiceControllerStatus.Paused == svr.Status)
            {
                svr.Continue();
                svr.WaitForStatus(ServiceControllerStatus.Running);
            }
            svr.Close();
            return ;

        }



    }   
}
