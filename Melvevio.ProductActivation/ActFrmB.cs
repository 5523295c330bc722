/*
 * Collects an e-mail address and a 20-character license key, checks the pair through
 * m_AClassPtr.IsValidLic, and hands the next step of the activation sequence back to the shared
 * ActivationClass. The key box and continue button stay disabled until the e-mail text contains
 * both '@' and '.'. After that a key can be typed or picked up from the clipboard, which is read
 * whenever the form is activated or the e-mail becomes acceptable. Once a valid pair is seen, both
 * boxes are locked. Each navigation button writes dialog indices into m_AClassPtr and closes with
 * OK, and the close handler reports the result through SetRetAction.
 */
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.Windows.Forms;

namespace Melvevio.ProductActivation
{
    public partial class ActFrmB : Form
    {
        /// <summary>
        /// Assigned before InitializeComponent so that the icon lookup below and every handler can
        /// reach it; it carries the dialog indices and the license check that ActHelp also works
        /// with.
        /// </summary>
        public ActivationClass m_AClassPtr;
        /// <summary>
        /// Holds the e-mail text only after a key has been accepted for it, by checkvalidlic or
        /// CheckClipboard; until then it stays null.
        /// </summary>
        public string m_email;

        public ActFrmB(string sTitle, ActivationClass ACPtr, int iIconIdx, Bitmap bmImage)
        {
            this.m_AClassPtr = ACPtr;
            InitializeComponent();

            //Setup Icon
            this.Icon = m_AClassPtr.m_ProdAct.Icon;
            
            //Setup Image
            this.pictureBox4.Image = bmImage;
            
            //Setup title
            this.Text = sTitle + " Product Activation";
            
            //Setup Controls
            this.Licensekey.Enabled = false;
            // Continue starts disabled with its greyed image; emailchanged turns it and the key
            // box on once the address has the expected shape.
            this.bcontinue.Enabled = false;
            this.bcontinue.Image = global::Melvevio.ProductActivation.Properties.Resources.btn_continue_no;
            // Only the vertical position of the purchase button depends on iIconIdx: 1 keeps it at
            // Y=145, 0 and 5 move it to 250, and any other value puts it at 189; X stays as laid
            // out.
            switch (iIconIdx)
            {
                case 1:
                    this.buynow.Location = new Point(this.buynow.Location.X, 145);
                    break;
                case 0:
                case 5:
                    this.buynow.Location = new Point(this.buynow.Location.X, 250);
                    break;
                default:
                    this.buynow.Location = new Point(this.buynow.Location.X, 189);
                    break;
            }
        }

        #region Form Events

        private void back_Click(object sender, EventArgs e)
        {
            // Goes to index 1 without recording a previous index, unlike the continue and help
            // buttons.
            this.m_AClassPtr.m_iDlgNextIdx = 1;
            this.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.Close();
        }

        /// <summary>
        /// MouseDown and MouseHover show the hover image, and MouseUp and MouseLeave restore the
        /// normal one; the continue and help buttons follow the same pattern.
        /// </summary>
        private void back_MDown(object sender, MouseEventArgs e)
        {
            this.goback.Image = global::Melvevio.ProductActivation.Properties.Resources.btn_goback_hover;
        }

        private void back_MLeave(object sender, EventArgs e)
        {
            this.goback.Image = global::Melvevio.ProductActivation.Properties.Resources.btn_goback;
        }

        private void back_Mup(object sender, MouseEventArgs e)
        {
            this.goback.Image = global::Melvevio.ProductActivation.Properties.Resources.btn_goback;
        }

        private void back_MHover(object sender, EventArgs e)
        {
            this.goback.Image = global::Melvevio.ProductActivation.Properties.Resources.btn_goback_hover;
        }

        private void bcontinue_Click(object sender, EventArgs e)
        {
            //Check if we have the right licence
            if (this.isValidLic() == false)
            {
                // The form stays open so the key can be corrected; checkvalidlic clears this
                // message once a valid pair is entered.
                msglbl.Text = "Invalid License key entered.";
            }
            else
            {
                // Recording 2 as the previous index lets a later dialog that returns through
                // m_iDlgPrvIdx, as ActHelp's back button does, come back to index 2; the next
                // index then depends on m_bRegAct.
                this.m_AClassPtr.m_iDlgPrvIdx = 2;
                if(this.m_AClassPtr.m_bRegAct == true)
                    this.m_AClassPtr.m_iDlgNextIdx = 3;
                else
                    this.m_AClassPtr.m_iDlgNextIdx = 5;
                // The OK result set here is what Activation_FormClosed passes on to SetRetAction.
                this.DialogResult = System.Windows.Forms.DialogResult.OK;
                this.Close();
            }
        }

        private void bcontinue_MDown(object sender, MouseEventArgs e)
        {
            this.bcontinue.Image = global::Melvevio.ProductActivation.Properties.Resources.btn_continue_hover;
        }

        private void bcontinue_MLeave(object sender, EventArgs e)
        {
            this.bcontinue.Image = global::Melvevio.ProductActivation.Properties.Resources.btn_continue;
        }

        private void bcontinue_Mup(object sender, MouseEventArgs e)
        {
            this.bcontinue.Image = global::Melvevio.ProductActivation.Properties.Resources.btn_continue;
        }

        private void bcontinue_MHover(object sender, EventArgs e)
        {
            this.bcontinue.Image = global::Melvevio.ProductActivation.Properties.Resources.btn_continue_hover;
        }

