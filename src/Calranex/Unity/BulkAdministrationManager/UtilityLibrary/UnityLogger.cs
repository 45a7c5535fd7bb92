/*
 * A trace listener that appends each message as a comma-separated record to a log file named after
 * the process and its start time, under the configured output path. The constructor builds the
 * name, records it and the previous one in the registry, then opens the file for appending with
 * auto-flush. Every Write and WriteLine overload ends in Write(string). That method drops the
 * message while the disk-full flag is set, and otherwise prefixes the time and thread hash code.
 */
using System;
using System.Diagnostics;
using System.IO;
using Microsoft.Win32;
using System.Threading;
using System.Management;

namespace Calranex.Unity.BulkAdministrationManager.UtilityLibrary
{
    /// <summary>
    /// Summary description for UnityLogger.
    /// </summary>
    public class UnityLogger : TraceListener
    {
        // The file we are writing to as a string
        private StreamWriter Writer;

        /// <summary>
        /// CTOR
        /// </summary>
        public UnityLogger()
        {
            // Reading OutputPath here triggers UnityLoggerSettings.LoadSettings, so settings are
            // loaded before the file is named.
            string filename = GetFileName();

            // remember our current and previous file in the registry so the log viewer
            // can access these files (avoid file locking issues)
            SetCurrentAndPrevInRegistry(filename);

            // Append mode keeps any earlier content under the same name, and AutoFlush makes each
            // record reach the file as soon as it is written.
            Writer = new StreamWriter(filename, true);
            Writer.AutoFlush = true;
        }

        /// <summary>
        /// Used by the trace switch to call TraceListeners with the output message.
        /// </summary>
        /// <param name="o"></param>
        public override void Write(object o)
        {
            Write(o.ToString());
        }

        /// <summary>
        /// Used by the trace switch to call TraceListeners with the output message.
        /// </summary>
        /// <param name="s"></param>
        public override void Write(string s)
        {
            //check to see if the disk reashed the full threshold.
            if (UnityLoggerSettings.DiskThresholdReached)
                return;

            // Write adds no line break, so only WriteLine ends a record; "done" written by
            // WriteLine on a thread with hash code 12 at 14:03:07.045 becomes
            // 14:03:07:045,**,-1,12,-1,,-1,-1,done followed by a newline.
            Writer.Write(string.Format("{0:HH}:{0:mm}:{0:ss}:{0:fff},**,-1,{1},-1,,-1,-1,{2}"
                , DateTime.Now
                , Thread.CurrentThread.GetHashCode()
                , s));
        }

        /// <summary>
        /// Used by the trace switch to call TraceListeners with the output message.
        /// </summary>
        /// <param name="s"></param>
        public override void WriteLine(string s)
        {
            // Quote wraps a message containing a comma in double quotes so it stays one field of
            // the record.
            Write(UtilityMethods.Quote(s) + Writer.NewLine);
        }

        /// <summary>
        /// Writes the category followed by the object.
        /// </summary>
        /// <param name="o"></param>
        /// <param name="category"></param>
		public override void Write(object o, string category)
        {
            Write(UtilityMethods.Quote(category + ": " + o));
        }

        /// <summary>
        /// Writes the category followed by the message.
        /// </summary>
        /// <param name="message"></param>
        /// <param name="category"></param>
		public override void Write(string message, string category)
        {
            Write(category + ": " + message);
        }

        /**
         * Retrieves current file name
         */
        private string GetFileName()
        {
            // Need current time
            string current_time = string.Format("diag_{0}_{1:yyyy}{1:MM}{1:dd}_{1:HH}{1:mm}{1:ss}.txt",
                System.Diagnostics.Process.GetCurrentProcess().ProcessName, System.DateTime.Now);

            // Make sure we have a viable output path to use
            if (UnityLoggerSettings.OutputPath.EndsWith("\\"))
            {
                // Avoids a doubled separator when OutputPath already ends in a backslash, as a
                // drive root such as C:\ does.
                return UnityLoggerSettings.OutputPath + current_time;
            }

            return UnityLoggerSettings.OutputPath + "\\" + current_time;
        }

        /// <summary>
        /// Save the current process' current and previous log file in the registry
        /// </summary>
        /// <param name="currentFile"></param>
        private void SetCurrentAndPrevInRegistry(string currentFile)
        {
            // Any registry failure, such as lacking write access to HKEY_LOCAL_MACHINE, is
            // swallowed so the log file still opens.
            try
            {
                RegistryKey logMgrProcessRegKey = Registry.LocalMachine.OpenSubKey
                    (UnityLoggerSettings.LogMgrProcessRegPath, true);

                if (logMgrProcessRegKey == null)
                    logMgrProcessRegKey = Registry.LocalMachine.CreateSubKey
                        (UnityLoggerSettings.LogMgrProcessRegPath);
                if (logMgrProcessRegKey != null)
                {
                    string currentLogFile = "";
                    // The old CurrentLogFile becomes PreviousLogFile; on the first run for this
                    // process name it is the empty string.
                    currentLogFile = (string)logMgrProcessRegKey.GetValue("CurrentLogFile", "");

                    // remember current as prev
                    logMgrProcessRegKey.SetValue("PreviousLogFile", currentLogFile);

                    // save our current file name
                    logMgrProcessRegKey.SetValue("CurrentLogFile", currentFile);
                    logMgrProcessRegKey.Close();
                }
            }
            catch (Exception)
            {
            }
        }
    }
}
