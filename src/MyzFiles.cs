/*
 * Makes a security settings file, a program settings file and up to ten data files agree on one
 * key value at start-up, and rebuilds whichever disagrees. The security file also holds a marker
 * object per file, and each constructor compares its marker with the file on disk to choose a
 * first-run, normal, missing or unmarked path. InitializeSystemFiles must run first and builds
 * SecuritySettings before ProgramSettings, because later constructors read both statics. Error
 * flags in program settings carry a failure across a restart: RebuildDataFiles acts on them by
 * rebuilding the registered data files, showing a message and calling ForceProgram_Exit.
 */
using System;
using System.IO;
using System.Windows.Forms;

namespace MyFramework
{
    public class MyzFiles
    {
        /// <summary>
        /// Built before ProgramSettings. Its KeyFile holds the key the other files are compared
        /// with, and its file holds the marker objects.
        /// </summary>
        static SecuritySettingsFile SecuritySettings;
        public static ProgramSettingsFile ProgramSettings;
        static DataFile TempFile;
        /// <summary>
        /// Registry filled by the DataFile constructor at slot DataFileCount, which is the next
        /// free slot. It has room for ten entries, so an eleventh registration throws
        /// IndexOutOfRangeException.
        /// </summary>
        public static DataFile[] DataFiles=new DataFile[10];
        static int DataFileCount = 0;
        /// <summary>
        /// Shared by CheckKeys and RebuildDataFiles. RebuildDataFiles starts from its current value
        /// without resetting it, so a call made from inside the CheckKeys loop covers only the
        /// entries from the mismatching one onward.
        /// </summary>
        static int DataFileIndex = 0;

        static public void InitializeSystemFiles()
        {
            SecuritySettings=new SecuritySettingsFile();
            ProgramSettings = new ProgramSettingsFile();

            // Reset before TempFile is constructed, so the data file built next registers itself
            // at slot 0.
            DataFileCount = 0;
            TempFile = new DataFile("Security File",MyzSettings.UserSettingsFolder);//For generating keys only
            // Runs after both settings files and the temporary data file exist, since it reads all
            // three kinds of key.
            CheckKeys();
        }

