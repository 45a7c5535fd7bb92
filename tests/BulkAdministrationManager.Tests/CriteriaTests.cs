/*
 * Exports through bam.sh with each /criteria form and compares the exported key column with the
 * rows that criterion should pick; an invalid range is checked by its error text instead.
 */
using System.IO;
using System.Linq;
using Xunit;

namespace BulkAdministrationManager.Tests
{
	/// <summary>
	/// Export criteria against the seeded subscribers jsmith (1001, Default Subscriber), mjones
	/// (1002, Default Subscriber) and rbrown (2001, Restricted Subscriber), and the contact
	/// acmesupport (5001). Other tests use extensions from 4000 and aliases of their own.
	/// </summary>
	public class CriteriaTests
	{
		private static string[] Export(string objects, string criteria)
		{
			Bam.Run("/export", objects, "/output:x.csv", "/criteria:" + criteria);
			// The header row is skipped; contact exports hold the alias in the second column
			// (objectid comes first), subscriber exports in the first.
			return File.ReadAllLines(Path.Combine(Bam.WorkDir, "x.csv")).Skip(1).Select(l => l.Split(',')[objects == "/systemcontacts" ? 1 : 0]).ToArray();
		}

		private static readonly string[] Seeded = { "jsmith", "mjones", "rbrown" };

		[Fact]
		public void EachCriterionSelectsWhatItNames()
		{
			// Subset rather than Equal, since rows other tests create are picked up by all as
			// well.
			Assert.Subset(Export("/subscribers", "all").ToHashSet(), Seeded.ToHashSet());
			Assert.Equal(new[] { "jsmith", "mjones" }, Export("/subscribers", "extrange;1000;1999").OrderBy(a => a));
			Assert.Equal(new[] { "jsmith", "mjones", "rbrown" }, Export("/subscribers", "pdl;all subscribers").OrderBy(a => a));
			// Filtered to the seeded aliases, so subscribers other tests create with that class of
			// service leave the result unchanged.
			Assert.Equal(new[] { "rbrown" }, Export("/subscribers", "cos;restricted subscriber").Where(Seeded.Contains));
			Bam.Csv("crit.csv", "alias", "rbrown", "jsmith");
			// The CSV lists rbrown first, yet jsmith is expected first, so this depends on the
			// export's own order.
			Assert.Equal(new[] { "jsmith", "rbrown" }, Export("/subscribers", "csv;crit.csv"));
			// Bam runs with WorkDir as its working directory, so the bare names crit.sql and
			// crit.csv are found there.
			File.WriteAllText(Path.Combine(Bam.WorkDir, "crit.sql"), "SELECT DisplayName, Alias, ObjectId FROM vw_Subscriber WHERE Alias = 'mjones'");
			Assert.Equal(new[] { "mjones" }, Export("/subscribers", "sqlquery;crit.sql"));
		}

		[Fact]
		public void ContactsAreSelectedByAllAndExtensionRange()
		{
			Assert.Contains("acmesupport", Export("/systemcontacts", "all"));
			Assert.Equal(new[] { "acmesupport" }, Export("/systemcontacts", "extrange;5000;5999"));
		}

		[Fact]
		public void InvalidCriteriaAreRefused()
		{
			// 12a is not a number, so the range is refused and the whole criteria text is echoed.
			Assert.Contains("/Criteria argument is not valid.  Criteria = extrange;12a;20", Bam.Run("/export", "/subscribers", "/output:x.csv", "/criteria:extrange;12a;20"));
		}
	}
}
