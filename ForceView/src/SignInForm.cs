/*
 * Builds a fixed-size sign-in dialog with two text boxes and OK and Cancel buttons whose captions
 * come from Program.RM. The caller shows it, checks the dialog result and then reads UserName and
 * Password, which return whatever the boxes hold at that moment.
 */
using System.Drawing;
using System.Windows.Forms;

namespace ForceView
{
    /// <summary>Asks for a user name and password.</summary>
    public class SignInForm : Form
    {
        private readonly TextBox _txtUser = new TextBox { Location = new Point(100, 12), Width = 160 };
        /// <summary>
        /// UseSystemPasswordChar only masks what is shown; Password still returns the plain text.
        /// </summary>
        private readonly TextBox _txtPassword = new TextBox { Location = new Point(100, 42), Width = 160, UseSystemPasswordChar = true };

        public SignInForm()
        {
            // A button with a DialogResult closes the modal dialog with that result when clicked,
            // so no click handlers are needed.
            var ok = new Button { Text = Program.RM.GetString("RD_OK"), DialogResult = DialogResult.OK, Location = new Point(104, 78) };
            var cancel = new Button { Text = Program.RM.GetString("CP_Cancel"), DialogResult = DialogResult.Cancel, Location = new Point(185, 78) };
            Controls.AddRange(new Control[]
            {
                new Label { Text = Program.RM.GetString("UM_Username"), Location = new Point(12, 15), AutoSize = true },
                _txtUser,
                new Label { Text = Program.RM.GetString("UM_Password"), Location = new Point(12, 45), AutoSize = true },
                _txtPassword,
                ok,
                cancel,
            });
            Text = "Sign In";
            ClientSize = new Size(272, 112);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = false;
            MinimizeBox = false;
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterParent;
            // Enter then acts as OK and Escape as Cancel.
            AcceptButton = ok;
            CancelButton = cancel;
        }

        public string UserName
        {
            get { return _txtUser.Text; }
        }

        public string Password
        {
            get { return _txtPassword.Text; }
        }
    }
}
