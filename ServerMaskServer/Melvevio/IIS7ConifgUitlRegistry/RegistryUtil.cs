/*
 * Removes and copies registry subkeys under HKEY_LOCAL_MACHINE and reports success as a bool
 * instead of throwing. Each public method catches its own exceptions, writes the message as a
 * warning through the event log set up in the constructor, and returns false. CpyRegfolderFrmTo
 * opens the source, creates the destination and hands both to RecurseCreate, which copies values
 * and then walks the subkeys.
 */
namespace Melvevio.IIS7ConifgUitlRegistry
{
    using System;
    using Microsoft.Web.Management.Server;
    using Microsoft.Web.Administration;
    using Microsoft.Win32;
    using System.Diagnostics;

    public class RegistryUtil
    {
        /// <summary>
        /// Shared by all three methods for logging caught exceptions as warnings.
        /// </summary>
        public EventLog eLog;
        public string m_sErrorStr;
        public RegistryUtil()
        {
            eLog = new EventLog();
            eLog.Source = "P80InstallUtil";
        }

        /// <summary>
        /// sRootValue is a path under HKEY_LOCAL_MACHINE, opened writable, and sDelSubkey is
        /// relative to it. With sDelSub equal to "true" in any case the whole subtree is deleted;
        /// otherwise the subkey is deleted only when it has no subkeys, and a subkey that has
        /// children is left in place while the method still returns true.
        /// </summary>
        public bool RemoveRegKey(string sRootValue, string sDelSubkey, string sDelSub)
        {
            try
            {
                RegistryKey key = Registry.LocalMachine.OpenSubKey(sRootValue, true);

                // A missing root returns false without writing a log entry.
                if(key == null)
                {
                    return false;
                }

                if (String.Compare(sDelSub, "true", StringComparison.OrdinalIgnoreCase) == 0)
                {
                    key.DeleteSubKeyTree(sDelSubkey);
                }
                else
                {
                    // Opened only to count children; if sDelSubkey does not exist, sKey is null,
                    // and the exception from GetSubKeyNames is logged and returns false.
                    RegistryKey sKey = key.OpenSubKey(sDelSubkey);

                    string[] str = sKey.GetSubKeyNames();
                    sKey.Close();

                    if(str.Length == 0)
                    {
                        // DeleteSubKey throws when the key still has subkeys, which is why the
                        // count is checked first.
                        key.DeleteSubKey(sDelSubkey);
                    }
                }
                key.Close();
            }
            catch (Exception ex)
            {
                eLog.WriteEntry(ex.Message, EventLogEntryType.Warning);
                return false;
            }
            
            return true;
        }

        public bool CpyRegfolderFrmTo(string sFromValue, string sToValue)
        {
            try
            {
                // CreateSubKey also opens a destination that already exists, so copied values
                // overwrite same-named ones and other existing content stays.
                using (RegistryKey fskey = Registry.LocalMachine.OpenSubKey(sFromValue, true))
                using (RegistryKey tskey = Registry.LocalMachine.CreateSubKey(sToValue))
                {
                    // A missing source gives a null fskey; the failure is then caught and logged
                    // inside RecurseCreate, and this method returns false too.
                    if (!RecurseCreate(fskey, tskey))
                        return false;
                }
            }
            catch (Exception ex)
            {
                eLog.WriteEntry(ex.Message, EventLogEntryType.Warning);
                return false;
            }
           
            return true;
        }

        /// <summary>
        /// Depth-first copy; a failure in any branch returns false up to the top, and the
        /// caller's loop carries on with the next sibling.
        /// </summary>
        public bool RecurseCreate(Microsoft.Win32.RegistryKey Frmkey, Microsoft.Win32.RegistryKey Tokey )
        {
            bool bCopied = true;
            try
            {
                /* Get values */
                string[] ValuesInkey = Frmkey.GetValueNames();

                /* Set values, unexpanded and of the same kind */
                foreach (string value in ValuesInkey)
                    Tokey.SetValue(value, Frmkey.GetValue(value, null, RegistryValueOptions.DoNotExpandEnvironmentNames), Frmkey.GetValueKind(value));

                /* Repeat for each key */
                string[] subkeyNames = Frmkey.GetSubKeyNames();

                /* Recursive */
                foreach (string subkey in subkeyNames)
                {
                    // The destination subkey is created before the source is opened, so a failed
                    // source branch can still leave an empty key in the destination.
                    using (RegistryKey regSubKey = Tokey.CreateSubKey(subkey))
                    using (RegistryKey regOldSubKey = Frmkey.OpenSubKey(subkey))
                    {
                        // Both keys of a pair are disposed at the end of each iteration, so each
                        // recursion level holds only one open pair at a time.
                        if (!RecurseCreate(regOldSubKey, regSubKey))
                            bCopied = false;
                    }
                }
            }
            catch (Exception ex)
            {
                // An exception here stops copying this key's remaining values and subkeys, which
                // can leave a partial copy behind.
                eLog.WriteEntry(ex.Message, EventLogEntryType.Warning);
                return false;
            }
            return bCopied;
        }
    }
}
