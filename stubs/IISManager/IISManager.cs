// Stand-in for IIS Manager, the host program that loads ServerMask and cannot be had here. It does
// IIS Manager's part and no more: creates each module provider registered in administration.config,
// starts the client module it names, lists the pages the module registers, and opens one with the
// Apply and Cancel tasks of IIS Manager's task pane.
// Start: windir=<folder holding System32\inetsrv\config> mono IISManager.exe
namespace IISManager
{
    using System;
    using System.Collections.Generic;
    using System.Drawing;
    using System.Windows.Forms;
    using Microsoft.Web.Administration;
    using Microsoft.Web.Management.Client;
    using Microsoft.Web.Management.Client.Win32;
    using Microsoft.Web.Management.Server;

    public class Host : IServiceProvider, IControlPanel
    {
        /// <summary>
        /// Each registered page with its category, null for none.
        /// </summary>
        public readonly List<KeyValuePair<string, ModulePageInfo>> Pages = new List<KeyValuePair<string, ModulePageInfo>>();

        /// <summary>
        /// Only IControlPanel is served here and every other type gives null, whereas IIS Manager
        /// offers its modules further services, such as its connection and UI services.
        /// </summary>
        public object GetService(Type serviceType)
        {
            return serviceType == typeof(IControlPanel) ? this : null;
        }

        public void RegisterPage(ModulePageInfo pageInfo)
        {
            RegisterPage(null, pageInfo);
        }

        public void RegisterPage(string categoryName, ModulePageInfo pageInfo)
        {
            Pages.Add(new KeyValuePair<string, ModulePageInfo>(categoryName, pageInfo));
        }

        public void LoadModules()
        {
            using (ServerManager manager = new ServerManager())
            {
                foreach (ConfigurationElement add in manager.GetAdministrationConfiguration().GetSection("moduleProviders").GetCollection())
                {
                    ModuleProvider provider = (ModuleProvider)Activator.CreateInstance(Type.GetType((string)add["type"], true), true);
                    provider.Name = (string)add["name"];
                    if (!provider.SupportsScope(ManagementScope.Server))
                        continue;
                    ModuleDefinition definition = provider.GetModuleDefinition(null);
                    IModule module = (IModule)Activator.CreateInstance(Type.GetType(definition.ClientModuleTypeName, true), true);
                    module.Initialize(this, new ModuleInfo(definition.Name, provider.ServiceType));
                }
            }
        }

        public ModuleDialogPage OpenPage(ModulePageInfo pageInfo)
        {
            ModuleDialogPage page = (ModuleDialogPage)Activator.CreateInstance(pageInfo.PageType, true);
            page.Initialize(pageInfo.AssociatedModule, pageInfo, null);
            return page;
        }
    }

    public class MainForm : Form
    {
        private readonly Host m_host;
        private readonly ListBox m_pages = new ListBox();
        private readonly Panel m_view = new Panel();
        private ModuleDialogPage m_page;

        public MainForm(Host host)
        {
            m_host = host;
            Text = "Internet Information Services (IIS) Manager";
            ClientSize = new Size(900, 420);

            FlowLayoutPanel tasks = new FlowLayoutPanel();
            tasks.Dock = DockStyle.Right;
            tasks.FlowDirection = FlowDirection.TopDown;
            tasks.Width = 110;
            Button apply = new Button();
            apply.Text = "Apply";
            apply.Click += delegate { if (m_page != null) m_page.Apply(); };
            Button cancel = new Button();
            cancel.Text = "Cancel";
            cancel.Click += delegate { if (m_page != null) m_page.Cancel(); };
            tasks.Controls.Add(apply);
            tasks.Controls.Add(cancel);

            m_view.Dock = DockStyle.Fill;
            m_pages.Dock = DockStyle.Left;
            m_pages.Width = 180;
            foreach (KeyValuePair<string, ModulePageInfo> page in host.Pages)
                m_pages.Items.Add((page.Key == null ? "" : page.Key + ": ") + page.Value.Title);
            m_pages.SelectedIndexChanged += delegate { Open(m_pages.SelectedIndex); };

            Controls.Add(m_view);
            Controls.Add(tasks);
            Controls.Add(m_pages);
            if (host.Pages.Count != 0)
                m_pages.SelectedIndex = 0;
        }

        private void Open(int index)
        {
            m_view.Controls.Clear();
            m_page = m_host.OpenPage(m_host.Pages[index].Value);
            m_page.Dock = DockStyle.Fill;
            m_view.Controls.Add(m_page);
        }

        [STAThread]
        public static void Main()
        {
            System.Windows.Forms.Application.EnableVisualStyles();
            Host host = new Host();
            host.LoadModules();
            System.Windows.Forms.Application.Run(new MainForm(host));
        }
    }
}
