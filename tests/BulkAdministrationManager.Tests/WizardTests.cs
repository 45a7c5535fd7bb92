/*
 * Drives the wizard form in this process through a subscriber create. The test opens the form,
 * clicks its next button step by step, and fills in the file text boxes. It then pumps the message
 * loop until the finish step appears and checks both the results list and the failed file.
 */
using System;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using Calranex.Unity.BulkAdministrationManager.OptionsLibrary;
using Calranex.Unity.BulkAdministrationManager.Wizard;
using Xunit;

namespace BulkAdministrationManager.Tests
{
	/// <summary>
	/// Drives the wizard's own classes in this process (needs a display: tests/run.sh uses xvfb-run).
	/// </summary>
	[Collection("InProcess")]
	public class WizardTests
	{
		private static BamWizard Open()
		{
			BamWizard wizard = new BamWizard();
			// Showing the form makes its buttons visible, which PerformClick needs before it
			// raises Click.
			wizard.Show();
			return wizard;
		}

		private static void Set(BamWizard wizard, string name, string text)
		{
			// Only the current step's direct children are searched, so an index error means the
			// control is not on this step.
			wizard.CurrentStep.Controls.Find(name, false)[0].Text = text;
		}

		private static void Next(Form form)
		{
			((Button) form.Controls.Find("next", true)[0]).PerformClick();
		}

		[Fact]
		public void CreateRunsToTheFinishPage()
		{
			// Basing the alias on ticks avoids clashes with users left by earlier runs, and the
			// modulo keeps it to at most eight digits.
			string alias = "wiz" + DateTime.Now.Ticks % 100000000;
			string input = Bam.Csv("wizard.csv", "alias,templatealias", alias + ",defaultsubscribertemplate", alias + "b,nosuchtemplate");
			// Deleting the file first means the later read sees only this run's failures.
			File.Delete(Path.Combine(Bam.WorkDir, "wizard.failed.csv"));
			Control.CheckForIllegalCrossThreadCalls = true;   // the processing thread must leave the controls to the UI thread
			using (BamWizard wizard = Open())
			{
				Assert.IsType<WizardStep1>(wizard.CurrentStep);
				Next(wizard);
				WizardStep2 step2 = Assert.IsType<WizardStep2>(wizard.CurrentStep);
				Assert.Equal(actionType.Create, step2.GetOperation());
				Assert.Equal(objectType.Subscribers, step2.GetObject());
				Next(wizard);
				Set(wizard, "textBoxCSVFile", input);
				Set(wizard, "textBoxFailedObjectsFile", Path.Combine(Bam.WorkDir, "wizard.failed.csv"));
				Next(wizard);
				// Processing runs off the UI thread, so DoEvents lets its marshalled updates go
				// through, polling every 20 ms for up to 60 s.
				for (DateTime end = DateTime.Now.AddSeconds(60); !(wizard.CurrentStep is WizardStep5) && DateTime.Now < end; Thread.Sleep(20))
					Application.DoEvents();
				Assert.IsType<WizardStep5>(wizard.CurrentStep);
				string results = string.Join("|", ((ListBox) wizard.Controls.Find("listBoxResults", true)[0]).Items.Cast<object>());
				// The " +" parts allow padding spaces; one row succeeds and the nosuchtemplate row
				// fails.
				Assert.Matches("Total Number of Objects: +2\\|Objects Successfully Created: 1\\|Objects Failed: +1", results);
				Assert.Contains(alias + "b,nosuchtemplate", Bam.Read("wizard.failed.csv"));
			}
		}
	}
}
