// Stand-in for Microsoft.Web.Administration, IIS's configuration API, which is not served on NuGet
// (IIS is not on these machines). It holds only the members that Melvevio and ServerMaskServer
// call, and does the real work on IIS's XML files: %windir%\System32\inetsrv\config\applicationHost.config
// and administration.config, with windir read from the process environment.
namespace Microsoft.Web.Administration
{
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using System.IO;
    using System.Xml;

    public sealed class ServerManager : IDisposable
    {
        private Configuration m_appHost;
        private Configuration m_admin;

        public Configuration GetApplicationHostConfiguration()
        {
            if (m_appHost == null)
                m_appHost = new Configuration(ConfigFile("applicationHost.config"));
            return m_appHost;
        }

        public Configuration GetAdministrationConfiguration()
        {
            if (m_admin == null)
                m_admin = new Configuration(ConfigFile("administration.config"));
            return m_admin;
        }

        public SiteCollection Sites
        {
            get
            {
                SiteCollection sites = new SiteCollection();
                foreach (ConfigurationElement site in GetApplicationHostConfiguration().GetSection("system.applicationHost/sites").GetCollection())
                    sites.Add(new Site(site.m_node));
                return sites;
            }
        }

        /// <summary>
        /// Writes back every configuration file this manager opened.
        /// </summary>
        public void CommitChanges()
        {
            if (m_appHost != null)
                m_appHost.Save();
            if (m_admin != null)
                m_admin.Save();
        }

        /// <summary>
        /// Does nothing in this stub, whereas the real ServerManager releases the configuration it
        /// holds on Dispose.
        /// </summary>
        public void Dispose()
        {
        }

        private static string ConfigFile(string name)
        {
            return Path.Combine(Environment.GetEnvironmentVariable("windir") ?? "", "System32", "inetsrv", "config", name);
        }
    }

    public sealed class Configuration
    {
        private readonly string m_file;
        private readonly XmlDocument m_doc = new XmlDocument();

        internal Configuration(string file)
        {
            m_file = file;
            m_doc.Load(file);
        }

        public ConfigurationSection GetSection(string sectionPath)
        {
            return GetSection(sectionPath, null);
        }

        /// <summary>
        /// A section missing from the file is created, as IIS writes a section the first time it is set;
        /// with a location path it sits under that location element.
        /// </summary>
        public ConfigurationSection GetSection(string sectionPath, string locationPath)
        {
            // Section names are not checked against configSections, so a misspelt path yields a
            // new empty section, whereas the real API throws for an undeclared section.
            if (sectionPath == "configPaths")
                return ConfigPaths();
            XmlElement node = m_doc.DocumentElement;
            if (!String.IsNullOrEmpty(locationPath))
            {
                node = null;
                foreach (XmlElement location in m_doc.DocumentElement.SelectNodes("location"))
                {
                    if (location.GetAttribute("path") == locationPath)
                        node = location;
                }
                if (node == null)
                {
                    node = m_doc.CreateElement("location");
                    node.SetAttribute("path", locationPath);
                    m_doc.DocumentElement.AppendChild(node);
                }
            }
            foreach (string part in sectionPath.Split('/'))
                node = Child(node, part);
            return new ConfigurationSection(node);
        }

        internal void Save()
        {
            m_doc.Save(m_file);
        }

        internal static XmlElement Child(XmlElement parent, string name)
        {
            XmlElement child = parent[name];
            if (child == null)
                child = (XmlElement)parent.AppendChild(parent.OwnerDocument.CreateElement(name));
            return child;
        }

        /// <summary>
        /// The runtime section: one entry for the file and one for each location, each listing the
        /// sections declared in configSections that it holds.
        /// </summary>
        private ConfigurationSection ConfigPaths()
        {
            XmlDocument paths = new XmlDocument();
            XmlElement root = (XmlElement)paths.AppendChild(paths.CreateElement("configPaths"));
            List<string> declared = new List<string>();
            Declared(m_doc.DocumentElement["configSections"], "", declared);
            AddConfigPath(root, m_doc.DocumentElement, "", declared);
            foreach (XmlElement location in m_doc.DocumentElement.SelectNodes("location"))
                AddConfigPath(root, location, location.GetAttribute("path"), declared);
            return new ConfigurationSection(root);
        }

