/*
 * Shows the activation help text from Activation.txt under m_AClassPtr.m_progfileloc, with the
 * caller's title and side image. Its back button returns the activation sequence to whichever
 * dialog index was recorded in m_iDlgPrvIdx, and closing reports the DialogResult through
 * SetRetAction, as ActFrmB does.
 */
using System;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Windows.Forms;

namespace Melvevio.ProductActivation
{
    public partial class ActHelp : Form
    {
        public ActivationClass m_AClassPtr;

        public ActHelp(string sTitle, ActivationClass ACPtr, Bitmap bmImage)
        {
            this.m_AClassPtr = ACPtr;
            InitializeComponent();

            //Setup Icon
            this.Icon = m_AClassPtr.m_ProdAct.Icon;

            //Setup Image
            this.pictureBox4.Image = bmImage;

            //Setup title
            this.welcometext.Text = sTitle + " Activation Help";

            //Load Help Files
            TextReader trFile = new StreamReader(m_AClassPtr.m_progfileloc + "\\Activation.txt");
            // The help text is read once, in the constructor; if the file is missing, the
            // StreamReader above throws FileNotFoundException and the form is never built.
            this.helptext.Text = trFile.ReadToEnd();
            trFile.Close();

            //Setup Controls
            this.bcontinue.Image = global::Melvevio.ProductActivation.Properties.Resources.btn_continue_no;
        }

        #region Form Events
        private void back_Click(object sender, EventArgs e)
        {
            // Copies the index the calling dialog recorded, so the sequence resumes where help was
            // opened from, for example 2 after ActFrmB's help button.
            this.m_AClassPtr.m_iDlgNextIdx = this.m_AClassPtr.m_iDlgPrvIdx;
            this.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.Close();
        }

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

        private void buynow_Click(object sender, EventArgs e)
        {
            string requestString = "http://www.vendor.example/products/" +
                                    m_AClassPtr.m_AppName + "/buy";
            Process.Start(requestString);
        }

        private void Activation_FormClosed(object sender, EventArgs e)
        {
            // This runs on every close, so SetRetAction also sees a close from the title bar, with
            // whatever DialogResult is set at that point.
            this.m_AClassPtr.SetRetAction(false, this.DialogResult);
        }

        private void OnActivated(object sender, EventArgs e)
        {
            // Drops any selection in the read-only help text each time the form is activated, so
            // the text is not shown highlighted.
            this.helptext.DeselectAll();
        }
        #endregion
    }
}
