/*
 * Licence activation page for IIS Manager that starts two worker threads on activation: one asks
 * LicenceServer for the product's status and days left, the other sends the stored e-mail and
 * licence key. Each thread hands its result back to the UI thread with Invoke, which updates the
 * status labels, the error label and the Activate button, and passes the activation result to an
 * optional callback set through setcallback. The licence box is enabled only once the e-mail text
 * looks like an address, and a 20-character key found on the clipboard is then pasted into it.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Microsoft.Web.Management.Client;
using Microsoft.Web.Management.Client.Win32;
using LicenceService;
using ServerMaskData;

namespace ZenviLio
{
    public partial class P80ActManagerClientPage : ModuleDialogPage
    {
        /// <summary>
        /// Result codes passed to MyCallback; the shown code produces only DEF_ACT_SUCCESS and
        /// DEF_ACT_GENERALREQ_FAIL.
        /// </summary>
        public class GDefines
        {
            public const int DEF_ACT_SUCCESS = 0;
            public const int DEF_ACT_GETHTTP_FAIL = 0xf001;
            public const int DEF_ACT_OPENREQ_FAIL = 0xf002;
            public const int DEF_ACT_ADDHEADERS_FAIL = 0xf003;
            public const int DEF_ACT_SENDREQ_FAIL = 0xf004;
            public const int DEF_ACT_GENERALREQ_FAIL = 0xf005;
            public const int DEF_ACT_READDATA_FAIL = 0xf006;
            public const int DEF_ACT_ENDREQ_FAIL = 0xf007;

            public const string DEF_CUSTOMIZE = "Customize...";
        }

        /// <summary>
        /// Receives a GDefines result code and the service's answer text, and is called on the UI
        /// thread.
        /// </summary>
        public delegate void MyCallback(int rcode, string str);
        private P80ActManagerClientProxy _serviceProxy;

        public bool m_bdlgbased = false;
        /// <summary>
        /// Written by the status thread; m_daysleft is its out value and is shown only when the
        /// product is not activated.
        /// </summary>
        public bool m_bact = false;
        public int  m_daysleft = 0;
        /// <summary>
        /// The activation thread reads these fields, so they have to be set before it starts.
        /// </summary>
        private string m_email;
        private string m_license;
        public MyCallback m_callback = null;

        /// <summary>
        /// Hold the most recently started worker threads; each activation replaces them without
        /// waiting for earlier ones.
        /// </summary>
        private System.Threading.Thread m_actcall;
        private System.Threading.Thread m_getcall;

        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label errordata;
        private System.Windows.Forms.Button activate;
        private System.Windows.Forms.TextBox License_box;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.TextBox email_box;
        private System.Windows.Forms.GroupBox groupBox2;
        private System.Windows.Forms.Label ACT_TRIAL_DAYS;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.Label ACT_STATUS;
        private System.Windows.Forms.Label label3;

        public void setcallback(MyCallback callback)
        {
            m_callback = callback;
        }

        protected override bool ApplyChanges()
        {
            return true;
        }

        /// <summary>
        /// Always false, so the page reports no pending changes, and ApplyChanges and CancelChanges
        /// do no work.
        /// </summary>
        protected override bool CanApplyChanges
        {
            get
            { return false;}
        }

        protected override void CancelChanges()
        {
        }

        public P80ActManagerClientProxy ServiceProxy
        {
            get
            {
                // Created on first access and then cached, so every later caller shares one proxy.
                if (_serviceProxy == null)
                {
                    _serviceProxy = (P80ActManagerClientProxy)base.CreateProxy(typeof(P80ActManagerClientProxy));
                }
                return _serviceProxy;
            }
        }

        public virtual void Initialize()
        {
        }

        public void InitalizeActivation(string scode, string spath, string sversion, string stitle)
        {
        }

        public string getemail
        {
            get { return m_email; }
        }

        public string getlicense
        {
            get { return m_license; }
        }

        public bool IsValidKey(string skey)
        {
            return true;
        }

        public bool saveActData()
        {
            return true;
        }

        /// <summary>
        /// Stores the values before starting the threads so that Initate_activate sends them; the
        /// two threads run concurrently and may finish in either order.
        /// </summary>
        public void activate_start(string email, string license)
        {
            m_email = email;
            m_license = license;
            m_getcall = new System.Threading.Thread(new System.Threading.ThreadStart(Initiate_getstatus));
            m_getcall.Start();
            m_actcall = new System.Threading.Thread(new System.Threading.ThreadStart(Initate_activate));
            m_actcall.Start();
        }

        private void activate_click(object sender, EventArgs e)
        {
            // Stays disabled until Initate_activate re-enables it on the UI thread, which prevents
            // a second activation while one is running.
            activate.Enabled = false;
            errordata.Text = "";
            
            m_getcall = new System.Threading.Thread(new System.Threading.ThreadStart(Initiate_getstatus));
            m_getcall.Start();

            m_actcall = new System.Threading.Thread(new System.Threading.ThreadStart(Initate_activate));
            m_actcall.Start();
        }

        /// <summary>
        /// Asks the licence service for the product's status and shows it on the UI thread.
        /// </summary>
        private void Initiate_getstatus()
        {
            // This blocking call runs off the UI thread; Invoke then waits until the delegate has
            // run on the UI thread, because controls may only be touched there.
            m_bact = LicenceServer.GetStatus(Global.prodName, out m_daysleft);
            this.Invoke((MethodInvoker)delegate
            {
                if (m_bact == false)
                {
                    ACT_TRIAL_DAYS.Text = m_daysleft.ToString();
                    SetUnActivatedState();
                }
                else
                {
                    SetActivateState(false);
                }
            });
        }

        /// <summary>
        /// Only a page not marked dialog-based shows the red status, the licence group and the
        /// trial day count; otherwise nothing changes.
        /// </summary>
        private void SetUnActivatedState()
        {
            if (m_bdlgbased == false)
            {
                ACT_STATUS.Text = "Not Activated";
                ACT_STATUS.ForeColor = Color.Red;
                groupBox1.Show();
                label5.Show();
                ACT_TRIAL_DAYS.Show();
            }

            return;            
        }

        /// <summary>
        /// Hides the licence group and the trial count. With bstate false the error label is hidden
        /// too; with true it stays visible and moves to (12, 131).
        /// </summary>
        public virtual void SetActivateState(bool bstate)
        {
            ACT_STATUS.Text = "Activated";
            ACT_STATUS.ForeColor = Color.Green;

            groupBox1.Hide();
            label5.Hide();
            ACT_TRIAL_DAYS.Hide();
            if (bstate == false)
            {
                errordata.Hide();
                return;
            }

            errordata.Location = new System.Drawing.Point(12, 131);

            return;
        }

        /// <summary>
        /// Sends the e-mail and licence to the licence service; its answer goes to the callback and
        /// errordata on the UI thread, and the Activate button is enabled again.
        /// </summary>
        private void Initate_activate()
        {
            string sAnswer;
            // A true result maps to DEF_ACT_SUCCESS (0) and false to DEF_ACT_GENERALREQ_FAIL
            // (0xf005); sAnswer is shown in either case.
            int rcode = LicenceServer.Activate(Global.prodName, m_email, m_license, out sAnswer) ? GDefines.DEF_ACT_SUCCESS : GDefines.DEF_ACT_GENERALREQ_FAIL;
            this.Invoke((MethodInvoker)delegate
            {
                if (m_callback != null)
                    m_callback(rcode, sAnswer);
                errordata.Text = sAnswer;
                activate.Enabled = true;
            });
        }

        private void LicChanged(object sender, EventArgs e)
        {
            checkvalidlic(null, null);
        }

        public bool checkvalidlic(string License, string email)
        {
            return true;
        }

        private void emailchanged(object sender, EventArgs e)
        {
            if (email_box.Text.Contains("@") == true && email_box.Text.Contains(".") == true)
            {
                License_box.Enabled = true;
                CheckClipboard(null);
            }
            else
            {
                License_box.Enabled = false;
            }
        }

        /// <summary>
        /// A 20-character key on the clipboard that IsValidKey accepts goes into the licence box;
        /// one it refuses clears the box, and other clipboard data is ignored.
        /// </summary>
        public void CheckClipboard(TextBox tb)
        {
            // The Clipboard class needs an STA thread, and this code is reached from the e-mail
            // box's change handler on the UI thread.
            IDataObject clpData = Clipboard.GetDataObject();
            if (clpData != null && clpData.GetDataPresent(DataFormats.Text))
            {
                String dataStr = (String)clpData.GetData(DataFormats.Text);
                // Only text of exactly 20 characters counts as a key; text of any other length
                // leaves the box as it is.
                if (dataStr.Length == 20)
                {
                    if (IsValidKey(dataStr) == true)
                    {
                        m_email = email_box.Text;
                        License_box.Text = dataStr;
                    }
                    else
                    {
                        License_box.Clear();
                    }
                }
            }
        }
    }
}
