/*
 * Turns off whichever period has used up its day count and switches on ActivationRequired in its
 * place. Both checks run before ActivationRequired is read, so a period that runs out today stops
 * the program on this same start. Otherwise, a trial within ReminderDays of its end shows the days
 * left.
 */
using System.Windows.Forms;

namespace MyFramework
{
    /// <summary>
    /// Ends the trial and the activation period when their day counts run out. Once activation
    /// is required the program closes at every start.
    /// </summary>
    class MyyActivation
    {
        public static void InitializeActivation()
        {
            // With Value as a day number, a today of 733895 and an install of 733865 give 30 days
            // used, and a TrialCount of 30 then ends the trial.
            int TrialDaysUsed = MyyObjects.TodaysDate.Value - MyyObjects.InstallDate.Value;
            int ActivationDaysUsed = MyyObjects.TodaysDate.Value - MyyObjects.LastActivationDate.Value;

            if (MyyObjects.TrialPeriod.Enabled & TrialDaysUsed >= MyyObjects.TrialCount)
            {
                MyyObjects.TrialPeriod.Enabled = false;
                MyyObjects.ActivationRequired.Enabled = true;
            }

            if (MyyObjects.ActivationPeriod.Enabled & ActivationDaysUsed >= MyyObjects.ActivationCount)
            {
                MyyObjects.ActivationPeriod.Enabled = false;
                MyyObjects.ActivationRequired.Enabled = true;
            }

            if (MyyObjects.ActivationRequired.Enabled)
            {
                MessageBox.Show("This program must be activated before it can be used.\n\nThank you");
                MyxEvents.ForceProgram_Exit();
            }
            else if (MyyObjects.TrialPeriod.Enabled & MyyObjects.TrialCount - TrialDaysUsed <= MyyObjects.ReminderDays)
            {
                MessageBox.Show("Your trial period ends in " + (MyyObjects.TrialCount - TrialDaysUsed) + " days.");
            }
        }
    }
}
