using System;
using System.Windows.Forms;
using LicenceService;

namespace Melvevio.ProductActivation
{
    /// <summary>
    /// What a caller hands the activation dialogs, and what they hand back: the index of the dialog
    /// to show next and how the last one ended.
    /// </summary>
    public class ActivationClass
    {
        public Form m_ProdAct;
        public int m_iDlgNextIdx;
        public int m_iDlgPrvIdx;
        public bool m_bRegAct;
        public string m_AppName;
        public bool m_bRemote;
        public string m_sLicense;
        public string m_progfileloc;
        public bool m_bRetAction;
        public DialogResult m_RetResult;

        public ActivationClass(Form ProdAct, string AppName, string progfileloc)
        {
            this.m_ProdAct = ProdAct;
            this.m_AppName = AppName;
            this.m_progfileloc = progfileloc;
        }

        /// <summary>
        /// The vendor's check: the licence service says whether the key was sold to this e-mail.
        /// </summary>
        public bool IsValidLic(string sLicense, string sEmail)
        {
            return LicenceServer.IsValidLicense(this.m_AppName, sLicense, sEmail);
        }

        public void SetRetAction(bool bRetAction, DialogResult RetResult)
        {
            this.m_bRetAction = bRetAction;
            this.m_RetResult = RetResult;
        }
    }
}
