using System;
using System.Diagnostics;
using System.IO;

namespace BulkAdministrationManager.Tests
{
	/// <summary>
	/// Runs the program as its users do, through bam.sh, and gives back what it printed.
	/// </summary>
	public static class Bam
	{
		public static readonly string Root = FindRoot();

		private static string FindRoot()
		{
			string dir = AppDomain.CurrentDomain.BaseDirectory;
			while (!File.Exists(Path.Combine(dir, "bam.sh")))
				dir = Path.GetDirectoryName(dir.TrimEnd('/'));
			return dir;
		}

		public static string Run(params string[] args)
		{
			ProcessStartInfo start = new ProcessStartInfo("bash", "\"" + Path.Combine(Root, "bam.sh") + "\" \"" + string.Join("\" \"", args) + "\"");
			start.UseShellExecute = false;
			start.RedirectStandardOutput = true;
			start.RedirectStandardError = true;
			start.WorkingDirectory = WorkDir;
			using (Process process = Process.Start(start))
			{
				string output = process.StandardOutput.ReadToEnd() + process.StandardError.ReadToEnd();
				process.WaitForExit();
				return output;
			}
		}

		/// <summary>A folder of the test run's own for input, failed and output files.</summary>
		public static readonly string WorkDir = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), "bamtests")).FullName;

		/// <summary>Writes a CSV file into WorkDir and gives its path.</summary>
		public static string Csv(string name, params string[] lines)
		{
			string path = Path.Combine(WorkDir, name);
			File.WriteAllLines(path, lines);
			return path;
		}

		public static string Read(string name)
		{
			return File.ReadAllText(Path.Combine(WorkDir, name));
		}
	}
}
