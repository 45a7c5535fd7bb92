/*
 * Creates, updates and deletes subscribers through bam.sh and checks each result by exporting all
 * subscribers again and reading one alias's row as column=value pairs. Where the command line
 * can't set things up, the tests reach into the directory database in process, through the data
 * layer and SqlHelper, to set a message count or find the stream folder. Each test uses aliases of
 * its own and extensions from 4000 on, so their rows don't meet.
 */
using System;
using System.Data;
using System.IO;
using System.Linq;
using Calranex.Unity.BulkAdministrationManager.DataLayer;
using Microsoft.ApplicationBlocks.Data;
using Xunit;

namespace BulkAdministrationManager.Tests
{
	[Collection("InProcess")]
	public class SubscriberTests
	{
		/// <summary>
		/// Header of the create input: the first data row fills every column, the other two only
		/// the first five.
		/// </summary>
		private const string Header = "alias,displayname,extension,cosdisplayname,mediaswitchdisplayname,extension_alt1,extension_alt2,transfertype,transferrings,transferextension,maxmsglen,mwiextension,phonenumber_homephone,active_homephone,phonenumber_pager,afterdialdigits_pager,smtpaddress_textpager1,active_textpager1,voicemailpasswordhash,imapservice_remoteserverdisplayname,imapservice_accountlogin,webdavservice_remoteserverdisplayname,webdavservice_accountlogin,webdavservice_serverurlsuffix";

		private static string[] ExportLine(string alias)
		{
			Bam.Run("/export", "/subscribers", "/output:so.csv");
			string[] lines = File.ReadAllLines(Path.Combine(Bam.WorkDir, "so.csv"));
			string[] header = lines[0].Split(',');
			// The row is found by its alias followed by a comma, so screate1 doesn't match a
			// screate10 row.
			string[] values = lines.First(l => l.StartsWith(alias + ",")).Split(',');
			// Pairs each header name with that row's cell, e.g. alias,extension over screate1,4001
			// gives alias=screate1 and extension=4001; a comma inside a value would shift every
			// pair after it.
			return header.Select((h, i) => h + "=" + values[i]).ToArray();
		}

		[Fact]
		public void CreateMakesSubscribersWithAllTheirParts()
		{
			Bam.Csv("s1.csv", Header,
				"screate1,Sub One,4001,Restricted Subscriber,Default Phone System,94001,94002,1,6,4999,120,4001,5551001,1,5551004,99,s1@pager.example,1,0123456789abcdef0123456789abcdef,IMAP Mail Server,s1@imap,WebDAV Mail Server,s1dav,exchange/s1",
				"screate2,Sub Two,4002,No Such COS,Default Phone System,,,,,,,,,,,,,,,,,,,",
				"screate3,Sub Three,1001,Default Subscriber,Default Phone System,,,,,,,,,,,,,,,,,,,");
			// screate2 fails on its unknown class of service and screate3 on extension 1001, which
			// seeded jsmith holds; both reasons go to the failed file while screate1 is created.
			string output = Bam.Run("/create", "/subscribers", "/input:s1.csv", "/failed:s1f.csv", "/templatealias:defaultsubscribertemplate");
			Assert.Contains("screate1 successfully created.", output);
			string failed = Bam.Read("s1f.csv");
			Assert.Contains("CosDisplayName (No Such COS) could not be found.", failed);
			Assert.Contains("The extension 1001 is already in use", failed);
			string[] exported = ExportLine("screate1");
			// The password hash and the mail server display names are given in the input but not
			// checked in the export.
			foreach (string pair in new[] { "extension=4001", "cosdisplayname=Restricted Subscriber", "mediaswitchdisplayname=Default Phone System",
				"extension_alt1=94001", "extension_alt2=94002", "transfertype=1", "transferrings=6", "transferextension=4999", "maxmsglen=120",
				"mwiextension=4001", "phonenumber_homephone=5551001", "active_homephone=1", "phonenumber_pager=5551004", "afterdialdigits_pager=99",
				"smtpaddress_textpager1=s1@pager.example", "imapservice_accountlogin=s1@imap", "webdavservice_accountlogin=s1dav",
				"webdavservice_serverurlsuffix=exchange/s1" })
				Assert.Contains(pair, exported);
		}

