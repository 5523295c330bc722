using System;
using System.Xml;

namespace Melvevio.P80MetabaseUtility
{
    /// <summary>
    /// Reads applicationHost.config as plain XML, for when ServerManager cannot give a value.
    /// </summary>
    public class P80IISXmlConfigutil
    {
        private XmlDocument m_doc = new XmlDocument();

        public Boolean OpenConfiguration(String sFile)
        {
            try
            {
                m_doc.Load(sFile);
            }
            catch (Exception)
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// The attribute of the site's root virtual directory (application "/", directory "/"), or
        /// null when the site or directory is not in the file.
        /// </summary>
        public String GetVertualDirVal(String sAttribute, String sSiteId)
        {
            foreach (XmlElement site in m_doc.SelectNodes("/configuration/system.applicationHost/sites/site"))
            {
                if (site.GetAttribute("id") == sSiteId)
                {
                    XmlElement vdir = (XmlElement)site.SelectSingleNode("application[@path='/']/virtualDirectory[@path='/']");
                    return (vdir == null) ? null : vdir.GetAttribute(sAttribute);
                }
            }
            return null;
        }
    }
}
