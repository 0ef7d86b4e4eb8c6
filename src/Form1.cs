using System.Windows.Forms;

namespace MyFramework
{
    /// <summary>
    /// The program's main window. Closing it ends the program through the handler that
    /// MyxEvents.InitializeFormEvents attaches.
    /// </summary>
    public class Form1 : Form
    {
        public Form1()
        {
            this.Text = MyzSettings.ProgramName;
        }
    }
}
