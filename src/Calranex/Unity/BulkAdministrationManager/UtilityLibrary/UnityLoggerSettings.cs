/*
 * Holds process-wide logging settings in static fields. MonitorDiag registers a named TraceSwitch
 * and makes the first one registered the application default. On the first call it also starts a
 * background thread that, every 3 seconds, sets each registered switch's level from its Flags
 * value under the Diagnostic Grid registry key. About every 33 seconds that thread asks WMI for
 * free space on the output path's drive and sets the flag UnityLogger checks before writing.
 * Log-file settings are read from the registry once, on first property access or LoadSettings
 * call, with defaults for missing values.
 */
using System;
using System.Diagnostics;
using System.IO;
using Microsoft.Win32;
using System.Collections;
using System.Threading;
using System.Management;

namespace Calranex.Unity.BulkAdministrationManager.UtilityLibrary
{
    public class UnityLoggerSettings
    {
        // Default trace switch in the application. This is returned if calling process
        // does not have a trace switch defined in the Diagnostic Grid
        public static TraceSwitch applicationTraceSwitch;

        /// <summary>
        /// Start method of this class. Registers a trace switch to be updated from the
        /// Diagnostic Grid and determines default trace switch.
        /// </summary>
        /// <param name="diagName">Name of the trace switch.</param>
        /// <param name="traceSwitch">Actual TraceSwitch object for the trace switch.</param>
        public static void MonitorDiag(string diagName, ref TraceSwitch traceSwitch)
        {
            // Stores the switch object itself, so level changes made by the monitor thread show up
            // in the caller's switch; registering the same name twice makes SortedList.Add throw
            // ArgumentException. The lock keeps the monitor thread from walking the list meanwhile.
            lock (diagsToMonitor)
                diagsToMonitor.Add(diagName, traceSwitch);

            // Only the first registered switch becomes the default that ExceptionPublisher and
            // UtilityMethods copy; later registrations leave it alone.
            if (applicationTraceSwitch == null)
                applicationTraceSwitch = traceSwitch;

            if (diagMonitorThread == null)
                StartMonitor();
        }

        public static void StopMonitoring()
        {
            // The thread checks this flag once per pass, so it ends only after finishing its
            // current sleep and any disk check.
            stopMonitoring = true;
        }

        // minimum trace level desired by any component
        static TraceLevel minimumTraceLevel = TraceLevel.Error;

        // monitoring flags
        private static bool stopMonitoring = false;
        private static bool settingsLoaded = false; 

        // registry information
        private static string logMgrRegPath = @"SOFTWARE\Calranex Systems\Calranex Unity\AvLogMgr";
        private static string diagGridRegPath = @"SOFTWARE\Calranex Systems\Calranex Unity\AvLogMgr\Diagnostic Grid";
        /// <summary>
        /// Built from the current process name when the class is initialized, so each executable
        /// gets its own subkey for its current and previous log file names.
        /// </summary>
        private static string logMgrProcessRegPath = @"SOFTWARE\Calranex Systems\Calranex Unity\AvLogMgr\Process\" + System.Diagnostics.Process.GetCurrentProcess().ProcessName;
        private static int maxDiagnosticMegabytesSaved;
        private static string outputPath;
        /// <summary>
        /// In bytes, compared with the WMI FreeSpace value, which is also in bytes; the default
        /// 104857600 is 100 MB.
        /// </summary>
        private static int diskFreeThreshold;
        private static int minStatementsPerDiagnosticFile;
        private static int maxStatementsPerDiagnosticFile;

        // Used to house the trace switch object and name of switch.
        private static SortedList diagsToMonitor = new SortedList();

        private static Thread diagMonitorThread;
        /// <summary>
        /// Written only by the monitor thread and read by UnityLogger through DiskThresholdReached;
        /// stays false until the first disk check.
        /// </summary>
        private static bool diskFull = false;

        #region Static Methods

        /// <summary>
        /// Starts the monitor thread that reads trace switch settings
        /// from the Diagnostic Grid.
        /// </summary>
        private static void StartMonitor()
        {
            ThreadStart myThreadStart = new ThreadStart(DiagMonitorThreadProc);
            diagMonitorThread = new Thread(myThreadStart);
            diagMonitorThread.Name = "Diagnostic Monitor";
            diagMonitorThread.IsBackground = true;
            diagMonitorThread.Start();
        }

