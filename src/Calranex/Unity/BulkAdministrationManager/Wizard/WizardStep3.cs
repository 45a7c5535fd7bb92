/*
 * Lets the user pick the CSV file for a create, update or delete run plus a file for failed
 * records, or a target file for an export, and holds the wizard on this step until those choices
 * pass checks. ShowStep reads the shared options, clears the boxes when the action has changed,
 * and shows or hides the failed-file controls. Every text change calls SetNextStep, which sets the
 * following step only once the required boxes are filled. On leaving, ValidateStep copies the
 * boxes into the options through SetOptions, then runs CheckForErrors and the file checks in turn.
 * The first failure cancels the move. The input check also parses the CSV into XML and passes it
 * to the process object for its preliminary checks.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Diagnostics;
using System.IO;
using System.Resources;
using System.Xml;
using System.Windows.Forms;
using TSWizards;
using Calranex.Unity.BulkAdministrationManager.OptionsLibrary;
using Calranex.Unity.BulkAdministrationManager.Process;
using Calranex.Unity.BulkAdministrationManager.UtilityLibrary;
using Microsoft.ApplicationBlocks.ExceptionManagement;
using Microsoft.Xml;

namespace Calranex.Unity.BulkAdministrationManager.Wizard
{
	/// <summary>
	/// A wizard page whose layout comes from the resource file, while its behaviour comes from the
	/// ShowStep and ValidateStep handlers wired in InitializeComponent.
	/// </summary>
	public class WizardStep3 : TSWizards.BaseInteriorStep
	{
		private System.Windows.Forms.Label labelQuestion1;
		private System.Windows.Forms.Label labelCSVFile;
		private System.Windows.Forms.TextBox textBoxCSVFile;
		private System.Windows.Forms.Button buttonBrowseCSVFile;
		private System.Windows.Forms.Button buttonBrowseFailedObjectsFile;
		private System.Windows.Forms.TextBox textBoxFailedObjectsFile;
		private System.Windows.Forms.Label labelFailedObjectsFile;
		private System.Windows.Forms.Label labelQuestion2;
		private System.Windows.Forms.OpenFileDialog openFileDialog;
		/// <summary>
		/// Every method logs its entry and exit through this switch when verbose tracing is on.
		/// </summary>
		static TraceSwitch generalTraceSwitch = UnityLoggerSettings.applicationTraceSwitch;
		/// <summary>
		/// Options object fetched on each ShowStep. SetOptions writes the chosen file names into
		/// it, and the validators read them back from it.
		/// </summary>
		private BamOptions bamOptions;
		/// <summary>
		/// Starts as NoAction, so the first ShowStep always differs from it and clears both boxes.
		/// After that it holds the action seen on the last show.
		/// </summary>
		private actionType previousAction = actionType.NoAction;
		/// <summary>
		/// Set only by validateInputFile, so it stays null for exports and for an empty input name.
		/// </summary>
		private BamProcess bamProcess;
		private System.Windows.Forms.Label labelStatus;
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;

		/// <summary>
		/// The constructor only builds the controls. Options are not read until the step is shown.
		/// </summary>
		public WizardStep3()
		{
			// This call is required by the Windows.Forms Designer.
			
			string strMethodName = "Calranex.Unity.BulkAdministrationManager.Wizard.WizardStep3.WizardStep3()";
			Trace.WriteLineIf(generalTraceSwitch.TraceVerbose,"Entering: " + strMethodName);
			InitializeComponent();

			Trace.WriteLineIf(generalTraceSwitch.TraceVerbose,"Entering: " + strMethodName);
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// Managed components are released only on an explicit Dispose, not from the finalizer
			// path.
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}
		/// <summary>
		/// Sets every control property from the WizardStep3 resources and wires the Browse buttons,
		/// the TextChanged handlers and the ShowStep and ValidateStep events. It also fixes
		/// WizardStep2 as the step before this one.
		/// </summary>
		private void InitializeComponent()
		{
			ResourceManager resources = new ResourceManager(typeof(WizardStep3));
			this.labelQuestion1 = new System.Windows.Forms.Label();
			this.labelCSVFile = new System.Windows.Forms.Label();
			this.textBoxCSVFile = new System.Windows.Forms.TextBox();
			this.buttonBrowseCSVFile = new System.Windows.Forms.Button();
			this.buttonBrowseFailedObjectsFile = new System.Windows.Forms.Button();
			this.textBoxFailedObjectsFile = new System.Windows.Forms.TextBox();
			this.labelFailedObjectsFile = new System.Windows.Forms.Label();
			this.labelQuestion2 = new System.Windows.Forms.Label();
			this.openFileDialog = new System.Windows.Forms.OpenFileDialog();
			this.labelStatus = new System.Windows.Forms.Label();
			this.SuspendLayout();
			// 
			// Description
			// 
			this.Description.Location = ((System.Drawing.Point)(resources.GetObject("Description.Location")));
			this.Description.Name = "Description";
			this.Description.Size = ((System.Drawing.Size)(resources.GetObject("Description.Size")));
			this.Description.TabIndex = ((int)(resources.GetObject("Description.TabIndex")));
			this.Description.Text = resources.GetString("Description.Text");
			// 
			// labelQuestion1
			// 
			this.labelQuestion1.AccessibleDescription = resources.GetString("labelQuestion1.AccessibleDescription");
			this.labelQuestion1.AccessibleName = resources.GetString("labelQuestion1.AccessibleName");
			this.labelQuestion1.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("labelQuestion1.Anchor")));
			this.labelQuestion1.AutoSize = ((bool)(resources.GetObject("labelQuestion1.AutoSize")));
			this.labelQuestion1.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("labelQuestion1.Dock")));
			this.labelQuestion1.Enabled = ((bool)(resources.GetObject("labelQuestion1.Enabled")));
			this.labelQuestion1.Font = ((System.Drawing.Font)(resources.GetObject("labelQuestion1.Font")));
			this.labelQuestion1.Image = ((System.Drawing.Image)(resources.GetObject("labelQuestion1.Image")));
			this.labelQuestion1.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("labelQuestion1.ImageAlign")));
			this.labelQuestion1.ImageIndex = ((int)(resources.GetObject("labelQuestion1.ImageIndex")));
			this.labelQuestion1.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("labelQuestion1.ImeMode")));
			this.labelQuestion1.Location = ((System.Drawing.Point)(resources.GetObject("labelQuestion1.Location")));
			this.labelQuestion1.Name = "labelQuestion1";
			this.labelQuestion1.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("labelQuestion1.RightToLeft")));
			this.labelQuestion1.Size = ((System.Drawing.Size)(resources.GetObject("labelQuestion1.Size")));
			this.labelQuestion1.TabIndex = ((int)(resources.GetObject("labelQuestion1.TabIndex")));
			this.labelQuestion1.Text = resources.GetString("labelQuestion1.Text");
			this.labelQuestion1.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("labelQuestion1.TextAlign")));
			this.labelQuestion1.Visible = ((bool)(resources.GetObject("labelQuestion1.Visible")));
			// 
			// labelCSVFile
			// 
			this.labelCSVFile.AccessibleDescription = resources.GetString("labelCSVFile.AccessibleDescription");
			this.labelCSVFile.AccessibleName = resources.GetString("labelCSVFile.AccessibleName");
			this.labelCSVFile.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("labelCSVFile.Anchor")));
			this.labelCSVFile.AutoSize = ((bool)(resources.GetObject("labelCSVFile.AutoSize")));
			this.labelCSVFile.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("labelCSVFile.Dock")));
			this.labelCSVFile.Enabled = ((bool)(resources.GetObject("labelCSVFile.Enabled")));
			this.labelCSVFile.Font = ((System.Drawing.Font)(resources.GetObject("labelCSVFile.Font")));
			this.labelCSVFile.Image = ((System.Drawing.Image)(resources.GetObject("labelCSVFile.Image")));
			this.labelCSVFile.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("labelCSVFile.ImageAlign")));
			this.labelCSVFile.ImageIndex = ((int)(resources.GetObject("labelCSVFile.ImageIndex")));
			this.labelCSVFile.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("labelCSVFile.ImeMode")));
			this.labelCSVFile.Location = ((System.Drawing.Point)(resources.GetObject("labelCSVFile.Location")));
			this.labelCSVFile.Name = "labelCSVFile";
			this.labelCSVFile.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("labelCSVFile.RightToLeft")));
			this.labelCSVFile.Size = ((System.Drawing.Size)(resources.GetObject("labelCSVFile.Size")));
			this.labelCSVFile.TabIndex = ((int)(resources.GetObject("labelCSVFile.TabIndex")));
			this.labelCSVFile.Text = resources.GetString("labelCSVFile.Text");
			this.labelCSVFile.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("labelCSVFile.TextAlign")));
			this.labelCSVFile.Visible = ((bool)(resources.GetObject("labelCSVFile.Visible")));
			// 
			// textBoxCSVFile
			// 
			this.textBoxCSVFile.AccessibleDescription = resources.GetString("textBoxCSVFile.AccessibleDescription");
			this.textBoxCSVFile.AccessibleName = resources.GetString("textBoxCSVFile.AccessibleName");
			this.textBoxCSVFile.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("textBoxCSVFile.Anchor")));
			this.textBoxCSVFile.AutoSize = ((bool)(resources.GetObject("textBoxCSVFile.AutoSize")));
			this.textBoxCSVFile.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("textBoxCSVFile.BackgroundImage")));
			this.textBoxCSVFile.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("textBoxCSVFile.Dock")));
			this.textBoxCSVFile.Enabled = ((bool)(resources.GetObject("textBoxCSVFile.Enabled")));
			this.textBoxCSVFile.Font = ((System.Drawing.Font)(resources.GetObject("textBoxCSVFile.Font")));
			this.textBoxCSVFile.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("textBoxCSVFile.ImeMode")));
			this.textBoxCSVFile.Location = ((System.Drawing.Point)(resources.GetObject("textBoxCSVFile.Location")));
			this.textBoxCSVFile.MaxLength = ((int)(resources.GetObject("textBoxCSVFile.MaxLength")));
			this.textBoxCSVFile.Multiline = ((bool)(resources.GetObject("textBoxCSVFile.Multiline")));
			this.textBoxCSVFile.Name = "textBoxCSVFile";
			this.textBoxCSVFile.PasswordChar = ((char)(resources.GetObject("textBoxCSVFile.PasswordChar")));
			this.textBoxCSVFile.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("textBoxCSVFile.RightToLeft")));
			this.textBoxCSVFile.ScrollBars = ((System.Windows.Forms.ScrollBars)(resources.GetObject("textBoxCSVFile.ScrollBars")));
			this.textBoxCSVFile.Size = ((System.Drawing.Size)(resources.GetObject("textBoxCSVFile.Size")));
			this.textBoxCSVFile.TabIndex = ((int)(resources.GetObject("textBoxCSVFile.TabIndex")));
			this.textBoxCSVFile.Text = resources.GetString("textBoxCSVFile.Text");
			this.textBoxCSVFile.TextAlign = ((System.Windows.Forms.HorizontalAlignment)(resources.GetObject("textBoxCSVFile.TextAlign")));
			this.textBoxCSVFile.Visible = ((bool)(resources.GetObject("textBoxCSVFile.Visible")));
			this.textBoxCSVFile.WordWrap = ((bool)(resources.GetObject("textBoxCSVFile.WordWrap")));
			this.textBoxCSVFile.TextChanged += new System.EventHandler(this.textBoxCSVFile_TextChanged);
			// 
			// buttonBrowseCSVFile
			// 
			this.buttonBrowseCSVFile.AccessibleDescription = resources.GetString("buttonBrowseCSVFile.AccessibleDescription");
			this.buttonBrowseCSVFile.AccessibleName = resources.GetString("buttonBrowseCSVFile.AccessibleName");
			this.buttonBrowseCSVFile.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("buttonBrowseCSVFile.Anchor")));
			this.buttonBrowseCSVFile.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("buttonBrowseCSVFile.BackgroundImage")));
			this.buttonBrowseCSVFile.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("buttonBrowseCSVFile.Dock")));
			this.buttonBrowseCSVFile.Enabled = ((bool)(resources.GetObject("buttonBrowseCSVFile.Enabled")));
			this.buttonBrowseCSVFile.FlatStyle = ((System.Windows.Forms.FlatStyle)(resources.GetObject("buttonBrowseCSVFile.FlatStyle")));
			this.buttonBrowseCSVFile.Font = ((System.Drawing.Font)(resources.GetObject("buttonBrowseCSVFile.Font")));
			this.buttonBrowseCSVFile.Image = ((System.Drawing.Image)(resources.GetObject("buttonBrowseCSVFile.Image")));
			this.buttonBrowseCSVFile.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("buttonBrowseCSVFile.ImageAlign")));
			this.buttonBrowseCSVFile.ImageIndex = ((int)(resources.GetObject("buttonBrowseCSVFile.ImageIndex")));
			this.buttonBrowseCSVFile.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("buttonBrowseCSVFile.ImeMode")));
			this.buttonBrowseCSVFile.Location = ((System.Drawing.Point)(resources.GetObject("buttonBrowseCSVFile.Location")));
			this.buttonBrowseCSVFile.Name = "buttonBrowseCSVFile";
			this.buttonBrowseCSVFile.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("buttonBrowseCSVFile.RightToLeft")));
			this.buttonBrowseCSVFile.Size = ((System.Drawing.Size)(resources.GetObject("buttonBrowseCSVFile.Size")));
			this.buttonBrowseCSVFile.TabIndex = ((int)(resources.GetObject("buttonBrowseCSVFile.TabIndex")));
			this.buttonBrowseCSVFile.Text = resources.GetString("buttonBrowseCSVFile.Text");
			this.buttonBrowseCSVFile.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("buttonBrowseCSVFile.TextAlign")));
			this.buttonBrowseCSVFile.Visible = ((bool)(resources.GetObject("buttonBrowseCSVFile.Visible")));
			this.buttonBrowseCSVFile.Click += new System.EventHandler(this.buttonBrowseCSVFile_Click);
			// 
			// buttonBrowseFailedObjectsFile
			// 
			this.buttonBrowseFailedObjectsFile.AccessibleDescription = resources.GetString("buttonBrowseFailedObjectsFile.AccessibleDescription");
			this.buttonBrowseFailedObjectsFile.AccessibleName = resources.GetString("buttonBrowseFailedObjectsFile.AccessibleName");
			this.buttonBrowseFailedObjectsFile.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("buttonBrowseFailedObjectsFile.Anchor")));
			this.buttonBrowseFailedObjectsFile.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("buttonBrowseFailedObjectsFile.BackgroundImage")));
			this.buttonBrowseFailedObjectsFile.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("buttonBrowseFailedObjectsFile.Dock")));
			this.buttonBrowseFailedObjectsFile.Enabled = ((bool)(resources.GetObject("buttonBrowseFailedObjectsFile.Enabled")));
			this.buttonBrowseFailedObjectsFile.FlatStyle = ((System.Windows.Forms.FlatStyle)(resources.GetObject("buttonBrowseFailedObjectsFile.FlatStyle")));
			this.buttonBrowseFailedObjectsFile.Font = ((System.Drawing.Font)(resources.GetObject("buttonBrowseFailedObjectsFile.Font")));
			this.buttonBrowseFailedObjectsFile.Image = ((System.Drawing.Image)(resources.GetObject("buttonBrowseFailedObjectsFile.Image")));
			this.buttonBrowseFailedObjectsFile.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("buttonBrowseFailedObjectsFile.ImageAlign")));
			this.buttonBrowseFailedObjectsFile.ImageIndex = ((int)(resources.GetObject("buttonBrowseFailedObjectsFile.ImageIndex")));
			this.buttonBrowseFailedObjectsFile.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("buttonBrowseFailedObjectsFile.ImeMode")));
			this.buttonBrowseFailedObjectsFile.Location = ((System.Drawing.Point)(resources.GetObject("buttonBrowseFailedObjectsFile.Location")));
			this.buttonBrowseFailedObjectsFile.Name = "buttonBrowseFailedObjectsFile";
			this.buttonBrowseFailedObjectsFile.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("buttonBrowseFailedObjectsFile.RightToLeft")));
			this.buttonBrowseFailedObjectsFile.Size = ((System.Drawing.Size)(resources.GetObject("buttonBrowseFailedObjectsFile.Size")));
			this.buttonBrowseFailedObjectsFile.TabIndex = ((int)(resources.GetObject("buttonBrowseFailedObjectsFile.TabIndex")));
			this.buttonBrowseFailedObjectsFile.Text = resources.GetString("buttonBrowseFailedObjectsFile.Text");
			this.buttonBrowseFailedObjectsFile.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("buttonBrowseFailedObjectsFile.TextAlign")));
			this.buttonBrowseFailedObjectsFile.Visible = ((bool)(resources.GetObject("buttonBrowseFailedObjectsFile.Visible")));
			this.buttonBrowseFailedObjectsFile.Click += new System.EventHandler(this.buttonBrowseFailedObjectsFile_Click);
			// 
			// textBoxFailedObjectsFile
			// 
			this.textBoxFailedObjectsFile.AccessibleDescription = resources.GetString("textBoxFailedObjectsFile.AccessibleDescription");
			this.textBoxFailedObjectsFile.AccessibleName = resources.GetString("textBoxFailedObjectsFile.AccessibleName");
			this.textBoxFailedObjectsFile.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("textBoxFailedObjectsFile.Anchor")));
			this.textBoxFailedObjectsFile.AutoSize = ((bool)(resources.GetObject("textBoxFailedObjectsFile.AutoSize")));
			this.textBoxFailedObjectsFile.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("textBoxFailedObjectsFile.BackgroundImage")));
			this.textBoxFailedObjectsFile.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("textBoxFailedObjectsFile.Dock")));
			this.textBoxFailedObjectsFile.Enabled = ((bool)(resources.GetObject("textBoxFailedObjectsFile.Enabled")));
			this.textBoxFailedObjectsFile.Font = ((System.Drawing.Font)(resources.GetObject("textBoxFailedObjectsFile.Font")));
			this.textBoxFailedObjectsFile.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("textBoxFailedObjectsFile.ImeMode")));
			this.textBoxFailedObjectsFile.Location = ((System.Drawing.Point)(resources.GetObject("textBoxFailedObjectsFile.Location")));
			this.textBoxFailedObjectsFile.MaxLength = ((int)(resources.GetObject("textBoxFailedObjectsFile.MaxLength")));
			this.textBoxFailedObjectsFile.Multiline = ((bool)(resources.GetObject("textBoxFailedObjectsFile.Multiline")));
			this.textBoxFailedObjectsFile.Name = "textBoxFailedObjectsFile";
			this.textBoxFailedObjectsFile.PasswordChar = ((char)(resources.GetObject("textBoxFailedObjectsFile.PasswordChar")));
			this.textBoxFailedObjectsFile.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("textBoxFailedObjectsFile.RightToLeft")));
			this.textBoxFailedObjectsFile.ScrollBars = ((System.Windows.Forms.ScrollBars)(resources.GetObject("textBoxFailedObjectsFile.ScrollBars")));
			this.textBoxFailedObjectsFile.Size = ((System.Drawing.Size)(resources.GetObject("textBoxFailedObjectsFile.Size")));
			this.textBoxFailedObjectsFile.TabIndex = ((int)(resources.GetObject("textBoxFailedObjectsFile.TabIndex")));
			this.textBoxFailedObjectsFile.Text = resources.GetString("textBoxFailedObjectsFile.Text");
			this.textBoxFailedObjectsFile.TextAlign = ((System.Windows.Forms.HorizontalAlignment)(resources.GetObject("textBoxFailedObjectsFile.TextAlign")));
			this.textBoxFailedObjectsFile.Visible = ((bool)(resources.GetObject("textBoxFailedObjectsFile.Visible")));
			this.textBoxFailedObjectsFile.WordWrap = ((bool)(resources.GetObject("textBoxFailedObjectsFile.WordWrap")));
			this.textBoxFailedObjectsFile.TextChanged += new System.EventHandler(this.textBoxFailedObjectsFile_TextChanged);
			// 
			// labelFailedObjectsFile
			// 
			this.labelFailedObjectsFile.AccessibleDescription = resources.GetString("labelFailedObjectsFile.AccessibleDescription");
			this.labelFailedObjectsFile.AccessibleName = resources.GetString("labelFailedObjectsFile.AccessibleName");
			this.labelFailedObjectsFile.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("labelFailedObjectsFile.Anchor")));
			this.labelFailedObjectsFile.AutoSize = ((bool)(resources.GetObject("labelFailedObjectsFile.AutoSize")));
			this.labelFailedObjectsFile.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("labelFailedObjectsFile.Dock")));
			this.labelFailedObjectsFile.Enabled = ((bool)(resources.GetObject("labelFailedObjectsFile.Enabled")));
			this.labelFailedObjectsFile.Font = ((System.Drawing.Font)(resources.GetObject("labelFailedObjectsFile.Font")));
			this.labelFailedObjectsFile.Image = ((System.Drawing.Image)(resources.GetObject("labelFailedObjectsFile.Image")));
			this.labelFailedObjectsFile.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("labelFailedObjectsFile.ImageAlign")));
			this.labelFailedObjectsFile.ImageIndex = ((int)(resources.GetObject("labelFailedObjectsFile.ImageIndex")));
			this.labelFailedObjectsFile.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("labelFailedObjectsFile.ImeMode")));
			this.labelFailedObjectsFile.Location = ((System.Drawing.Point)(resources.GetObject("labelFailedObjectsFile.Location")));
			this.labelFailedObjectsFile.Name = "labelFailedObjectsFile";
			this.labelFailedObjectsFile.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("labelFailedObjectsFile.RightToLeft")));
			this.labelFailedObjectsFile.Size = ((System.Drawing.Size)(resources.GetObject("labelFailedObjectsFile.Size")));
			this.labelFailedObjectsFile.TabIndex = ((int)(resources.GetObject("labelFailedObjectsFile.TabIndex")));
			this.labelFailedObjectsFile.Text = resources.GetString("labelFailedObjectsFile.Text");
			this.labelFailedObjectsFile.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("labelFailedObjectsFile.TextAlign")));
			this.labelFailedObjectsFile.Visible = ((bool)(resources.GetObject("labelFailedObjectsFile.Visible")));
			// 
			// labelQuestion2
			// 
			this.labelQuestion2.AccessibleDescription = resources.GetString("labelQuestion2.AccessibleDescription");
			this.labelQuestion2.AccessibleName = resources.GetString("labelQuestion2.AccessibleName");
			this.labelQuestion2.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("labelQuestion2.Anchor")));
			this.labelQuestion2.AutoSize = ((bool)(resources.GetObject("labelQuestion2.AutoSize")));
			this.labelQuestion2.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("labelQuestion2.Dock")));
			this.labelQuestion2.Enabled = ((bool)(resources.GetObject("labelQuestion2.Enabled")));
			this.labelQuestion2.Font = ((System.Drawing.Font)(resources.GetObject("labelQuestion2.Font")));
			this.labelQuestion2.Image = ((System.Drawing.Image)(resources.GetObject("labelQuestion2.Image")));
			this.labelQuestion2.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("labelQuestion2.ImageAlign")));
			this.labelQuestion2.ImageIndex = ((int)(resources.GetObject("labelQuestion2.ImageIndex")));
			this.labelQuestion2.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("labelQuestion2.ImeMode")));
			this.labelQuestion2.Location = ((System.Drawing.Point)(resources.GetObject("labelQuestion2.Location")));
			this.labelQuestion2.Name = "labelQuestion2";
			this.labelQuestion2.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("labelQuestion2.RightToLeft")));
			this.labelQuestion2.Size = ((System.Drawing.Size)(resources.GetObject("labelQuestion2.Size")));
			this.labelQuestion2.TabIndex = ((int)(resources.GetObject("labelQuestion2.TabIndex")));
			this.labelQuestion2.Text = resources.GetString("labelQuestion2.Text");
			this.labelQuestion2.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("labelQuestion2.TextAlign")));
			this.labelQuestion2.Visible = ((bool)(resources.GetObject("labelQuestion2.Visible")));
			// 
			// openFileDialog
			// 
			this.openFileDialog.Filter = resources.GetString("openFileDialog.Filter");
			this.openFileDialog.Title = resources.GetString("openFileDialog.Title");
			// 
			// labelStatus
			// 
			this.labelStatus.AccessibleDescription = resources.GetString("labelStatus.AccessibleDescription");
			this.labelStatus.AccessibleName = resources.GetString("labelStatus.AccessibleName");
			this.labelStatus.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("labelStatus.Anchor")));
			this.labelStatus.AutoSize = ((bool)(resources.GetObject("labelStatus.AutoSize")));
			this.labelStatus.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("labelStatus.Dock")));
			this.labelStatus.Enabled = ((bool)(resources.GetObject("labelStatus.Enabled")));
			this.labelStatus.Font = ((System.Drawing.Font)(resources.GetObject("labelStatus.Font")));
			this.labelStatus.Image = ((System.Drawing.Image)(resources.GetObject("labelStatus.Image")));
			this.labelStatus.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("labelStatus.ImageAlign")));
			this.labelStatus.ImageIndex = ((int)(resources.GetObject("labelStatus.ImageIndex")));
			this.labelStatus.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("labelStatus.ImeMode")));
			this.labelStatus.Location = ((System.Drawing.Point)(resources.GetObject("labelStatus.Location")));
			this.labelStatus.Name = "labelStatus";
			this.labelStatus.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("labelStatus.RightToLeft")));
			this.labelStatus.Size = ((System.Drawing.Size)(resources.GetObject("labelStatus.Size")));
			this.labelStatus.TabIndex = ((int)(resources.GetObject("labelStatus.TabIndex")));
			this.labelStatus.Text = resources.GetString("labelStatus.Text");
			this.labelStatus.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("labelStatus.TextAlign")));
			this.labelStatus.Visible = ((bool)(resources.GetObject("labelStatus.Visible")));
			// 
			// $this
			// 
			this.AccessibleDescription = resources.GetString("$this.AccessibleDescription");
			this.AccessibleName = resources.GetString("$this.AccessibleName");
			this.AutoScroll = ((bool)(resources.GetObject("$this.AutoScroll")));
			this.AutoScrollMargin = ((System.Drawing.Size)(resources.GetObject("$this.AutoScrollMargin")));
			this.AutoScrollMinSize = ((System.Drawing.Size)(resources.GetObject("$this.AutoScrollMinSize")));
			this.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("$this.BackgroundImage")));
			this.Controls.Add(this.labelStatus);
			this.Controls.Add(this.labelQuestion2);
			this.Controls.Add(this.buttonBrowseFailedObjectsFile);
			this.Controls.Add(this.textBoxFailedObjectsFile);
			this.Controls.Add(this.labelFailedObjectsFile);
			this.Controls.Add(this.buttonBrowseCSVFile);
			this.Controls.Add(this.textBoxCSVFile);
			this.Controls.Add(this.labelCSVFile);
			this.Controls.Add(this.labelQuestion1);
			this.Enabled = ((bool)(resources.GetObject("$this.Enabled")));
			this.Font = ((System.Drawing.Font)(resources.GetObject("$this.Font")));
			this.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("$this.ImeMode")));
			this.Location = ((System.Drawing.Point)(resources.GetObject("$this.Location")));
			this.Logo = ((System.Drawing.Image)(resources.GetObject("$this.Logo")));
			this.Name = "WizardStep3";
			this.PreviousStep = "WizardStep2";
			this.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("$this.RightToLeft")));
			this.Size = ((System.Drawing.Size)(resources.GetObject("$this.Size")));
			this.StepDescription = "Which CSV file do you want to use?";
			this.StepTitle = "Select Files";
			this.ValidateStep += new System.ComponentModel.CancelEventHandler(this.WizardStep3_ValidateStep);
			this.ShowStep += new TSWizards.ShowStepEventHandler(this.WizardStep3_ShowStep);
			this.Controls.SetChildIndex(this.labelQuestion1, 0);
			this.Controls.SetChildIndex(this.labelCSVFile, 0);
			this.Controls.SetChildIndex(this.textBoxCSVFile, 0);
			this.Controls.SetChildIndex(this.buttonBrowseCSVFile, 0);
			this.Controls.SetChildIndex(this.Description, 0);
			this.Controls.SetChildIndex(this.labelFailedObjectsFile, 0);
			this.Controls.SetChildIndex(this.textBoxFailedObjectsFile, 0);
			this.Controls.SetChildIndex(this.buttonBrowseFailedObjectsFile, 0);
			this.Controls.SetChildIndex(this.labelQuestion2, 0);
			this.Controls.SetChildIndex(this.labelStatus, 0);
			this.ResumeLayout(false);
		}

		#region Step Event Handlers

		/// <summary>
		/// Runs each time the page is shown and prepares it for the current action before
		/// SetNextStep decides whether Next can lead anywhere.
		/// </summary>
		private void WizardStep3_ShowStep(object sender, TSWizards.ShowStepEventArgs e)
		{
			string strMethodName = "Calranex.Unity.BulkAdministrationManager.Wizard.WizardStep3.WizardStep3_ShowStep()";
			Trace.WriteLineIf(generalTraceSwitch.TraceVerbose,"Entering: " + strMethodName);

			bamOptions = BamOptions.GetBamOptions();
			
			// Keeps the user's earlier choices when they go back and return with the same action,
			// but drops them when the action has changed. For example, an input path chosen for
			// delete is not offered as the export target.
			if (bamOptions.Action != previousAction)
			{
				this.textBoxCSVFile.Text = "";
				this.textBoxFailedObjectsFile.Text = "";
			}
			this.textBoxCSVFile.Focus();

			// Create, update and delete show the same text and controls. Export hides the whole
			// failed-file row and clears the status line, because only one target file is asked
			// for.
			switch (bamOptions.Action)
			{
				case actionType.Create:
				{
					this.labelQuestion1.Text = "Select the CSV file with the data you want to use?";
					this.labelQuestion2.Visible = true;
					this.labelFailedObjectsFile.Visible = true;
					this.textBoxFailedObjectsFile.Visible = true;
					this.buttonBrowseFailedObjectsFile.Visible = true;
					break;
				}
				case actionType.Update:
				{
					this.labelQuestion1.Text = "Select the CSV file with the data you want to use?";
					this.labelQuestion2.Visible = true;
					this.labelFailedObjectsFile.Visible = true;
					this.textBoxFailedObjectsFile.Visible = true;
					this.buttonBrowseFailedObjectsFile.Visible = true;
					break;
				}
				case actionType.Delete:
				{
					this.labelQuestion1.Text = "Select the CSV file with the data you want to use?";
					this.labelQuestion2.Visible = true;
					this.labelFailedObjectsFile.Visible = true;
					this.textBoxFailedObjectsFile.Visible = true;
					this.buttonBrowseFailedObjectsFile.Visible = true;
					break;
				}
				case actionType.Export:
				{
					this.labelStatus.Text = "";
					this.labelQuestion1.Text = "Select the CSV file that you want to export your objects to?";
					this.labelQuestion2.Visible = false;
					this.labelFailedObjectsFile.Visible = false;
					this.textBoxFailedObjectsFile.Visible = false;
					this.buttonBrowseFailedObjectsFile.Visible = false;
					break;
				}
			}
			// Called after the boxes may have been cleared, so the next step reflects their
			// current contents.
			this.SetNextStep();

			previousAction = bamOptions.Action;

			Trace.WriteLineIf(generalTraceSwitch.TraceVerbose," Exiting: " + strMethodName);
		}

		/// <summary>
		/// Input, failed and output names all come from the same two boxes, so the action decides
		/// which option properties receive them. The failed box is never copied for an export.
		/// </summary>
		private void SetOptions()
		{
			string strMethodName = "Calranex.Unity.BulkAdministrationManager.Wizard.WizardStep3.SetOptions()";
			Trace.WriteLineIf(generalTraceSwitch.TraceVerbose,"Entering: " + strMethodName);

			try
			{
				if (bamOptions.Action != actionType.Export)
				{
					bamOptions.InputFile = textBoxCSVFile.Text;
					bamOptions.FailedFile = textBoxFailedObjectsFile.Text;
				}
				else
				{
					bamOptions.OutputFile = textBoxCSVFile.Text;
				}
			}
			catch (FileNotFoundException)
			{
				Trace.WriteLineIf(generalTraceSwitch.TraceError,"Input file not found exception.");
			}
			Trace.WriteLineIf(generalTraceSwitch.TraceVerbose," Exiting: " + strMethodName);
		}

		/// <summary>
		/// Cancelling e keeps the wizard on this step. ValidateStep stops at the first failing
		/// check, so the user sees one problem at a time.
		/// </summary>
		private void WizardStep3_ValidateStep(object sender, System.ComponentModel.CancelEventArgs e)
		{
			string strMethodName = "Calranex.Unity.BulkAdministrationManager.Wizard.WizardStep3.WizardStep3_ValidateStep()";
			Trace.WriteLineIf(generalTraceSwitch.TraceVerbose,"Entering: " + strMethodName);

			bool allOK = true;

			// Must run before the checks, because the validators read the file names from
			// bamOptions and not from the text boxes.
			this.SetOptions();
			this.labelStatus.Text = "Validating selections, please wait...";
			// Lets the status label repaint before the checks block the UI thread with file access
			// and CSV parsing.
			Application.DoEvents();

			System.Windows.Forms.Cursor current = System.Windows.Forms.Cursor.Current;
			Cursor.Current = Cursors.WaitCursor;

			if (bamOptions.Action == actionType.Export)
			{
				// CheckForErrors returns true when it finds a problem, which is the opposite sense
				// to the validate methods.
				if (this.CheckForErrors())
				{
					allOK = false;
				}
				if (allOK)
				{
					if(!validateExportFile())
					{
						allOK = false;
					}
				}
			}
			else
			{
				if (this.CheckForErrors())
				{
					allOK = false;
				}
				if (allOK)
				{
					if (!validateInputFile())
					{
						allOK = false;
					}
				}
				if (allOK)
				{
					if (!validateFailedFile())
					{
						allOK = false;
					}
				}
			}

			if (allOK)
			{
				// Copies the boxes again after success. validateExportFile may have added ".csv"
				// to the export box text.
				this.SetOptions();
			}
			else
			{
				e.Cancel = true;
			}
			// Restores the cursor saved before the checks, whether they passed or failed.
			Cursor.Current = current;
			
			// This text is set whether or not validation passed, so after a failure the same
			// prompt stays visible beside the error boxes.
			if (bamOptions.Action != actionType.Export)
			{
				this.labelStatus.Text = "Click Next to begin the operation.";
			}
			else
			{
				this.labelStatus.Text = "";
			}

			Trace.WriteLineIf(generalTraceSwitch.TraceVerbose," Exiting: " + strMethodName);
		}

		#endregion

		#region Private Methods

		/// <summary>
		/// Leaves NextStep empty until the required names are present. Create, update and delete
		/// need both the CSV and the failed-objects names. Export needs only the CSV name and goes
		/// to WizardStep3ExportCriteria instead of WizardStep4.
		/// </summary>
		private void SetNextStep()
		{
			string strMethodName = "Calranex.Unity.BulkAdministrationManager.Wizard.WizardStep3.SetNextStep()";
			Trace.WriteLineIf(generalTraceSwitch.TraceVerbose,"Entering: " + strMethodName);

			if (bamOptions.Action != actionType.Export)
			{
				if (textBoxCSVFile.Text.Length > 0 && textBoxFailedObjectsFile.Text.Length > 0)
				{
					base.NextStep="WizardStep4";
				}
				else
				{
					base.NextStep="";
				}
			}
			else
			{
				if (textBoxCSVFile.Text.Length > 0)
				{
					base.NextStep = "WizardStep3ExportCriteria";
				}
				else
				{
					base.NextStep="";
				}
			}
			Trace.WriteLineIf(generalTraceSwitch.TraceVerbose," Exiting: " + strMethodName);
		}

		private void buttonBrowseCSVFile_Click(object sender, System.EventArgs e)
		{
			string strMethodName = "Calranex.Unity.BulkAdministrationManager.Wizard.WizardStep3.buttonBrowseCSVFile_Click()";
			Trace.WriteLineIf(generalTraceSwitch.TraceVerbose,"Entering: " + strMethodName);

			// An export target may be a new file, so the dialog accepts names that do not exist
			// yet. For the other actions it requires an existing file.
			if (bamOptions.Action == actionType.Export)
			{
				openFileDialog.CheckFileExists = false;
			}
			else
			{
				openFileDialog.CheckFileExists = true;
			}

			openFileDialog.Filter = "csv files (*.csv)|*.csv|All Files (*.*)|*.*";
			openFileDialog.FilterIndex = 1;

			if (openFileDialog.ShowDialog() == DialogResult.OK)
			{
				Trace.WriteLineIf(generalTraceSwitch.TraceVerbose,"CSV File Selected: " + openFileDialog.FileName);
				this.textBoxCSVFile.Text = openFileDialog.FileName;
				if (this.textBoxCSVFile.Text.Length != 0 && this.textBoxFailedObjectsFile.Text.Length == 0)
				{
					string failedFileName = Path.GetDirectoryName(this.textBoxCSVFile.Text)
						+ "\\"
						+ Path.GetFileNameWithoutExtension(this.textBoxCSVFile.Text)
						+ ".failed"
						+ Path.GetExtension(this.textBoxCSVFile.Text);
					this.textBoxFailedObjectsFile.Text = failedFileName;
				}
			}
			Trace.WriteLineIf(generalTraceSwitch.TraceVerbose," Exiting: " + strMethodName);
		}

		private void buttonBrowseFailedObjectsFile_Click(object sender, System.EventArgs e)
		{
			string strMethodName = "Calranex.Unity.BulkAdministrationManager.Wizard.WizardStep3.buttonBrowseFailedObjectsFile_Click()";
			Trace.WriteLineIf(generalTraceSwitch.TraceVerbose,"Entering: " + strMethodName);

			// The failed-objects file is written by the run, so it may be a new file.
			openFileDialog.CheckFileExists = false;
			openFileDialog.Filter = "csv files (*.csv)|*.csv|All Files (*.*)|*.*";
			openFileDialog.FilterIndex = 1;

			if (openFileDialog.ShowDialog() == DialogResult.OK)
			{
				Trace.WriteLineIf(generalTraceSwitch.TraceVerbose,"Failed Objects File Selected: " + openFileDialog.FileName);
				this.textBoxFailedObjectsFile.Text = openFileDialog.FileName;
			}
			Trace.WriteLineIf(generalTraceSwitch.TraceVerbose," Exiting: " + strMethodName);
		}

		/// <summary>
		/// Both TextChanged handlers rerun SetNextStep on every keystroke and on every programmatic
		/// change, including the clears in ShowStep.
		/// </summary>
		private void textBoxCSVFile_TextChanged(object sender, System.EventArgs e)
		{
			string strMethodName = "Calranex.Unity.BulkAdministrationManager.Wizard.WizardStep3.textBoxCSVFile_TextChanged()";
			Trace.WriteLineIf(generalTraceSwitch.TraceVerbose,"Entering: " + strMethodName);

			this.SetNextStep();

			Trace.WriteLineIf(generalTraceSwitch.TraceVerbose," Exiting: " + strMethodName);
		}

		private void textBoxFailedObjectsFile_TextChanged(object sender, System.EventArgs e)
		{
			string strMethodName = "Calranex.Unity.BulkAdministrationManager.Wizard.WizardStep3.textBoxFailedObjectsFile_TextChanged()";
			Trace.WriteLineIf(generalTraceSwitch.TraceVerbose,"Entering: " + strMethodName);

			SetNextStep();

			Trace.WriteLineIf(generalTraceSwitch.TraceVerbose," Exiting: " + strMethodName);
		}

		/// <summary>
		/// Returns true for an empty name, leaving that case to SetNextStep, which never offers a
		/// next step without one. A name that does not exist, a user cancel on the in-use prompt,
		/// or a failed preliminary check returns false.
		/// </summary>
		private bool validateInputFile()
		{
			string strMethodName = "Calranex.Unity.BulkAdministrationManager.Wizard.WizardStep3.validateInputFile()";
			Trace.WriteLineIf(generalTraceSwitch.TraceVerbose,"Entering: " + strMethodName);

			bool bContinue = true;
			string strInputFileName = bamOptions.InputFile;

			if (strInputFileName.Length > 0)
			{
				// A name FileInfo does not support (a colon other than the drive's) is published and
				// reported below as a file that cannot be found.
				FileInfo fileInfoInput = null;
				try
				{
					fileInfoInput = new FileInfo(strInputFileName);
				}
				catch (NotSupportedException ex)
				{
					ExceptionManager.Publish(ex);
				}
				if (fileInfoInput != null && fileInfoInput.Exists)
				{
					bool bNotFinished = true;
					// Repeats until the file is free or the user picks Cancel. Each Retry tests
					// the lock again.
					do     // loop checking to see if the input file exists and is not locked
					{
						if (strInputFileName.Length > 0 && fileInfoInput.Exists && UtilityMethods.IsFileInuse(strInputFileName))
						{
							DialogResult result = MessageBox.Show(this, "The file '"+strInputFileName+"' is being used by another process and cannot be accessed.\nPlease close the other application and I will try to access the file again.", "File In Use Error", MessageBoxButtons.RetryCancel);
							if (result == DialogResult.Cancel)
							{
								bContinue = false;
								bNotFinished = false;
							}
						}
						else
						{
							bNotFinished = false;
						}
					}
					while (bNotFinished);
				}
				else
				{
					MessageBox.Show("Cannot find the file '" + strInputFileName + "'.\nYou must select an existing file.");
					bContinue = false;
				}

				if (bContinue)
				{
					bamProcess = BamProcess.GetBamProcess(bamOptions);
					
					// The reader treats the first row as column names and turns each record into a
					// "row" element under a "data" root, with the cells as attributes of that
					// element.
					XmlCsvReader xmlCsvReader = new XmlCsvReader();
					xmlCsvReader.ColumnsAsAttributes = true;
					xmlCsvReader.FirstRowHasColumnNames = true;
					xmlCsvReader.Delimiter = ',';
					xmlCsvReader.RootName = "data";
					xmlCsvReader.RowName = "row";

					// The lock is tested again just before reading. If the file became busy here,
					// the method returns false without a message.
					if (!UtilityMethods.IsFileInuse(this.textBoxCSVFile.Text))
					{
						xmlCsvReader.Href = this.textBoxCSVFile.Text;

						// we have to do this because the XmlCsvReader crashes on carriage returns
						//  in some cells of the input file.  so we have to strip out those
						//  carriage returns.
						XmlDocument xmlInputDocument = new XmlDocument();
						xmlInputDocument = workAroundCSVBug(xmlCsvReader);
						// By this point workAroundCSVBug has already read the reader to its end.
						// The check also receives the document built from it, which is empty if
						// parsing threw an XmlException.
						if (!bamProcess.CheckInputFile(xmlCsvReader, this.textBoxCSVFile.Text, xmlInputDocument, true))
						{
							Trace.WriteLineIf(generalTraceSwitch.TraceError,"The input file " + strInputFileName + " has failed the prelimary checks and cannot be used.\nPlease see the help file for more information on these errors:\n\n" + bamProcess.PrelimaryCheckFailures);
							MessageBox.Show("The input file '" + strInputFileName + " has failed the prelimary checks and cannot be used.\nPlease see the help file for more information on these errors:\n\n" + bamProcess.PrelimaryCheckFailures, "Prelimary Check Failure");
							bContinue = false;
						}

						xmlCsvReader.Close();
					}
					else
					{
						bContinue = false;
					}
				}
			}
			Trace.WriteLineIf(generalTraceSwitch.TraceVerbose," Exiting: " + strMethodName);
			return bContinue;
		}

		/// <summary>
		/// Returns true for an empty name. The overwrite prompt, the missing-directory check and
		/// the in-use loop can each set the result to false, and each may show its own message.
		/// </summary>
		private bool validateFailedFile()
		{
			string strMethodName = "Calranex.Unity.BulkAdministrationManager.Wizard.WizardStep3.validateFailedFile()";
			Trace.WriteLineIf(generalTraceSwitch.TraceVerbose,"Entering: " + strMethodName);
			bool bContinue = true;

			string strFailedFileName = bamOptions.FailedFile;
			FileInfo fileInfoFailed = null;

			if (strFailedFileName.Length != 0)
			{
				try
				{
					// FileInfo throws NotSupportedException for a path with a colon other than the
					// one after the drive letter. That case is published and reported as an
					// invalid name.
					fileInfoFailed = new FileInfo(strFailedFileName);
				}
				catch (NotSupportedException ex)
				{
					ExceptionManager.Publish(ex);
					MessageBox.Show(strFailedFileName + " is not a valid path and filename.");
					bContinue = false;
				}

				if (fileInfoFailed != null)
				{
					if (fileInfoFailed.Exists)
					{
						DialogResult result = MessageBox.Show(this, "The file '"+strFailedFileName+"' exists.  Are you sure you want to overwrite it?", "File Exists", MessageBoxButtons.YesNo);
						if (result == DialogResult.No)
						{
							bContinue = false;
						}
					}

					DirectoryInfo directoryInfoFailed = new DirectoryInfo(fileInfoFailed.DirectoryName);
					if (!directoryInfoFailed.Exists)
					{
						MessageBox.Show("The directory " + directoryInfoFailed.FullName + " does not exist.\nYou must create this directory or use an existing directory.");
						bContinue = false;
					}
				}
			}

			// The in-use loop runs whenever a FileInfo was built, even after an earlier check here
			// has already set the result to false.
			if (fileInfoFailed != null)
			{
				bool bNotFinished = true;
				do     // loop checking to see if the failed objects file is not locked
				{
					if (strFailedFileName.Length > 0 && UtilityMethods.IsFileInuse(strFailedFileName))
					{
						DialogResult result = MessageBox.Show(this, "The file " + strFailedFileName + " is being used by another process and cannot be accessed.\nPlease close the other application and I will try to access the file again.", "File In Use Error", MessageBoxButtons.RetryCancel);
						if (result == DialogResult.Cancel)
						{
							bContinue = false;
							bNotFinished = false;
						}
					}
					else
					{
						bNotFinished = false;
					}
				}
				while (bNotFinished);
			}

			Trace.WriteLineIf(generalTraceSwitch.TraceVerbose," Exiting: " + strMethodName);
			return bContinue;
		}

		/// <summary>
		/// Checks the export target, which may be new. Returns true for an empty name, and
		/// otherwise false for an invalid name, a missing directory, a read-only file or a declined
		/// overwrite.
		/// </summary>
		private bool validateExportFile()
		{
			string strMethodName = "Calranex.Unity.BulkAdministrationManager.Wizard.WizardStep3.validateExportFile()";
			Trace.WriteLineIf(generalTraceSwitch.TraceVerbose,"Entering: " + strMethodName);

			bool bContinue = true;

			string strOutputFileName = bamOptions.OutputFile;

			FileInfo fileInfoOutput = null;

			if (strOutputFileName.Length > 0)
			{
				try
				{
					fileInfoOutput = new FileInfo(strOutputFileName);
				}
				catch (NotSupportedException ex)
				{
					ExceptionManager.Publish(ex);
					MessageBox.Show(strOutputFileName + " is not a valid path and filename.");
					bContinue = false;
				}

				if (fileInfoOutput != null)
				{
					if (fileInfoOutput.Extension.Length == 0)
					{
						strOutputFileName = strOutputFileName + ".csv";
						bamOptions.OutputFile = strOutputFileName;
						textBoxCSVFile.Text = strOutputFileName;
						fileInfoOutput = new FileInfo(strOutputFileName);
					}

					DirectoryInfo directoryInfoOutput = new DirectoryInfo(fileInfoOutput.DirectoryName);
					if (!directoryInfoOutput.Exists)
					{
						MessageBox.Show("The directory " + directoryInfoOutput.FullName + " does not exist.\nYou must create this directory or use an existing directory.");
						bContinue = false;
					}

					// A read-only existing file is reported, but the overwrite question below is
					// still asked afterwards.
					if (fileInfoOutput.Exists && (fileInfoOutput.Attributes & FileAttributes.ReadOnly) == FileAttributes.ReadOnly)
					{
						MessageBox.Show("Access denied to output file: " + fileInfoOutput.FullName + ".  File is marked read-only, you must select a new file or remove the read-only flag from this file.");
						bContinue = false;
					}

					if (fileInfoOutput.Exists)
					{
						DialogResult result = MessageBox.Show(this, "The file '"+fileInfoOutput+"' exists.  Are you sure you want to overwrite it?", "File Exists", MessageBoxButtons.YesNo);
						if (result == DialogResult.No)
						{
							bContinue = false;
						}
					}
				}
			}
			Trace.WriteLineIf(generalTraceSwitch.TraceVerbose," Exiting: " + strMethodName);
			return bContinue;
		}

		/// <summary>
		/// Catches an input or target name that matches the failed-objects name, which would have
		/// one file serve both roles. It compares the two strings exactly, and an empty CSV name
		/// never counts as a clash.
		/// </summary>
		private bool CheckForErrors()
		{
			string strMethodName = "Calranex.Unity.BulkAdministrationManager.Wizard.WizardStep3.CheckForErrors()";
			Trace.WriteLineIf(generalTraceSwitch.TraceVerbose,"Entering: " + strMethodName);

			bool bFoundError = false;

			if (this.textBoxCSVFile.Text.Length != 0 && this.textBoxCSVFile.Text == this.textBoxFailedObjectsFile.Text)
			{
				MessageBox.Show("You can not select the same file for both the input and output.  Please select a new input or output file.", "File Selection Error", MessageBoxButtons.OK, MessageBoxIcon.Warning);
				bFoundError = true;
			}

			Trace.WriteLineIf(generalTraceSwitch.TraceVerbose," Exiting: " + strMethodName);
			return bFoundError;
		}

		/// <summary>
		/// Copies every node from the CSV reader into an in-memory XML string, then loads that
		/// string into a document.
		/// </summary>
		private XmlDocument workAroundCSVBug(Microsoft.Xml.XmlCsvReader csvReader)
		{
			string strMethodName = "Calranex.Unity.BulkAdministrationManager.Wizard.WizardStep3.workAroundCSVBug()";
			Trace.WriteLineIf(generalTraceSwitch.TraceVerbose,"Entering: " + strMethodName);

			XmlDocument xmlInputDocument = null;

			try
			{
				System.Text.StringBuilder builder = new System.Text.StringBuilder();
				System.IO.StringWriter sw = new System.IO.StringWriter(builder);
				XmlTextWriter tw = new XmlTextWriter(sw);

				// WriteNode writes the current node with its subtree and moves the reader past it,
				// so the loop ends once the reader reaches EOF.
				while (!csvReader.EOF)
				{
					tw.WriteNode(csvReader, false);
				}

				xmlInputDocument = new XmlDocument();
				xmlInputDocument.LoadXml(builder.ToString());
			}
			catch (XmlException ex)
			{
				// A parse error is published and the method returns an empty document, which the
				// preliminary checks report as a file without a valid header row or data.
				ExceptionManager.Publish(ex);
				xmlInputDocument = new XmlDocument();
			}
			finally
			{
				Trace.WriteLineIf(generalTraceSwitch.TraceVerbose," Exiting: " + strMethodName);
			}

			return xmlInputDocument;
		}

		#endregion

	}
}
