/*
 * Static helpers used across the tool. They read the install folder from the registry, convert
 * text to Guid and integer values without throwing, and map DBNull and sentinel values. They also
 * test whether a file is locked, quote values for comma-separated output, and copy voice-name
 * files into the folder set through UnityDirDBStreamFilePath. Conversion failures are traced and
 * replaced by a caller-supplied value or the NULLVALUE sentinel. Tracing uses a switch copied from
 * UnityLoggerSettings.applicationTraceSwitch at class initialization, so MonitorDiag must run
 * first. HighPerformanceTimer times an interval with the Windows performance counter.
 */
using System;
using System.Diagnostics;
using System.Data.SqlTypes;
using System.Windows.Forms;
using Microsoft.Win32;
using System.IO;
using System.Security.Principal;
using System.Runtime.InteropServices;
using System.ComponentModel;
using System.Threading;


namespace Calranex.Unity.BulkAdministrationManager.UtilityLibrary
{
    /// <summary>
    /// Summary description for UtilityMethods.
    /// </summary>
    public class UtilityMethods
    {
        /// <summary>
        /// Private constructor: the class only holds static members and cannot be instantiated.
        /// </summary>
        private UtilityMethods()
        {
        }

        #region Unity Registry keys
        /// <summary>
        /// Registry key for Unity root key.
        /// </summary>
        private static string unityRegPath = @"SOFTWARE\Calranex Systems\Calranex Unity";
        #endregion

        /// <summary>
        /// Returns Windows username
        /// </summary>
        private static WindowsPrincipal wp = new WindowsPrincipal(WindowsIdentity.GetCurrent());
        public static string CurrentUser = UtilityMethods.wp.Identity.Name;
        /// <summary>
        /// Taken through Windows Forms from the entry assembly's product attribute.
        /// </summary>
        public static string ApplicationName = System.Windows.Forms.Application.ProductName;
        /// <summary>
        /// Sentinels near Int32.MinValue: NULLVALUE is -2147483647 and BADCSVVALUE -2147483646;
        /// ConvertStringToInt32(string) returns NULLVALUE for empty or unconvertible text, and
        /// AvoidNull(int, int) maps it back.
        /// </summary>
        public static int NULLVALUE = Int32.MinValue + 1;
        public static int BADCSVVALUE = Int32.MinValue + 2;
        public static string CSVNULL = "%null%";
        public static string ZERO_GUID_STRING = "00000000-0000-0000-0000-000000000000";
        /// <summary>Object type of a voice file reserved for a user (csp_AllocateVoiceFile @ReserveTime).</summary>
        public enum VoiceMailObjectType { User = 1 };
        /// <summary>Credential kinds stored by csp_CredentialModify.</summary>
        public enum CredentialType { VoiceMail = 3 };

        /// <summary>
        /// Returns the full path of the installed folder read from the registry.
        /// </summary>
        /// <returns></returns>
        public static string getInstalledFolderPath()
        {
            string METHOD_NAME = "Calranex.Unity.BulkAdministrationManager.UtilityLibrary.UtilityMethods.getInstalledFolderPath()";

            Trace.WriteLineIf(generalTraceSwitch.TraceVerbose, "Entering: " + METHOD_NAME);

            string strPath = "";
            // A missing root key or missing InstalledFolderPath value yields the empty string.
            RegistryKey rkey = Registry.LocalMachine.OpenSubKey(unityRegPath);

            if (rkey == null)
                strPath = "";
            else
            {
                strPath = (string)rkey.GetValue("InstalledFolderPath", "");
                // The length test is needed because Path.GetFullPath throws on an empty string; a
                // relative value is resolved against the current directory.
                if (strPath.Length > 0)
                    strPath = Path.GetFullPath(strPath);
                rkey.Close();
            }

            Trace.WriteLineIf(generalTraceSwitch.TraceVerbose, " Exiting: " + METHOD_NAME);

            return strPath;
        }

        /// <summary>
        /// Converts a Guid string to a Guid variable.  When the string is empty or has a format error, the default Guid is returned
        /// </summary>
        /// <param name="GuidString"></param>
        /// <returns>Guid</returns>
        public static Guid ConvertStringToGuid(string GuidString, string DefaultGuid)
        {
            string METHOD_NAME = "ConvertStringToGuid()";

            // DefaultGuid is parsed before the try, so an invalid DefaultGuid throws to the caller
            // instead of being traced.
            Guid convertedGuid = (Guid)SqlGuid.Parse(DefaultGuid);

            try
            {
                // An empty GuidString keeps the default, and a malformed one is traced and also
                // keeps it; GuidString must not be null.
                if (GuidString.Length != 0)
                {
                    convertedGuid = (Guid)SqlGuid.Parse(GuidString);
                }
            }
            catch (FormatException e)
            {
                Trace.WriteLineIf(generalTraceSwitch.TraceError, METHOD_NAME + ":Invalid Guid Format for: " + GuidString + ".  " + e.Message);
            }

            return convertedGuid;
        }

