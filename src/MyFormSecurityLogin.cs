/*
 * Builds a password dialog in code and decides, when it closes, whether the program goes on. OK
 * compares the typed text with MyyObjects.Login.Text. A match sets LoginAccepted and closes the
 * form; a mismatch shows a message, clears the box and leaves the form open. Every other way out
 * (the Cancel button, Escape or the title bar) reaches the FormClosed handler with LoginAccepted
 * still false, so MyxEvents.ForceProgram_Exit runs.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace MyFramework
{
    /// <summary>
    /// Asks for the password held in MyyObjects.Login. Closing the form without the right
    /// password ends the program.
    /// </summary>
    public class MyFormSecurityLogin : Form
    {
        public TextBox PasswordTextBox;
        public Button OkButton;
        public Button ExitButton;
        /// <summary>
        /// Read only by the FormClosed handler, and it turns true only on a matching password.
        /// </summary>
        bool LoginAccepted = false;

        public MyFormSecurityLogin()
        {
            PasswordTextBox = new TextBox();
            PasswordTextBox.Location = new Point(12, 12);
            PasswordTextBox.Size = new Size(236, 20);
            PasswordTextBox.UseSystemPasswordChar = true;

            OkButton = new Button();
            OkButton.Text = "OK";
            OkButton.Location = new Point(92, 44);
            OkButton.Click += OkButton_Click;

            ExitButton = new Button();
            ExitButton.Text = "Cancel";
            ExitButton.Location = new Point(173, 44);
            ExitButton.Click += ExitButton_Click;

            this.Controls.Add(PasswordTextBox);
            this.Controls.Add(OkButton);
            this.Controls.Add(ExitButton);
            // Enter clicks OK and Escape clicks Cancel, so the keyboard takes the same paths as
            // the buttons.
            this.AcceptButton = OkButton;
            this.CancelButton = ExitButton;
            this.ClientSize = new Size(260, 79);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Text = MyzSettings.ProgramName + " Login";
            this.FormClosed += MyFormSecurityLogin_FormClosed;
        }

        private void OkButton_Click(object sender, EventArgs e)
        {
            // String == is an exact, case-sensitive comparison.
            if (PasswordTextBox.Text == MyyObjects.Login.Text)
            {
                LoginAccepted = true;
                this.Close();
            }
            else
            {
                MessageBox.Show("The password is incorrect.");
                PasswordTextBox.Text = "";
            }
        }

        private void ExitButton_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        private void MyFormSecurityLogin_FormClosed(object sender, FormClosedEventArgs e)
        {
            if (!LoginAccepted)
                MyxEvents.ForceProgram_Exit();
        }
    }
}
