/*
 * Runs the users commands end to end: each test writes CSV input with Bam.Csv in Bam.WorkDir,
 * passes command-line switches to Bam.Run, and then checks the console text that comes back, the
 * failed-objects file, or a later /export. Each test creates its own aliases before updating,
 * deleting or exporting them. The tests also rely on bwhite already existing and on jsmith being a
 * subscriber.
 */
using System.IO;
using Xunit;

namespace BulkAdministrationManager.Tests
{
	public class UserTests
	{
		[Fact]
		public void CreateWritesFailuresAndSummary()
		{
			// The third row reuses the alias bwhite, so the run should report Total=3 Success=2
			// Failed=1.
			Bam.Csv("u1.csv", "alias,displayname,city", "ucreate1,Create One,Paris", "ucreate2,Create Two,Rome", "bwhite,Beth Again,Oslo");
			string output = Bam.Run("/create", "/users", "/input:u1.csv", "/failed:u1f.csv", "/summary");
			Assert.Contains("ucreate1 successfully created.", output);
			Assert.Contains("Summary Results: Total=3 Success=2 Failed=1", output);
			string[] failed = File.ReadAllLines(Path.Combine(Bam.WorkDir, "u1f.csv"));
			// The failed file repeats the input header with FailureReason added in front, and the
			// reason is written as a quoted field.
			Assert.Equal("FailureReason,alias,displayname,city", failed[0]);
			Assert.StartsWith("\"The alias bwhite is already in use", failed[1]);
			// The failed file holds the header plus exactly one row, the rejected bwhite row.
			Assert.Equal(2, failed.Length);
		}

		[Fact]
		public void ExportWritesHeaderAndValues()
		{
			Bam.Csv("u2.csv", "alias,displayname,firstname,city", "uexport1,Export One,Ex,Lyon");
			Bam.Run("/create", "/users", "/input:u2.csv", "/failed:u2f.csv");
			Bam.Run("/export", "/users", "/output:u2o.csv");
			string[] lines = File.ReadAllLines(Path.Combine(Bam.WorkDir, "u2o.csv"));
			// The export header starts with alias, and the field positions checked below depend on
			// this column order.
			Assert.StartsWith("alias,address,altfirstname,", lines[0]);
			// The empty fields stand for export columns that the input never set, so this row must
			// line up exactly with the header order.
			Assert.Contains("uexport1,,,,,,Lyon,,,,Export One,,,,Ex,,", string.Join("\n", lines));
		}

		[Fact]
		public void UpdateChangesValuesAndRefusesUnknownAliases()
		{
			Bam.Csv("u3.csv", "alias,displayname", "uupdate1,Before");
			Bam.Run("/create", "/users", "/input:u3.csv", "/failed:u3f.csv");
			Bam.Csv("u3u.csv", "alias,displayname", "uupdate1,After", "unosuch,Nobody");
			Assert.Contains("uupdate1 successfully updated.", Bam.Run("/update", "/users", "/input:u3u.csv", "/failed:u3uf.csv"));
			Assert.Contains("unosuch", Bam.Read("u3uf.csv"));
			Bam.Run("/export", "/users", "/output:u3o.csv");
			// Finding ",After," confirms that the displayname field was replaced, not just
			// reported as updated.
			Assert.Contains(",After,", Bam.Read("u3o.csv"));
		}

		[Fact]
		public void DeleteRemovesUsersButNotSubscribers()
		{
			Bam.Csv("u4.csv", "alias,displayname", "udelete1,Delete One");
			Bam.Run("/create", "/users", "/input:u4.csv", "/failed:u4f.csv");
			Bam.Csv("u4d.csv", "alias", "udelete1", "jsmith");
			Assert.Contains("udelete1 successfully deleted.", Bam.Run("/delete", "/users", "/input:u4d.csv", "/failed:u4df.csv"));
			// The same run deletes udelete1 but refuses jsmith, and the refusal reason goes to the
			// failed file.
			Assert.Contains("jsmith is a subscriber.", Bam.Read("u4df.csv"));
			Bam.Run("/export", "/users", "/output:u4o.csv");
			Assert.DoesNotContain("udelete1", Bam.Read("u4o.csv"));
		}

		[Fact]
		public void PreliminaryChecksStopBadInputFiles()
		{
			Bam.Csv("u5.csv", "alias,bogus", "uprelim,x");
			string output = Bam.Run("/create", "/users", "/input:u5.csv", "/failed:u5f.csv");
			Assert.Contains("FATAL ERROR: Unknown column named 'bogus'", output);
			// An unknown column stops the run before any row is processed, so no "Creating"
			// progress line appears.
			Assert.DoesNotContain("Creating", output);
			// Passing no header or rows leaves the input file empty.
			Bam.Csv("u5e.csv");
			Assert.Contains("FATAL ERROR: The file 'u5e.csv' is empty.", Bam.Run("/create", "/users", "/input:u5e.csv", "/failed:u5f.csv"));
		}

		[Fact]
		public void TemplateAliasAndVoiceNameAreTaken()
		{
			// A small byte array stands in for the voice file, and its content is compared byte
			// for byte after export.
			File.WriteAllBytes(Path.Combine(Bam.WorkDir, "voice.wav"), new byte[] { 82, 73, 70, 70, 1, 2, 3 });
			Bam.Csv("u6.csv", "alias,displayname,voicename", "uvoice1,Voice One,voice.wav");
			Bam.Csv("u6t.csv", "alias,displayname", "uvoice2,Voice Two");
			Assert.Contains("uvoice1 successfully created.", Bam.Run("/create", "/users", "/input:u6.csv", "/failed:u6f.csv", "/templatealias:defaultusertemplate"));
			// An unknown template alias makes the create fail, and the failed file names that
			// template.
			Assert.Contains("Failed to create uvoice2", Bam.Run("/create", "/users", "/input:u6t.csv", "/failed:u6tf.csv", "/templatealias:nosuchtemplate"));
			Assert.Contains("nosuchtemplate", Bam.Read("u6tf.csv"));
			Bam.Run("/export", "/users", "/output:u6o.csv");
			string line = System.Array.Find(File.ReadAllLines(Path.Combine(Bam.WorkDir, "u6o.csv")), l => l.StartsWith("uvoice1,"));
			// The last export field is the path of the copied voice file, with backslashes turned
			// into forward slashes before the file is read.
			string copied = line.Substring(line.LastIndexOf(',') + 1).Replace('\\', '/');
			Assert.Equal(new byte[] { 82, 73, 70, 70, 1, 2, 3 }, File.ReadAllBytes(copied));
		}
	}
}