        private void ActHelp_Click(object sender, EventArgs e)
        {
            // Uses the same previous-index bookkeeping as continue, so the help dialog's back
            // button returns to index 2.
            this.m_AClassPtr.m_iDlgPrvIdx = 2;
            this.m_AClassPtr.m_iDlgNextIdx = 4;
            this.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.Close();
        }

        private void ActHelp_MDown(object sender, MouseEventArgs e)
        {
            this.ActHelp.Image = global::Melvevio.ProductActivation.Properties.Resources.btn_help_hover;
        }

        private void ActHelp_Mup(object sender, MouseEventArgs e)
        {
            this.ActHelp.Image = global::Melvevio.ProductActivation.Properties.Resources.btn_help;
        }

        private void ActHelp_MLeave(object sender, EventArgs e)
        {
            this.ActHelp.Image = global::Melvevio.ProductActivation.Properties.Resources.btn_help;
        }

        private void ActHelp_MHover(object sender, MouseEventArgs e)
        {
            this.ActHelp.Image = global::Melvevio.ProductActivation.Properties.Resources.btn_help_hover;
        }

        private void buynow_Click(object sender, EventArgs e)
        {
            // Builds the purchase page path from m_AppName and opens it with the shell's default
            // handler for that URL.
            string requestString = "http://www.vendor.example/products/" +
                                    m_AClassPtr.m_AppName + "/buy";
            Process.Start(requestString);
        }

        /// <summary>
        /// Re-running the check when visibility changes locks the fields at once if they already
        /// hold a valid pair.
        /// </summary>
        private void VisableChange(object sender, EventArgs e)
        {
            this.checkvalidlic();
        }

        private void LicChanged(object sender, EventArgs e)
        {
            this.checkvalidlic();
        }

        private void emailchanged(object sender, EventArgs e)
        {
            // Trimming in place keeps surrounding spaces out of the address that is later passed
            // to IsValidLic.
            this.emailkey.Text = this.emailkey.Text.Trim();
            // This is only a loose shape test: any text with an '@' and a '.' anywhere, such as
            // 'a.b@c', enables the key box and continue.
            if (this.emailkey.Text.Contains("@") == true && this.emailkey.Text.Contains(".") == true)
            {
                this.Licensekey.Enabled = true;
                this.bcontinue.Enabled = true;
                this.bcontinue.Image = global::Melvevio.ProductActivation.Properties.Resources.btn_continue;
                // A key already on the clipboard is tried as soon as the address is acceptable; if
                // that 20-character text fails, clearlic disables continue again.
                this.CheckClipboard();
            }
            else
            {
                // Clearing the key also raises LicChanged, but checkvalidlic does nothing for an
                // empty key.
                this.clearlic();
            }
        }
        #endregion

        private void clearlic()
        {
            this.bcontinue.Enabled = false;
            this.Licensekey.Clear();
            this.Licensekey.Clear();
            this.bcontinue.Image = global::Melvevio.ProductActivation.Properties.Resources.btn_continue_no;
        }

        private bool isValidLic()
        {
            // The length test comes first, so IsValidLic is only ever called here with exactly 20
            // characters.
            if (this.Licensekey.Text.Length != 20)
                return false;
            if (this.m_AClassPtr.IsValidLic(this.Licensekey.Text, this.emailkey.Text) == false)
                return false;
            return true;
        }

        /// <summary>
        /// Unlike isValidLic, this changes state only on success; a wrong key leaves the fields
        /// editable and msglbl untouched.
        /// </summary>
        private void checkvalidlic()
        {
            if (this.Licensekey.Text.Length == 20)
            {
                if (this.m_AClassPtr.IsValidLic(this.Licensekey.Text, this.emailkey.Text) == true)
                {
                    // m_sLicense is written only when m_bRemote is set.
                    if (this.m_AClassPtr.m_bRemote == true)
                        this.m_AClassPtr.m_sLicense = this.Licensekey.Text;
                    this.m_email = this.emailkey.Text;
                    this.msglbl.Text = "";
                    // Locking both boxes stops the validated pair from being edited before
                    // continue reads them again.
                    this.emailkey.Enabled = false;
                    this.Licensekey.Enabled = false;
                }
            }
        }

        private void OnFormEnter(object sender, EventArgs e)
        {
            this.CheckClipboard();
        }

        private void CheckClipboard()
        {
            IDataObject clpData = Clipboard.GetDataObject();
            if (clpData != null && clpData.GetDataPresent(DataFormats.Text))
            {
                String dataStr = (String)clpData.GetData(DataFormats.Text);
                // Only clipboard text of exactly 20 characters is considered, and any other text
                // leaves the form as it is. Twenty characters that fail against the current e-mail
                // wipe the key box through clearlic, and this can happen on every activation.
                if (dataStr.Length == 20)
                {
                    //See if we have a full 20 key
                    if (this.m_AClassPtr.IsValidLic(dataStr, this.emailkey.Text) == true)
                    {
                        this.m_email = this.emailkey.Text;
                        // Setting the text raises LicChanged, which runs checkvalidlic and locks
                        // both boxes.
                        this.Licensekey.Text = dataStr;
                        this.bcontinue.Image = global::Melvevio.ProductActivation.Properties.Resources.btn_continue;
                    }
                    else
                    {
                        clearlic();
                    }
                }
            }
        }

        private void Activation_FormClosed(object sender, EventArgs e)
        {
            // This runs on every close, including the title-bar button, so SetRetAction receives
            // whatever DialogResult the form holds at that point; the navigation buttons set OK
            // first.
            this.m_AClassPtr.SetRetAction(false, this.DialogResult);
        }
    }
}
