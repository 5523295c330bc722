/*
 * Wraps metabase access through MetaUtl and the registry helpers to configure IIS6: adding and
 * removing filters, storing the mime list as a registry value, copying one registry tree once per
 * web site, copying a file into each site's root, and reading or setting compression and 32-bit
 * app pool flags. One MetaUtl instance is shared by every method of an object. The per-site
 * methods call GetWebFolderInfo before walking metaUtl.webInfo. The check and set methods swallow
 * exceptions, and the checks then report false.
 */
using System;
using System.Collections.Generic;
using Melvevio.MetabaseUtl;
using Melvevio.IIS7ConifgUitlRegistry;
using Melvevio.IIS7GeneralUtil;

namespace Melvevio.P80MetabaseUtility
{
    public class GDefines
    {
        /// <summary>
        /// Index values for a bitness choice, as p80IIS7configutil.AddFilterElement takes it.
        /// </summary>
        public const int BIT_32 = 0;
        public const int BIT_64 = 1;

        /// <summary>
        /// Each compKeys entry is joined to compKey, giving "W3SVC/Filters/Compression/Parameters",
        /// and each of the two compIDs is read or set under that path.
        /// </summary>
        public static string[] compIDs = { "HcDoStaticCompression", "HcDoDynamicCompression" };
        public static string[] compKeys = { "Parameters" };
        public const string compKey = "W3SVC/Filters/Compression";
        /// <summary>
        /// CheckFor32BitAppOn reads the Enable32BitApp property at this path.
        /// </summary>
        public const string AppPoolsKey = "W3SVC/AppPools";
        public const string Enable32BitApp = "Enable32BitAppOnWin64";
    }

    public class P80IIS6configutil
    {

        MetaUtl metaUtl = new MetaUtl();

        public Boolean AddFilterElement(String sFiltername, String sFilterPath, String sDescrip)
        {
            return metaUtl.AddFilter(sFiltername, sFilterPath, sDescrip);
        }

        public Boolean RemoveFilterElement(String sFiltername, String sFilterPath)
        {
            return metaUtl.RemoveFilter(sFiltername, sFilterPath);
        }

        public void WriteMimeMapToRegsitry(String regpath, String regkey)
        {
            RegistryUtil regUtl = new RegistryUtil();

            // SaveRegKey does nothing when regpath is not found under HKEY_LOCAL_MACHINE;
            // otherwise each mime entry becomes one string of a REG_MULTI_SZ value.
            List<String> mimes = metaUtl.getMimeList();

            String[] sMimes = mimes.ToArray();
            regUtl.SaveRegKey(regpath, regkey, sMimes);
        }

        public Boolean UpdateRegistrySettings(String sFrom, String sTo)
        {
            RegistryUtil regUtl = new RegistryUtil();
            Boolean bCopied = true;

            try
            {
                metaUtl.GetWebFolderInfo();
                foreach (WebEntry node in metaUtl.webInfo)
                {
                    // With sTo "Software\X" and a site named "Default", the target is
                    // "Software\X\Default"; every site gets a copy of the same sFrom tree.
                    String sToFile = sTo + "\\" + node.name;

                    // A failed copy for one site does not stop the rest, but the result is false.
                    if (!regUtl.CpyRegfolderFrmTo(sFrom, sToFile))
                        bCopied = false;
                }
            }
            catch (Exception)
            {
                return false;
            }
            return bCopied;
        }

        public Boolean DistributeFilesToWebRoots(String sCpyFrom)
        {
            GenFileUtility genfileUtl = new GenFileUtility();

            try
            {
                metaUtl.GetWebFolderInfo();
                foreach (WebEntry node in metaUtl.webInfo)
                {
                    // The same source file is written as rules.cr into each site's path.
                    String sToFile = node.path + "\\rules.cr";

                    genfileUtl.CopyFile(sCpyFrom, sToFile);
                }
            }
            catch (Exception e)
            {
                // A failed copy aborts the rest and returns false.
                String sMessage = e.Message;
                return false;
            }
            return true;
        }


        public Boolean CheckFor32BitAppOn()
        {
            try
            {
                if (metaUtl.DirectoryExists(GDefines.AppPoolsKey))
                {
                    // A property value that is not a bool makes the cast below throw, and the
                    // catch then gives false.
                    Object retVal = metaUtl.GetPropertyValue(GDefines.AppPoolsKey, GDefines.Enable32BitApp);
                    if (retVal != null && (bool)retVal == true)
                    {
                        return true;
                    }
                }
            }
            catch (Exception)
            {
            }

            return false;
        }


        public Boolean CheckForNativeCompression()
        {
            try
            {
                // Two IDs under one key make two checks; this returns true once either static or
                // dynamic compression is on.
                for (int keyNum = 0; keyNum < GDefines.compKeys.Length; keyNum++)
                {
                    for (int idNum = 0; idNum < GDefines.compIDs.Length; idNum++)
                    {
                        String sKeyName = GDefines.compKey + "/" + GDefines.compKeys[keyNum];
                        if (metaUtl.DirectoryExists(sKeyName) == true)
                        {
                            Object retVal = metaUtl.GetPropertyValue(sKeyName, GDefines.compIDs[idNum]);
                            if (retVal != null && (bool)retVal == true)
                            {
                                return true;
                            }
                        }
                    }
                }
            }
            catch (Exception)
            {
            }
            return false;
        }


        /// <summary>
        /// The same key and ID pairs are written as CheckForNativeCompression reads them, so a
        /// later check reflects Cstate when the key exists.
        /// </summary>
        public void SetNativeCompression(bool Cstate)
        {
            try
            {
                for (int keyNum = 0; keyNum < GDefines.compKeys.Length; keyNum++)
                {
                    for (int idNum = 0; idNum < GDefines.compIDs.Length; idNum++)
                    {
                        String sKeyName = GDefines.compKey + "/" + GDefines.compKeys[keyNum];

                        if (metaUtl.DirectoryExists(sKeyName) == true)
                        {
                            // An exception ends the loops, leaving later properties unchanged, and
                            // the caller is not told.
                            metaUtl.SetPropertyValue(sKeyName, GDefines.compIDs[idNum], Cstate);
                        }
                    }
                }
            }
            catch (Exception)
            {
            }
        }
    }
}
