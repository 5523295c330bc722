using System;
using Microsoft.Win32;
using System.Diagnostics;

namespace Melvevio.IIS7ConifgUitlRegistry
{
    public class RegistryUtil
    {

        public EventLog eLog;

        public String m_sErrorStr;

        public RegistryUtil()
        {
            eLog = new EventLog();

            eLog.Source = "P80InstallUtil";
        }
        public bool idKeyExist(String sRootValue, String keyName)
        {

            // Opened read-only under HKEY_LOCAL_MACHINE, and closed once the value is looked up.
            RegistryKey p80key = Registry.LocalMachine.OpenSubKey(sRootValue, false);

            if (p80key == null)
            {
                return false;
            }

            // Returns true when the value is present; an absent value or a missing root key gives
            // false.
            using (p80key)
            {
                return (p80key.GetValue(keyName) != null);
            }

        }


        public void SaveRegKey(String sRootValue, String newKey, String[] Value)
        {

            // Opened writable; if the root key does not exist nothing is written and the caller
            // gets no signal.
            RegistryKey p80key = Registry.LocalMachine.OpenSubKey(sRootValue, true);

            if (p80key == null)
            {
                return;
            }
            // Stored as REG_MULTI_SZ, replacing any existing value of that name.
            p80key.SetValue(newKey, Value, RegistryValueKind.MultiString);
            p80key.Close();

        }


        public bool RemoveRegKey(String sRootValue, String sDelSubkey, String sDelSub)
        {
            try
            {
                RegistryKey p80key = Registry.LocalMachine.OpenSubKey(sRootValue, true);

                if (p80key == null)
                {
                    return false;
                }

                // Only the literal "true" (any case) removes the whole tree; any other text
                // removes the subkey only when it has no children.
                if (String.Compare(sDelSub, "true", StringComparison.OrdinalIgnoreCase) == 0)
                {

                    RegistryKey p80Delkey = p80key.OpenSubKey(sDelSubkey);

                    if (p80Delkey == null)
                    {
                        p80key.Close();
                        return false;
                    }
                    // The probe handle is closed before the tree is deleted.
                    p80Delkey.Close();
                    p80key.DeleteSubKeyTree(sDelSubkey);
                }
                else
                {

                    RegistryKey p80Delkey = p80key.OpenSubKey(sDelSubkey);
                    // A missing subkey gives null here, and the exception is caught below and
                    // reported as false.
                    String[] sSubKeys = p80Delkey.GetSubKeyNames();
                    p80Delkey.Close();

                    if (sSubKeys.Length == 0)
                    {
                        // DeleteSubKey also fails if the key still holds subkeys, so it is only
                        // called when none exist.
                        p80key.DeleteSubKey(sDelSubkey);
                    }
                }
                p80key.Close();


            }
            catch (Exception e)
            {
                eLog.WriteEntry(e.Message, EventLogEntryType.Warning);
                return false;
            }

            return true;
        }

        public bool CpyRegfolderFrmTo(String sFromValue, String sToValue)
        {
            try
            {
                // A missing source key gives null here; the copy then fails inside RecurseCreate,
                // which logs it and returns false, and so does this method.
                // CreateSubKey opens the target if it already exists, so copied values overwrite
                // existing ones and extra values stay.
                using (RegistryKey p80keyFrm = Registry.LocalMachine.OpenSubKey(sFromValue, true))
                using (RegistryKey p80keyTo = Registry.LocalMachine.CreateSubKey(sToValue))
                {
                    if (!RecurseCreate(p80keyFrm, p80keyTo))
                        return false;
                }
            }
            catch (Exception e)
            {
                eLog.WriteEntry(e.Message, EventLogEntryType.Warning);
                return false;
            }

            return true;
        }


        public bool RecurseCreate(RegistryKey Frmkey, RegistryKey Tokey)
        {
            bool bCopied = true;
            try
            {

                // Copy values
                String[] valueKeys = Frmkey.GetValueNames();
                foreach (String sKeys in valueKeys)
                {
                    // Read unexpanded and written with the same kind, so REG_EXPAND_SZ and
                    // REG_QWORD data are copied as they are.
                    Tokey.SetValue(sKeys, Frmkey.GetValue(sKeys, null, RegistryValueOptions.DoNotExpandEnvironmentNames), Frmkey.GetValueKind(sKeys));
                }
                String[] subKeys = Frmkey.GetSubKeyNames();

                // Recurse if sub-keys exist
                foreach (String sSubKeys in subKeys)
                {
                    using (RegistryKey tempTokey = Tokey.CreateSubKey(sSubKeys))
                    using (RegistryKey tempFrmkey = Frmkey.OpenSubKey(sSubKeys))
                    {
                        // A failure in a child is logged there and returns false, which this
                        // level passes on; the remaining siblings are still copied.
                        if (!RecurseCreate(tempFrmkey, tempTokey))
                            bCopied = false;
                    }
                }
            }
            catch (Exception e)
            {
                eLog.WriteEntry(e.Message, EventLogEntryType.Warning);
                return false;
            }

            return bCopied;
        }
    }
}