        private static void Declared(XmlElement group, string prefix, List<string> names)
        {
            if (group == null)
                return;
            foreach (XmlElement e in group.SelectNodes("section|sectionGroup"))
            {
                string name = prefix + e.GetAttribute("name");
                if (e.LocalName == "section")
                    names.Add(name);
                else
                    Declared(e, name + "/", names);
            }
        }

        private static void AddConfigPath(XmlElement root, XmlElement scope, string locationPath, List<string> declared)
        {
            XmlElement configPath = (XmlElement)root.AppendChild(root.OwnerDocument.CreateElement("add"));
            configPath.SetAttribute("path", "MACHINE/WEBROOT/APPHOST");
            configPath.SetAttribute("locationPath", locationPath);
            foreach (string name in declared)
            {
                if (scope.SelectSingleNode(name) != null)
                    ((XmlElement)configPath.AppendChild(root.OwnerDocument.CreateElement("add"))).SetAttribute("name", name);
            }
        }
    }

    public class ConfigurationElement
    {
        internal readonly XmlElement m_node;

        internal ConfigurationElement(XmlElement node)
        {
            m_node = node;
        }

        public object this[string attributeName]
        {
            get { return GetAttributeValue(attributeName); }
            set { Attributes[attributeName].Value = value; }
        }

        public object GetAttributeValue(string attributeName)
        {
            return Attributes[attributeName].Value;
        }

        public string ElementTagName
        {
            get { return m_node.LocalName; }
        }

        public ConfigurationElementSchema Schema
        {
            get { return new ConfigurationElementSchema(m_node.LocalName); }
        }

        public ConfigurationAttributeCollection Attributes
        {
            get { return new ConfigurationAttributeCollection(m_node); }
        }

        public ConfigurationElementCollection GetCollection()
        {
            return new ConfigurationElementCollection(m_node);
        }

        public ConfigurationElementCollection GetCollection(string collectionName)
        {
            return new ConfigurationElementCollection(Configuration.Child(m_node, collectionName));
        }

        /// <summary>
        /// The child elements that are not items of this element's collection.
        /// </summary>
        public ConfigurationChildElementCollection ChildElements
        {
            get
            {
                ConfigurationChildElementCollection children = new ConfigurationChildElementCollection();
                string itemTag = ConfigurationElementCollection.ItemTag(m_node.LocalName);
                foreach (XmlNode child in m_node.ChildNodes)
                {
                    if (child is XmlElement && child.LocalName != itemTag)
                        children.Add(new ConfigurationElement((XmlElement)child));
                }
                return children;
            }
        }
    }

    public sealed class ConfigurationSection : ConfigurationElement
    {
        internal ConfigurationSection(XmlElement node) : base(node)
        {
        }
    }

    public sealed class ConfigurationElementSchema
    {
        private readonly string m_name;

        internal ConfigurationElementSchema(string name)
        {
            m_name = name;
        }

        public string Name
        {
            get { return m_name; }
        }
    }

    public sealed class ConfigurationChildElementCollection : List<ConfigurationElement>
    {
    }

    /// <summary>
    /// The items of an element, named as IIS's schema names them; every collection not listed holds "add".
    /// </summary>
    public sealed class ConfigurationElementCollection : ConfigurationElement, IEnumerable<ConfigurationElement>
    {
        internal ConfigurationElementCollection(XmlElement node) : base(node)
        {
        }

        internal static string ItemTag(string collectionTag)
        {
            switch (collectionTag)
            {
                case "sites": return "site";
                case "site": return "application";
                case "application": return "virtualDirectory";
                case "bindings": return "binding";
                case "isapiFilters": return "filter";
                case "staticContent": return "mimeMap";
                default: return "add";
            }
        }

