namespace MyFramework
{
    class MyyInitializeProgram
    {
        /// <summary>
        /// Each step depends on the ones before it: files need settings, objects need the loaded
        /// files, and events need the forms they attach to.
        /// </summary>
        public static void Start()
        {
            // initializes the settings for the program
            MyzSettings.InitializeSettings();

            // initializes and loads the system files
            MyzFiles.InitializeSystemFiles();

            // initializes program objects for use in the program
            MyyObjects.InitializeObjects();

            // check to see if the program must be activated
            MyyActivation.InitializeActivation();

            // initializes the system login to the program
            MyySecurity.InitializeSecurityLogin();

            // this initializes all forms used in the program
            MyxForms.InitializeForms();

            // initializes the events for the variables used to control events
            MyxEventsVariables.InitializeEventsVariables();

            // initializes the events for each form and all its controls being used
            MyxEvents.InitializeFormEvents();
        }
    }
}
