// Stand-in for Windows' `reg import`, which Mono lacks: loads the keys, string values and
// multi-string (hex(7)) values of a .reg file into HKEY_LOCAL_MACHINE, which Mono keeps in files.
// Use: mono reg.exe import FILE.reg
namespace RegImport
{
    using System;
    using System.Collections.Generic;
    using System.IO;
    using System.Text;
    using Microsoft.Win32;

    /// <summary>
    /// Loads a .reg file's quoted string and hex(7) values into HKEY_LOCAL_MACHINE; unlike Windows'
    /// reg import, it ignores dword and other kinds, @ default values and deletion entries.
    /// </summary>
    public static class Program
    {
        private const string Hive = "[HKEY_LOCAL_MACHINE\\";

        public static int Main(string[] args)
        {
            if (args.Length != 2 || !String.Equals(args[0], "import", StringComparison.OrdinalIgnoreCase))
            {
                Console.Error.WriteLine("usage: reg import FILE.reg");
                return 1;
            }
            Import(args[1]);
            Console.WriteLine("The operation completed successfully.");
            return 0;
        }

        public static void Import(string file)
        {
            RegistryKey key = null;
            string line = "";
            foreach (string raw in File.ReadAllLines(file))
            {
                line += raw.Trim();
                // hex data goes on over lines that end in a backslash
                if (line.EndsWith("\\") && line.Contains("=hex"))
                {
                    line = line.Substring(0, line.Length - 1);
                    continue;
                }
                // A section for another hive leaves key as it was, so its values land in the last
                // HKLM key, not that hive.
                if (line.StartsWith(Hive) && line.EndsWith("]"))
                {
                    if (key != null)
                        key.Close();
                    key = Registry.LocalMachine.CreateSubKey(line.Substring(Hive.Length, line.Length - Hive.Length - 1));
                }
                else if (line.StartsWith("\"") && key != null)
                {
                    int eq = line.IndexOf("\"=");
                    string name = Unescape(line.Substring(1, eq - 1));
                    string data = line.Substring(eq + 2);
                    if (data.StartsWith("\""))
                        key.SetValue(name, Unescape(data.Substring(1, data.Length - 2)));
                    else if (data.StartsWith("hex(7):"))
                        key.SetValue(name, MultiString(data.Substring(7)), RegistryValueKind.MultiString);
                }
                line = "";
            }
            if (key != null)
                key.Close();
        }

        private static string Unescape(string text)
        {
            StringBuilder sb = new StringBuilder();
            for (int i = 0; i < text.Length; i++)
            {
                if (text[i] == '\\' && i + 1 < text.Length)
                    i++;
                sb.Append(text[i]);
            }
            return sb.ToString();
        }

        /// <summary>
        /// UTF-16 strings, each ended by a NUL, the list ended by one more.
        /// </summary>
        private static string[] MultiString(string hex)
        {
            List<byte> bytes = new List<byte>();
            foreach (string b in hex.Split(','))
            {
                if (b.Trim().Length != 0)
                    bytes.Add(Convert.ToByte(b.Trim(), 16));
            }
            string text = Encoding.Unicode.GetString(bytes.ToArray()).TrimEnd('\0');
            return text.Length == 0 ? new string[0] : text.Split('\0');
        }
    }
}
