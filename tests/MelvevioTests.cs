/*
 * Checks the registry and IIS configuration utilities against each test's Machine. Most tests call
 * a utility method and then read the changed XML file or registry key back directly, so they check
 * the effect on disk rather than just the returned flag. The IIS 7 utility works on
 * applicationHost.config and administration.config under Machine's windir; the IIS 6 checks run
 * without a metabase or read InetStp component flags.
 */
using System;
using System.IO;
using System.Linq;
using System.Xml.Linq;
using System.Xml.XPath;
using Melvevio.IIS7ConifgUitlRegistry;
using Melvevio.MetabaseUtl;
using Melvevio.P80MetabaseUtility;
using Microsoft.Win32;
using Xunit;

namespace Tests
{
    public class MelvevioTests
    {
        /// <summary>
        /// Test keys sit under SOFTWARE\Melvevio, so Machine.Dispose removes them along with
        /// ServerMask's defaults.
        /// </summary>
        private const string Root = "SOFTWARE\\Melvevio\\Test";

        /// <summary>
        /// Reloads the file on each call, so it sees what the utility last wrote to disk.
        /// </summary>
        private static XElement[] Select(Machine machine, string file, string xpath)
        {
            return XDocument.Load(machine.ConfigFile(file)).XPathSelectElements(xpath).ToArray();
        }

        [Fact]
        public void RegistryUtilChecksSavesRemovesAndCopies()
        {
            using (new Machine(false))
            {
                RegistryUtil reg = new RegistryUtil();
                RegistryKey key = Registry.LocalMachine.CreateSubKey(Root + "\\From\\Child\\Grandchild");
                key.SetValue("Deep", "3");
                Registry.LocalMachine.OpenSubKey(Root + "\\From", true).SetValue("Top", "1");
                // An unexpanded string and a 64-bit value above the int range check that the copy
                // keeps value kinds, not just the text.
                key.SetValue("Path", "%windir%\\x", RegistryValueKind.ExpandString);
                key.SetValue("Size", 5000000000L, RegistryValueKind.QWord);

                reg.SaveRegKey(Root + "\\From", "List", new[] { "a", "b" });
                Assert.True(reg.idKeyExist(Root + "\\From", "Top"));
                Assert.False(reg.idKeyExist(Root + "\\From", "Absent"));
                // A missing parent key gives false rather than an exception.
                Assert.False(reg.idKeyExist(Root + "\\Missing", "Top"));

                Assert.True(reg.CpyRegfolderFrmTo(Root + "\\From", Root + "\\To"));
                RegistryKey to = Registry.LocalMachine.OpenSubKey(Root + "\\To");
                Assert.Equal("1", to.GetValue("Top"));
                // SaveRegKey stored the array as a multi-string value, which the copy keeps as a
                // string array.
                Assert.Equal(new[] { "a", "b" }, (string[])to.GetValue("List"));
                Assert.Equal("3", to.OpenSubKey("Child\\Grandchild").GetValue("Deep"));
                // Read without expansion, so the copied value must still hold the %windir% text
                // itself.
                Assert.Equal("%windir%\\x", to.OpenSubKey("Child\\Grandchild").GetValue("Path", null, RegistryValueOptions.DoNotExpandEnvironmentNames));
                Assert.Equal(RegistryValueKind.QWord, to.OpenSubKey("Child\\Grandchild").GetValueKind("Size"));

                // With "false" the call returns true yet a key that still has a subkey stays; a
                // leaf key such as Grandchild is removed.
                Assert.True(reg.RemoveRegKey(Root + "\\From", "Child", "false"));
                Assert.NotNull(Registry.LocalMachine.OpenSubKey(Root + "\\From\\Child"));
                Assert.True(reg.RemoveRegKey(Root + "\\From\\Child", "Grandchild", "false"));
                Assert.Null(Registry.LocalMachine.OpenSubKey(Root + "\\From\\Child\\Grandchild"));
                // With "TRUE" the key goes together with its subkeys; the later lowercase "true"
                // shows the flag ignores case, and removing a key that is already gone returns
                // false.
                Assert.True(reg.RemoveRegKey(Root, "To", "TRUE"));
                Assert.Null(Registry.LocalMachine.OpenSubKey(Root + "\\To"));
                Assert.False(reg.RemoveRegKey(Root, "To", "true"));
            }
        }