        static void RebuildFile(DataFile ThisDataFile)
        {
                ThisDataFile.ThisFile.DeleteFile();
                SecuritySettings.ThisFile.DeleteObject(ThisDataFile.FileObjectName);
                new DataFile(ThisDataFile.FileName, MyzSettings.UserDataFolder);
                RebuildDataFiles();
        }
        static void RebuildDataFiles()
        {
            // Does nothing unless an error flag is set. Otherwise it rebuilds each registered file
            // from DataFileIndex up to DataFileCount, clears DataFile_Error, shows the message and
            // calls ForceProgram_Exit; SettingsFile_Error is left set.
            if(ProgramSettings.DataFile_Error.Enabled | ProgramSettings.SettingsFile_Error.Enabled)
            {
                while(DataFileIndex!= DataFileCount)
                {
                    DataFiles[DataFileIndex].RebuildFile();
                    DataFileIndex++;
                }
                ProgramSettings.DataFile_Error.Enabled = false;
                MessageBox.Show("Your Data files have been replaced. Please restart the application.\n\nThank you");
                MyxEvents.ForceProgram_Exit();
            }
        }
        /// <summary>
        /// Acts only when the program settings key is enabled. With no data files registered, the
        /// program and security keys must match. Otherwise all data file keys must equal each
        /// other, and the first of them is then compared with both settings keys.
        /// </summary>
        static void CheckKeys()
        {
            // Both keys are read once here, so the later tests compare against these copies.
            int PKey=ProgramSettings.KeyFile.KeyValue;
            int SKey = SecuritySettings.KeyFile.KeyValue;
            if (ProgramSettings.KeyFile.KeyEnabled)
            {
                if (DataFileCount == 0)//No data files had been created yet
                {
                    if (PKey != SKey)//Check if match
                    {
                        MyySecurity.MyzFilesError_Restart(ProgramSettings);
                        ProgramSettings.RebuildFile_BeforeErrorRestart();
                        ProgramSettings.SettingsFile_Error.Enabled = true;
                        MyxEvents.ForceProgram_Exit();
                    }
                }
                else//PKey must equal all the keys, including SKey
                {
                    DataFileIndex = 0;
                    // Compares each neighbouring pair, so if every pair is equal then all keys are
                    // equal. With one registered file the loop does not run.
                    while(DataFileIndex != DataFileCount-1)
                    {
                        if(DataFiles[DataFileIndex].KeyFile.KeyValue != DataFiles[DataFileIndex+1].KeyFile.KeyValue)
                        {
                            MyySecurity.MyzFilesError_Restart(DataFiles[DataFileIndex]);
                            ProgramSettings.DataFile_Error.Enabled = true;
                            ProgramSettings.DataFile_Restart.Enabled = true;
                            RebuildDataFiles();
                            MyxEvents.ForceProgram_Exit();
                        }
                        DataFileIndex++;
                    }
                    // Using data key D, security key S and program key P: when D = S and P ≠ S,
                    // program settings is blamed and rebuilt with both error flags set. When D ≠ S
                    // and P = S, the data files are blamed. When all three differ, none of these
                    // tests matches.
                    if (DataFiles[0].KeyFile.KeyValue == SKey & PKey != SKey)
                    {
                        MyySecurity.MyzFilesError_Restart(ProgramSettings);
                        ProgramSettings.RebuildFile_BeforeErrorRestart();
                        ProgramSettings.DataFile_Error.Enabled = true;
                        ProgramSettings.SettingsFile_Error.Enabled = true;
                        ProgramSettings.DataFile_Restart.Enabled = true;
                        RebuildDataFiles();
                        MyxEvents.ForceProgram_Exit();
                    }
                    if (DataFiles[0].KeyFile.KeyValue != SKey & PKey == SKey)
                    {
                        MyySecurity.MyzFilesError_Restart(DataFiles[0]);
                        ProgramSettings.DataFile_Error.Enabled = true;
                        ProgramSettings.DataFile_Restart.Enabled = true;
                        RebuildDataFiles();
                        MyxEvents.ForceProgram_Exit();
                    }
                    // When D = P and S differs, the data files and program settings agree, so the
                    // security key takes P. For example, P = D = 700000 and S = 650000 sets S to
                    // 700000.
                    if(DataFiles[0].KeyFile.KeyValue == PKey & PKey != SKey)
                        SecuritySettings.KeyFile.KeyValue=PKey;
                }
            }
        }
        /// <summary>
        /// Chooses how to open the security file from whether it and the program settings file
        /// exist. If neither exists, it is a first run with a fresh key. If only program settings
        /// exists, the security file was lost, so it is recreated and takes the key from program
        /// settings. If it exists, it is loaded as is. Any exception rebuilds it with a new random
        /// key.
        /// </summary>
        private class SecuritySettingsFile
        {
            /// <summary>
            /// One Random per instance, used only to draw the first-start key.
            /// </summary>
            Random RandomGenerator=new Random();
            public MyzFileAccess ThisFile; 
            public MyzFileObjects.KeyFileObject KeyFile;
            public string FileObjectName;
            public string FilePath;
            public string FileName;
            public DirectoryInfo FileFolder;
            string KeyFileName = "KeyFile";
            public SecuritySettingsFile()
            {
                FileName = "Security Settings";
                FileFolder = MyzSettings.UserSettingsProtectionFolder;
                FileObjectName = MyzSettings.ProgramName + "_" + FileName;
                FilePath = FileFolder + "\\" + FileName + ".txt";
                try
                {
                    // The program settings path is tested too, because its presence tells a lost
                    // security file apart from a first run.
                    if (!File.Exists(FilePath) & !File.Exists(MyzSettings.ProgramSettingsFilePath))//First time program run - No error has occured
                    {
                        ThisFile = new MyzFileAccess(FileName, MyzSettings.UserSettingsProtectionFolder);
                        ThisFile.CreateFile();
                        InitializeObjects_FirstStart();
                        
                     
                    }
                    else if (!File.Exists(FilePath) & File.Exists(MyzSettings.ProgramSettingsFilePath))//Error has occured - program has been restarted
                    {
                        // The program settings file is opened only to read back the key after the
                        // security file is recreated.
                        MyzFileAccess ProgramSettingsFile = new MyzFileAccess(MyzSettings.ProgramSettingsFileName, MyzSettings.UserSettingsFolder);
                        ThisFile = new MyzFileAccess(FileName, MyzSettings.UserSettingsProtectionFolder);
                        ThisFile.CreateFile();
                        InitializeObjects_FirstStart();
                        SetObjects_BeforeErrorRestart(ProgramSettingsFile);
                        
                        
                    }
                    else if (File.Exists(FilePath)  & !File.Exists(MyzSettings.ProgramSettingsFilePath))//Normal start up - no errors have occured
                    {
                        ThisFile = new MyzFileAccess(FileName, MyzSettings.UserSettingsProtectionFolder);
                        InitializeObjects_NormalStart();
                        
                    }
                    else//Someone's been monkeying with the files
                    {
                        ThisFile = new MyzFileAccess(FileName, MyzSettings.UserSettingsProtectionFolder);
                        InitializeObjects_NormalStart();
                    }
                }
                catch
                {
                    ThisFile = new MyzFileAccess(FileName, MyzSettings.UserSettingsProtectionFolder);
                    RebuildFile();
                }
            }
            void InitializeObjects_NormalStart()
            {
                KeyFile = new MyzFileObjects.KeyFileObject(ThisFile, KeyFileName);
            }
            void InitializeObjects_FirstStart()
            {
                // Random.Next excludes its upper bound, so a new key is a six-digit number from
                // 100000 to 999998.
                KeyFile = new MyzFileObjects.KeyFileObject(ThisFile, KeyFileName, RandomGenerator.Next(100000, 999999), true,true);
            }
            void SetObjects_BeforeErrorRestart(MyzFileAccess ProgramSettingsFile)
            {
                
                // Item values are read as text, and only the exact string "True" enables the key.
                if (ProgramSettingsFile.ReadObjectItemValue(KeyFile.ObjectName, "KeyEnabled") == "True")
                {
                    KeyFile.KeyEnabled = true;
                }
                else
                {
                    KeyFile.KeyEnabled = false;
                }
                // Convert.ToInt32 throws on non-numeric text, and the constructor's catch then
                // rebuilds the file with a fresh key.
                KeyFile.KeyValue = Convert.ToInt32(ProgramSettingsFile.ReadObjectItemValue(KeyFile.ObjectName, "KeyValue"));
                
            }
            void SetObjects_AfterErrorRestart()
            {

            }
            
