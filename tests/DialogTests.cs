/*
 * Opens the product activation dialogs on a real ActivationClass and drives them without a user.
 * Reflection helpers reach private controls and call click handlers directly. Each test then
 * checks how the dialog moved the caller's navigation state: the next and previous dialog indices
 * and the stored DialogResult.
 */
using System;
using System.Reflection;
using System.Windows.Forms;
using Melvevio.ProductActivation;
using Xunit;

namespace Tests
{
    public class DialogTests
    {
        /// <summary>
        /// Walks from the runtime type up through each base type, because a private member of a
        /// base class is only returned when asked for on the type that declares it. The first match
        /// wins, so among overloads whichever GetMember lists first is used. With no match it
        /// returns null, and Field or Call then fail with a NullReferenceException.
        /// </summary>
        private static MemberInfo Member(object owner, string name)
        {
            for (Type t = owner.GetType(); t != null; t = t.BaseType)
            {
                MemberInfo[] found = t.GetMember(name, BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly);
                if (found.Length != 0)
                    return found[0];
            }
            return null;
        }

        public static T Field<T>(object owner, string name)
        {
            return (T)((FieldInfo)Member(owner, name)).GetValue(owner);
        }

        public static object Call(object owner, string method, params object[] args)
        {
            return ((MethodInfo)Member(owner, method)).Invoke(owner, args);
        }

        public static void Click(object owner, string handler)
        {
            // Handlers take (sender, EventArgs), so the form itself is passed as the sender.
            Call(owner, handler, owner, EventArgs.Empty);
        }

        private static ActivationClass Caller()
        {
            ActivationClass ac = new ActivationClass(new Form(), "ServerMask", AppDomain.CurrentDomain.BaseDirectory);
            // Starts the next index at 2 so each test can see whether a click changed it.
            ac.m_iDlgNextIdx = 2;
            return ac;
        }

        [Fact]
        public void LicenceEntryRefusesKeysTheServiceRefuses()
        {
            Clipboard.Clear();
            ActivationClass ac = Caller();
            ActFrmB form = new ActFrmB("ServerMask", ac, 1, null);
            form.Show();
            Assert.Equal("ServerMask Product Activation", form.Text);

            Assert.Equal(new System.Drawing.Size(73, 22), Field<PictureBox>(form, "bcontinue").Image.Size);

            form.emailkey.Text = "nobody";
            Assert.False(form.Licensekey.Enabled);
            Assert.False(Field<PictureBox>(form, "bcontinue").Enabled);

            // The address is set with spaces around it, and the field is expected to hold it
            // trimmed, which also enables the key box and Continue.
            form.emailkey.Text = " buyer@example.com ";
            Assert.Equal("buyer@example.com", form.emailkey.Text);
            Assert.True(form.Licensekey.Enabled);
            Assert.True(Field<PictureBox>(form, "bcontinue").Enabled);

            // One key with dashes and one without are both refused; a refused key leaves the next
            // index at 2 and shows the error label.
            foreach (string key in new[] { "ABCDE-FGHIJ-KLMNO-PQ", "ABCDEFGHIJKLMNOPQRS" })
            {
                form.Licensekey.Text = key;
                Assert.True(form.Licensekey.Enabled);
                Click(form, "bcontinue_Click");
                Assert.Equal("Invalid License key entered.", Field<Label>(form, "msglbl").Text);
                Assert.Equal(2, ac.m_iDlgNextIdx);
            }

            // Help records the current dialog (2) as the previous one so that Help's Back can
            // return to it, sets next to 4 and closes with OK.
            Click(form, "ActHelp_Click");
            Assert.Equal(2, ac.m_iDlgPrvIdx);
            Assert.Equal(4, ac.m_iDlgNextIdx);
            Assert.Equal(DialogResult.OK, ac.m_RetResult);
        }

        [Fact]
        public void LicenceEntryBackLeadsToFirstDialog()
        {
            ActivationClass ac = Caller();
            ActFrmB form = new ActFrmB("ServerMask", ac, 0, null);
            form.Show();
            Click(form, "back_Click");
            Assert.Equal(1, ac.m_iDlgNextIdx);
            Assert.Equal(DialogResult.OK, ac.m_RetResult);
        }

        [Fact]
        public void HelpShowsActivationTextAndGoesBack()
        {
            ActivationClass ac = Caller();
            // Sets the indices that the Help click in the first test leaves behind, so Back is
            // expected to restore the next index from the previous one (2).
            ac.m_iDlgPrvIdx = 2;
            ac.m_iDlgNextIdx = 4;
            ActHelp form = new ActHelp("ServerMask", ac, null);
            form.Show();
            Assert.Equal("ServerMask Activation Help", form.welcometext.Text);
            Assert.StartsWith("Activating your product", Field<TextBox>(form, "helptext").Text);

            Click(form, "back_Click");
            Assert.Equal(2, ac.m_iDlgNextIdx);
            Assert.Equal(DialogResult.OK, ac.m_RetResult);
        }
    }
}
