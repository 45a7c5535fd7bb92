/*
 * Loads a small CSV into an XmlDocument through XmlCsvReader and checks how column names and
 * quoted cells come out.
 */
using System.IO;
using System.Xml;
using Microsoft.Xml;
using Xunit;

namespace BulkAdministrationManager.Tests
{
	public class CsvReaderTests
	{
		[Fact]
		public void QuotedCellsAndRepeatedColumnsBecomeAttributes()
		{
			string path = Bam.Csv("r1.csv", "Alias,JUNK,junk,DisplayName", "a1,x,y,\"Smith, John \"\"JJ\"\"", "second line\"", "", "a2,,,Plain");
			XmlCsvReader reader = new XmlCsvReader();
			reader.ColumnsAsAttributes = true;
			reader.FirstRowHasColumnNames = true;
			reader.RootName = "data";
			reader.RowName = "row";
			reader.Href = path;
			XmlDocument document = new XmlDocument();
			document.Load(reader);
			// Names are lower-cased and a repeated name gets a number: JUNK, junk become junk,
			// junk1.
			Assert.Equal(new[] { "alias", "junk", "junk1", "displayname" }, reader.ColumnNames);
			XmlNodeList rows = document.SelectNodes("data/row");
			Assert.Equal(2, rows.Count);
			// The quoted cell spans two lines and keeps its break; doubled quotes become one, and
			// the blank line yields no row, hence two rows.
			Assert.Equal("Smith, John \"JJ\"\r\nsecond line".Replace("\r\n", System.Environment.NewLine), rows[0].Attributes["displayname"].Value);
			Assert.Equal(4, rows[1].Attributes.Count);
		}
	}
}
