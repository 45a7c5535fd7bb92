/*
 * Creates, updates and deletes system contacts through bam.sh and checks them in a full export of
 * contacts, where objectid comes first and alias second. Rows are compared as raw CSV text, so the
 * expected strings fix the export's column order.
 */
using System.IO;
using System.Linq;
using Xunit;

namespace BulkAdministrationManager.Tests
{
	public class SystemContactTests
	{
		private static string ContactLine(string alias)
		{
			Bam.Run("/export", "/systemcontacts", "/output:co.csv");
			string[] lines = File.ReadAllLines(Path.Combine(Bam.WorkDir, "co.csv"));
			Assert.StartsWith("objectid,alias,", lines[0]);
			// Matches the alias between commas because the object id comes first; gives null when
			// no row has it, which the delete test checks.
			return lines.FirstOrDefault(l => l.Contains("," + alias + ","));
		}

		[Fact]
		public void CreateTakesEveryColumn()
		{
			Bam.Csv("c1.csv", "alias,displayname,firstname,lastname,directoryid,extension,listindirectory,locationdisplayname,remotemailaddress,transferrings,transfertype,extension_alt1,extension_alt9",
				"ccreate1,Contact One,Con,One,D1,6001,1,Branch Office,c1@remote.example,5,1,6101,6109",
				"acmesupport,Taken,,,,,,,,,,,");
			Assert.Contains("ccreate1 successfully created.", Bam.Run("/create", "/systemcontacts", "/input:c1.csv", "/failed:c1f.csv"));
			Assert.Contains("The alias acmesupport is already in use", Bam.Read("c1f.csv"));
			// Input values in the export's column order with empty cells for columns not given;
			// between extension_alt1 6101 and extension_alt9 6109 sit seven empty cells for alt2
			// to alt8.
			Assert.EndsWith(",ccreate1,,,D1,Contact One,6001,Con,One,1,a0000000-0000-4000-8000-000000000002,Branch Office,c1@remote.example,5,1,,6101,,,,,,,,6109", ContactLine("ccreate1"));
			// The same input with /templatealias is refused outright for contacts.
			Assert.Contains("/TemplateAlias is not applicable for system contacts.", Bam.Run("/create", "/systemcontacts", "/input:c1.csv", "/failed:c1f.csv", "/templatealias:defaultsubscribertemplate"));
		}

		[Fact]
		public void UpdateChangesAndRemovesNumbers()
		{
			Bam.Csv("c2.csv", "alias,displayname,extension_alt1,extension_alt2", "cupdate1,Before,6201,6202");
			Bam.Run("/create", "/systemcontacts", "/input:c2.csv", "/failed:c2f.csv");
			// %null% removes extension_alt2 and listindirectory becomes 0; cnosuch exists nowhere,
			// so its row goes to the failed file.
			Bam.Csv("c2u.csv", "alias,displayname,extension_alt2,listindirectory", "cupdate1,After,%null%,0", "cnosuch,Nobody,1,");
			Assert.Contains("cupdate1 successfully updated.", Bam.Run("/update", "/systemcontacts", "/input:c2u.csv", "/failed:c2uf.csv"));
			Assert.Contains("cnosuch", Bam.Read("c2uf.csv"));
			Assert.Contains(",After,,,,0,", ContactLine("cupdate1"));
			// 6201 stays while the cell after it, the removed 6202, is now empty.
			Assert.Contains(",6201,,", ContactLine("cupdate1"));
		}

		[Fact]
		public void DeleteRemovesContacts()
		{
			Bam.Csv("c3.csv", "alias,displayname", "cdelete1,Delete Me");
			Bam.Run("/create", "/systemcontacts", "/input:c3.csv", "/failed:c3f.csv");
			Bam.Csv("c3d.csv", "alias", "cdelete1");
			Assert.Contains("cdelete1 successfully deleted.", Bam.Run("/delete", "/systemcontacts", "/input:c3d.csv", "/failed:c3df.csv"));
			// Null means no exported row holds the alias any more.
			Assert.Null(ContactLine("cdelete1"));
		}
	}
}
