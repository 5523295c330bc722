using System;
using System.Windows.Forms;
using Melvevio.ProductActivation;

namespace Activation
{
    /// <summary>
    /// A caller's part: shows the licence entry dialog, and the help dialog when asked, following
    /// m_iDlgNextIdx until a dialog is closed or leads elsewhere.
    /// </summary>
    public static class Program
    {
        [STAThread]
        public static void Main()
        {
            Application.EnableVisualStyles();
            ActivationClass ac = new ActivationClass(new Form(), "ServerMask", AppDomain.CurrentDomain.BaseDirectory);
            ac.m_iDlgNextIdx = 2;
            while (true)
            {
                Form dlg;
                if (ac.m_iDlgNextIdx == 2)
                    dlg = new ActFrmB("ServerMask", ac, 1, null);
                else if (ac.m_iDlgNextIdx == 4)
                    dlg = new ActHelp("ServerMask", ac, null);
                else
                    break;
                dlg.ShowDialog();
                if (ac.m_RetResult != DialogResult.OK)
                    break;
            }
            Console.WriteLine("Dialogs ended: next dialog " + ac.m_iDlgNextIdx + ", " + ac.m_RetResult);
        }
    }
}
