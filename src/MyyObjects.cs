/*
 * Exposes program-wide date and flag objects, each bound to a named entry of the program settings
 * file. InitializeObjects opens an update on that file, and Initialize then builds every object.
 * SetValues stamps today's date and applies the default or error-restart values, clearing each
 * trigger flag it acts on. The update on the file is ended afterwards.
 */
namespace MyFramework
{
    class MyyObjects
    {
        public static MyzFileObjects.Date InstallDate;
        public static MyzFileObjects.Date TodaysDate;
        public static MyzFileObjects.Date LastActivationDate;
        public static MyzFileObjects.Date DateModified;

        public static MyzFileObjects.Bool TrialPeriod;
        public static MyzFileObjects.Bool ActivationPeriod;
        public static MyzFileObjects.Bool ActivationRequired;

        public static MyzFileObjects.Bool Eula;
        public static MyzFileObjects.SimpleObject Login;

        public static MyzFileObjects.Bool ShowActivationButton;

        public static int TrialCount = 30;
        public static int ActivationCount = 36500;
        public static int ReminderDays = 7;

        public static void InitializeObjects()
        {
            MyzFiles.ProgramSettings.ThisFile.BeginUpdate();
            Initialize();
            MyzFiles.ProgramSettings.ThisFile.EndUpdate();
        }

        /// <summary>
        /// Must run before SetValues, because SetValues dereferences these static fields and they
        /// stay null until they are assigned here.
        /// </summary>
        public static void Initialize()
        {
            InstallDate = new MyzFileObjects.Date(MyzFiles.ProgramSettings.ThisFile, "InstallDate");
            TodaysDate = new MyzFileObjects.Date(MyzFiles.ProgramSettings.ThisFile, "TodaysDate");
            LastActivationDate = new MyzFileObjects.Date(MyzFiles.ProgramSettings.ThisFile, "LastActivationDate");

            TrialPeriod = new MyzFileObjects.Bool(MyzFiles.ProgramSettings.ThisFile, "TrialPeriod");
            ActivationPeriod = new MyzFileObjects.Bool(MyzFiles.ProgramSettings.ThisFile, "ActivationPeriod");
            ActivationRequired = new MyzFileObjects.Bool(MyzFiles.ProgramSettings.ThisFile, "ActivationRequired");
            DateModified = new MyzFileObjects.Date(MyzFiles.ProgramSettings.ThisFile, "DateModified");

            Eula = new MyzFileObjects.Bool(MyzFiles.ProgramSettings.ThisFile, "Eula");
            Login = new MyzFileObjects.SimpleObject(MyzFiles.ProgramSettings.ThisFile, "Login");

            ShowActivationButton = new MyzFileObjects.Bool(MyzFiles.ProgramSettings.ThisFile, "ShowActivationButton");
            SetValues();
        }

        public static void SetValues()
        {
            // TodaysDate is refreshed from the system date on every call, whatever the flags below
            // hold.
            TodaysDate.Day = MyzSettings.SystemDate.Day;
            TodaysDate.Month = MyzSettings.SystemDate.Month;
            TodaysDate.Year = MyzSettings.SystemDate.Year;

            // On this path InstallDate and LastActivationDate both start at today, the trial and
            // activation periods are on, and activation is not yet required.
            if (MyzFiles.ProgramSettings.SetDefaults.Enabled)
            {
                InstallDate.Day = MyzSettings.SystemDate.Day;
                InstallDate.Month = MyzSettings.SystemDate.Month;
                InstallDate.Year = MyzSettings.SystemDate.Year;

                LastActivationDate.Day = MyzSettings.SystemDate.Day;
                LastActivationDate.Month = MyzSettings.SystemDate.Month;
                LastActivationDate.Year = MyzSettings.SystemDate.Year;

                Eula.Enabled = true;
                TrialPeriod.Enabled = true;
                ActivationPeriod.Enabled = true;
                ActivationRequired.Enabled = false;

                Login.Enabled = false;
                ShowActivationButton.Enabled = false;

                // Clearing the trigger keeps a later call from running this block again and
                // resetting the install date.
                MyzFiles.ProgramSettings.SetDefaults.Enabled = false;
            }

            // Checked after the defaults block, so when both flags are set these values override
            // the defaults; for example, Eula ends false rather than true.
            if (MyzFiles.ProgramSettings.ErrorRestart.Enabled)
            {
                TrialPeriod.Enabled = false;
                // Activation becomes required exactly when the activation period is on; right
                // after defaults, ActivationPeriod is true, so ActivationRequired becomes true.
                ActivationRequired.Enabled = ActivationPeriod.Enabled;
                Eula.Enabled = false;

                // Cleared like SetDefaults, so this adjustment runs once each time the flag is
                // set.
                MyzFiles.ProgramSettings.ErrorRestart.Enabled = false;
            }
        }
    }
}
