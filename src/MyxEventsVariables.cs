/*
 * Holds a shared startup-complete flag, reset to false by InitializeEventsVariables.
 */
namespace MyFramework
{
    class MyxEventsVariables
    {
        public static bool Form1_StartupComplete;

        public static void InitializeEventsVariables()
        {
            Form1_StartupComplete = false;
        }
    }
}
