/*
 * These tests drive the server-side profile service, its registry-copy helper, its config reader
 * and its module provider, each inside a Machine scope that prepares registry and config state and
 * clears it on dispose. Read and Write convert between a PropertyBag of BinaryFormatter byte
 * arrays keyed by position and a list of Profile objects, matching what GetConfigSettings returns
 * and SaveConfigSettings takes. Save tests read profiles back through the same path to compare.
 * Tests that pass false to Machine start without the profile data the others use.
 */
extern alias server;
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Runtime.Serialization.Formatters.Binary;
using System.Xml.Linq;
using Microsoft.Web.Management.Server;
using Microsoft.Win32;
using server::ServerMaskData;
using server::ServerMaskServer;
using Xunit;

namespace Tests
{
    public class ServerTests
    {
        /// <summary>
        /// The trailing backslash lets a profile name be appended directly, as in Profiles +
        /// "Emulate".
        /// </summary>
        private const string Profiles = "SOFTWARE\\Melvevio\\ServerMask\\Value\\Profiles\\";

        /// <summary>
        /// Expects int keys 0 to Count-1, as Write produces, and deserializes each value on its
        /// own. An empty bag gives an empty list.
        /// </summary>
        public static List<Profile> Read(PropertyBag bag)
        {
            List<Profile> profiles = new List<Profile>();
            for (int i = 0; i < bag.Count; i++)
                profiles.Add((Profile)new BinaryFormatter().Deserialize(new MemoryStream((byte[])bag[i])));
            return profiles;
        }

        private static PropertyBag Write(IEnumerable<Profile> profiles)
        {
            PropertyBag bag = new PropertyBag();
            foreach (Profile profile in profiles)
            {
                MemoryStream mem = new MemoryStream();
                new BinaryFormatter().Serialize(mem, profile);
                // Using the current Count as the key numbers entries 0, 1, 2 in enumeration order,
                // which is the order Read's loop indexes.
                bag.Add(bag.Count, mem.ToArray());
            }
            return bag;
        }

        [Fact]
        public void GetConfigSettingsPutsSitesInNoProfileIntoEmulate()
        {
            using (new Machine())
            {
                // Copying Emulate to Custom gives two profiles, then Custom's Sites value is
                // replaced with a single entry.
                new server::Melvevio.IIS7ConifgUitlRegistry.RegistryUtil().CpyRegfolderFrmTo(Profiles + "Emulate", Profiles + "Custom");
                Registry.LocalMachine.OpenSubKey(Profiles + "Custom", true).SetValue("Sites", new[] { "1,1,,0" }, RegistryValueKind.MultiString);

                List<Profile> profiles = Read(new ServerMaskServerService().GetConfigSettings(null));

                Assert.Equal(2, profiles.Count);
                // Mono's registry gives key names in lower case
                Profile emulate = profiles.Single(p => p.Name == "emulate");
                Profile custom = profiles.Single(p => p.Name == "custom");
                // Site 2 is listed in no profile, so the service is expected to place it in
                // emulate.
                Assert.Equal(new[] { "2" }, emulate.Sites.Select(s => s.ID));
                Assert.Equal("Intranet", emulate.Sites[0].Name);
                Assert.Equal(new[] { "Default Web Site" }, custom.Sites.Select(s => s.Name));
                Assert.True(emulate.Enabled);
            }
        }

        [Fact]
        public void ReadConfigListsEverySiteOnceWhateverItsFirstBinding()
        {
            using (Machine machine = new Machine())
            {
                string file = machine.ConfigFile("applicationHost.config");
                XDocument config = XDocument.Load(file);
                // Both new sites go first, so the reader meets an IPv6 binding and a net.tcp
                // binding before any of the existing sites.
                config.Descendants("sites").Single().AddFirst(
                    new XElement("site", new XAttribute("name", "Ipv6"), new XAttribute("id", "3"),
                        new XElement("bindings", new XElement("binding", new XAttribute("protocol", "http"), new XAttribute("bindingInformation", "[::1]:80:")))),
                    new XElement("site", new XAttribute("name", "Tcp"), new XAttribute("id", "4"),
                        new XElement("bindings", new XElement("binding", new XAttribute("protocol", "net.tcp"), new XAttribute("bindingInformation", "808:*")))));
                config.Save(file);

                readConfig read = new readConfig();
                read.readconfiguration();
                // The second call checks that reading again does not add duplicate entries to
                // webInfo. The count of 4 covers the two existing sites and the two added ones.
                ArrayList profiles = read.readconfiguration();

                Assert.Equal(4, read.m_srvman.webInfo.Count);
                // Element 0 holds a serialized profile in the same format as a bag value.
                Profile emulate = (Profile)new BinaryFormatter().Deserialize(new MemoryStream((byte[])profiles[0]));
                Assert.Equal(new[] { "1", "2", "3", "4" }, emulate.Sites.Select(s => s.ID).OrderBy(id => id));
            }
        }