        [Fact]
        public void IsapiFiltersAreAddedOnceAndRemoved()
        {
            using (Machine machine = new Machine(false))
            {
                p80IIS7configutil util = new p80IIS7configutil();
                Assert.True(util.AddFilterElement("ServerMask", "C:\\sm32.dll", GDefines.BIT_32));
                Assert.True(util.AddFilterElement("Other", "C:\\other.dll", GDefines.BIT_64));
                // A name that differs only in case adds no second filter and does not change the
                // first, which keeps C:\sm32.dll and bitness32; two filters remain.
                Assert.True(util.AddFilterElement("servermask", "C:\\changed.dll", GDefines.BIT_64));

                XElement[] filters = Select(machine, "applicationHost.config", "//isapiFilters/filter");
                Assert.Equal(new[] { "bitness32", "bitness64" }, filters.Select(f => (string)f.Attribute("preCondition")));
                Assert.Equal("C:\\sm32.dll", (string)filters[0].Attribute("path"));

                // Removal also matches the name without regard to case.
                Assert.True(util.RemoveFilterElement("SERVERMASK"));
                Assert.Equal(new[] { "Other" }, Select(machine, "applicationHost.config", "//isapiFilters/filter").Select(f => (string)f.Attribute("name")));
            }
        }

        [Fact]
        public void CgiRestrictionIsAllowedThenRemoved()
        {
            using (Machine machine = new Machine(false))
            {
                p80IIS7configutil util = new p80IIS7configutil();
                Assert.True(util.AddCGIRestriction("C:\\sm.dll", "ServerMask"));
                XElement add = Select(machine, "applicationHost.config", "//isapiCgiRestriction/add").Single();
                Assert.Equal("true", (string)add.Attribute("allowed"));
                Assert.Equal("ServerMask", (string)add.Attribute("description"));

                // The path to remove is matched without regard to case.
                Assert.True(util.RemoveCGIRestriction("c:\\SM.dll"));
                Assert.Empty(Select(machine, "applicationHost.config", "//isapiCgiRestriction/add"));

                // Without applicationHost.config the add reports false instead of throwing.
                File.Delete(machine.ConfigFile("applicationHost.config"));
                Assert.False(util.AddCGIRestriction("C:\\sm.dll", "ServerMask"));
            }
        }

        [Fact]
        public void IisManagerModuleProviderIsAddedAndRemoved()
        {
            using (Machine machine = new Machine(false))
            {
                p80IIS7configutil util = new p80IIS7configutil();
                Assert.True(util.AddIISManModule("Extra", "Extra.Provider, Extra"));
                Assert.Equal("Extra.Provider, Extra", (string)Select(machine, "administration.config", "//moduleProviders/add[@name='Extra']").Single().Attribute("type"));

                Assert.True(util.RemoveIISManModule("extra"));
                // The sample administration.config already holds the ServerMask provider, which
                // must survive removing the test's provider by a lower-case name.
                Assert.Equal(new[] { "ServerMask" }, Select(machine, "administration.config", "//moduleProviders/add").Select(a => (string)a.Attribute("name")));
            }
        }

