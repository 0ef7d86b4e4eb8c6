/*
 * Builds a fixed-size dialog with one message and an OK button that returns DialogResult.OK. The
 * three constructors differ only in the message they hand to InitializeComponent, and that message
 * names the file when one is given.
 */
using System.Drawing;
using System.Windows.Forms;

namespace MyFramework
{
    /// <summary>
    /// Tells the user that a protected file was found missing or changed and will be replaced.
    /// </summary>
    public class MyFormSecurityWarning : Form
    {
        public Label WarningLabel;
        public Button OkButton;

        public MyFormSecurityWarning()
        {
            InitializeComponent("A program file was changed and will be replaced.");
        }

        public MyFormSecurityWarning(MyzFiles.ProgramSettingsFile ThisFile)
        {
            InitializeComponent("The file \"" + ThisFile.FileName + "\" was found missing or changed and will be replaced.");
        }

        public MyFormSecurityWarning(MyzFiles.DataFile ThisFile)
        {
            InitializeComponent("The file \"" + ThisFile.FileName + "\" was found missing or changed and will be replaced.");
        }

        /// <summary>
        /// Lays out the controls around whichever message the calling constructor chose.
        /// </summary>
        private void InitializeComponent(string Message)
        {
            WarningLabel = new Label();
            WarningLabel.Text = Message;
            WarningLabel.Location = new Point(12, 12);
            WarningLabel.Size = new Size(320, 40);

            OkButton = new Button();
            OkButton.Text = "OK";
            OkButton.DialogResult = DialogResult.OK;
            OkButton.Location = new Point(257, 60);

            this.Controls.Add(WarningLabel);
            this.Controls.Add(OkButton);
            this.AcceptButton = OkButton;
            this.ClientSize = new Size(344, 95);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Text = MyzSettings.ProgramName + " Security Warning";
        }
    }
}