        /// <summary>
        /// 
        /// </summary>
        /// <param name="valueToConvert"></param>
        /// <param name="defaultValue"></param>
        /// <param name="overflowExceptionValue"></param>
        /// <returns></returns>
        public static int ConvertStringToInt16(string valueToConvert, short defaultValue, short overflowExceptionValue)
        {
            // Returns the short widened to int: "123" gives 123, "" or "abc" gives defaultValue,
            // and "40000", beyond Int16.MaxValue of 32767, gives overflowExceptionValue.
            string METHOD_NAME = "ConvertStringToInt16()";

            short convertedValue = defaultValue;

            try
            {
                if (valueToConvert.Length != 0)
                    convertedValue = Convert.ToInt16(valueToConvert);
            }
            catch (FormatException e)
            {
                Trace.WriteLineIf(generalTraceSwitch.TraceError, METHOD_NAME + ":" + e.Message);
            }
            catch (OverflowException e)
            {
                convertedValue = overflowExceptionValue;
                Trace.WriteLineIf(generalTraceSwitch.TraceError, METHOD_NAME + ":" + e.Message);
            }

            return convertedValue;
        }

        /// <summary>
        /// Converts a string value to an Int32
        /// </summary>
        /// <param name="valueToConvert"></param>
        /// <returns></returns>
        public static int ConvertStringToInt32(string valueToConvert)
        {
            string METHOD_NAME = "ConvertStringToInt32()";

            // Starts at the NULLVALUE sentinel, so "", "x1" and "3000000000" all return
            // -2147483647; only text within Int32 range gives a real number.
            int convertedValue = NULLVALUE;

            try
            {
                if (valueToConvert.Length != 0)
                    convertedValue = Convert.ToInt32(valueToConvert);
            }
            catch (FormatException e)
            {
                Trace.WriteLineIf(generalTraceSwitch.TraceError, METHOD_NAME + ":" + e.Message);
            }
            catch (OverflowException e)
            {
                Trace.WriteLineIf(generalTraceSwitch.TraceError, METHOD_NAME + ":" + e.Message);
            }

            return convertedValue;
        }

        /// <summary>
        /// Converts a string value to an Int32
        /// </summary>
        /// <param name="valueToConvert"></param>
        /// <param name="defaultValue"></param>
        /// <param name="overflowExceptionValue"></param>
        /// <returns></returns>
        public static int ConvertStringToInt32(string valueToConvert, int defaultValue, int overflowExceptionValue)
        {
            string METHOD_NAME = "ConvertStringToInt32()";

            // With defaultValue 0 and overflowExceptionValue -1, "42" gives 42, "" and "4x" give
            // 0, and "3000000000" overflows Int32 and gives -1.
            int convertedValue = defaultValue;

            try
            {
                if (valueToConvert.Length != 0)
                    convertedValue = Convert.ToInt32(valueToConvert);
            }
            catch (FormatException e)
            {
                convertedValue = defaultValue;
                Trace.WriteLineIf(generalTraceSwitch.TraceError, METHOD_NAME + ":" + e.Message);
            }
            catch (OverflowException e)
            {
                convertedValue = overflowExceptionValue;
                Trace.WriteLineIf(generalTraceSwitch.TraceError, METHOD_NAME + ":" + e.Message);
            }

            return convertedValue;
        }

        /// <summary>
        /// 
        /// </summary>
        /// <param name="valueToConvert"></param>
        /// <param name="defaultValue"></param>
        /// <param name="overflowExceptionValue"></param>
        /// <returns></returns>
        public static long ConvertStringToInt64(string valueToConvert, long defaultValue, long overflowExceptionValue)
        {
            string METHOD_NAME = "ConvertStringToInt64()";

            // Same rules as the Int32 overload with Int64 limits: text beyond 9223372036854775807
            // gives overflowExceptionValue, and empty or malformed text gives defaultValue.
            long convertedValue = defaultValue;

            try
            {
                if (valueToConvert.Length != 0)
                    convertedValue = Convert.ToInt64(valueToConvert);
            }
            catch (FormatException e)
            {
                convertedValue = defaultValue;
                Trace.WriteLineIf(generalTraceSwitch.TraceError, METHOD_NAME + ":" + e.Message);
            }
            catch (OverflowException e)
            {
                convertedValue = overflowExceptionValue;
                Trace.WriteLineIf(generalTraceSwitch.TraceError, METHOD_NAME + ":" + e.Message);
            }

            return convertedValue;
        }

