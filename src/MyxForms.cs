/*
 * Holds the main window, which InitializeForms must create before Application.Run uses it.
 */
namespace MyFramework
{
    class MyxForms
    {
        public static Form1 MainForm;

        public static void InitializeForms()
        {
            MainForm = new Form1();
        }
    }
}
