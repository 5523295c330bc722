extern alias client;
using System;
using System.Diagnostics;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using IISManager;
using Microsoft.Web.Management.Client.Win32;
using Microsoft.Win32;
using Xunit;
using ActivationPage = client::ZenviLio.P80ActManagerClientPage;

namespace Tests
{
    public class ClientTests
    {
        /// <summary>
        /// Starts the modules as IIS Manager does and shows the first page registered.
        /// </summary>
        public static ModuleDialogPage ShowServerMaskPage()
        {
            Host host = new Host();
            host.LoadModules();
            // Pages[0] is the entry registered with a null key, so this shows that page rather
            // than the Security or Iis one.
            ModuleDialogPage page = host.OpenPage(host.Pages[0].Value);
            Form form = new Form();
            form.Controls.Add(page);
            // Showing the form creates the window handles of the page and its controls before the
            // tests use them.
            form.Show();
            return page;
        }

        /// <summary>
        /// Starts an activation and lets the UI thread run until the page has the licence service's answer.
        /// </summary>
        private static void Activate(ActivationPage page, Action start, out int code, out string text)
        {
            // If the 10-second wait runs out with no callback, code stays -1 and text null, and
            // the asserts below fail.
            int rcode = -1;
            string rtext = null;
            page.setcallback(delegate(int c, string t) { rcode = c; rtext = t; });
            start();
            Stopwatch watch = Stopwatch.StartNew();
            // Both the callback text and the status label must be set before the wait ends.
            // DoEvents keeps the UI thread pumping so the page's answer can arrive at all.
            while ((rtext == null || DialogTests.Field<Label>(page, "ACT_STATUS").Text == "") && watch.ElapsedMilliseconds < 10000)
                Application.DoEvents();
            code = rcode;
            text = rtext;
            Assert.Equal("Not Activated", DialogTests.Field<Label>(page, "ACT_STATUS").Text);
            Assert.True(DialogTests.Field<Button>(page, "activate").Enabled);
            Assert.Equal(text, DialogTests.Field<Label>(page, "errordata").Text);
            Assert.NotEmpty(text);
            Assert.False(page.m_bact);
        }

        [Fact]
        public void ActivateOnPageIsRefused()
        {
            using (new Machine())
            {
                // The cast only succeeds while the first registered page is, or derives from, the
                // activation page.
                ActivationPage page = (ActivationPage)ShowServerMaskPage();
                int code;
                string text;
                // The handler runs with the boxes as the page built them.
                Activate(page, () => DialogTests.Click(page, "activate_click"), out code, out text);
                Assert.Equal(ActivationPage.GDefines.DEF_ACT_GENERALREQ_FAIL, code);
            }
        }

        [Fact]
        public void ActivateStartKeepsEmailAndLicence()
        {
            using (new Machine())
            {
                ActivationPage page = (ActivationPage)ShowServerMaskPage();
                int code;
                string text;
                Activate(page, () => page.activate_start("buyer@example.com", "ABCDEFGHIJKLMNOPQRST"), out code, out text);
                Assert.Equal("buyer@example.com", page.getemail);
                Assert.Equal("ABCDEFGHIJKLMNOPQRST", page.getlicense);
                Assert.Equal(ActivationPage.GDefines.DEF_ACT_GENERALREQ_FAIL, code);
            }
        }

        [Fact]
        public void LicenceOnClipboardFillsLicenceBox()
        {
            using (new Machine())
            {
                ModuleDialogPage page = ShowServerMaskPage();
                TextBox license = DialogTests.Field<TextBox>(page, "License_box");
                TextBox email = DialogTests.Field<TextBox>(page, "email_box");

                // Text that is not key-shaped must leave the licence box empty when the email
                // changes.
                Clipboard.SetText("not a licence key");
                email.Text = "buyer@example.com";
                Assert.Equal("", license.Text);

                // The email is cleared first so the next assignment is a real change and raises
                // the event again.
                email.Text = "";
                Clipboard.SetText("ABCDEFGHIJKLMNOPQRST");
                email.Text = "buyer@example.com";
                Assert.Equal("ABCDEFGHIJKLMNOPQRST", license.Text);
            }
        }

        [Fact]
        public void ModuleRegistersServerMaskPageThreeTimes()
        {
            using (new Machine())
            {
                Host host = new Host();
                host.LoadModules();

                // Registration order matters: the null-keyed entry comes first and is the one
                // ShowServerMaskPage opens.
                Assert.Equal(new string[] { null, "Security", "Iis" }, host.Pages.Select(p => p.Key));
                Assert.Equal("ServerMaskClient.ServerMaskClient", host.Pages[0].Value.AssociatedModule.GetType().FullName);
                foreach (var page in host.Pages)
                {
                    Assert.Equal("ServerMask", page.Value.Title);
                    Assert.Equal("ServerMaskClient.ServerMaskClientPage", page.Value.PageType.FullName);
                    // All three entries must carry a 16x16 small image and a 32x32 large image.
                    Assert.Equal(new Size(16, 16), page.Value.SmallImage.Size);
                    Assert.Equal(new Size(32, 32), page.Value.LargeImage.Size);
                }
            }
        }

        [Fact]
        public void ServerMaskPageSwitchesProfileOffAndApplies()
        {
            using (new Machine())
            {
                ListViewItem item = ShowServerMaskPage().Controls.OfType<ListView>().Single().Items.Cast<ListViewItem>().Single();
                Assert.Equal("emulate", item.Text);
                Assert.Equal("Default Web Site, Intranet", item.SubItems[1].Text);
                Assert.True(item.Checked);

                item.Checked = false;
                // Apply must report success before the registry is checked.
                Assert.True(((ModuleDialogPage)item.ListView.Parent).Apply());

                // Unchecking the item stores "0" as GlblState of the Emulate profile.
                Assert.Equal("0", Registry.LocalMachine.OpenSubKey("SOFTWARE\\Melvevio\\ServerMask\\Value\\Profiles\\Emulate").GetValue("GlblState"));
                // A freshly opened page reads the stored value back, so the item stays unchecked.
                Assert.False(ShowServerMaskPage().Controls.OfType<ListView>().Single().Items[0].Checked);
            }
        }

        [Fact]
        public void ActivationPartFollowsEmailAndState()
        {
            using (new Machine())
            {
                ModuleDialogPage page = ShowServerMaskPage();
                TextBox license = DialogTests.Field<TextBox>(page, "License_box");
                TextBox email = DialogTests.Field<TextBox>(page, "email_box");
                Assert.False(license.Enabled);
                email.Text = "buyer@example.com";
                Assert.True(license.Enabled);
                // Without a dot after the domain the address is refused, and the licence box turns
                // off again.
                email.Text = "buyer@example";
                Assert.False(license.Enabled);

                ((ActivationPage)page).SetActivateState(false);
                Assert.Equal("Activated", DialogTests.Field<Label>(page, "ACT_STATUS").Text);
                Assert.False(DialogTests.Field<GroupBox>(page, "groupBox1").Visible);
                Assert.False(DialogTests.Field<Label>(page, "errordata").Visible);

                // Called by name because the helper finds members of any access.
                DialogTests.Call(page, "SetUnActivatedState");
                Assert.Equal("Not Activated", DialogTests.Field<Label>(page, "ACT_STATUS").Text);
                Assert.True(DialogTests.Field<GroupBox>(page, "groupBox1").Visible);
            }
        }
    }
}