        /// <summary>
        /// Check for DbNull value return null.
        /// </summary>
        /// <param name="value"></param>
        /// <returns></returns>
        public static object GetDBValue(object value)
        {
            // check for DbNull
            if (value is System.DBNull)
                return null;
            else
                return value;
        }

        /// <summary>
        /// Check for DbNull value return nullvalue.
        /// </summary>
        /// <param name="value"></param>
        /// <param name="nullValue"></param>
        /// <returns></returns>
        public static object GetDBValue(object value, Guid nullValue)
        {
            // check for DbNull
            if (value is System.DBNull)
                return nullValue;
            else
                return value;
        }

        public static bool IsGuidNull(Guid Value)
        {
            return (Value == (Guid)SqlGuid.Parse(ZERO_GUID_STRING));
        }

        /// <summary>
        /// Returns true only when opening the file for reading throws IOException. OpenText shares
        /// the file for reading only, so a file another process has open for writing, or without
        /// read sharing, reports true. An empty path or missing file gives false, and other
        /// exceptions such as UnauthorizedAccessException pass to the caller.
        /// </summary>
        public static bool IsFileInuse(string fileToCheck)
        {
            string METHOD_NAME = "Calranex.Unity.BulkAdministrationManager.UtilityLibrary.UtilityMethods.IsFileInuse()";

            Trace.WriteLineIf(generalTraceSwitch.TraceVerbose, "Entering: " + METHOD_NAME);

            bool ifFileLocked = false;

            FileInfo aFileInfo;

            StreamReader sr = null;

            if (fileToCheck.Length > 0)
            {
                if (File.Exists(fileToCheck))
                {

                    try
                    {
                        // check if the file is in use
                        aFileInfo = new FileInfo(fileToCheck);
                        sr = aFileInfo.OpenText();
                    }
                    catch (IOException)
                    {
                        ifFileLocked = true;
                    }
                    finally
                    {
                        // Closing the reader releases the handle so the check itself does not
                        // leave the file locked.
                        if (sr != null)
                            sr.Close();
                    }
                }
            }
            else
                ifFileLocked = false;

            Trace.WriteLineIf(generalTraceSwitch.TraceVerbose, " Exiting: " + METHOD_NAME);

            return ifFileLocked;
        }


        /// <summary>
        /// Surround value with quotes
        /// </summary>
        /// <param name="value"></param>
        /// <returns></returns>
        public static string Quote(string value)
        {
            string returnString = "";

            // Only values containing a comma are wrapped: a,b becomes "a,b" with the quotes, while
            // ab and null come back unchanged.
            if (((value != null) && (value.IndexOf(",") != -1)))
            {
                returnString = "\"" + value + "\"";
            }
            else
            {
                returnString = value;
            }

            return returnString;
        }


        /// <summary>
        /// Remove both single and double quote chars from string.
        /// </summary>
        /// <param name="value"></param>
        /// <returns></returns>
        public static string StripQuote(string value)
        {
            // Removes every double and single quote, not just surrounding ones: O'Neil becomes
            // ONeil.
            string returnString = value.Replace("\"", "");
            returnString = returnString.Replace("'", "");
            return returnString;
        }

        /// <summary>
        /// Return either value or nullValue depending on value of value.
        /// </summary>
        /// <param name="value"></param>
        /// <param name="nullValue"></param>
        /// <returns></returns>
        public static int AvoidNull(int value, int nullValue)
        {
            // Turns the NULLVALUE sentinel into the caller's choice, e.g.
            // AvoidNull(ConvertStringToInt32(""), 0) returns 0.
            if (value == NULLVALUE)
                return nullValue;
            else
                return value;
        }

        /// <summary>
        /// Return either value or an empty string depending on value of value.
        /// </summary>
        /// <param name="value"></param>
        /// <returns></returns>
        public static string AvoidNull(string value)
        {
            // Maps the NOVALUESTRING marker "~^" to an empty string; any other value, including
            // null, is returned as is.
            if (value == NOVALUESTRING)
                return "";
            else
                return value;
        }

        /// <summary>
        /// Target folder for CopyVoiceName; null until a caller sets UnityDirDBStreamFilePath.
        /// </summary>
        private static string unityDirDBStreamFilePath = null;

