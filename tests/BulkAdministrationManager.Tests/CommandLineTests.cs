/*
 * Runs the program through bam.sh as a separate process and checks only its printed text: the help
 * screen shows the Operation section and the /Input and /TemplateAlias forms, and each argument
 * mistake prints its own message.
 */
using Xunit;

namespace BulkAdministrationManager.Tests
{
	public class CommandLineTests
	{
		[Fact]
		public void HelpPrintsUsage()
		{
			string output = Bam.Run("/?");
			Assert.Contains("Operation", output);
			Assert.Contains("/Input:<filename>", output);
			Assert.Contains("/TemplateAlias:<alias of template>", output);
		}

		[Fact]
		public void ArgumentRulesAreChecked()
		{
			Assert.Contains("Required /Input argument not specified.", Bam.Run("/create", "/users"));
			Assert.Contains("/Criteria argument is not valid.  Criteria = nosuch", Bam.Run("/export", "/users", "/output:out.csv", "/criteria:nosuch"));
			Assert.Contains("You can only specify one object", Bam.Run("/create", "/users", "/subscribers", "/input:a.csv", "/failed:b.csv"));
			Assert.Contains("Unrecognized command line argument '/bogus'", Bam.Run("/create", "/bogus"));
		}
	}
}
