using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;

namespace MyFramework.Tests
{
    /// <summary>
    /// A temporary home folder for the program, started in a child process with mono.
    /// </summary>
    class Home
    {
        public string Folder = Path.Combine(Path.GetTempPath(), "MyFrameworkTests", Guid.NewGuid().ToString("N"));

        public string ProgramFolder
        {
            get { return Path.Combine(Folder, ".config", "MyFramework"); }
        }

        public DirectoryInfo Settings
        {
            get { return new DirectoryInfo(Path.Combine(ProgramFolder, "Settings")); }
        }

        public DirectoryInfo Protection
        {
            get { return new DirectoryInfo(Path.Combine(ProgramFolder, "Protection")); }
        }

        public MyzFileAccess ProgramSettings
        {
            get { return new MyzFileAccess("Program Settings", Settings); }
        }

        /// <summary>
        /// Runs the program once, answering the login with Passwords, and returns the dialogs it
        /// showed in order, then "Exit" and the exit code.
        /// </summary>
        public List<string> Start(params string[] Passwords)
        {
            Directory.CreateDirectory(Folder);
            string Arguments = "\"" + new Uri(typeof(ChildProgram).Assembly.CodeBase).LocalPath + "\"";
            foreach (string Password in Passwords)
                Arguments += " \"" + Password + "\"";
            var Info = new ProcessStartInfo("mono", Arguments);
            Info.UseShellExecute = false;
            Info.RedirectStandardOutput = true;
            Info.EnvironmentVariables["HOME"] = Folder;
            Info.EnvironmentVariables["MONO_IOMAP"] = "all";
            Info.EnvironmentVariables.Remove("XDG_CONFIG_HOME");
            using (Process Child = Process.Start(Info))
            {
                var Output = Child.StandardOutput.ReadToEndAsync();
                if (!Child.WaitForExit(60000))
                    Child.Kill();
                var Lines = new List<string>(Output.Result.Split(new[] { '\n' }, StringSplitOptions.RemoveEmptyEntries));
                Lines.Add("Exit " + Child.ExitCode);
                return Lines;
            }
        }

        /// <summary>
        /// The key held by one of the program's files.
        /// </summary>
        public static int Key(MyzFileAccess ThisFile)
        {
            return new MyzFileObjects.KeyFileObject(ThisFile, "KeyFile").KeyValue;
        }
    }
}