        [Fact]
        public void RegistryCopyKeepsValueKindsAndReportsAMissingSource()
        {
            using (new Machine(false))
            {
                server::Melvevio.IIS7ConifgUitlRegistry.RegistryUtil reg = new server::Melvevio.IIS7ConifgUitlRegistry.RegistryUtil();
                // Creating Child also creates From, so the copy must recurse into subkeys to
                // produce To\Child.
                RegistryKey from = Registry.LocalMachine.CreateSubKey("SOFTWARE\\Melvevio\\From\\Child");
                from.SetValue("Path", "%windir%\\x", RegistryValueKind.ExpandString);
                // 5000000000 does not fit in 32 bits, so it survives only if the copy keeps the
                // QWord kind.
                from.SetValue("Size", 5000000000L, RegistryValueKind.QWord);

                Assert.True(reg.CpyRegfolderFrmTo("SOFTWARE\\Melvevio\\From", "SOFTWARE\\Melvevio\\To"));
                RegistryKey to = Registry.LocalMachine.OpenSubKey("SOFTWARE\\Melvevio\\To\\Child");
                // Without expansion the read returns the raw text, so this passes only if the
                // unexpanded text was copied.
                Assert.Equal("%windir%\\x", to.GetValue("Path", null, RegistryValueOptions.DoNotExpandEnvironmentNames));
                Assert.Equal(RegistryValueKind.QWord, to.GetValueKind("Size"));
                // A missing source key is reported as false rather than thrown.
                Assert.False(reg.CpyRegfolderFrmTo("SOFTWARE\\Melvevio\\Missing", "SOFTWARE\\Melvevio\\To"));
            }
        }

        [Fact]
        public void GetConfigSettingsWithoutValueKeyGivesEmptyBag()
        {
            using (new Machine(false))
            {
                Assert.Equal(0, new ServerMaskServerService().GetConfigSettings(null).Count);
            }
        }

        [Fact]
        public void SaveConfigSettingsWritesWhatIsReadAgain()
        {
            using (new Machine())
            {
                ServerMaskServerService service = new ServerMaskServerService();
                // Single also asserts that the prepared machine holds exactly one profile.
                Profile emulate = Read(service.GetConfigSettings(null)).Single();
                emulate.enHeader = true;
                emulate.ExtList.Add("asp");
                emulate.Sites[0].InternalIPMask = "10.0.0.1";
                emulate.xStrictTransVal = "max-age=60";
                // The copy starts from the edited emulate, so the loop below expects both profiles
                // to carry the same edits.
                Profile added = new Profile(emulate);
                added.name = "Added";

                service.SaveConfigSettings(Write(new[] { emulate, added }));

                // Saving must not leave a profile key nested under a key of the same name.
                Assert.Null(Registry.LocalMachine.OpenSubKey(Profiles + "Emulate\\Emulate"));
                List<Profile> again = Read(service.GetConfigSettings(null));
                // Names come back in lower case, as noted above, and are sorted before comparing.
                Assert.Equal(new[] { "added", "emulate" }, again.Select(p => p.Name).OrderBy(n => n));
                foreach (Profile profile in again)
                {
                    Assert.True(profile.Enabled);
                    Assert.True(profile.enHeader);
                    Assert.Equal(new[] { "asp" }, profile.ExtList);
                    Assert.Equal("max-age=60", profile.xStrictTransVal);
                }
                Assert.Equal("10.0.0.1", again.Single(p => p.Name == "emulate").Sites.Single(s => s.ID == "1").InternalIPMask);
            }
        }

        [Fact]
        public void ProviderNamesServiceAndClientModule()
        {
            // The provider type is looked up by name through reflection.
            ModuleProvider provider = (ModuleProvider)Activator.CreateInstance(typeof(ServerMaskServerService).Assembly.GetType("ServerMaskServer.ServerMaskServerProvider"));
            provider.Name = "ServerMask";

            Assert.Equal(typeof(ServerMaskServerService), provider.ServiceType);
            // StartsWith ignores whatever follows the version in the type name.
            Assert.StartsWith("ServerMaskClient.ServerMaskClient,ServerMaskClient, Version=1.1.0.7", provider.GetModuleDefinition(null).ClientModuleTypeName);
        }
    }
}