        /// <summary>
        /// The thread procedure.
        /// </summary>
        private static void DiagMonitorThreadProc()
        {
            int savedCheckForDiskFullTime = 0;

            while (!stopMonitoring)
            {
                // loop through all our registered diagnostics, while MonitorDiag cannot add to them
                lock (diagsToMonitor)
                foreach (string diagName in diagsToMonitor.Keys)
                {
                    // open our registry key for the Diagnostic Grid and the diagnostic name
                    RegistryKey diagRegKey = Registry.LocalMachine.OpenSubKey(diagGridRegPath + @"\" + diagName);

                    // A missing key or missing Flags value leaves the switch at whatever level it
                    // already has.
                    if (diagRegKey != null)
                    {
                        // pull in the flags that reflect the trace level we should be using
                        Object val = diagRegKey.GetValue("Flags");

                        if (val != null)
                        {
                            int flags = (int)val;

                            // retrieve the actual trace level object
                            TraceSwitch diagTraceSwitch = (TraceSwitch)diagsToMonitor[diagName];

                            // update trace level in TraceSwitch object based on flags 
                            if (flags == 0)
                                diagTraceSwitch.Level = TraceLevel.Off;
                            // The tests run in rising order, so the highest threshold reached
                            // wins: flags 5 ends as Info, flags 3 as Warning, and 9 or more as
                            // Verbose.
                            if (flags >= 1)
                                diagTraceSwitch.Level = TraceLevel.Error;
                            if (flags >= 2)
                                diagTraceSwitch.Level = TraceLevel.Warning;
                            if (flags >= 4)
                                diagTraceSwitch.Level = TraceLevel.Info;
                            if (flags >= 8)
                                diagTraceSwitch.Level = TraceLevel.Verbose;
                            // Clamps to minimumTraceLevel, which is Error, so flags 0 first sets
                            // Off and is then raised back to Error; a monitored switch never
                            // traces less than errors.
                            if(diagTraceSwitch.Level < minimumTraceLevel)
                                diagTraceSwitch.Level = minimumTraceLevel;
                        }
                        diagRegKey.Close();
                    }
                }

                // Sleep 3 seconds
                Thread.Sleep(3000);
                savedCheckForDiskFullTime += 3000;

                // check to see if disk is too full every 30 seconds
                if (savedCheckForDiskFullTime > 30000)
                {
                    // Uses the first character of OutputPath, which loads the settings if nothing has
                    // yet, as the drive letter; a full local path such as C:\Logs gives deviceid "C:".
                    // A path with no drive letter, such as a network share, names no disk: the query
                    // fails and the flag keeps its value.
                    try
                    {
                        using (ManagementObject disk = new ManagementObject(@"win32_logicaldisk.deviceid=""" + OutputPath[0] + @":"""))
                        {
                            disk.Get();

                            // The flag clears again once free space is back at or above the threshold, so
                            // logging resumes without a restart.
                            if (Convert.ToInt64(disk["FreeSpace"]) < diskFreeThreshold)
                                diskFull = true; // Disk getting full, prevent logs from being written to disk
                            else
                                diskFull = false;
                        }
                    }
                    catch (Exception)
                    {
                    }

                    savedCheckForDiskFullTime = 0;
                }
            }
        }

        #endregion // Static Methods

        #region Public Properties
        public static string LogMgrRegPath
        {
            get
            {
                return logMgrRegPath;
            }
        }
        public static string DiagGridRegPath
        {
            get
            {
                return diagGridRegPath;
            }
        }
        public static string LogMgrProcessRegPath
        {
            get
            {
                return logMgrProcessRegPath;
            }
        }
        /// <summary>
        /// This getter and the other setting getters call LoadSettings first, so reading any one of
        /// them loads all settings.
        /// </summary>
        public static int MaxDiagnosticMegabytesSaved
        {
            get
            {
                LoadSettings();
                return maxDiagnosticMegabytesSaved;
            }
        }
        public static string OutputPath
        {
            get
            {
                LoadSettings();
                return outputPath;
            }
        }
        public static int DiskFreeThreshold
        {
            get
            {
                LoadSettings();
                return diskFreeThreshold;
            }
        }
        public static bool DiskThresholdReached
        {
            get { return diskFull; }
        }
        public static int MinStatementsPerDiagnosticFile
        {
            get
            {
                LoadSettings();
                return minStatementsPerDiagnosticFile;
            }
        }
        public static int MaxStatementsPerDiagnosticFile
        {
            get
            {
                LoadSettings();
                return maxStatementsPerDiagnosticFile;
            }
        }
        // Synchronized: a second thread waits here until the first has read the values.
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
        public static void LoadSettings()
        {
            if (settingsLoaded)
                return;
            // The flag is set before the reads, so later calls return at once even if a read below
            // threw.
            settingsLoaded = true;

            // open/create Log Manager component's registry key
            RegistryKey logMgrRegKey = Registry.LocalMachine.OpenSubKey(logMgrRegPath);
            if (logMgrRegKey == null)
                logMgrRegKey = Registry.LocalMachine.CreateSubKey(logMgrRegPath);

            // save all the different log management registry settings
            maxDiagnosticMegabytesSaved = (int)logMgrRegKey.GetValue("Max Diagnostic Megabytes Saved", 400);
            outputPath = (string)logMgrRegKey.GetValue("Output Path", ".");
            // A relative path, including the default ".", is resolved against the process's
            // current directory at load time.
            outputPath = Path.GetFullPath(outputPath);
            diskFreeThreshold = (int)logMgrRegKey.GetValue("DiskFreeThreshold", 104857600);
            minStatementsPerDiagnosticFile = (int)logMgrRegKey.GetValue("Min Statements Per Diagnostic File", 1000);
            maxStatementsPerDiagnosticFile = (int)logMgrRegKey.GetValue("Max Statements Per Diagnostic File", 900000);
            logMgrRegKey.Close();
        }
        #endregion // Public Properties
    }
}