            void FileSecurity_CheckKey()
            {
            }
            /// <summary>
            /// Clears the file and starts it as on a first run, which draws a new random key that
            /// no longer matches the other files.
            /// </summary>
            public void RebuildFile()
            {
                ThisFile.DeleteFile();
                ThisFile.CreateFile();
                InitializeObjects_FirstStart();
                InitializeObjects_FirstStart();
            }
        }
        /// <summary>
        /// Holds the program's key copy and the flags that survive a restart. The constructor
        /// compares the file on disk with its marker in the security file. A marked but missing
        /// file is recreated and flagged. A marked file is loaded, and if a rebuild left
        /// SettingsFile_Error set, the restart is reported and the flag cleared. A missing unmarked
        /// file is a first run. An existing unmarked file is loaded, marked, and its key copied
        /// into the security file.
        /// </summary>
        public class ProgramSettingsFile
        {
            public MyzFileAccess ThisFile;
            public string FileObjectName;
            public string FilePath;
            public string FileName;
            public Boolean FileMarker;
            public DirectoryInfo FileFolder;
            
            #region Objects Declarations
            public MyzFileObjects.KeyFileObject KeyFile;
            public MyzFileObjects.Bool SettingsFile_Error;
            public MyzFileObjects.Bool DataFile_Error;
            public MyzFileObjects.Bool DataFile_Restart;
            public MyzFileObjects.Bool SetDefaults;
            public MyzFileObjects.Bool ErrorRestart;
            #endregion
            public ProgramSettingsFile()
            {
                FileName = MyzSettings.ProgramSettingsFileName;
                FileFolder = MyzSettings.UserSettingsFolder;
                FileObjectName = MyzSettings.ProgramName+"_"+FileName;
                // Reading the marker needs SecuritySettings to be built already.
                FileMarker = MyzFiles.SecuritySettings.ThisFile.ObjectExists(FileObjectName);
                FilePath = FileFolder + "\\" + FileName + ".txt";
                if(!File.Exists(FilePath)&FileMarker)//File has been marked for existing but it has been deleted
                {
                    ThisFile = new MyzFileAccess(FileName, MyzSettings.UserSettingsFolder);
                    FileMissingEvent();
                }
                else if (File.Exists(FilePath) & FileMarker)
                {
                    ThisFile = new MyzFileAccess(FileName, MyzSettings.UserSettingsFolder);
                    try
                    {
                        // BeginUpdate and EndUpdate are paired and nest around the pair inside
                        // InitializeObjects. An exception between them leaves UpdateCount raised,
                        // which the rebuild resets.
                        ThisFile.BeginUpdate();
                        InitializeObjects(ThisFile);
                        ThisFile.EndUpdate();
                        // The flag is set here when a rebuild in a previous run left it so.
                        // SetObjects_AfterErrorRestart clears it and sets ErrorRestart, so the
                        // restart is reported once.
                        if (SettingsFile_Error.Enabled)
                        {
                            MyxEvents.SettingsFileAccessError_Restart();
                            SetObjects_AfterErrorRestart();
                        }
                    }
                    catch
                    {
                        FileErrorEvent();
                    }
                }
                else if (!File.Exists(FilePath) & !FileMarker)
                {
                    ThisFile = new MyzFileAccess(FileName, MyzSettings.UserSettingsFolder);
                    ThisFile.CreateFile();
                    ThisFile.BeginUpdate();
                    InitializeObjects(ThisFile);
                    // Defaults are written after InitializeObjects has created the objects they
                    // set, and the marker is written last.
                    InitializeObjects_FirstStart(ThisFile);
                    ThisFile.EndUpdate();
                    // Later starts use this marker to tell a deleted file apart from a first run.
                    SecuritySettings.ThisFile.CreateObject(FileObjectName);
                }
                else//File exists but FileMarker==false
                {
                    ThisFile = new MyzFileAccess(FileName, MyzSettings.UserSettingsFolder);
                    try
                    {
                        ThisFile.BeginUpdate();
                        InitializeObjects(ThisFile);
                        ThisFile.EndUpdate();
                        SecuritySettings.ThisFile.CreateObject(FileObjectName);
                        // Without a marker, the file's key is taken as correct: the security key
                        // is overwritten with it so the two match.
                        SecuritySettings.KeyFile.KeyValue = KeyFile.KeyValue;
                    }
                    catch
                    {
                        FileErrorEvent();
                    }
                }
            }
            void InitializeObjects(MyzFileAccess ThisFile)
            {
                ThisFile.BeginUpdate();
                KeyFile = new MyzFileObjects.KeyFileObject(ThisFile, "KeyFile");
                SettingsFile_Error = new MyzFileObjects.Bool(ThisFile, "SettingsFile_Error");
                DataFile_Error = new MyzFileObjects.Bool(ThisFile, "DataFile_Error");
                DataFile_Restart = new MyzFileObjects.Bool(ThisFile, "DataFile_Restart");
                SetDefaults=new MyzFileObjects.Bool(ThisFile,"SetDefaults");
                ErrorRestart=new MyzFileObjects.Bool(ThisFile,"ErrorRestart");
                ThisFile.EndUpdate();
            }
            void InitializeObjects_FirstStart(MyzFileAccess ThisFile)
            {
                ThisFile.BeginUpdate();

                // Copying the security key means both settings files start with the same key,
                // which is the match CheckKeys tests for. SetDefaults is set true only here.
                KeyFile.KeyValue = MyzFiles.SecuritySettings.KeyFile.KeyValue;
                KeyFile.KeyEnabled = true;
                DataFile_Error.Enabled = false;
                DataFile_Restart.Enabled = false;
                SettingsFile_Error.Enabled = false;
                ErrorRestart.Enabled = false;
                SetDefaults.Enabled = true;
                ThisFile.EndUpdate();
            }
            void SetObjects_BeforeErrorRestart()
            {
                    SettingsFile_Error.Enabled=true;
            }
            void SetObjects_AfterErrorRestart()
            {
                SettingsFile_Error.Enabled = false;
                ErrorRestart.Enabled = true;
                
            }