        [Fact]
        public void GlobalModuleAndSiteErrorMode()
        {
            using (Machine machine = new Machine(false))
            {
                p80IIS7configutil util = new p80IIS7configutil();
                // False adds, true removes; only the name is given, so the utility fills in the
                // image path for CustomErrorModule.
                Assert.True(util.AddRemoveGlobalModule("CustomErrorModule", false));
                Assert.Equal("%windir%\\System32\\inetsrv\\custerr.dll", (string)Select(machine, "applicationHost.config", "//globalModules/add[@name='CustomErrorModule']").Single().Attribute("image"));
                Assert.True(util.AddRemoveGlobalModule("customerrormodule", true));
                Assert.Empty(Select(machine, "applicationHost.config", "//globalModules/add[@name='CustomErrorModule']"));

                // The mode is written to a location element for the Intranet site, while the root
                // httpErrors keeps the sample's DetailedLocalOnly.
                Assert.True(util.SetErrorValueOnMode("Intranet", false, "Custom"));
                Assert.Equal("Custom", (string)Select(machine, "applicationHost.config", "/configuration/location[@path='Intranet']/system.webServer/httpErrors").Single().Attribute("errorMode"));
                Assert.Equal("DetailedLocalOnly", (string)Select(machine, "applicationHost.config", "/configuration/system.webServer/httpErrors").Single().Attribute("errorMode"));
            }
        }

        [Fact]
        public void CompressionIsReadAndSetSeparately()
        {
            using (Machine machine = new Machine(false))
            {
                p80IIS7configutil util = new p80IIS7configutil();
                Assert.True(util.CheckForNativeCompression());

                // The first value goes to static compression and the second to dynamic; with
                // static turned off the check then reports false.
                util.SetNativeCompression(new[] { "false", "true" });
                XElement compression = Select(machine, "applicationHost.config", "//urlCompression").Single();
                Assert.Equal("false", (string)compression.Attribute("doStaticCompression"));
                Assert.Equal("true", (string)compression.Attribute("doDynamicCompression"));
                Assert.False(util.CheckForNativeCompression());
            }
        }

        [Fact]
        public void SiteInfoFromServerManagerAndXml()
        {
            using (Machine machine = new Machine(false))
            {
                p80IIS7configutil util = new p80IIS7configutil();
                // Each site appears as name then "/" and ends with a semicolon, in configuration
                // order.
                Assert.Equal("Default Web Site,/;Intranet,/;", util.getSiteInfo());

                Assert.True(util.GetWebFolderInfo(false));
                WebEntry intranet = (WebEntry)util.webInfo[1];
                // In this mode name holds the site id, comment the site name, path the virtual
                // path and phys the physical folder; the one binding is split into address, port
                // and host.
                Assert.Equal(new[] { "2", "Intranet", "/", "%SystemDrive%\\inetpub\\intranet" }, new[] { intranet.name, intranet.comment, intranet.path, intranet.phys });
                ServerBinding binding = intranet.serverBindings.Single();
                Assert.Equal(new[] { "127.0.0.1", "8080", "intranet" }, new[] { binding.ip, binding.port, binding.host });
                // A second read does not append: the list still has two entries.
                Assert.True(util.GetWebFolderInfo(false));
                Assert.Equal(2, util.webInfo.Count);

                // Mono has no machine-level windir, so XML mode reads \System32\inetsrv\config
                string xmlFile = "/System32/inetsrv/config/applicationHost.Config";
                Directory.CreateDirectory(Path.GetDirectoryName(xmlFile));
                File.Copy(machine.ConfigFile("applicationHost.config"), xmlFile, true);
                try
                {
                    p80IIS7configutil xml = new p80IIS7configutil();
                    Assert.True(xml.GetWebFolderInfo(true));
                    WebEntry site = (WebEntry)xml.webInfo[0];
                    Assert.Equal("%SystemDrive%\\inetpub\\wwwroot", site.path);
                    // Reading the XML instead puts the physical folder in both path and phys.
                    Assert.Equal(site.path, site.phys);
                }
                finally
                {
                    Directory.Delete("/System32", true);
                }

                // Adds a location element so the dump below has a location path to print.
                util.SetErrorValueOnMode("Intranet", false, "Custom");
                // Mono keeps the drive letter, so c:\mydir is a folder c: in the current one
                Directory.CreateDirectory("c:/mydir");
                try
                {
                    util.DisplaySections();
                    string shown = File.ReadAllText("c:/mydir/myfile.txt");
                    Assert.Contains("[Config Path:MACHINE/WEBROOT/APPHOST]", shown);
                    Assert.Contains("[  <locationPath path=Intranet'>]", shown);
                    Assert.Contains("[    system.webServer/httpErrors]", shown);
                    Assert.Contains("[    system.applicationHost/sites]", shown);
                }
                finally
                {
                    // Removes the folder named c: that the dump was written into.
                    Directory.Delete("c:", true);
                }
            }
        }

