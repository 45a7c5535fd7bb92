/*
 * The final wizard page, which shows the outcome of a bulk create, update, delete or export task.
 * When the page is shown, it loads the shared options, puts the wizard into a finished state and
 * reads the failed, success and total counts from the step registered as "WizardStep4". It then
 * fills a list box with summary lines for the selected action. The link label opens the
 * failed-objects file or the export output file, and falls back to notepad when the shell cannot
 * open it. The bamOptions field is set in the show handler and read by the click handler, so the
 * page must be shown before the link is clicked.
 */
namespace Calranex.Unity.BulkAdministrationManager.Wizard
{
	using System;
	using System.Drawing;
	using System.ComponentModel;
	using System.Windows.Forms;
	using System.Text;
	using TSWizards;
	using OptionsLibrary;
	using Process;
	using UtilityLibrary;


	//--------------------------------------------------------------------------------------
	///<summary>
	///	Represents the Wizard's Fifth Step (results of performing bulk admin task)
	/// </summary>
    public class WizardStep5 : BaseExteriorStep
	{
		private System.Windows.Forms.Label labelResults;
		private System.Windows.Forms.ListBox listBoxResults;
		/// <summary>
		/// Its text and visibility are set again in the show handler, depending on the action and
		/// on whether any objects failed.
		/// </summary>
		private System.Windows.Forms.LinkLabel linkLabelViewFailedObjectsFile;
		/// <summary>
		/// The designer container released in Dispose; it may be null, which is why Dispose checks
		/// it.
		/// </summary>
		private System.ComponentModel.IContainer components = null;
		/// <summary>
		/// A switch shared by the whole application; its TraceVerbose level gates the entry and
		/// exit messages in every method here.
		/// </summary>
		private static System.Diagnostics.TraceSwitch generalTraceSwitch =
			UnityLoggerSettings.applicationTraceSwitch;			//used to trace application
		/// <summary>
		/// Holds null until the show handler assigns it; the link click handler dereferences it, so
		/// it relies on the page having been shown first.
		/// </summary>
		private Calranex.Unity.BulkAdministrationManager.OptionsLibrary.BamOptions bamOptions;


		//-----------------------------------------------------------
		///<summary>
		///	Constructor for Class WizardStep5.  No Parameters
		/// </summary>
		public WizardStep5()
		{
			// The full method name is built only when verbose tracing is on; otherwise it stays
			// empty and WriteLineIf writes nothing.
			string entering = generalTraceSwitch.TraceVerbose ?
				"Calranex.Unity.BulkAdministrationManager.Wizard.WizardStep5.WizardStep5()" : "";

			System.Diagnostics.Trace.WriteLineIf(generalTraceSwitch.TraceVerbose, "Entering: " + entering);
			InitializeComponent();

			System.Diagnostics.Trace.WriteLineIf(generalTraceSwitch.TraceVerbose, " Exiting: " + entering);
		}//end WizardStep5


		//-----------------------------------------------------------
		///<summary>
		///  Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// The usual dispose pattern: managed components are released only on an explicit
			// dispose, never during finalization.
			if( disposing )
			{
				if( components != null )
					components.Dispose();
			}
			base.Dispose( disposing );
		}//end Dispose


