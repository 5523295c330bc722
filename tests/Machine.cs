/*
 * Gives each test its own machine state: the sample IIS configuration copied under a fresh
 * temporary folder, which the process's windir variable then points to, and, unless disabled, the
 * registry values from ServerMask.reg. Tests run one at a time because windir and the registry are
 * process-wide and machine-wide. Dispose deletes the SOFTWARE\Melvevio registry tree and the
 * temporary folder.
 */
using System;
using System.IO;
using Microsoft.Win32;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Tests
{
    /// <summary>
    /// What a test's machine holds: the IIS sample configuration under a windir of its own, and
    /// ServerMask's registry defaults. Dispose removes both.
    /// </summary>
    public class Machine : IDisposable
    {
        /// <summary>
        /// Four levels up from the test binaries' folder, where the stubs and ServerMaskServer
        /// folders are expected.
        /// </summary>
        public static readonly string Root = Path.GetFullPath(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "..", "..", "..", ".."));
        /// <summary>
        /// A new GUID per instance, so leftovers from an earlier run cannot collide with this one.
        /// </summary>
        public readonly string Windir = Path.Combine(Path.GetTempPath(), "windir-" + Guid.NewGuid().ToString("N"));

        public Machine(bool defaults = true)
        {
            string from = Path.Combine(Root, "stubs", "IISManager", "config");
            foreach (string file in Directory.GetFiles(from, "*", SearchOption.AllDirectories))
            {
                // Keeps each file's path relative to config, so subfolders such as
                // System32\inetsrv\config are rebuilt under Windir.
                string to = Windir + file.Substring(from.Length);
                Directory.CreateDirectory(Path.GetDirectoryName(to));
                File.Copy(file, to);
            }
            // Code that expands %windir% now resolves to the copy, not the real system folder.
            Environment.SetEnvironmentVariable("windir", Windir);
            if (defaults)
                RegImport.Program.Import(Path.Combine(Root, "ServerMaskServer", "ServerMask.reg"));
        }

        public string ConfigFile(string name)
        {
            return Path.Combine(Windir, "System32", "inetsrv", "config", name);
        }

        public void Dispose()
        {
            // The false argument means no exception when the tree does not exist, as after
            // Machine(false).
            Registry.LocalMachine.DeleteSubKeyTree("SOFTWARE\\Melvevio", false);
            Directory.Delete(Windir, true);
        }
    }
}