		[Fact]
		public void UpdateChangesRemovesAndCreatesContacts()
		{
			Bam.Csv("s2.csv", "alias,displayname,extension,extension_alt1,imapservice_remoteserverdisplayname,imapservice_accountlogin", "supdate1,Before,4011,94011,IMAP Mail Server,supdate1@imap");
			Bam.Run("/create", "/subscribers", "/input:s2.csv", "/failed:s2f.csv", "/templatealias:defaultsubscribertemplate");
			// %null% clears extension_alt1; supdatecontact has no subscriber, and
			// /createsystemcontacts turns that row into a new system contact instead of a failure.
			Bam.Csv("s2u.csv", "alias,displayname,extension_alt1,maxmsglen", "supdate1,After,%null%,240", "supdatecontact,Made Contact,,");
			string output = Bam.Run("/update", "/subscribers", "/input:s2u.csv", "/failed:s2uf.csv", "/createsystemcontacts");
			Assert.Contains("supdate1 successfully updated.", output);
			Assert.Contains("supdatecontact successfully created.", output);
			string[] exported = ExportLine("supdate1");
			Assert.Contains("displayname=After", exported);
			// The cell is empty after the pair's equals sign, showing the alternate extension was
			// removed.
			Assert.Contains("extension_alt1=", exported);
			Assert.Contains("maxmsglen=240", exported);
			Bam.Run("/export", "/systemcontacts", "/output:s2c.csv");
			Assert.Contains("supdatecontact", Bam.Read("s2c.csv"));
			// A login that another subscriber holds is refused, and the old account stays.
			Bam.Csv("s2m.csv", "alias,imapservice_accountlogin", "supdate1,jsmith@imap.example");
			Assert.Contains("supdate1 was updated but some changes failed.", Bam.Run("/update", "/subscribers", "/input:s2m.csv", "/failed:s2mf.csv"));
			Assert.Contains("imapservice_accountlogin=supdate1@imap", ExportLine("supdate1"));
		}

		[Fact]
		public void AVoiceNameThatCannotBeCopiedIsReportedButStopsNoChange()
		{
			// The file only has to exist; it holds no real audio.
			File.WriteAllText(Path.Combine(Bam.WorkDir, "s4.wav"), "RIFF");
			Bam.Csv("s4.csv", "alias,displayname,extension,voicename", "svoice1,Before,4031,s4.wav");
			Bam.Csv("s4u.csv", "alias,displayname,voicename", "svoice1,After,s4.wav");
			string streams;
			using (var connection = Helper.OpenConnection())
				streams = (string)DBQuery.GetConfigurationSetting("System.SystemSetup.DirectoryDatabase.StreamFileLocation", connection);
			// Moving the stream folder away makes copying the voice name fail on both create and
			// update.
			Directory.Move(streams, streams + ".away");
			try
			{
				Assert.Contains("svoice1 was created but some changes failed.", Bam.Run("/create", "/subscribers", "/input:s4.csv", "/failed:s4f.csv", "/templatealias:defaultsubscribertemplate"));
				Assert.Contains("Unable to copy voice name file", Bam.Read("s4f.csv"));
				Assert.Contains("svoice1 was updated but some changes failed.", Bam.Run("/update", "/subscribers", "/input:s4u.csv", "/failed:s4uf.csv"));
			}
			finally
			{
				// Moved back in finally so later tests find the stream folder.
				Directory.Move(streams + ".away", streams);
			}
			// The display name still changed, so the voice name failure didn't stop the rest of
			// the update.
			Assert.Contains("displayname=After", ExportLine("svoice1"));
		}

		[Fact]
		public void DeleteRefusesMailboxesWithMessagesUnlessForced()
		{
			Bam.Csv("s3.csv", "alias,displayname,extension", "sdelete1,Empty Box,4021", "sdelete2,Full Box,4022");
			Bam.Run("/create", "/subscribers", "/input:s3.csv", "/failed:s3f.csv", "/templatealias:defaultsubscribertemplate");
			using (var connection = Helper.OpenConnection())
				SqlHelper.ExecuteNonQuery(connection, CommandType.Text, "UPDATE tbl_mailboxmap SET messagecount = 3 WHERE isprimary = 1 AND userobjectid = '" + DBQuery.GetObjectId("sdelete2") + "'");
			Bam.Csv("s3d.csv", "alias", "sdelete1", "sdelete2");
			// Without /forcedeletion the empty sdelete1 goes and the full sdelete2 is refused.
			string output = Bam.Run("/delete", "/subscribers", "/input:s3d.csv", "/failed:s3df.csv");
			Assert.Contains("sdelete1 successfully deleted.", output);
			Assert.Contains("The subscriber has messages", Bam.Read("s3df.csv"));
			// The same file again with /forcedeletion: sdelete2 is deleted despite its messages.
			Assert.Contains("sdelete2 successfully deleted.", Bam.Run("/delete", "/subscribers", "/input:s3d.csv", "/failed:s3df.csv", "/forcedeletion"));
			Bam.Run("/export", "/subscribers", "/output:s3o.csv");
			// No alias starting with sdelete is left in a full export.
			Assert.DoesNotContain("sdelete", Bam.Read("s3o.csv"));
		}
	}
}