		//-----------------------------------------------------------
		///<summary>
		///  Required method for Designer support.
		///  All code in the method was either auto-generated from the .NET IDE
		///  form designer or the resx.
		/// </summary>
		private void InitializeComponent()
		{
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(WizardStep5));
			this.labelResults = new System.Windows.Forms.Label();
			this.listBoxResults = new System.Windows.Forms.ListBox();
			this.linkLabelViewFailedObjectsFile = new System.Windows.Forms.LinkLabel();
			this.SuspendLayout();
			// 
			// Description
			// 
			this.Description.Name = "Description";
			this.Description.Size = ((System.Drawing.Size)(resources.GetObject("Description.Size")));
			this.Description.Text = resources.GetString("Description.Text");
			// 
			// labelResults
			// 
			this.labelResults.AccessibleDescription = resources.GetString("labelResults.AccessibleDescription");
			this.labelResults.AccessibleName = resources.GetString("labelResults.AccessibleName");
			this.labelResults.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("labelResults.Anchor")));
			this.labelResults.AutoSize = ((bool)(resources.GetObject("labelResults.AutoSize")));
			this.labelResults.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("labelResults.Dock")));
			this.labelResults.Enabled = ((bool)(resources.GetObject("labelResults.Enabled")));
			this.labelResults.Font = ((System.Drawing.Font)(resources.GetObject("labelResults.Font")));
			this.labelResults.Image = ((System.Drawing.Image)(resources.GetObject("labelResults.Image")));
			this.labelResults.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("labelResults.ImageAlign")));
			this.labelResults.ImageIndex = ((int)(resources.GetObject("labelResults.ImageIndex")));
			this.labelResults.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("labelResults.ImeMode")));
			this.labelResults.Location = ((System.Drawing.Point)(resources.GetObject("labelResults.Location")));
			this.labelResults.Name = "labelResults";
			this.labelResults.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("labelResults.RightToLeft")));
			this.labelResults.Size = ((System.Drawing.Size)(resources.GetObject("labelResults.Size")));
			this.labelResults.TabIndex = ((int)(resources.GetObject("labelResults.TabIndex")));
			this.labelResults.Text = resources.GetString("labelResults.Text");
			this.labelResults.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("labelResults.TextAlign")));
			this.labelResults.Visible = ((bool)(resources.GetObject("labelResults.Visible")));
			// 
			// listBoxResults
			// 
			this.listBoxResults.AccessibleDescription = resources.GetString("listBoxResults.AccessibleDescription");
			this.listBoxResults.AccessibleName = resources.GetString("listBoxResults.AccessibleName");
			this.listBoxResults.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("listBoxResults.Anchor")));
			this.listBoxResults.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("listBoxResults.BackgroundImage")));
			this.listBoxResults.ColumnWidth = ((int)(resources.GetObject("listBoxResults.ColumnWidth")));
			this.listBoxResults.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("listBoxResults.Dock")));
			this.listBoxResults.Enabled = ((bool)(resources.GetObject("listBoxResults.Enabled")));
			this.listBoxResults.Font = ((System.Drawing.Font)(resources.GetObject("listBoxResults.Font")));
			this.listBoxResults.HorizontalExtent = ((int)(resources.GetObject("listBoxResults.HorizontalExtent")));
			this.listBoxResults.HorizontalScrollbar = ((bool)(resources.GetObject("listBoxResults.HorizontalScrollbar")));
			this.listBoxResults.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("listBoxResults.ImeMode")));
			this.listBoxResults.IntegralHeight = ((bool)(resources.GetObject("listBoxResults.IntegralHeight")));
			this.listBoxResults.ItemHeight = ((int)(resources.GetObject("listBoxResults.ItemHeight")));
			this.listBoxResults.Location = ((System.Drawing.Point)(resources.GetObject("listBoxResults.Location")));
			this.listBoxResults.Name = "listBoxResults";
			this.listBoxResults.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("listBoxResults.RightToLeft")));
			this.listBoxResults.ScrollAlwaysVisible = ((bool)(resources.GetObject("listBoxResults.ScrollAlwaysVisible")));
			this.listBoxResults.Size = ((System.Drawing.Size)(resources.GetObject("listBoxResults.Size")));
			this.listBoxResults.TabIndex = ((int)(resources.GetObject("listBoxResults.TabIndex")));
			this.listBoxResults.Visible = ((bool)(resources.GetObject("listBoxResults.Visible")));
			// 
			// linkLabelViewFailedObjectsFile
			// 
			this.linkLabelViewFailedObjectsFile.AccessibleDescription = resources.GetString("linkLabelViewFailedObjectsFile.AccessibleDescription");
			this.linkLabelViewFailedObjectsFile.AccessibleName = resources.GetString("linkLabelViewFailedObjectsFile.AccessibleName");
			this.linkLabelViewFailedObjectsFile.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("linkLabelViewFailedObjectsFile.Anchor")));
			this.linkLabelViewFailedObjectsFile.AutoSize = ((bool)(resources.GetObject("linkLabelViewFailedObjectsFile.AutoSize")));
			this.linkLabelViewFailedObjectsFile.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("linkLabelViewFailedObjectsFile.Dock")));
			this.linkLabelViewFailedObjectsFile.Enabled = ((bool)(resources.GetObject("linkLabelViewFailedObjectsFile.Enabled")));
			this.linkLabelViewFailedObjectsFile.Font = ((System.Drawing.Font)(resources.GetObject("linkLabelViewFailedObjectsFile.Font")));
			this.linkLabelViewFailedObjectsFile.Image = ((System.Drawing.Image)(resources.GetObject("linkLabelViewFailedObjectsFile.Image")));
			this.linkLabelViewFailedObjectsFile.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("linkLabelViewFailedObjectsFile.ImageAlign")));
			this.linkLabelViewFailedObjectsFile.ImageIndex = ((int)(resources.GetObject("linkLabelViewFailedObjectsFile.ImageIndex")));
			this.linkLabelViewFailedObjectsFile.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("linkLabelViewFailedObjectsFile.ImeMode")));
			this.linkLabelViewFailedObjectsFile.LinkArea = ((System.Windows.Forms.LinkArea)(resources.GetObject("linkLabelViewFailedObjectsFile.LinkArea")));
			this.linkLabelViewFailedObjectsFile.Location = ((System.Drawing.Point)(resources.GetObject("linkLabelViewFailedObjectsFile.Location")));
			this.linkLabelViewFailedObjectsFile.Name = "linkLabelViewFailedObjectsFile";
			this.linkLabelViewFailedObjectsFile.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("linkLabelViewFailedObjectsFile.RightToLeft")));
			this.linkLabelViewFailedObjectsFile.Size = ((System.Drawing.Size)(resources.GetObject("linkLabelViewFailedObjectsFile.Size")));
			this.linkLabelViewFailedObjectsFile.TabIndex = ((int)(resources.GetObject("linkLabelViewFailedObjectsFile.TabIndex")));
			this.linkLabelViewFailedObjectsFile.TabStop = true;
			this.linkLabelViewFailedObjectsFile.Text = resources.GetString("linkLabelViewFailedObjectsFile.Text");
			this.linkLabelViewFailedObjectsFile.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("linkLabelViewFailedObjectsFile.TextAlign")));
			this.linkLabelViewFailedObjectsFile.Visible = ((bool)(resources.GetObject("linkLabelViewFailedObjectsFile.Visible")));
			this.linkLabelViewFailedObjectsFile.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.linkLabelViewFailedObjectsFile_LinkClicked);
			// 
			// WizardStep5
			// 
			this.AccessibleDescription = resources.GetString("$this.AccessibleDescription");
			this.AccessibleName = resources.GetString("$this.AccessibleName");
			this.AutoScroll = ((bool)(resources.GetObject("$this.AutoScroll")));
			this.AutoScrollMargin = ((System.Drawing.Size)(resources.GetObject("$this.AutoScrollMargin")));
			this.AutoScrollMinSize = ((System.Drawing.Size)(resources.GetObject("$this.AutoScrollMinSize")));
			this.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("$this.BackgroundImage")));
			this.Controls.Add(this.linkLabelViewFailedObjectsFile);
			this.Controls.Add(this.listBoxResults);
			this.Controls.Add(this.labelResults);
			this.Enabled = ((bool)(resources.GetObject("$this.Enabled")));
			this.Font = ((System.Drawing.Font)(resources.GetObject("$this.Font")));
			this.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("$this.ImeMode")));
			this.IsFinished = true;
			this.Location = ((System.Drawing.Point)(resources.GetObject("$this.Location")));
			this.Name = "WizardStep5";
			this.NextStep = "FINISHED";
			this.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("$this.RightToLeft")));
			this.Size = ((System.Drawing.Size)(resources.GetObject("$this.Size")));
			this.StepDescription = "Calranex Unity Connection Bulk Administration Manager Finished.";
			this.ShowStep += new TSWizards.ShowStepEventHandler(this.WizardStep5_ShowStep);
			this.Controls.SetChildIndex(this.labelResults, 0);
			this.Controls.SetChildIndex(this.listBoxResults, 0);
			this.Controls.SetChildIndex(this.linkLabelViewFailedObjectsFile, 0);
			this.Controls.SetChildIndex(this.Description, 0);
			this.ResumeLayout(false);
		}//end InitializeComponent


		//---------------------------------------------------------------
		///<summary>
		///  This Event Handler handles the initial setup of WizardPage5
		///  and displays the results of our bulk administration task.
		/// </summary>
		private void WizardStep5_ShowStep(object sender, TSWizards.ShowStepEventArgs e)
		{
			string entering = generalTraceSwitch.TraceVerbose ?
				"Calranex.Unity.BulkAdministrationManager.Wizard.WizardStep5.WizardStep5_ShowStep()" : "";
			
			System.Diagnostics.Trace.WriteLineIf(generalTraceSwitch.TraceVerbose, "Entering: " + entering);

			// The action, the input and output paths and the failed-file path all come from this
			// options object.
			bamOptions = BamOptions.GetBamOptions();

			// Finalize wizard settings.
			base.Wizard.CancelEnabled = false;
			base.Wizard.HelpEnabled = true;
			// Together with IsFinished being true, this lets the user close the wizard once Finish
			// is available, while Cancel stays disabled.
			base.Wizard.AllowClose = TSWizards.AllowClose.WhenFinishEnabled;
			
			// WizardOutput is wrapped as an OutputMethod delegate and handed to BamOutput.
			OutputMethod outputMethod = new OutputMethod(WizardOutput);
			BamOutput output = new BamOutput(outputMethod);

			// The wizard must hold a step named "WizardStep4" of type WizardStep4; otherwise the
			// 'as' cast gives null and the count calls below throw.
			WizardStep4 step4 = Wizard.GetStep ( "WizardStep4" ) as WizardStep4;
			int countFailed = step4.GetCountFailed ();
			int countSuccess = step4.GetCountSuccess ();
			int countTotal = step4.GetCountTotal ();

			// number skipped is the number of objects wizard operated on minus failed - minus success
			int countSkipped = countTotal - countFailed - countSuccess;

			// An action outside these four cases adds no lines and leaves the link label as the
			// designer set it.
			switch ( bamOptions.Action )
			{
			case actionType.Create:
				listBoxResults.Items.Add( "Source:                       " + bamOptions.InputFile );
				listBoxResults.Items.Add( "Total Number of Objects:      " + countTotal.ToString () );
				listBoxResults.Items.Add( "Objects Successfully Created: " + countSuccess.ToString () );
				listBoxResults.Items.Add( "Objects Failed:               " + countFailed.ToString () );
				
				// For example, a total of 10 with 7 successes and 2 failures gives a skipped count
				// of 1, so this line is added; with no skipped objects it is omitted.
				if ( countSkipped > 0 )
					listBoxResults.Items.Add( "Objects Skipped:              " + countSkipped.ToString () );
				
				// The link appears only when there are failures to view; otherwise it is hidden,
				// so the click handler never runs for this case.
				if ( countFailed > 0 )
					linkLabelViewFailedObjectsFile.Text = "View Failed Objects File";
				else
					linkLabelViewFailedObjectsFile.Visible = false;
				
				break;

			case actionType.Update:
				listBoxResults.Items.Add( "Source:                       " + bamOptions.InputFile );
				listBoxResults.Items.Add( "Total Number of Objects:      " + countTotal.ToString () );
				listBoxResults.Items.Add( "Objects Successfully Updated: " + countSuccess.ToString () );
				listBoxResults.Items.Add( "Objects Failed:               " + countFailed.ToString () );
				
				if ( countSkipped > 0 )
					listBoxResults.Items.Add( "Objects Skipped:              " + countSkipped.ToString () );

				if ( countFailed > 0 )
					linkLabelViewFailedObjectsFile.Text = "View Failed Objects File";
				else
					linkLabelViewFailedObjectsFile.Visible = false;

				break;
			case actionType.Delete:
				listBoxResults.Items.Add( "Source:                       " + bamOptions.InputFile );
				listBoxResults.Items.Add( "Total Number of Objects:      " + countTotal.ToString () );
				listBoxResults.Items.Add( "Objects Successfully Deleted: " + countSuccess.ToString () );
				listBoxResults.Items.Add( "Objects Failed:               " + countFailed.ToString () );
				
				if ( countSkipped > 0 )
					listBoxResults.Items.Add( "Objects Skipped:              " + countSkipped.ToString () );

				if ( countFailed > 0 )
					linkLabelViewFailedObjectsFile.Text = "View Failed Objects File";
				else
					linkLabelViewFailedObjectsFile.Visible = false;

				break;
			// An export reports no failed or skipped counts, and its link always stays visible and
			// opens the output file.
			case actionType.Export:
				listBoxResults.Items.Add( "Destination:                   " + bamOptions.OutputFile );
				listBoxResults.Items.Add( "Total Number of Objects:       " + countTotal.ToString () );
				listBoxResults.Items.Add( "Objects Successfully Exported: " + countSuccess.ToString () );
				// Two blank rows keep the export list the same length as the five-row lists of the
				// other actions.
				listBoxResults.Items.Add( "" );
				listBoxResults.Items.Add( "" );
				linkLabelViewFailedObjectsFile.Text = "View Export Objects File";
				break;
			}

			System.Diagnostics.Trace.WriteLineIf(generalTraceSwitch.TraceVerbose, " Exiting: " + entering);
		}//end WizardStep5_ShowStep


		//---------------------------------------------------------------
		///<summary>
		///  This is the LinkLabelLinkClickedEvent handler method used
		///  to view the output file (list of failed objects) from the
		///  task performed to the user
		/// </summary>
		private void linkLabelViewFailedObjectsFile_LinkClicked(object sender, System.Windows.Forms.LinkLabelLinkClickedEventArgs e)
		{
			string entering = generalTraceSwitch.TraceVerbose ?
				"Calranex.Unity.BulkAdministrationManager.Wizard.WizardStep5.linkLabelViewFailedObjectsFile_LinkClicked()" : "";
			
			System.Diagnostics.Trace.WriteLineIf(generalTraceSwitch.TraceVerbose, "Entering: " + entering);
			// Declared outside the try so that the catch block can pass the same path to notepad.
			string theFile = "";

			try
			{
				//for all actions other than export, we show the failed file
				if ( bamOptions.Action != actionType.Export )
				{
					theFile = bamOptions.FailedFile;
					// Process.Start with a bare file path opens it with the program associated
					// with its extension.
					System.Diagnostics.Process.Start( theFile );
				}
				else
				{
					// An export has no failed file, so the link opens the export destination
					// instead.
					theFile = bamOptions.OutputFile;
					System.Diagnostics.Process.Start( theFile );
				}
			}
			catch ( System.ComponentModel.Win32Exception )
			{
				//if we cant determine the program that should open the file
				//then we should use notepad
				System.Diagnostics.Process.Start( "notepad", "\"" + theFile + "\"" );
			}
			finally
			{
				// Runs even if the notepad fallback throws, so the exit trace is always written;
				// only a Win32Exception is handled above.
				System.Diagnostics.Trace.WriteLineIf(generalTraceSwitch.TraceVerbose, " Exiting: " + entering);
			}

		}//end linkLabelViewFailedObjectsFile_LinkClicked


		//---------------------------------------------------------------
		/// <summary>
		/// Writes output (late binding used for output method)
		/// </summary>
		/// <param name="value">Message to write.</param>
		private void WizardOutput( string value )
		{
			// Every message routed here is shown as a modal error box titled "Fatal Error", then
			// traced without checking the trace switch.
			MessageBox.Show( value, "Fatal Error", MessageBoxButtons.OK, MessageBoxIcon.Error );
			System.Diagnostics.Trace.WriteLine( value );
		}//end WizardOutput
	}//end class WizardStep5
}//end namespace Calranex.Unity.BulkAdministrationManager.Wizard