        public ConfigurationElement CreateElement(string elementTagName)
        {
            return new ConfigurationElement(m_node.OwnerDocument.CreateElement(elementTagName));
        }

        public ConfigurationElement Add(ConfigurationElement element)
        {
            // The element is appended with no key check, so duplicates are kept, whereas the real
            // collection throws when an entry's key already exists.
            m_node.AppendChild(element.m_node);
            return element;
        }

        public void Remove(ConfigurationElement element)
        {
            m_node.RemoveChild(element.m_node);
        }

        public IEnumerator<ConfigurationElement> GetEnumerator()
        {
            List<ConfigurationElement> items = new List<ConfigurationElement>();
            foreach (XmlNode child in m_node.ChildNodes)
            {
                if (child is XmlElement && child.LocalName == ItemTag(m_node.LocalName))
                    items.Add(new ConfigurationElement((XmlElement)child));
            }
            return items.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }
    }

    /// <summary>
    /// Attributes by index, in file order, and by name, with case as in the file (as IIS has it); a
    /// name not in the file gives an attribute whose Value is null until it is set.
    /// </summary>
    public sealed class ConfigurationAttributeCollection
    {
        private readonly XmlElement m_node;

        internal ConfigurationAttributeCollection(XmlElement node)
        {
            m_node = node;
        }

        public int Count
        {
            get { return m_node.Attributes.Count; }
        }

        public ConfigurationAttribute this[int index]
        {
            get { return new ConfigurationAttribute(m_node, m_node.Attributes[index].Name); }
        }

        public ConfigurationAttribute this[string name]
        {
            get
            {
                foreach (XmlAttribute attribute in m_node.Attributes)
                {
                    if (String.Equals(attribute.Name, name, StringComparison.Ordinal))
                        return new ConfigurationAttribute(m_node, attribute.Name);
                }
                return new ConfigurationAttribute(m_node, name);
            }
        }
    }

    /// <summary>
    /// The text "true" or "false" reads back as a bool, any other text as a string.
    /// </summary>
    public sealed class ConfigurationAttribute
    {
        private readonly XmlElement m_node;
        private readonly string m_name;

        internal ConfigurationAttribute(XmlElement node, string name)
        {
            m_node = node;
            m_name = name;
        }

        public string Name
        {
            get { return m_name; }
        }

        public object Value
        {
            get
            {
                // An absent attribute reads as null in this stub, whereas the real API returns the
                // schema's default. Only true and false are converted, so numbers and enums stay
                // text, unlike the typed values IIS gives.
                if (!m_node.HasAttribute(m_name))
                    return null;
                string text = m_node.GetAttribute(m_name);
                if (String.Equals(text, "true", StringComparison.OrdinalIgnoreCase))
                    return true;
                if (String.Equals(text, "false", StringComparison.OrdinalIgnoreCase))
                    return false;
                return text;
            }
            set
            {
                // Any value is stored as its text with no schema or type check, whereas the real
                // API rejects a value its schema does not allow.
                m_node.SetAttribute(m_name, value is bool ? ((bool)value ? "true" : "false") : Convert.ToString(value));
            }
        }
    }

    public class Site : ConfigurationElement
    {
        internal Site(XmlElement node) : base(node)
        {
        }

        public string Name
        {
            get { return (string)this["name"]; }
        }

        public ApplicationCollection Applications
        {
            get
            {
                ApplicationCollection applications = new ApplicationCollection();
                foreach (ConfigurationElement application in GetCollection())
                    applications.Add(new Application(application.m_node));
                return applications;
            }
        }
    }

    public sealed class SiteCollection : List<Site>
    {
    }

    public class Application : ConfigurationElement
    {
        internal Application(XmlElement node) : base(node)
        {
        }

        public string Path
        {
            get { return (string)this["path"]; }
        }
    }

    public sealed class ApplicationCollection : List<Application>
    {
    }
}
