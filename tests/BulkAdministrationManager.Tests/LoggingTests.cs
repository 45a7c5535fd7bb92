/*
 * Drives the logger through its registry settings and reads the log file each process registers: a
 * Diagnostic Grid flags value sets the trace switch level, writes with a category keep both
 * category and text, and a nearly full disk stops lines from being written. The tests share the
 * logger the InProcess fixture starts and rely on its monitor thread noticing registry and disk
 * changes within the waits used here.
 */
using System.Diagnostics;
using System.IO;
using System.Threading;
using Calranex.Unity.BulkAdministrationManager.UtilityLibrary;
using Microsoft.Win32;
using Xunit;

namespace BulkAdministrationManager.Tests
{
	[Collection("InProcess")]
	public class LoggingTests
	{
		private const string Grid = @"SOFTWARE\Calranex Systems\Calranex Unity\AvLogMgr\Diagnostic Grid\BulkAdministrationManager";

		private static void SetFlags(int flags)
		{
			using (RegistryKey key = Registry.LocalMachine.CreateSubKey(Grid))
				key.SetValue("Flags", flags);
			// Gives the monitor thread time to read the new flags before the level is checked.
			Thread.Sleep(3500);
		}

		private static string CurrentLog(string processName)
		{
			using (RegistryKey key = Registry.LocalMachine.OpenSubKey(@"SOFTWARE\Calranex Systems\Calranex Unity\AvLogMgr\Process\" + processName))
				return File.ReadAllText(((string)key.GetValue("CurrentLogFile")).Replace('\\', '/'));
		}

		[Fact]
		public void FlagsSetTheTraceLevelNeverBelowErrors()
		{
			try
			{
				SetFlags(8);
				Assert.Equal(TraceLevel.Verbose, UnityLoggerSettings.applicationTraceSwitch.Level);
				// The bam.sh process reads the same flags, so even this failing run writes
				// Entering: lines to its log at flags 8.
				Bam.Run("/create", "/users");
				Assert.Contains("Entering: ", CurrentLog("BulkAdministrationManager"));
				SetFlags(3);
				Assert.Equal(TraceLevel.Warning, UnityLoggerSettings.applicationTraceSwitch.Level);
				SetFlags(0);
				Assert.Equal(TraceLevel.Error, UnityLoggerSettings.applicationTraceSwitch.Level);
				// At flags 0 the level stays Error, so this run logs its ArgumentException but no
				// entry traces.
				Bam.Run("/export", "/users", "/output:l.csv", "/criteria:nosuch");
				string log = CurrentLog("BulkAdministrationManager");
				Assert.Contains("Trace Level: TraceErrors", log);
				Assert.Contains("1) Exception Information", log);
				Assert.Contains("Exception Type: System.ArgumentException", log);
				Assert.DoesNotContain("Entering: ", log);
			}
			finally
			{
				// Removed even on failure, so later runs see default flags.
				Registry.LocalMachine.DeleteSubKey(Grid);
			}
		}

		[Fact]
		public void WritesWithACategoryKeepWhatTheyWrite()
		{
			// Waits up to 40 seconds for a threshold left from the disk test to clear, since both
			// share the logger.
			for (int i = 0; i < 40 && UnityLoggerSettings.DiskThresholdReached; i++)
				Thread.Sleep(1000);
			Trace.Write("the message", "a category");
			Trace.Write(new System.Version(1, 2), "an object");
			Trace.WriteLine("");
			// In-process writes go to the log registered under the test runner's own process name.
			string log = CurrentLog(Process.GetCurrentProcess().ProcessName);
			Assert.Contains("a category: the message", log);
			Assert.Contains("an object: 1.2", log);
		}

		[Fact]
		public void LinesStopAtTheDiskFreeThreshold()
		{
			// A disk with less free space than the default threshold (100 MB) holds the current folder.
			string small = Path.Combine(Path.GetTempPath(), "bamtests-small");
			Directory.CreateDirectory(small);
			// Needs the right to mount; 20 MB stays below the 100 MB threshold.
			Process.Start("mount", "-t tmpfs -o size=20m tmpfs " + small).WaitForExit();
			string before = Directory.GetCurrentDirectory();
			// The log folder defaults to the current directory, so moving into the small mount
			// makes the disk check measure it.
			Directory.SetCurrentDirectory(small);
			try
			{
				for (int i = 0; i < 40 && !UnityLoggerSettings.DiskThresholdReached; i++)
					Thread.Sleep(1000);
				Assert.True(UnityLoggerSettings.DiskThresholdReached);
				Trace.WriteLine("written after the disk check");
				Assert.DoesNotContain("written after the disk check", CurrentLog(Process.GetCurrentProcess().ProcessName));
			}
			finally
			{
				Directory.SetCurrentDirectory(before);
				// Unmounted in finally so the small disk doesn't outlive the test.
				Process.Start("umount", small).WaitForExit();
			}
		}
	}
}