            void FileErrorEvent()
            {
                MyySecurity.MyzFilesError_Restart(this);
                RebuildFile_BeforeErrorRestart();
                // Order matters here. The rebuild clears SettingsFile_Error through
                // InitializeObjects_FirstStart, and this call sets it again, so the next start
                // takes the marked-and-present path and reports the restart.
                SetObjects_BeforeErrorRestart();
                MessageBox.Show("Your Program Settings file has been replaced. Please restart the application.\n\nThank you");
            }
            /// <summary>
            /// Same as FileErrorEvent apart from the MyySecurity call made first.
            /// </summary>
            void FileMissingEvent()
            {
                MyySecurity.MyzFilesMissingError_Restart(this);
                RebuildFile_BeforeErrorRestart();
                SetObjects_BeforeErrorRestart();
                MessageBox.Show("Your Program Settings file has been replaced. Please restart the application.\n\nThank you");
            }
            /// <summary>
            /// Also called from CheckKeys when the program key disagrees. It gives the file fresh
            /// defaults carrying the security key.
            /// </summary>
            public void RebuildFile_BeforeErrorRestart()
            {
                // A read that failed part way leaves updates open; closing them lets the rebuild
                // write the file.
                ThisFile.UpdateCount = 0;
                ThisFile.DeleteFile();
                ThisFile.CreateFile();
                InitializeObjects(ThisFile);
                InitializeObjects_FirstStart(ThisFile);
            }
        }
        /// <summary>
        /// A data file identified by name and folder. If program settings carry either error flag,
        /// its constructor rebuilds it outright. Otherwise it picks a path by file and marker as
        /// the settings files do, compares a loaded key with the security key, and registers itself
        /// in DataFiles. It ends with RebuildDataFiles, so a rebuild that set a flag leads to the
        /// registered files being rebuilt, the message, and ForceProgram_Exit.
        /// </summary>
        public class DataFile
        {
            public MyzFileAccess ThisFile;
            public string FileObjectName;
            public string FilePath;
            public string FileName;
            public bool FileMarker;
            public DirectoryInfo FileFolder;
            public MyzFileObjects.KeyFileObject KeyFile;
            public DataFile(string Name,DirectoryInfo Folder)
            {
                FileName = Name;
                FileFolder = Folder;
                FileObjectName = MyzSettings.ProgramName + "_" + FileName;
                FileMarker = MyzFiles.SecuritySettings.ThisFile.ObjectExists(FileObjectName);
                FilePath = FileFolder + "\\" + FileName + ".txt";
                // While a settings or data error is pending, existing content is not read: the
                // file is rebuilt and both data flags are set again.
                if (MyzFiles.ProgramSettings.SettingsFile_Error.Enabled | MyzFiles.ProgramSettings.DataFile_Error.Enabled)//Program settings file OR Data file error - it's a fresh file with no Marker - start as new file
                {

                    ThisFile = new MyzFileAccess(FileName, FileFolder);
                    RebuildFile();
                    MyzFiles.ProgramSettings.DataFile_Error.Enabled = true;
                    MyzFiles.ProgramSettings.DataFile_Restart.Enabled = true;
                    // Registration stores the instance at DataFileCount and then increments it;
                    // the same two steps repeat in the other paths.
                    MyzFiles.DataFiles[MyzFiles.DataFileCount] = this;
                    MyzFiles.DataFileCount++;
                }
                else if (!File.Exists(FilePath) & FileMarker)//File has been marked for existing but it has been deleted
                {
                    ThisFile = new MyzFileAccess(FileName, FileFolder);
                    MyySecurity.MyzFilesError_Restart(this);
                    RebuildFile();
                    MyzFiles.ProgramSettings.DataFile_Error.Enabled = true;
                    MyzFiles.ProgramSettings.DataFile_Restart.Enabled = true;
                    MyzFiles.DataFiles[MyzFiles.DataFileCount] = this;
                    MyzFiles.DataFileCount++;
                }
                else if (File.Exists(FilePath) & FileMarker)
                {
                    ThisFile = new MyzFileAccess(FileName, FileFolder);
                    try
                    {
                        InitializeObjects();
                        // Registered before the key checks, so a file rebuilt below stays in the
                        // registry.
                        MyzFiles.DataFiles[MyzFiles.DataFileCount] = this;
                        MyzFiles.DataFileCount++;
                        // A DataFile_Restart left set by an earlier run's rebuild is reported here
                        // once and then cleared.
                        if (MyzFiles.ProgramSettings.DataFile_Restart.Enabled)//After an error and a program restart - DAtaFile ERROR
                        {
                            MyxEvents.DataFileAccessError_Restart();
                            MyzFiles.ProgramSettings.DataFile_Restart.Enabled = false;
                        }
                        // A key of 0 is taken as not yet set, so the file adopts the program key
                        // and its enabled state instead of being rebuilt.
                        if (KeyFile.KeyValue == 0)
                        {
                            KeyFile.KeyValue = MyzFiles.ProgramSettings.KeyFile.KeyValue;
                            KeyFile.KeyEnabled = MyzFiles.ProgramSettings.KeyFile.KeyEnabled;
                        }
                        else if (KeyFile.KeyEnabled && KeyFile.KeyValue != MyzFiles.SecuritySettings.KeyFile.KeyValue)//If not enabled - move one, the WHILE method should pick it up
                        {
                            // An enabled key that differs from the security key causes a rebuild
                            // and sets the flags, so the closing RebuildDataFiles acts. Disabled
                            // keys are left for CheckKeys to compare.
                            MyySecurity.MyzFilesError_Restart(this);
                            RebuildFile();
                            MyzFiles.ProgramSettings.DataFile_Error.Enabled = true;
                            MyzFiles.ProgramSettings.DataFile_Restart.Enabled = true;
                        }
                    }
                    catch
                    {
                        MyySecurity.MyzFilesError_Restart(this);
                        RebuildFile();
                        MyzFiles.ProgramSettings.DataFile_Error.Enabled = true;
                        MyzFiles.ProgramSettings.DataFile_Restart.Enabled = true;
                    }
                }
                else if (!File.Exists(FilePath) & !FileMarker)
                {
                    ThisFile = new MyzFileAccess(FileName, FileFolder);
                    ThisFile.CreateFile();
                    // The marker is written as soon as the file is created, before its key is
                    // copied from the security key.
                    SecuritySettings.ThisFile.CreateObject(FileObjectName);
                    InitializeObjects();
                    InitializeObjects_FirstStart();
                    MyzFiles.DataFiles[MyzFiles.DataFileCount] = this;
                    MyzFiles.DataFileCount++;
                }
                else//File exists but FileMarker==false
                {
                    ThisFile = new MyzFileAccess(FileName, FileFolder);
                    // The marker is written before loading, so the next start treats the file as
                    // marked even if loading fails and the file is rebuilt.
                    MyzFiles.SecuritySettings.ThisFile.CreateObject(FileObjectName);
                    try
                    {
                        InitializeObjects();
                    }
                    catch
                    {
                        MyySecurity.MyzFilesError_Restart(this);
                        RebuildFile();
                        MyzFiles.ProgramSettings.DataFile_Error.Enabled = true;
                        MyzFiles.ProgramSettings.DataFile_Restart.Enabled = true;
                    }
                    MyzFiles.DataFiles[MyzFiles.DataFileCount] = this;
                    MyzFiles.DataFileCount++;
                }
                // With both flags clear this does nothing, and construction simply returns.
                MyzFiles.RebuildDataFiles();
            }
            void InitializeObjects()
            {
                KeyFile = new MyzFileObjects.KeyFileObject(ThisFile, "KeyFile");
            }
            void InitializeObjects_FirstStart()
            {
                KeyFile.KeyValue = MyzFiles.SecuritySettings.KeyFile.KeyValue;
                KeyFile.KeyEnabled = true;
            }
            public void RebuildFile()
            {
                // UpdateCount is reset for the same reason as in RebuildFile_BeforeErrorRestart.
                // The file then gets the security key, enabled.
                ThisFile.UpdateCount = 0;
                ThisFile.DeleteFile();
                ThisFile.CreateFile();
                InitializeObjects();
                InitializeObjects_FirstStart();
            }
        }
    }
}
