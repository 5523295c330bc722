using System;
using System.Collections;
using System.Collections.Generic;
using System.DirectoryServices;
using System.Reflection;

namespace Melvevio.MetabaseUtl
{
    /// <summary>
    /// One entry of a site's ServerBindings, split on colons by GetWebFolderInfo. The parts stay
    /// text, so port is never checked as a number.
    /// </summary>
    public class ServerBinding
    {
        public String ip;
        public String port;
        public String host;

        public ServerBinding(String sIp, String sPort, String sHost)
        {
            ip = sIp;
            port = sPort;
            host = sHost;
        }
    }

    /// <summary>
    /// One web site: name holds the site id, comment its display name, path and phys its root folder.
    /// </summary>
    public class WebEntry
    {
        public String name;
        public String comment;
        /// <summary>
        /// Left null when the site has no ROOT entry under W3SVC; otherwise phys holds the same
        /// Path string.
        /// </summary>
        public String path;
        public String phys;
        /// <summary>
        /// Holds only the binding strings that split into exactly three parts.
        /// </summary>
        public List<ServerBinding> serverBindings = new List<ServerBinding>();
    }

    /// <summary>
    /// The IIS 6 metabase through ADSI, at IIS://localhost/[path].
    /// </summary>
    public class MetaUtl
    {
        private const String sRoot = "IIS://localhost/";
        private const String sFilters = "W3SVC/Filters";
        private const String sLoadOrder = "FilterLoadOrder";

        /// <summary>
        /// A list of WebEntry. GetWebFolderInfo replaces it with a new list rather than clearing
        /// it, so a reference taken earlier keeps the old entries.
        /// </summary>
        public ArrayList webInfo = new ArrayList();

        /// <summary>
        /// A filter already in the load order counts as added and is left as it is.
        /// </summary>
        public Boolean AddFilter(String sFiltername, String sFilterPath, String sDescrip)
        {
            try
            {
                DirectoryEntry filters = new DirectoryEntry(sRoot + sFilters);
                List<String> order = LoadOrder(filters);
                // Only the load order is searched, and case is ignored. A filter entry that exists
                // but is not listed still goes on to Children.Add.
                if (order.Exists(s => String.Equals(s, sFiltername, StringComparison.OrdinalIgnoreCase)))
                    return true;

                DirectoryEntry filter = filters.Children.Add(sFiltername, "IIsFilter");
                filter.Properties["FilterPath"].Value = sFilterPath;
                filter.Properties["FilterDescription"].Value = sDescrip;
                // The filter entry is committed before the load order is rewritten. An exception
                // between the two commits returns false with the entry already written.
                filter.CommitChanges();

                order.Add(sFiltername);
                // The name goes to the end of the rebuilt list, and the existing names come back
                // trimmed: " A , B" becomes "A,B,ServerMask" for a filter named ServerMask.
                filters.Properties[sLoadOrder].Value = String.Join(",", order.ToArray());
                filters.CommitChanges();
            }
            catch (Exception)
            {
                return false;
            }
            return true;
        }

        public Boolean RemoveFilter(String sFiltername, String sFilterPath)
        {
            try
            {
                DirectoryEntry filters = new DirectoryEntry(sRoot + sFilters);
                List<String> order = LoadOrder(filters);
                // Every case-insensitive match is dropped, duplicates included. The list is
                // written back even when nothing matched, and a filter that is not present at all
                // still returns true.
                order.RemoveAll(s => String.Equals(s, sFiltername, StringComparison.OrdinalIgnoreCase));
                filters.Properties[sLoadOrder].Value = String.Join(",", order.ToArray());
                filters.CommitChanges();

                // The entry is removed only when it exists, and only after the load order no
                // longer names it.
                if (DirectoryExists(sFilters + "/" + sFiltername))
                {
                    filters.Children.Remove(filters.Children.Find(sFiltername, "IIsFilter"));
                    filters.CommitChanges();
                }
            }
            catch (Exception)
            {
                return false;
            }
            return true;
        }

        private List<String> LoadOrder(DirectoryEntry filters)
        {
            List<String> order = new List<String>();
            // PropertyValueCollection.Value is null when the property has no value, which gives an
            // empty list.
            String sOrder = (String)filters.Properties[sLoadOrder].Value;
            if (sOrder != null)
            {
                // Entries are trimmed and blanks are dropped, so "a, ,b," gives a and b.
                foreach (String s in sOrder.Split(','))
                {
                    if (s.Trim().Length != 0)
                        order.Add(s.Trim());
                }
            }
            return order;
        }

        /// <summary>
        /// Each entry of the machine's MIME map as "extension,type".
        /// </summary>
        public List<String> getMimeList()
        {
            List<String> mimes = new List<String>();
            DirectoryEntry mimeMap = new DirectoryEntry(sRoot + "MimeMap");
            foreach (Object entry in mimeMap.Properties["MimeMap"])
            {
                Type t = entry.GetType();
                // Each MimeMap value is read by property name through late-bound InvokeMember. An
                // entry with Extension ".txt" and MimeType "text/plain" gives ".txt,text/plain".
                Object ext = t.InvokeMember("Extension", BindingFlags.GetProperty, null, entry, null);
                Object type = t.InvokeMember("MimeType", BindingFlags.GetProperty, null, entry, null);
                mimes.Add(ext + "," + type);
            }
            return mimes;
        }

        /// <summary>
        /// Fills webInfo afresh with one entry a web site; path and phys are its ROOT directory's folder.
        /// </summary>
        public Boolean GetWebFolderInfo()
        {
            // There is no try block here, so an ADSI failure propagates; whenever the method
            // returns, it returns true.
            webInfo = new ArrayList();
            DirectoryEntry w3svc = new DirectoryEntry(sRoot + "W3SVC");
            foreach (DirectoryEntry site in w3svc.Children)
            {
                // Children of W3SVC with any other schema class are skipped and get no WebEntry.
                if (site.SchemaClassName != "IIsWebServer")
                    continue;
                WebEntry entry = new WebEntry();
                entry.name = site.Name;
                entry.comment = (String)site.Properties["ServerComment"].Value;
                foreach (Object binding in site.Properties["ServerBindings"])
                {
                    // ":80:" gives an empty ip, port 80 and an empty host. Text with more or fewer
                    // than two colons is dropped.
                    String[] parts = binding.ToString().Split(':');
                    if (parts.Length == 3)
                        entry.serverBindings.Add(new ServerBinding(parts[0], parts[1], parts[2]));
                }
                if (DirectoryExists("W3SVC/" + site.Name + "/ROOT"))
                {
                    // Path is read through a second DirectoryEntry at the ROOT node, and phys
                    // receives the same string.
                    entry.path = (String)GetPropertyValue("W3SVC/" + site.Name + "/ROOT", "Path");
                    entry.phys = entry.path;
                }
                webInfo.Add(entry);
            }
            return true;
        }

        public Boolean DirectoryExists(String sPath)
        {
            return DirectoryEntry.Exists(sRoot + sPath);
        }

        public Object GetPropertyValue(String sPath, String sName)
        {
            // Each call binds a fresh DirectoryEntry. Value is null when the property has no
            // values and an array when it has several.
            return new DirectoryEntry(sRoot + sPath).Properties[sName].Value;
        }

        public void SetPropertyValue(String sPath, String sName, Object oValue)
        {
            DirectoryEntry entry = new DirectoryEntry(sRoot + sPath);
            entry.Properties[sName].Value = oValue;
            // The change is committed at once, one property per call.
            entry.CommitChanges();
        }
    }
}
