/*
 * Holds one profile's masking settings and moves them between the registry, a copy of another
 * Profile, and .NET serialization through ISerializable. The registry constructor reads each value
 * under the profile's subkey. It turns "1"/"0" strings into bools and delimited strings into lists
 * or pairs, and SaveProfile writes the same value names back in the same formats, so the two
 * methods must change together. GetObjectData and the serialization constructor form a second
 * matched pair that reuses the registry value names as keys. Nested Site carries per-site state,
 * and DesBinder lets a serialized stream from the other of two assemblies bind to this assembly's
 * types.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using System.Reflection;
using Microsoft.Win32;

namespace ServerMaskData
{
   /// <summary>
   /// Implementing ISerializable means the formatter calls GetObjectData to write and the
   /// (SerializationInfo, StreamingContext) constructor to read, so every key added in one must be
   /// read in the other.
   /// </summary>
   [Serializable]
   public class Profile:ISerializable
   {
      //---Global stuff ---
      public string name;
      /// <summary>
      /// Sites this profile applies to; the Enabled setter and SaveProfile both walk it in list
      /// order.
      /// </summary>
      public List<Site> sites = new List<Site>();

      public bool b_hasChanges;
      /// <summary>
      /// Persisted as GlblState; set it through Enabled when the sites should follow the same
      /// state.
      /// </summary>
      public bool enabled;

      public bool enHeader;
      /// <summary>
      /// Stored under ServerType as the enum's integer value and cast back from int.Parse on load.
      /// </summary>
      public Global.HeaderMaskType headerType;
      public int headerInt;

      //Server header masking stuffs
      public string serverName;

      // A - Addition header masking
      public bool enHeaderA;
      /// <summary>
      /// Each entry is a two-element {name, value} array, kept in the registry as "name:value".
      /// </summary>
      public List<string[]> headersA = new List<string[]>();

      //R - Removal header masking
      public bool enHeaderR;
      public List<string> headersR = new List<string>();

      // C - Managed Cookie by ServerMask
      public bool enCookie;
      public int cookieInt;
      /// <summary>
      /// Each entry is a two-element array, kept in the registry as the two parts joined by ';'.
      /// </summary>
      public List<string[]> cookies = new List<string[]>();

      // D - Decoy Cookie
      public bool enDecoy;
      public int decoyInt;
      public List<string> decoys = new List<string>();

      //Custom Disable
      public bool enCustomErrorsPState;
      public bool enCustomErrors;
      public bool maskErrors;

      //Config Directory and file type handling
      public string directory;
      /// <summary>
      /// The registry constructor parses any integer from ServerState, but SaveProfile writes "1"
      /// only when this is 1 and "0" for every other value, so values other than 0 and 1 come back
      /// as 0 after a save and reload.
      /// </summary>
      public int searchMode;
      public bool enDynamic;
      /// <summary>
      /// This list and the three below are saved as one comma-joined string each; on load, empty
      /// pieces are dropped.
      /// </summary>
      public List<string> extList = new List<string>();
      public List<string> dynExtList = new List<string>();

      //send error image
      public bool enImage;
      public List<string> imgFilters = new List<string>();
      public List<string> imgExts = new List<string>();

      //Eetag intance
      public bool emulateETag;
      public int eTagValue;
      public bool randETag;
      public int eTagInt;

      //Normalize Response Headers
      public bool headerOrder;
      public bool allowEM;
      public bool noFileExt;
      public bool normResp;

      //IP Address Masking
      public bool enIPMask;
      public bool honorXFF;
      /// <summary>
      /// Each entry is a two-element array, kept in the registry as the two parts joined by '-'.
      /// </summary>
      public List<string[]> ipMasks = new List<string[]>();

      //HTTP Security
      public bool xContTypeOpt;
      public bool xSsProtection;
      public bool xFrameOpt;
      public string xFrameType;
      public bool xContSecPol;
      /// <summary>
      /// Written as a MultiString value, one policy per string.
      /// </summary>
      public List<string> xSecPolicies = new List<string>();
      public bool xAcsCtlAlwOrg;
      public string xAcsCtlAlwDomains;
      public bool xStrictTransSec;
      public string xStrictTransVal;

      /// <summary>
      /// Returns the live list rather than a copy, so callers that add or remove through it change
      /// this profile directly.
      /// </summary>
      public List<Site> Sites
      {
	      get
         {
            return sites;
         }
      }

      public bool Enabled
      {
         get { return enabled;}
         // Pushes the new state to every site already in the list; sites added later keep whatever
         // state they were created with.
         set
         {
            enabled = value;
            foreach (Site s in sites)
            {
               s.Enabled = enabled;
            }
         }
      }

      public string Name
      {
         get { return name; }
      }

      public List<string> ExtList
      {
         get { return extList; }
      }

      public List<string> DynExtList
      {
         get { return dynExtList; }
      }

      public List<string> ImgFilters
      {
         get { return imgFilters; }
      }

      public List<string> ImgExts
      {
         get { return imgExts; }
      }

      private List<string[]> CloneList(List<string[]> toClone)
      {
         List<string[]> temp = new List<string[]>();
         foreach (string[] item in toClone)
         {
            temp.Add(new string[] { item[0], item[1] });
         }

         return temp;
      }


      //copy constructer
      public Profile(Profile frmprofile )
      {
         // A null source leaves every field at its default with empty lists. String-array entries
         // are cloned so the new profile's pairs can be edited without touching the source's. The
         // site list is not copied, so the new profile starts with no sites, and
         // enCustomErrorsPState stays false.
         if (frmprofile != null)
         {
            name = frmprofile.name;
            enabled = frmprofile.enabled;
            //Server Header information
            enHeader = frmprofile.enHeader;
            headerType = frmprofile.headerType;
            serverName = frmprofile.serverName;
            headerInt = frmprofile.headerInt;

            //Header Additions
            enHeaderA = frmprofile.enHeaderA;
            foreach (string[] item in frmprofile.headersA)
            {
               headersA.Add((string[])item.Clone());
            }

            //Header Removal
            enHeaderR = frmprofile.enHeaderR;
            foreach (string item in frmprofile.headersR)
            {
               headersR.Add(item);
            }

            // Cookie
            enCookie = frmprofile.enCookie;
            cookieInt = frmprofile.cookieInt;
            foreach (string[] item in frmprofile.cookies)
            {
               cookies.Add((string[])item.Clone());
            }

            // Decoy
            enDecoy = frmprofile.enDecoy;
            decoyInt = frmprofile.decoyInt;
            foreach (string item in frmprofile.decoys)
            {
               decoys.Add(item);
            }

            //Custom Errors
            enCustomErrors = frmprofile.enCustomErrors;
            maskErrors = frmprofile.maskErrors;

            //configure directory
            directory = frmprofile.directory;
            searchMode = frmprofile.searchMode;
            enDynamic = frmprofile.enDynamic;
            foreach (string item in frmprofile.extList)
            {
               extList.Add(item);
            }

            foreach (string item in frmprofile.dynExtList)
            {
               dynExtList.Add(item);
            }

            enImage = frmprofile.enImage;
            foreach (string item in frmprofile.imgFilters)
            {
               imgFilters.Add(item);
            }

            foreach (string item in frmprofile.imgExts)
            {
               imgExts.Add(item);
            }

            //Emulate ETAG
            emulateETag = frmprofile.emulateETag;
            eTagValue = frmprofile.eTagValue;
            randETag = frmprofile.randETag;
            eTagInt = frmprofile.eTagInt;

            //Normalize Response Headers
            headerOrder = frmprofile.headerOrder;
            allowEM = frmprofile.allowEM;
            noFileExt = frmprofile.noFileExt;
            normResp = frmprofile.normResp;

            //Internal IP Masking
            enIPMask = frmprofile.enIPMask;
            honorXFF = frmprofile.honorXFF;
            foreach (string[] item in frmprofile.ipMasks)
            {
               ipMasks.Add((string[])item.Clone());
            }

            //HTTP SEC
            xContTypeOpt = frmprofile.xContTypeOpt;
            xSsProtection = frmprofile.xSsProtection;
            xFrameOpt = frmprofile.xFrameOpt;
            xFrameType = frmprofile.xFrameType;
            xContSecPol = frmprofile.xContSecPol;
            foreach (string item in frmprofile.xSecPolicies)
            {
               xSecPolicies.Add(item);
            }
            xAcsCtlAlwOrg = frmprofile.xAcsCtlAlwOrg;
            xAcsCtlAlwDomains = frmprofile.xAcsCtlAlwDomains;
            xStrictTransSec = frmprofile.xStrictTransSec;
            xStrictTransVal = frmprofile.xStrictTransVal;
         }
      }

      public void AddSite(Site site)
      {
         sites.Add(site);
      }

      public void RemoveSite(Site site)
      {
         sites.Remove(site);
      }

      /// <summary>
      /// Matches on either ID or Name and returns the first site that matches in list order, or
      /// null when none does.
      /// </summary>
      public Site FindSite(string id)
      {
         foreach(Site site in sites)
         {
            if(site.ID == id || site.Name == id)
               return site;
         }
         return null;
      }

      /// <summary>
      /// Builds the profile from the registry subkey Profiles\name. The stored site ids are joined
      /// with webinfo, whose entries are read as servermanager.WebEntry, to supply each site's
      /// display name. Every flag is true only when its stored string is exactly "1".
      /// </summary>
      public Profile(string name, System.Collections.ArrayList webinfo)
      {
         this.name = name;
         //load all the info from the profile
         RegistryKey key = Registry.LocalMachine.OpenSubKey("SOFTWARE\\Melvevio\\ServerMask\\Value\\Profiles\\" + name, true);

         enabled = key.GetValue("GlblState").ToString() == "1" ? true : false;

         //populate the sites
         String[] ss_sites = (String[])key.GetValue("Sites");
         // Each Sites entry is comma-separated: either "id,enabled" or "id,enabled,mask,enMask".
         // For example, "3,1,m,0" gives site 3 enabled with mask "m" and masking off.
         foreach(String site in ss_sites)
         {
            String[] site_info = site.Split(',');
            // Only the first webinfo entry whose id matches is used, thanks to the break. A stored
            // id with no match in webinfo adds no site.
            foreach(servermanager.WebEntry item in webinfo)
            {
               if(site_info[0] == item.id)
               {
                  // An entry with a field count other than 2 or 4 adds nothing. The 2-field form
                  // gets an empty mask and masking off.
                  if(site_info.Length == 2) 
                     sites.Add(new Site(item.id, item.name, site_info[1] == "1" ? true : false, "", false));
                  else if(site_info.Length == 4) 
                     sites.Add(new Site(item.id, item.name, site_info[1] == "1" ? true : false, site_info[2] , site_info[3] == "1" ? true : false));
                  break;
               }
            }
         }
         enHeader = key.GetValue("EnabledState").ToString() == "1" ? true : false;
         // The stored number is parsed and cast straight to the enum without a range check.
         headerType = (Global.HeaderMaskType)(int.Parse(key.GetValue("ServerType").ToString()));
         serverName = key.GetValue("ServerName").ToString();
         headerInt = int.Parse(key.GetValue("ChngInt").ToString());
         enHeaderA = key.GetValue("AddIHeader").ToString() == "1" ? true : false;
         string[] list = (string[])key.GetValue("AddHeadList");
         // Each AddHeadList string must contain ':' because data[1] is read. Only the first two
         // pieces are kept, so "X-A:b" gives {"X-A","b"}, and anything after a second colon is
         // left out.
         foreach(String itm in list)
         {
            string[] data = itm.Split(':');
            headersA.Add(new string[2] { data[0], data[1] });
         }
         enHeaderR = key.GetValue("RemIHeader").ToString() == "1" ? true : false;
         string[] rlist = (string[])key.GetValue("RemHeadList");
         foreach (String s in rlist)
         {
            headersR.Add(s);
         }

         enCookie = key.GetValue("EnableCookie").ToString() == "1" ? true : false;
         cookieInt = int.Parse(key.GetValue("CookieInt").ToString());
         String[] cookielist = (String[])key.GetValue("CookieList");
         foreach(String itm in cookielist)
         {
            // Same pairing as AddHeadList, but the separator is ';'.
            string[] data = itm.Split(';');
            cookies.Add(new string[2] { data[0], data[1] });
         }
         enDecoy = key.GetValue("EnableDecoy").ToString() == "1" ? true : false;
         decoyInt = int.Parse(key.GetValue("DecoyInt").ToString());
         cookielist = (String[])key.GetValue("DecoyList");
         foreach(String itm in cookielist)
            decoys.Add(itm);

         // Both fields start from the same stored value; enCustomErrorsPState keeps the loaded
         // state while enCustomErrors may be edited later.
         enCustomErrors = enCustomErrorsPState = key.GetValue("EnableDisable").ToString() == "1" ? true : false;
         maskErrors = key.GetValue("MaskErrors").ToString() == "1" ? true : false;
         directory = key.GetValue("Directory").ToString();
         searchMode = int.Parse(key.GetValue("ServerState").ToString());
         enDynamic = key.GetValue("Dyn404").ToString() == "1" ? true : false;
         enImage = key.GetValue("SendErrorImage").ToString() == "1" ? true : false;

         // The table pairs each registry value name with the list it fills, so a single loop
         // handles all four. parms.Length counts all 8 cells, so dividing by 2 gives the 4 rows.
         Object[,] parms = new Object[4, 2] { { "ExtList", extList }, 
                                             { "DynExtList", dynExtList }, 
                                             { "ImgFilters", imgFilters }, 
                                             { "ImgExts", imgExts } };

         for (int i = 0; i < parms.Length / 2; i++)
         {
            string item = key.GetValue((string)parms[i, 0]).ToString();
            string[] list1 = item.Split(',');
            for (int j = 0; j < list1.Length; j++)
            {
               // Skipping empty pieces makes an empty string load as an empty list, and turns
               // "a,,b" into ["a","b"].
               if (list1[j].Length != 0)
                  ((List<string>)parms[i, 1]).Add(list1[j]);
            }
         }

         //Emulate ETAG
         emulateETag = key.GetValue("ETagEm").ToString() == "1" ? true : false;
         eTagValue = int.Parse(key.GetValue("ETagValue").ToString());
         randETag = key.GetValue("RandomizeETag").ToString() == "1" ? true : false;
         eTagInt = int.Parse(key.GetValue("ETagInt").ToString());

         //Normalize Respone Headers
         headerOrder = key.GetValue("HeaderOrder").ToString() == "1" ? true : false;
         allowEM = key.GetValue("AllowEM").ToString() == "1" ? true : false;
         noFileExt = key.GetValue("NoFileExt").ToString() == "1" ? true : false;
         normResp = key.GetValue("GRuleState").ToString() == "1" ? true : false;

         //Internal IP List
         enIPMask = key.GetValue("EnableIPMask").ToString() == "1" ? true : false;
         honorXFF = key.GetValue("HonorXFF").ToString() == "1" ? true : false;
         string[] ipList = (string[])key.GetValue("IPMaskList");
         foreach (String ipItem in ipList)
         {
            // Each IPMaskList entry must contain '-' because ipSplit[1] is read. "x-y" becomes
            // {"x","y"}, and any piece after a second '-' is left out.
            string[] ipSplit = ipItem.Split('-');
            ipMasks.Add(new string[2] { ipSplit[0], ipSplit[1] });
         }

         //HTTP Security
         xContTypeOpt = key.GetValue("xContTypeOpt").ToString() == "1" ? true : false;
         xSsProtection = key.GetValue("xSsProtection").ToString() == "1" ? true : false;
         xFrameOpt = key.GetValue("xFrameOpt").ToString() == "1" ? true : false;
         xFrameType = key.GetValue("xFrameType").ToString();
         xContSecPol = key.GetValue("xContSecPol").ToString() == "1" ? true : false;
         String[] xsplits = (String[])key.GetValue("xSecPolicies");
         // The length check only guards the loop; an empty array adds nothing either way.
         if (xsplits.Length > 0)
         {
            foreach (string xitem in xsplits)
            {
               xSecPolicies.Add(xitem);
            }
         }
         xAcsCtlAlwOrg = key.GetValue("xAcsCtlAlwOrg").ToString() == "1" ? true : false;
         xAcsCtlAlwDomains = key.GetValue("xAcsCtlAlwDomains").ToString();
         xStrictTransSec = key.GetValue("xStrictTransSec").ToString() == "1" ? true : false;
         xStrictTransVal = key.GetValue("xStrictTransVal").ToString();

         key.Close();
      }

      /// <summary>
      /// Creates the profile's subkey under stringpath if no subkey of that exact name exists. It
      /// then opens the fixed Profiles\name path for writing, so stringpath has to name that same
      /// Profiles key for the new subkey to be the one written. Each value uses the format the
      /// registry constructor parses.
      /// </summary>
      public void SaveProfile(string stringpath)
      {
         RegistryKey profile = Registry.LocalMachine.OpenSubKey(stringpath, true);
         string[] subkeys = profile.GetSubKeyNames();
         int n = 0;
         // Linear scan with ordinal string equality; n ends equal to subkeys.Length only when no
         // name matched.
         for (; n < subkeys.Length; n++)
         {
            if (subkeys[n] == name)
               break;
         }

         if (n == subkeys.Length)
            profile.CreateSubKey(name);
         
         RegistryKey key = Registry.LocalMachine.OpenSubKey("SOFTWARE\\Melvevio\\ServerMask\\Value\\Profiles\\" + name, true);

         key.SetValue("GlblState", enabled ? "1" : "0");

         string[] buf = new string[sites.Count];
         // Always writes the 4-field site form, so a site loaded from the 2-field form is saved
         // back with its empty mask and "0". For example, id "3", enabled, mask "m", masking off
         // gives "3,1,m,0".
         for (int i = 0; i < sites.Count; i++ )
            buf[i] = sites[i].ID + "," + (sites[i].Enabled? "1" : "0") 
                     + "," + sites[i].InternalIPMask + "," + (sites[i].EnInternalIPMask ? "1" : "0");
         key.SetValue("Sites", buf, RegistryValueKind.MultiString);

         key.SetValue("EnabledState", enHeader ? "1" : "0");
         // Written as the enum's integer text so the load path's int.Parse and cast restore it.
         key.SetValue("ServerType", ((int)headerType).ToString());
         key.SetValue("ChngInt", headerInt.ToString());
         key.SetValue("ServerName", serverName);
         key.SetValue("AddIHeader", enHeaderA ? "1" : "0");

         string[] headerList = new string[headersA.Count];
         for (int i = 0; i < headersA.Count; i++)
         {
            headerList[i] = headersA[i][0] + ":" + headersA[i][1];
         }
         key.SetValue("AddHeadList", headerList, RegistryValueKind.MultiString);
         key.SetValue("RemIHeader", enHeaderR ? "1" : "0");
         key.SetValue("RemHeadList", headersR.ToArray(), RegistryValueKind.MultiString);

         key.SetValue("EnableCookie", enCookie ? "1" : "0");
         key.SetValue("CookieInt", cookieInt.ToString());
         string[] cookielist = new string[cookies.Count];
         for(int i = 0; i < cookies.Count; i++)
         {
            cookielist[i] = cookies[i][0] + ";" + cookies[i][1];
         }
         key.SetValue("CookieList", cookielist, RegistryValueKind.MultiString);

         key.SetValue("EnableDecoy", enDecoy ? "1" : "0");
         key.SetValue("DecoyInt", decoyInt.ToString());
         key.SetValue("DecoyList", decoys.ToArray(), RegistryValueKind.MultiString);

         key.SetValue("EnableDisable", enCustomErrors ? "1" : "0");
         key.SetValue("MaskErrors", maskErrors ? "1" : "0");
         key.SetValue("Directory", directory);
         key.SetValue("ServerState", searchMode == 1 ? "1" : "0");
         key.SetValue("Dyn404", enDynamic ? "1" : "0");
         key.SetValue("SendErrorImage", enImage ? "1" : "0");

         Object[,] parms = new Object[4, 2] { { "ExtList", extList }, 
                                    { "DynExtList", dynExtList }, 
                                    { "ImgFilters", imgFilters }, 
                                    { "ImgExts", imgExts } };

         // Joins each list with commas and no trailing separator: ["a","b"] gives "a,b" and an
         // empty list gives "". An item that itself contains a comma would reload as two items.
         for (int i = 0; i < parms.Length / 2; i++)
         {
            string item = "";
            foreach (string list in (List<string>)parms[i, 1])
            {
               if (item.Length != 0) item += ",";
               item += list;
            }
            key.SetValue((string)parms[i, 0], item);
         }

         key.SetValue("ETagEm", emulateETag ? "1" : "0");
         key.SetValue("ETagValue", eTagValue.ToString());
         key.SetValue("RandomizeETag", randETag ? "1" : "0");
         key.SetValue("ETagInt", eTagInt.ToString());

         key.SetValue("HeaderOrder", headerOrder ? "1" : "0");
         key.SetValue("AllowEM", allowEM ? "1" : "0");
         key.SetValue("NoFileExt", noFileExt ? "1" : "0");
         key.SetValue("GRuleState", normResp ? "1" : "0");

         key.SetValue("EnableIPMask", enIPMask ? "1" : "0");
         key.SetValue("HonorXFF", honorXFF ? "1" : "0");
         string[] ipMaskList = new string[ipMasks.Count];
         for(int i = 0; i < ipMasks.Count; i++)
         {
            ipMaskList[i] = ipMasks[i][0] + "-" + ipMasks[i][1];
         }
         key.SetValue("IPMaskList", ipMaskList, RegistryValueKind.MultiString);

         key.SetValue("xContTypeOpt", xContTypeOpt ? "1" : "0");
         key.SetValue("xSsProtection", xSsProtection ? "1" : "0");
         key.SetValue("xFrameOpt", xFrameOpt ? "1" : "0");
         key.SetValue("xFrameType", xFrameType);
         key.SetValue("xContSecPol", xContSecPol ? "1" : "0");
         key.SetValue("xAcsCtlAlwOrg", xAcsCtlAlwOrg ? "1" : "0");
         key.SetValue("xAcsCtlAlwDomains", xAcsCtlAlwDomains);
         // An empty list is written as an empty MultiString; the load path then gets a zero-length
         // array and adds no policies.
         if (xSecPolicies.Count == 0)
         {
            key.SetValue("xSecPolicies", new String[] { }, RegistryValueKind.MultiString);
         }
         else
         {
            String[] xparams = new String[xSecPolicies.Count];
            for (int i = 0; i < xSecPolicies.Count; i++)
            {
               xparams[i] = xSecPolicies[i];
            }
            key.SetValue("xSecPolicies", xparams, RegistryValueKind.MultiString);
         }
         key.SetValue("xStrictTransSec", xStrictTransSec ? "1" : "0");
         key.SetValue("xStrictTransVal", xStrictTransVal);

         // The profile subkey is closed first, then the parent key opened from stringpath.
         key.Close();
         profile.Close();
      }

      /// <summary>
      /// Per-site state. ID and Name are fixed at construction, while the enabled state and IP-mask
      /// settings can be changed.
      /// </summary>
      [Serializable]
      public class Site
      {
         private string   id;
         private string   name;
         private bool     enabled;
         private string   internalIPMask;
         private bool     enInternalIPMask;

         /// <summary>
         /// Field-by-field copy; site must be non-null because it is dereferenced.
         /// </summary>
         public Site(Site site)
         {
            id = site.id;
            name = site.name;
            enabled = site.enabled;
            internalIPMask = site.internalIPMask;
            enInternalIPMask = site.enInternalIPMask;
         }

         public Site(string id, string name, bool enabled, string internalIPMask, bool enInternalIPMask)
         {
            this.id = id;
            this.name = name;
            this.enabled = enabled;
            this.internalIPMask = internalIPMask;
            this.enInternalIPMask = enInternalIPMask;
         }

         public string ID
         {
            get{ return id; }
         }

         public string Name
         {
            get{ return name; }
         }

         public bool Enabled
         {
            get { return enabled; }
            set { enabled = value; }
         }

         public string InternalIPMask
         {
            get { return internalIPMask; }
            set { internalIPMask = value; }
         }

         public bool EnInternalIPMask
         {
            get { return enInternalIPMask; }
            set { enInternalIPMask = value; }
         }

         /// <summary>
         /// Flattens the site into five strings in the order id, name, enabled, mask, mask-enabled.
         /// The serialization constructor reads them back by these exact indices. The bools come
         /// out as "True"/"False", which is the text that constructor compares against.
         /// </summary>
         public string[] BuildString()
         {
            string[] ret = new string[] { id, name, enabled.ToString(), InternalIPMask.ToString(), enInternalIPMask.ToString()};
            return ret;
         }
      }

      /// <summary>
      /// Restores the state written by GetObjectData, key for key. The list fields are replaced by
      /// the deserialized list instances rather than filled in. Each site is rebuilt from its
      /// BuildString array, where a bool counts as true only if it reads "True".
      /// enCustomErrorsPState is not restored and stays false.
      /// </summary>
      public Profile(SerializationInfo info, StreamingContext ctxt)
      {
         name = (string)info.GetValue("name", typeof(string));
         enabled = (bool)info.GetValue("GlblState", typeof(bool));
         
         List<String[]> st = (List<String[]>)info.GetValue("Sites", typeof(List<String[]>));
         foreach (String[] item in st)
         {
            sites.Add(new Site(item[0], item[1], item[2] == "True" ? true : false, item[3], item[4] == "True" ? true : false));
         }

         enHeader = (bool)info.GetValue("EnabledState", typeof(bool));
         headerType = (Global.HeaderMaskType)info.GetValue("ServerType", typeof(Global.HeaderMaskType));
         serverName = (string)info.GetValue("ServerName", typeof(string));
         headerInt = (int)info.GetValue("ChngInt", typeof(int));
         enHeaderA = (bool)info.GetValue("AddIHeader", typeof(bool));
         headersA = (List<string[]>)info.GetValue("AddHeadList", typeof(List<string[]>));
         enHeaderR = (bool)info.GetValue("RemIHeader", typeof(bool));
         headersR = (List<string>)info.GetValue("RemHeadList", typeof(List<string>));
         enCookie = (bool)info.GetValue("EnableCookie", typeof(bool));
         cookieInt = (int)info.GetValue("CookieInt", typeof(int));
         cookies = (List<string[]>)info.GetValue("CookieList", typeof(List<string[]>));
         enDecoy = (bool)info.GetValue("EnableDecoy", typeof(bool));
         decoyInt = (int)info.GetValue("DecoyInt", typeof(int));
         decoys = (List<string>)info.GetValue("DecoyList", typeof(List<string>));
   
         enCustomErrors = (bool)info.GetValue("EnableDisable", typeof(bool));
         maskErrors = (bool)info.GetValue("MaskErrors", typeof(bool));
         directory = (string)info.GetValue("Directory", typeof(string));
         searchMode = (int)info.GetValue("ServerState", typeof(int));
         enDynamic = (bool)info.GetValue("Dyn404", typeof(bool));
         enImage = (bool)info.GetValue("SendErrorImage", typeof(bool));

         extList = (List<string>)info.GetValue("ExtList", typeof(List<string>));
         dynExtList = (List<string>)info.GetValue("DynExtList", typeof(List<string>));
         imgFilters = (List<string>)info.GetValue("ImgFilters", typeof(List<string>));
         imgExts = (List<string>)info.GetValue("ImgExts", typeof(List<string>));

         emulateETag = (bool)info.GetValue("ETagEm", typeof(bool));
         eTagValue = (int)info.GetValue("ETagValue", typeof(int));
         randETag = (bool)info.GetValue("RandomizeETag", typeof(bool));
         eTagInt = (int)info.GetValue("ETagInt", typeof(int));

         headerOrder = (bool)info.GetValue("HeaderOrder", typeof(bool));
         allowEM = (bool)info.GetValue("AllowEM", typeof(bool));
         noFileExt = (bool)info.GetValue("NoFileExt", typeof(bool));
         normResp = (bool)info.GetValue("GRuleState", typeof(bool));

         enIPMask = (bool)info.GetValue("EnableIPMask", typeof(bool));
         honorXFF = (bool)info.GetValue("HonorXFF", typeof(bool));
         ipMasks = (List<string[]>)info.GetValue("IPMaskList", typeof(List<string[]>));

         xContTypeOpt = (bool)info.GetValue("xContTypeOpt", typeof(bool));
         xSsProtection = (bool)info.GetValue("xSsProtection", typeof(bool));
         xFrameOpt = (bool)info.GetValue("xFrameOpt", typeof(bool));
         xFrameType = (string)info.GetValue("xFrameType", typeof(string));
         
         xContSecPol = (bool)info.GetValue("xContSecPol", typeof(bool));
         xSecPolicies = (List<string>)info.GetValue("xSecPolicies", typeof(List<string>));
         xAcsCtlAlwOrg = (bool)info.GetValue("xAcsCtlAlwOrg", typeof(bool));
         xAcsCtlAlwDomains = (string)info.GetValue("xAcsCtlAlwDomains", typeof(string));
         xStrictTransSec = (bool)info.GetValue("xStrictTransSec", typeof(bool));
         xStrictTransVal = (String)info.GetValue("xStrictTransVal", typeof(string));
      }

      /// <summary>
      /// Uses the registry value names as serialization keys. Lists and pairs are added as whole
      /// objects, but sites are flattened with BuildString so the stream carries plain string
      /// arrays instead of Site objects.
      /// </summary>
      public void GetObjectData(SerializationInfo info, StreamingContext ctxt)
      {
         info.AddValue("name", name);
         info.AddValue("GlblState", enabled);

         List<String[]> siteStrings = new List<String[]>();
         foreach(Site s in sites)
         {
            siteStrings.Add(s.BuildString());
         }
         info.AddValue("Sites", siteStrings);

         info.AddValue("EnabledState", enHeader);
         info.AddValue("ServerType", headerType);
         info.AddValue("ServerName", serverName);
         info.AddValue("ChngInt", headerInt);
         info.AddValue("AddIHeader", enHeaderA);
         info.AddValue("AddHeadList", headersA);
         info.AddValue("RemIHeader", enHeaderR);
         info.AddValue("RemHeadList", headersR);
         info.AddValue("EnableCookie", enCookie);
         info.AddValue("CookieInt", cookieInt);
         info.AddValue("CookieList", cookies);
         info.AddValue("EnableDecoy", enDecoy);
         info.AddValue("DecoyInt", decoyInt);
         info.AddValue("DecoyList", decoys);
         info.AddValue("EnableDisable", enCustomErrors);
         info.AddValue("MaskErrors", maskErrors);
         info.AddValue("Directory", directory);
         info.AddValue("ServerState", searchMode);
         info.AddValue("Dyn404", enDynamic);
         info.AddValue("SendErrorImage", enImage);
         info.AddValue("ExtList", extList);
         info.AddValue("DynExtList", dynExtList);
         info.AddValue("ImgFilters", imgFilters);
         info.AddValue("ImgExts", imgExts);

         info.AddValue("ETagEm", emulateETag);
         info.AddValue("ETagValue", eTagValue);
         info.AddValue("RandomizeETag", randETag);
         info.AddValue("ETagInt", eTagInt);

         info.AddValue("HeaderOrder", headerOrder);
         info.AddValue("AllowEM", allowEM);
         info.AddValue("NoFileExt", noFileExt);
         info.AddValue("GRuleState", normResp);

         info.AddValue("EnableIPMask", enIPMask);
         info.AddValue("HonorXFF", honorXFF);
         info.AddValue("IPMaskList", ipMasks);

         info.AddValue("xContTypeOpt", xContTypeOpt);
         info.AddValue("xSsProtection", xSsProtection);
         info.AddValue("xFrameOpt", xFrameOpt);
         info.AddValue("xFrameType", xFrameType);

         info.AddValue("xContSecPol", xContSecPol);
         info.AddValue("xSecPolicies", xSecPolicies);
         info.AddValue("xAcsCtlAlwOrg", xAcsCtlAlwOrg);
         info.AddValue("xAcsCtlAlwDomains", xAcsCtlAlwDomains);
         info.AddValue("xStrictTransSec", xStrictTransSec);
         info.AddValue("xStrictTransVal", xStrictTransVal);
      }

      /// <summary>
      /// Assign an instance as a formatter's Binder so a stream written by the other of the two
      /// assemblies maps its type names onto this assembly.
      /// </summary>
      public sealed class DesBinder : SerializationBinder
      {
         /// <summary>
         /// Static, so the name lookup is done once and shared by every binder instance.
         /// </summary>
         private static String localAssemblyName = null; 
         private static String oppositeAssemblyName = null;

         /// <summary>
         /// FullName has the form "Name, Version=..., Culture=..., PublicKeyToken=...", so the
         /// first comma-separated piece is the simple assembly name. The opposite name is whichever
         /// of the two known names is not the local one.
         /// </summary>
         private void getExecAssem()
         {
            if (localAssemblyName == null)
            {
               String[] splist = Assembly.GetExecutingAssembly().FullName.Split(',');
               localAssemblyName = splist[0];
               oppositeAssemblyName = (localAssemblyName == "ServerMaskClient" ? "ServerMaskServer" : "ServerMaskClient");
            }
         }
        
         /// <summary>
         /// When the incoming assembly name contains the opposite name, that part is replaced with
         /// the local name and the type is resolved against this assembly. Otherwise null is
         /// returned, which leaves the formatter to bind with its default rules.
         /// </summary>
         public override Type BindToType(string assemblyName, string typeName)
         {
            Type typeToDeserialize = null;
            getExecAssem();
            if (assemblyName.Contains(oppositeAssemblyName))
            {
               assemblyName = assemblyName.Replace(oppositeAssemblyName, localAssemblyName);
               typeToDeserialize = Type.GetType(String.Format("{0}, {1}", typeName, assemblyName));
            }

            return typeToDeserialize;
         }
      }
   }
}
