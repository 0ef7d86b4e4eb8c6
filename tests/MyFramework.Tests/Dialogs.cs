using System;
using System.Collections.Generic;
using System.Reflection;
using System.Windows.Forms;
using Xunit;

// The program keeps its state in static fields, so the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace MyFramework.Tests
{
    /// <summary>
    /// Answers the dialogs the program opens as a user would and records what each one said. A
    /// Windows Forms timer keeps ticking inside every dialog's own message loop.
    /// </summary>
    class Dialogs : IDisposable
    {
        public List<string> Shown = new List<string>();
        public bool Print = false;
        Queue<string> Passwords;
        Timer ThisTimer = new Timer();
        bool LoginBusy = false;

        public Dialogs(params string[] Passwords)
        {
            this.Passwords = new Queue<string>(Passwords);
            ThisTimer.Interval = 100;
            ThisTimer.Tick += Answer;
            ThisTimer.Start();
        }

        void Record(string Text)
        {
            Shown.Add(Text);
            if (Print)
                Console.WriteLine(Text.Replace("\n", " "));
        }

        void Answer(object sender, EventArgs e)
        {
            if (Application.OpenForms.Count == 0)
                return;
            Form ThisForm = Application.OpenForms[Application.OpenForms.Count - 1];
            if (!ThisForm.Visible)
                return;

            var Login = ThisForm as MyFormSecurityLogin;
            var Warning = ThisForm as MyFormSecurityWarning;
            if (Login != null)
            {
                if (LoginBusy)
                    return;
                LoginBusy = true;
                Record("Login");
                Button Choice = Login.ExitButton;
                if (Passwords.Count > 0)
                {
                    Login.PasswordTextBox.Text = Passwords.Dequeue();
                    Choice = Login.OkButton;
                }
                // Posted, so that a message box opened by the click runs its loop outside this tick.
                Login.BeginInvoke((Action)(() => { Choice.PerformClick(); LoginBusy = false; }));
            }
            else if (Warning != null)
            {
                Record("Warning: " + Warning.WarningLabel.Text);
                Warning.OkButton.PerformClick();
            }
            else if (ThisForm is Form1)
            {
                Record("Main window: " + ThisForm.Text);
                ThisForm.Close();
            }
            else
            {
                FieldInfo MessageText = ThisForm.GetType().GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance);
                Record(MessageText == null ? ThisForm.Text : (string)MessageText.GetValue(ThisForm));
                ThisForm.Close();
            }
        }

        public void Dispose()
        {
            ThisTimer.Dispose();
        }
    }

    /// <summary>
    /// Started by the tests as a child process: starts the program as Program.Main does, with
    /// its dialogs answered and printed, one line each.
    /// </summary>
    static class ChildProgram
    {
        [STAThread]
        static void Main(string[] Passwords)
        {
            Application.EnableVisualStyles();
            var Answers = new Dialogs(Passwords);
            Answers.Print = true;
            MyyInitializeProgram.Start();
            Application.Run(MyxForms.MainForm);
        }
    }
}