        /// <summary>
        /// CopyVoiceName() - Copies a voice name file.
        /// </summary>
        /// <param name="sourceVoiceFile"></param>
        /// <param name="destinationVoiceFile"></param>
        /// <returns></returns>
        public static bool CopyVoiceName(string sourceVoiceFile, string destinationVoiceFile)
        {
            string METHOD_NAME = "Calranex.Unity.BulkAdministrationManager.UtilityLibrary.UtilityMethods.CopyVoiceName()";
            Trace.WriteLineIf(generalTraceSwitch.TraceVerbose, "Entering: " + METHOD_NAME);

            string FUNCTION_NAME = "CopyVoiceName()";

            FileInfo fInfo = new FileInfo(sourceVoiceFile);

            // destinationVoiceFile is a bare file name joined to UnityDirDBStreamFilePath with a
            // backslash, so the folder must be set before copying.
            string aDestinationFile = UnityDirDBStreamFilePath + "\\" + destinationVoiceFile;

            bool boolSucceeded = true;
            Trace.WriteLineIf(generalTraceSwitch.TraceVerbose, "Copying " + fInfo.FullName + " to " + aDestinationFile);

            try
            {
                // Overwrites an existing file of the same name.
                fInfo.CopyTo(aDestinationFile, true);
            }
            catch (Exception e)
            {
                // Any copy failure is traced and reported as false rather than thrown, and the
                // finally traces the exit on both paths.
                boolSucceeded = false;
                Trace.WriteLineIf(generalTraceSwitch.TraceError, FUNCTION_NAME + ":Exception trying to copy " + fInfo.DirectoryName + "\\" + fInfo.Name + " to " + aDestinationFile + ":" + e.Message);
            }
            finally
            {
                Trace.WriteLineIf(generalTraceSwitch.TraceVerbose, " Exiting: " + METHOD_NAME);
            }

            return boolSucceeded;
        }

        public static string UnityDirDBStreamFilePath
        {
            set { unityDirDBStreamFilePath = value; }
            get { return unityDirDBStreamFilePath; }
        }

        /// <summary>
        /// Used to check if string contains numbers
        /// </summary>
        /// <param name="Expression"></param>
        /// <returns></returns>
        public static Boolean IsNumeric(Object Expression)
        {
            bool isNum;

            double tmpnumber;

            // Convert.ToString turns null into an empty string, which fails to parse.
            // NumberStyles.Any with invariant formatting also accepts thousands separators,
            // exponents, parentheses and surrounding spaces: "1,234.5", "(12)" and " 1e3 " are
            // numeric, "12abc" is not.
            isNum = double.TryParse(Convert.ToString(Expression),
                System.Globalization.NumberStyles.Any,
                System.Globalization.NumberFormatInfo.InvariantInfo,
                out tmpnumber);

            return isNum;
        }

        private static TraceSwitch generalTraceSwitch = UnityLoggerSettings.applicationTraceSwitch;

        public static string NOVALUESTRING = "~^";

        /// <summary>
        /// Used application wide for picking input file directory standard
        /// </summary>
        public static string InputFilePath = null;
    }

    /// <summary>
    /// Measures elapsed time between Start and Stop; Duration uses the last pair of counter
    /// readings, so Start and then Stop must be called before reading it.
    /// </summary>
    public class HighPerformanceTimer
    {
        /// <summary>
        /// This is for getting high granularity time for performance evaluation
        /// </summary>
        /// <param name="lpPerformanceCount"></param>
        /// <returns></returns>
        [DllImport("Kernel32.dll")]
        private static extern bool QueryPerformanceCounter(out long lpPerformanceCount);
        [DllImport("Kernel32.dll")]
        private static extern bool QueryPerformanceFrequency(out long lpFrequency);

        private long startTime, stopTime;
        private long freq;

        // Constructor
        public HighPerformanceTimer()
        {
            startTime = 0;
            stopTime = 0;

            // The counter frequency is read once at construction; a false return means no
            // high-resolution counter is available, and the constructor throws Win32Exception.
            if (QueryPerformanceFrequency(out freq) == false)
            {
                // high-performance counter not supported
                throw new Win32Exception();
            }
        }

        // Start the timer
        public void Start()
        {
            // lets do the waiting thread sleep
            Thread.Sleep(0);

            // get the high resolution counter's accurate value
            QueryPerformanceCounter(out startTime);
        }

        // Stop the timer
        public void Stop()
        {
            // get the high resolution counter's accurate value
            QueryPerformanceCounter(out stopTime);
        }

        // Returns the duration of the timer (in seconds)
        public double Duration
        {
            get
            {
                // Counter ticks divided by ticks per second: with freq 10000000 and a gap of
                // 25000000 ticks, Duration is 2.5 seconds.
                return (double)(stopTime - startTime) / (double)freq;

            }
        }

    }
}