        [Fact]
        public void PerSiteRegistryMimeMapAndRulesFile()
        {
            using (Machine machine = new Machine(false))
            {
                p80IIS7configutil util = new p80IIS7configutil();
                Registry.LocalMachine.CreateSubKey(Root + "\\Defaults").SetValue("Mode", "1");
                // The defaults are copied into one subkey per site id, here 1 and 2; a missing
                // source key gives false.
                Assert.True(util.UpdateRegistrySettings(Root + "\\Defaults", Root + "\\Sites"));
                Assert.Equal("1", Registry.LocalMachine.OpenSubKey(Root + "\\Sites\\1").GetValue("Mode"));
                Assert.Equal("1", Registry.LocalMachine.OpenSubKey(Root + "\\Sites\\2").GetValue("Mode"));
                Assert.False(util.UpdateRegistrySettings(Root + "\\Missing", Root + "\\Sites"));

                util.WriteMimeMapToRegsitry(Root, "Mime");
                // Each MIME entry is stored as extension, comma, type, in the sample
                // configuration's order.
                Assert.Equal(new[] { ".htm,text/html", ".css,text/css" }, (string[])Registry.LocalMachine.OpenSubKey(Root).GetValue("Mime"));

                // Physical paths start with %SystemDrive%, so pointing it at the temporary folder
                // makes the file go into each site's root there.
                Environment.SetEnvironmentVariable("SystemDrive", machine.Windir);
                Directory.CreateDirectory(Path.Combine(machine.Windir, "inetpub", "wwwroot"));
                Directory.CreateDirectory(Path.Combine(machine.Windir, "inetpub", "intranet"));
                string rules = Path.Combine(machine.Windir, "rules.cr");
                File.WriteAllText(rules, "rule");
                Assert.True(util.DistributeFilesToWebRoots(rules));
                Assert.Equal("rule", File.ReadAllText(Path.Combine(machine.Windir, "inetpub", "wwwroot", "rules.cr")));
                Assert.Equal("rule", File.ReadAllText(Path.Combine(machine.Windir, "inetpub", "intranet", "rules.cr")));
            }
        }

        [Fact]
        public void Iis6CopiesReportFailureWithoutAMetabase()
        {
            // Without a Machine or metabase both IIS 6 operations report false.
            P80IIS6configutil util = new P80IIS6configutil();
            Assert.False(util.UpdateRegistrySettings(Root + "\\Defaults", Root + "\\Sites"));
            Assert.False(util.DistributeFilesToWebRoots("rules.cr"));
        }

        [Fact]
        public void Iis6ComponentChecksReadTheRegistry()
        {
            const string components = "SOFTWARE\\Microsoft\\InetStp\\Components";
            p80IIS7configutil util = new p80IIS7configutil();
            RegistryKey key = Registry.LocalMachine.CreateSubKey(components);
            try
            {
                // With the key present but empty both checks are false.
                Assert.False(util.checkForIIS6FilterService());
                Assert.False(util.CheckForIIS6Compatability());
                key.SetValue("ISAPIFilter", 1);
                foreach (string name in new[] { "LegacySnapin", "LegacyScripts", "WMICompatibility", "ADSICompatibility", "Metabase" })
                    key.SetValue(name, 1);
                Assert.True(util.checkForIIS6FilterService());
                // The five values without AdminService are not enough for the compatibility check,
                // though ISAPIFilter alone makes the filter check true.
                Assert.False(util.CheckForIIS6Compatability());
                key.SetValue("AdminService", 1);
                Assert.True(util.CheckForIIS6Compatability());
            }
            finally
            {
                // Removes the whole InetStp key created for the test, even if a check failed.
                Registry.LocalMachine.DeleteSubKeyTree("SOFTWARE\\Microsoft\\InetStp");
            }
        }
    }
}
