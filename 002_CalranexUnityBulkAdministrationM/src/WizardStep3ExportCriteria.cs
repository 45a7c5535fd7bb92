using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.Data;
using System.Windows.Forms;
using Microsoft.ApplicationBlocks.ExceptionManagement;
using Calranex.Unity.BulkAdministrationManager.DataLayer;
using Calranex.Unity.BulkAdministrationManager.UtilityLibrary;
using Calranex.Unity.BulkAdministrationManager.OptionsLibrary;

using TSWizards;

namespace Calranex.Unity.BulkAdministrationManager.Wizard
{
	public class WizardStep3ExportCriteria : TSWizards.BaseInteriorStep
	{
		static TraceSwitch generalTraceSwitch = UnityLoggerSettings.applicationTraceSwitch;

		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.Windows.Forms.RadioButton radioButtonCriteria_All;
		private System.Windows.Forms.RadioButton radioButtonCriteria_Extension;
		private System.Windows.Forms.RadioButton radioButtonCriteria_PDL;
		private System.Windows.Forms.RadioButton radioButtonCriteria_CSV;
		private System.Windows.Forms.RadioButton radioButtonCriteria_COS;
		private System.Windows.Forms.RadioButton radioButtonCriteria_Query;
		private System.Windows.Forms.ComboBox comboBoxPDL;
		private System.Windows.Forms.ComboBox comboBoxCOS;
		private System.Windows.Forms.Button buttonBrowseCSVFile;
		private System.Windows.Forms.TextBox textBoxCSVFile;
		private System.Windows.Forms.OpenFileDialog openFileDialog;
		private System.Windows.Forms.Label labelStarting;
		private System.Windows.Forms.TextBox textBoxStarting;
		private System.Windows.Forms.TextBox textBoxEnding;
		private System.Windows.Forms.Label labelEnding;
		private System.Windows.Forms.TextBox textBoxQuery;
		private System.Windows.Forms.Button buttonPreview;
		private System.Windows.Forms.Label labelStatus;
		private BamOptions bamOptions;
		private System.ComponentModel.IContainer components = null;

		public WizardStep3ExportCriteria()
		{
			string traceParams = "Calranex.Unity.BulkAdministrationManager.Wizard.WizardStep3ExportCriteria.WizardStep3ExportCriteria()";
			Trace.WriteLineIf(generalTraceSwitch.TraceVerbose, "Entering: " + traceParams);
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
			hideControls();

			Trace.WriteLineIf(generalTraceSwitch.TraceVerbose, " Exiting: " + traceParams);
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Component Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(WizardStep3ExportCriteria));
			this.radioButtonCriteria_All = new System.Windows.Forms.RadioButton();
			this.radioButtonCriteria_Extension = new System.Windows.Forms.RadioButton();
			this.radioButtonCriteria_PDL = new System.Windows.Forms.RadioButton();
			this.radioButtonCriteria_CSV = new System.Windows.Forms.RadioButton();
			this.radioButtonCriteria_COS = new System.Windows.Forms.RadioButton();
			this.radioButtonCriteria_Query = new System.Windows.Forms.RadioButton();
			this.comboBoxPDL = new System.Windows.Forms.ComboBox();
			this.comboBoxCOS = new System.Windows.Forms.ComboBox();
			this.buttonBrowseCSVFile = new System.Windows.Forms.Button();
			this.textBoxCSVFile = new System.Windows.Forms.TextBox();
			this.openFileDialog = new System.Windows.Forms.OpenFileDialog();
			this.labelStarting = new System.Windows.Forms.Label();
			this.textBoxStarting = new System.Windows.Forms.TextBox();
			this.textBoxEnding = new System.Windows.Forms.TextBox();
			this.labelEnding = new System.Windows.Forms.Label();
			this.textBoxQuery = new System.Windows.Forms.TextBox();
			this.buttonPreview = new System.Windows.Forms.Button();
			this.labelStatus = new System.Windows.Forms.Label();
			this.SuspendLayout();
			// 
			// Description
			// 
			((System.Windows.Forms.Control)(this.Description)).Name = "Description";
			((System.Windows.Forms.Control)(this.Description)).Size = ((System.Drawing.Size)(resources.GetObject("Description.Size")));
			((System.Windows.Forms.Control)(this.Description)).TabIndex = ((int)(resources.GetObject("Description.TabIndex")));
			((System.Windows.Forms.Control)(this.Description)).Text = resources.GetString("Description.Text");
			// 
			// radioButtonCriteria_All
			// 
			((System.Windows.Forms.Control)(this.radioButtonCriteria_All)).AccessibleDescription = resources.GetString("radioButtonCriteria_All.AccessibleDescription");
			((System.Windows.Forms.Control)(this.radioButtonCriteria_All)).AccessibleName = resources.GetString("radioButtonCriteria_All.AccessibleName");
			((System.Windows.Forms.Control)(this.radioButtonCriteria_All)).Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("radioButtonCriteria_All.Anchor")));
			this.radioButtonCriteria_All.Appearance = ((System.Windows.Forms.Appearance)(resources.GetObject("radioButtonCriteria_All.Appearance")));
			((System.Windows.Forms.Control)(this.radioButtonCriteria_All)).BackgroundImage = ((System.Drawing.Image)(resources.GetObject("radioButtonCriteria_All.BackgroundImage")));
			this.radioButtonCriteria_All.CheckAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("radioButtonCriteria_All.CheckAlign")));
			this.radioButtonCriteria_All.Checked = true;
			((System.Windows.Forms.Control)(this.radioButtonCriteria_All)).Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("radioButtonCriteria_All.Dock")));
			((System.Windows.Forms.Control)(this.radioButtonCriteria_All)).Enabled = ((bool)(resources.GetObject("radioButtonCriteria_All.Enabled")));
			((System.Windows.Forms.ButtonBase)(this.radioButtonCriteria_All)).FlatStyle = ((System.Windows.Forms.FlatStyle)(resources.GetObject("radioButtonCriteria_All.FlatStyle")));
			((System.Windows.Forms.Control)(this.radioButtonCriteria_All)).Font = ((System.Drawing.Font)(resources.GetObject("radioButtonCriteria_All.Font")));
			((System.Windows.Forms.ButtonBase)(this.radioButtonCriteria_All)).Image = ((System.Drawing.Image)(resources.GetObject("radioButtonCriteria_All.Image")));
			((System.Windows.Forms.ButtonBase)(this.radioButtonCriteria_All)).ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("radioButtonCriteria_All.ImageAlign")));
			((System.Windows.Forms.ButtonBase)(this.radioButtonCriteria_All)).ImageIndex = ((int)(resources.GetObject("radioButtonCriteria_All.ImageIndex")));
			((System.Windows.Forms.ButtonBase)(this.radioButtonCriteria_All)).ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("radioButtonCriteria_All.ImeMode")));
			((System.Windows.Forms.Control)(this.radioButtonCriteria_All)).Location = ((System.Drawing.Point)(resources.GetObject("radioButtonCriteria_All.Location")));
			((System.Windows.Forms.Control)(this.radioButtonCriteria_All)).Name = "radioButtonCriteria_All";
			((System.Windows.Forms.Control)(this.radioButtonCriteria_All)).RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("radioButtonCriteria_All.RightToLeft")));
			((System.Windows.Forms.Control)(this.radioButtonCriteria_All)).Size = ((System.Drawing.Size)(resources.GetObject("radioButtonCriteria_All.Size")));
			((System.Windows.Forms.Control)(this.radioButtonCriteria_All)).TabIndex = ((int)(resources.GetObject("radioButtonCriteria_All.TabIndex")));
			this.radioButtonCriteria_All.TabStop = true;
			((System.Windows.Forms.Control)(this.radioButtonCriteria_All)).Text = resources.GetString("radioButtonCriteria_All.Text");
			((System.Windows.Forms.ButtonBase)(this.radioButtonCriteria_All)).TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("radioButtonCriteria_All.TextAlign")));
			((System.Windows.Forms.Control)(this.radioButtonCriteria_All)).Visible = ((bool)(resources.GetObject("radioButtonCriteria_All.Visible")));
			this.radioButtonCriteria_All.CheckedChanged += new System.EventHandler(this.radioButtonCriteria_All_CheckedChanged);
			// 
			// radioButtonCriteria_Extension
			// 
			((System.Windows.Forms.Control)(this.radioButtonCriteria_Extension)).AccessibleDescription = resources.GetString("radioButtonCriteria_Extension.AccessibleDescription");
			((System.Windows.Forms.Control)(this.radioButtonCriteria_Extension)).AccessibleName = resources.GetString("radioButtonCriteria_Extension.AccessibleName");
			((System.Windows.Forms.Control)(this.radioButtonCriteria_Extension)).Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("radioButtonCriteria_Extension.Anchor")));
			this.radioButtonCriteria_Extension.Appearance = ((System.Windows.Forms.Appearance)(resources.GetObject("radioButtonCriteria_Extension.Appearance")));
			((System.Windows.Forms.Control)(this.radioButtonCriteria_Extension)).BackgroundImage = ((System.Drawing.Image)(resources.GetObject("radioButtonCriteria_Extension.BackgroundImage")));
			this.radioButtonCriteria_Extension.CheckAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("radioButtonCriteria_Extension.CheckAlign")));
			((System.Windows.Forms.Control)(this.radioButtonCriteria_Extension)).Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("radioButtonCriteria_Extension.Dock")));
			((System.Windows.Forms.Control)(this.radioButtonCriteria_Extension)).Enabled = ((bool)(resources.GetObject("radioButtonCriteria_Extension.Enabled")));
			((System.Windows.Forms.ButtonBase)(this.radioButtonCriteria_Extension)).FlatStyle = ((System.Windows.Forms.FlatStyle)(resources.GetObject("radioButtonCriteria_Extension.FlatStyle")));
			((System.Windows.Forms.Control)(this.radioButtonCriteria_Extension)).Font = ((System.Drawing.Font)(resources.GetObject("radioButtonCriteria_Extension.Font")));
			((System.Windows.Forms.ButtonBase)(this.radioButtonCriteria_Extension)).Image = ((System.Drawing.Image)(resources.GetObject("radioButtonCriteria_Extension.Image")));
			((System.Windows.Forms.ButtonBase)(this.radioButtonCriteria_Extension)).ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("radioButtonCriteria_Extension.ImageAlign")));
			((System.Windows.Forms.ButtonBase)(this.radioButtonCriteria_Extension)).ImageIndex = ((int)(resources.GetObject("radioButtonCriteria_Extension.ImageIndex")));
			((System.Windows.Forms.ButtonBase)(this.radioButtonCriteria_Extension)).ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("radioButtonCriteria_Extension.ImeMode")));
			((System.Windows.Forms.Control)(this.radioButtonCriteria_Extension)).Location = ((System.Drawing.Point)(resources.GetObject("radioButtonCriteria_Extension.Location")));
			((System.Windows.Forms.Control)(this.radioButtonCriteria_Extension)).Name = "radioButtonCriteria_Extension";
			((System.Windows.Forms.Control)(this.radioButtonCriteria_Extension)).RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("radioButtonCriteria_Extension.RightToLeft")));
			((System.Windows.Forms.Control)(this.radioButtonCriteria_Extension)).Size = ((System.Drawing.Size)(resources.GetObject("radioButtonCriteria_Extension.Size")));
			((System.Windows.Forms.Control)(this.radioButtonCriteria_Extension)).TabIndex = ((int)(resources.GetObject("radioButtonCriteria_Extension.TabIndex")));
			((System.Windows.Forms.Control)(this.radioButtonCriteria_Extension)).Text = resources.GetString("radioButtonCriteria_Extension.Text");
			((System.Windows.Forms.ButtonBase)(this.radioButtonCriteria_Extension)).TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("radioButtonCriteria_Extension.TextAlign")));
			((System.Windows.Forms.Control)(this.radioButtonCriteria_Extension)).Visible = ((bool)(resources.GetObject("radioButtonCriteria_Extension.Visible")));
			this.radioButtonCriteria_Extension.CheckedChanged += new System.EventHandler(this.radioButtonCriteria_Extension_CheckedChanged);
			// 
			// radioButtonCriteria_PDL
			// 
			((System.Windows.Forms.Control)(this.radioButtonCriteria_PDL)).AccessibleDescription = resources.GetString("radioButtonCriteria_PDL.AccessibleDescription");
			((System.Windows.Forms.Control)(this.radioButtonCriteria_PDL)).AccessibleName = resources.GetString("radioButtonCriteria_PDL.AccessibleName");
			((System.Windows.Forms.Control)(this.radioButtonCriteria_PDL)).Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("radioButtonCriteria_PDL.Anchor")));
			this.radioButtonCriteria_PDL.Appearance = ((System.Windows.Forms.Appearance)(resources.GetObject("radioButtonCriteria_PDL.Appearance")));
			((System.Windows.Forms.Control)(this.radioButtonCriteria_PDL)).BackgroundImage = ((System.Drawing.Image)(resources.GetObject("radioButtonCriteria_PDL.BackgroundImage")));
			this.radioButtonCriteria_PDL.CheckAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("radioButtonCriteria_PDL.CheckAlign")));
			((System.Windows.Forms.Control)(this.radioButtonCriteria_PDL)).Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("radioButtonCriteria_PDL.Dock")));
			((System.Windows.Forms.Control)(this.radioButtonCriteria_PDL)).Enabled = ((bool)(resources.GetObject("radioButtonCriteria_PDL.Enabled")));
			((System.Windows.Forms.ButtonBase)(this.radioButtonCriteria_PDL)).FlatStyle = ((System.Windows.Forms.FlatStyle)(resources.GetObject("radioButtonCriteria_PDL.FlatStyle")));
			((System.Windows.Forms.Control)(this.radioButtonCriteria_PDL)).Font = ((System.Drawing.Font)(resources.GetObject("radioButtonCriteria_PDL.Font")));
			((System.Windows.Forms.ButtonBase)(this.radioButtonCriteria_PDL)).Image = ((System.Drawing.Image)(resources.GetObject("radioButtonCriteria_PDL.Image")));
			((System.Windows.Forms.ButtonBase)(this.radioButtonCriteria_PDL)).ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("radioButtonCriteria_PDL.ImageAlign")));
			((System.Windows.Forms.ButtonBase)(this.radioButtonCriteria_PDL)).ImageIndex = ((int)(resources.GetObject("radioButtonCriteria_PDL.ImageIndex")));
			((System.Windows.Forms.ButtonBase)(this.radioButtonCriteria_PDL)).ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("radioButtonCriteria_PDL.ImeMode")));
			((System.Windows.Forms.Control)(this.radioButtonCriteria_PDL)).Location = ((System.Drawing.Point)(resources.GetObject("radioButtonCriteria_PDL.Location")));
			((System.Windows.Forms.Control)(this.radioButtonCriteria_PDL)).Name = "radioButtonCriteria_PDL";
			((System.Windows.Forms.Control)(this.radioButtonCriteria_PDL)).RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("radioButtonCriteria_PDL.RightToLeft")));
			((System.Windows.Forms.Control)(this.radioButtonCriteria_PDL)).Size = ((System.Drawing.Size)(resources.GetObject("radioButtonCriteria_PDL.Size")));
			((System.Windows.Forms.Control)(this.radioButtonCriteria_PDL)).TabIndex = ((int)(resources.GetObject("radioButtonCriteria_PDL.TabIndex")));
			((System.Windows.Forms.Control)(this.radioButtonCriteria_PDL)).Text = resources.GetString("radioButtonCriteria_PDL.Text");
			((System.Windows.Forms.ButtonBase)(this.radioButtonCriteria_PDL)).TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("radioButtonCriteria_PDL.TextAlign")));
			((System.Windows.Forms.Control)(this.radioButtonCriteria_PDL)).Visible = ((bool)(resources.GetObject("radioButtonCriteria_PDL.Visible")));
			this.radioButtonCriteria_PDL.CheckedChanged += new System.EventHandler(this.radioButtonCriteria_PDL_CheckedChanged);
			// 
			// radioButtonCriteria_CSV
			// 
			((System.Windows.Forms.Control)(this.radioButtonCriteria_CSV)).AccessibleDescription = resources.GetString("radioButtonCriteria_CSV.AccessibleDescription");
			((System.Windows.Forms.Control)(this.radioButtonCriteria_CSV)).AccessibleName = resources.GetString("radioButtonCriteria_CSV.AccessibleName");
			((System.Windows.Forms.Control)(this.radioButtonCriteria_CSV)).Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("radioButtonCriteria_CSV.Anchor")));
			this.radioButtonCriteria_CSV.Appearance = ((System.Windows.Forms.Appearance)(resources.GetObject("radioButtonCriteria_CSV.Appearance")));
			((System.Windows.Forms.Control)(this.radioButtonCriteria_CSV)).BackgroundImage = ((System.Drawing.Image)(resources.GetObject("radioButtonCriteria_CSV.BackgroundImage")));
			this.radioButtonCriteria_CSV.CheckAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("radioButtonCriteria_CSV.CheckAlign")));
			((System.Windows.Forms.Control)(this.radioButtonCriteria_CSV)).Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("radioButtonCriteria_CSV.Dock")));
			((System.Windows.Forms.Control)(this.radioButtonCriteria_CSV)).Enabled = ((bool)(resources.GetObject("radioButtonCriteria_CSV.Enabled")));
			((System.Windows.Forms.ButtonBase)(this.radioButtonCriteria_CSV)).FlatStyle = ((System.Windows.Forms.FlatStyle)(resources.GetObject("radioButtonCriteria_CSV.FlatStyle")));
			((System.Windows.Forms.Control)(this.radioButtonCriteria_CSV)).Font = ((System.Drawing.Font)(resources.GetObject("radioButtonCriteria_CSV.Font")));
			((System.Windows.Forms.ButtonBase)(this.radioButtonCriteria_CSV)).Image = ((System.Drawing.Image)(resources.GetObject("radioButtonCriteria_CSV.Image")));
			((System.Windows.Forms.ButtonBase)(this.radioButtonCriteria_CSV)).ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("radioButtonCriteria_CSV.ImageAlign")));
			((System.Windows.Forms.ButtonBase)(this.radioButtonCriteria_CSV)).ImageIndex = ((int)(resources.GetObject("radioButtonCriteria_CSV.ImageIndex")));
			((System.Windows.Forms.ButtonBase)(this.radioButtonCriteria_CSV)).ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("radioButtonCriteria_CSV.ImeMode")));
			((System.Windows.Forms.Control)(this.radioButtonCriteria_CSV)).Location = ((System.Drawing.Point)(resources.GetObject("radioButtonCriteria_CSV.Location")));
			((System.Windows.Forms.Control)(this.radioButtonCriteria_CSV)).Name = "radioButtonCriteria_CSV";
			((System.Windows.Forms.Control)(this.radioButtonCriteria_CSV)).RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("radioButtonCriteria_CSV.RightToLeft")));
			((System.Windows.Forms.Control)(this.radioButtonCriteria_CSV)).Size = ((System.Drawing.Size)(resources.GetObject("radioButtonCriteria_CSV.Size")));
			((System.Windows.Forms.Control)(this.radioButtonCriteria_CSV)).TabIndex = ((int)(resources.GetObject("radioButtonCriteria_CSV.TabIndex")));
			((System.Windows.Forms.Control)(this.radioButtonCriteria_CSV)).Text = resources.GetString("radioButtonCriteria_CSV.Text");
			((System.Windows.Forms.ButtonBase)(this.radioButtonCriteria_CSV)).TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("radioButtonCriteria_CSV.TextAlign")));
			((System.Windows.Forms.Control)(this.radioButtonCriteria_CSV)).Visible = ((bool)(resources.GetObject("radioButtonCriteria_CSV.Visible")));
			this.radioButtonCriteria_CSV.CheckedChanged += new System.EventHandler(this.radioButtonCriteria_CSV_CheckedChanged);
			// 
			// radioButtonCriteria_COS
			// 
			((System.Windows.Forms.Control)(this.radioButtonCriteria_COS)).AccessibleDescription = resources.GetString("radioButtonCriteria_COS.AccessibleDescription");
			((System.Windows.Forms.Control)(this.radioButtonCriteria_COS)).AccessibleName = resources.GetString("radioButtonCriteria_COS.AccessibleName");
			((System.Windows.Forms.Control)(this.radioButtonCriteria_COS)).Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("radioButtonCriteria_COS.Anchor")));
			this.radioButtonCriteria_COS.Appearance = ((System.Windows.Forms.Appearance)(resources.GetObject("radioButtonCriteria_COS.Appearance")));
			((System.Windows.Forms.Control)(this.radioButtonCriteria_COS)).BackgroundImage = ((System.Drawing.Image)(resources.GetObject("radioButtonCriteria_COS.BackgroundImage")));
			this.radioButtonCriteria_COS.CheckAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("radioButtonCriteria_COS.CheckAlign")));
			((System.Windows.Forms.Control)(this.radioButtonCriteria_COS)).Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("radioButtonCriteria_COS.Dock")));
			((System.Windows.Forms.Control)(this.radioButtonCriteria_COS)).Enabled = ((bool)(resources.GetObject("radioButtonCriteria_COS.Enabled")));
			((System.Windows.Forms.ButtonBase)(this.radioButtonCriteria_COS)).FlatStyle = ((System.Windows.Forms.FlatStyle)(resources.GetObject("radioButtonCriteria_COS.FlatStyle")));
			((System.Windows.Forms.Control)(this.radioButtonCriteria_COS)).Font = ((System.Drawing.Font)(resources.GetObject("radioButtonCriteria_COS.Font")));
			((System.Windows.Forms.ButtonBase)(this.radioButtonCriteria_COS)).Image = ((System.Drawing.Image)(resources.GetObject("radioButtonCriteria_COS.Image")));
			((System.Windows.Forms.ButtonBase)(this.radioButtonCriteria_COS)).ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("radioButtonCriteria_COS.ImageAlign")));
			((System.Windows.Forms.ButtonBase)(this.radioButtonCriteria_COS)).ImageIndex = ((int)(resources.GetObject("radioButtonCriteria_COS.ImageIndex")));
			((System.Windows.Forms.ButtonBase)(this.radioButtonCriteria_COS)).ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("radioButtonCriteria_COS.ImeMode")));
			((System.Windows.Forms.Control)(this.radioButtonCriteria_COS)).Location = ((System.Drawing.Point)(resources.GetObject("radioButtonCriteria_COS.Location")));
			((System.Windows.Forms.Control)(this.radioButtonCriteria_COS)).Name = "radioButtonCriteria_COS";
			((System.Windows.Forms.Control)(this.radioButtonCriteria_COS)).RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("radioButtonCriteria_COS.RightToLeft")));
			((System.Windows.Forms.Control)(this.radioButtonCriteria_COS)).Size = ((System.Drawing.Size)(resources.GetObject("radioButtonCriteria_COS.Size")));
			((System.Windows.Forms.Control)(this.radioButtonCriteria_COS)).TabIndex = ((int)(resources.GetObject("radioButtonCriteria_COS.TabIndex")));
			((System.Windows.Forms.Control)(this.radioButtonCriteria_COS)).Text = resources.GetString("radioButtonCriteria_COS.Text");
			((System.Windows.Forms.ButtonBase)(this.radioButtonCriteria_COS)).TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("radioButtonCriteria_COS.TextAlign")));
			((System.Windows.Forms.Control)(this.radioButtonCriteria_COS)).Visible = ((bool)(resources.GetObject("radioButtonCriteria_COS.Visible")));
			this.radioButtonCriteria_COS.CheckedChanged += new System.EventHandler(this.radioButtonCriteria_COS_CheckedChanged);
			// 
			// radioButtonCriteria_Query
			// 
			((System.Windows.Forms.Control)(this.radioButtonCriteria_Query)).AccessibleDescription = resources.GetString("radioButtonCriteria_Query.AccessibleDescription");
			((System.Windows.Forms.Control)(this.radioButtonCriteria_Query)).AccessibleName = resources.GetString("radioButtonCriteria_Query.AccessibleName");
			((System.Windows.Forms.Control)(this.radioButtonCriteria_Query)).Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("radioButtonCriteria_Query.Anchor")));
			this.radioButtonCriteria_Query.Appearance = ((System.Windows.Forms.Appearance)(resources.GetObject("radioButtonCriteria_Query.Appearance")));
			((System.Windows.Forms.Control)(this.radioButtonCriteria_Query)).BackgroundImage = ((System.Drawing.Image)(resources.GetObject("radioButtonCriteria_Query.BackgroundImage")));
			this.radioButtonCriteria_Query.CheckAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("radioButtonCriteria_Query.CheckAlign")));
			((System.Windows.Forms.Control)(this.radioButtonCriteria_Query)).Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("radioButtonCriteria_Query.Dock")));
			((System.Windows.Forms.Control)(this.radioButtonCriteria_Query)).Enabled = ((bool)(resources.GetObject("radioButtonCriteria_Query.Enabled")));
			((System.Windows.Forms.ButtonBase)(this.radioButtonCriteria_Query)).FlatStyle = ((System.Windows.Forms.FlatStyle)(resources.GetObject("radioButtonCriteria_Query.FlatStyle")));
			((System.Windows.Forms.Control)(this.radioButtonCriteria_Query)).Font = ((System.Drawing.Font)(resources.GetObject("radioButtonCriteria_Query.Font")));
			((System.Windows.Forms.ButtonBase)(this.radioButtonCriteria_Query)).Image = ((System.Drawing.Image)(resources.GetObject("radioButtonCriteria_Query.Image")));
			((System.Windows.Forms.ButtonBase)(this.radioButtonCriteria_Query)).ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("radioButtonCriteria_Query.ImageAlign")));
			((System.Windows.Forms.ButtonBase)(this.radioButtonCriteria_Query)).ImageIndex = ((int)(resources.GetObject("radioButtonCriteria_Query.ImageIndex")));
			((System.Windows.Forms.ButtonBase)(this.radioButtonCriteria_Query)).ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("radioButtonCriteria_Query.ImeMode")));
			((System.Windows.Forms.Control)(this.radioButtonCriteria_Query)).Location = ((System.Drawing.Point)(resources.GetObject("radioButtonCriteria_Query.Location")));
			((System.Windows.Forms.Control)(this.radioButtonCriteria_Query)).Name = "radioButtonCriteria_Query";
			((System.Windows.Forms.Control)(this.radioButtonCriteria_Query)).RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("radioButtonCriteria_Query.RightToLeft")));
			((System.Windows.Forms.Control)(this.radioButtonCriteria_Query)).Size = ((System.Drawing.Size)(resources.GetObject("radioButtonCriteria_Query.Size")));
			((System.Windows.Forms.Control)(this.radioButtonCriteria_Query)).TabIndex = ((int)(resources.GetObject("radioButtonCriteria_Query.TabIndex")));
			((System.Windows.Forms.Control)(this.radioButtonCriteria_Query)).Text = resources.GetString("radioButtonCriteria_Query.Text");
			((System.Windows.Forms.ButtonBase)(this.radioButtonCriteria_Query)).TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("radioButtonCriteria_Query.TextAlign")));
			((System.Windows.Forms.Control)(this.radioButtonCriteria_Query)).Visible = ((bool)(resources.GetObject("radioButtonCriteria_Query.Visible")));
			this.radioButtonCriteria_Query.CheckedChanged += new System.EventHandler(this.radioButtonCriteria_Query_CheckedChanged);
			// 
			// comboBoxPDL
			// 
			((System.Windows.Forms.Control)(this.comboBoxPDL)).AccessibleDescription = resources.GetString("comboBoxPDL.AccessibleDescription");
			((System.Windows.Forms.Control)(this.comboBoxPDL)).AccessibleName = resources.GetString("comboBoxPDL.AccessibleName");
			((System.Windows.Forms.Control)(this.comboBoxPDL)).Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("comboBoxPDL.Anchor")));
			((System.Windows.Forms.Control)(this.comboBoxPDL)).BackgroundImage = ((System.Drawing.Image)(resources.GetObject("comboBoxPDL.BackgroundImage")));
			((System.Windows.Forms.Control)(this.comboBoxPDL)).Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("comboBoxPDL.Dock")));
			this.comboBoxPDL.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			((System.Windows.Forms.Control)(this.comboBoxPDL)).Enabled = ((bool)(resources.GetObject("comboBoxPDL.Enabled")));
			((System.Windows.Forms.Control)(this.comboBoxPDL)).Font = ((System.Drawing.Font)(resources.GetObject("comboBoxPDL.Font")));
			((System.Windows.Forms.Control)(this.comboBoxPDL)).ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("comboBoxPDL.ImeMode")));
			this.comboBoxPDL.IntegralHeight = ((bool)(resources.GetObject("comboBoxPDL.IntegralHeight")));
			this.comboBoxPDL.ItemHeight = ((int)(resources.GetObject("comboBoxPDL.ItemHeight")));
			((System.Windows.Forms.Control)(this.comboBoxPDL)).Location = ((System.Drawing.Point)(resources.GetObject("comboBoxPDL.Location")));
			this.comboBoxPDL.MaxDropDownItems = ((int)(resources.GetObject("comboBoxPDL.MaxDropDownItems")));
			this.comboBoxPDL.MaxLength = ((int)(resources.GetObject("comboBoxPDL.MaxLength")));
			((System.Windows.Forms.Control)(this.comboBoxPDL)).Name = "comboBoxPDL";
			((System.Windows.Forms.Control)(this.comboBoxPDL)).RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("comboBoxPDL.RightToLeft")));
			((System.Windows.Forms.Control)(this.comboBoxPDL)).Size = ((System.Drawing.Size)(resources.GetObject("comboBoxPDL.Size")));
			((System.Windows.Forms.Control)(this.comboBoxPDL)).TabIndex = ((int)(resources.GetObject("comboBoxPDL.TabIndex")));
			((System.Windows.Forms.Control)(this.comboBoxPDL)).Text = resources.GetString("comboBoxPDL.Text");
			((System.Windows.Forms.Control)(this.comboBoxPDL)).Visible = ((bool)(resources.GetObject("comboBoxPDL.Visible")));
			// 
			// comboBoxCOS
			// 
			((System.Windows.Forms.Control)(this.comboBoxCOS)).AccessibleDescription = resources.GetString("comboBoxCOS.AccessibleDescription");
			((System.Windows.Forms.Control)(this.comboBoxCOS)).AccessibleName = resources.GetString("comboBoxCOS.AccessibleName");
			((System.Windows.Forms.Control)(this.comboBoxCOS)).Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("comboBoxCOS.Anchor")));
			((System.Windows.Forms.Control)(this.comboBoxCOS)).BackgroundImage = ((System.Drawing.Image)(resources.GetObject("comboBoxCOS.BackgroundImage")));
			((System.Windows.Forms.Control)(this.comboBoxCOS)).Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("comboBoxCOS.Dock")));
			this.comboBoxCOS.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			((System.Windows.Forms.Control)(this.comboBoxCOS)).Enabled = ((bool)(resources.GetObject("comboBoxCOS.Enabled")));
			((System.Windows.Forms.Control)(this.comboBoxCOS)).Font = ((System.Drawing.Font)(resources.GetObject("comboBoxCOS.Font")));
			((System.Windows.Forms.Control)(this.comboBoxCOS)).ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("comboBoxCOS.ImeMode")));
			this.comboBoxCOS.IntegralHeight = ((bool)(resources.GetObject("comboBoxCOS.IntegralHeight")));
			this.comboBoxCOS.ItemHeight = ((int)(resources.GetObject("comboBoxCOS.ItemHeight")));
			((System.Windows.Forms.Control)(this.comboBoxCOS)).Location = ((System.Drawing.Point)(resources.GetObject("comboBoxCOS.Location")));
			this.comboBoxCOS.MaxDropDownItems = ((int)(resources.GetObject("comboBoxCOS.MaxDropDownItems")));
			this.comboBoxCOS.MaxLength = ((int)(resources.GetObject("comboBoxCOS.MaxLength")));
			((System.Windows.Forms.Control)(this.comboBoxCOS)).Name = "comboBoxCOS";
			((System.Windows.Forms.Control)(this.comboBoxCOS)).RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("comboBoxCOS.RightToLeft")));
			((System.Windows.Forms.Control)(this.comboBoxCOS)).Size = ((System.Drawing.Size)(resources.GetObject("comboBoxCOS.Size")));
			((System.Windows.Forms.Control)(this.comboBoxCOS)).TabIndex = ((int)(resources.GetObject("comboBoxCOS.TabIndex")));
			((System.Windows.Forms.Control)(this.comboBoxCOS)).Text = resources.GetString("comboBoxCOS.Text");
			((System.Windows.Forms.Control)(this.comboBoxCOS)).Visible = ((bool)(resources.GetObject("comboBoxCOS.Visible")));
			// 
			// buttonBrowseCSVFile
			// 
			((System.Windows.Forms.Control)(this.buttonBrowseCSVFile)).AccessibleDescription = resources.GetString("buttonBrowseCSVFile.AccessibleDescription");
			((System.Windows.Forms.Control)(this.buttonBrowseCSVFile)).AccessibleName = resources.GetString("buttonBrowseCSVFile.AccessibleName");
			((System.Windows.Forms.Control)(this.buttonBrowseCSVFile)).Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("buttonBrowseCSVFile.Anchor")));
			((System.Windows.Forms.Control)(this.buttonBrowseCSVFile)).BackgroundImage = ((System.Drawing.Image)(resources.GetObject("buttonBrowseCSVFile.BackgroundImage")));
			((System.Windows.Forms.Control)(this.buttonBrowseCSVFile)).Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("buttonBrowseCSVFile.Dock")));
			((System.Windows.Forms.Control)(this.buttonBrowseCSVFile)).Enabled = ((bool)(resources.GetObject("buttonBrowseCSVFile.Enabled")));
			((System.Windows.Forms.ButtonBase)(this.buttonBrowseCSVFile)).FlatStyle = ((System.Windows.Forms.FlatStyle)(resources.GetObject("buttonBrowseCSVFile.FlatStyle")));
			((System.Windows.Forms.Control)(this.buttonBrowseCSVFile)).Font = ((System.Drawing.Font)(resources.GetObject("buttonBrowseCSVFile.Font")));
			((System.Windows.Forms.ButtonBase)(this.buttonBrowseCSVFile)).Image = ((System.Drawing.Image)(resources.GetObject("buttonBrowseCSVFile.Image")));
			((System.Windows.Forms.ButtonBase)(this.buttonBrowseCSVFile)).ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("buttonBrowseCSVFile.ImageAlign")));
			((System.Windows.Forms.ButtonBase)(this.buttonBrowseCSVFile)).ImageIndex = ((int)(resources.GetObject("buttonBrowseCSVFile.ImageIndex")));
			((System.Windows.Forms.ButtonBase)(this.buttonBrowseCSVFile)).ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("buttonBrowseCSVFile.ImeMode")));
			((System.Windows.Forms.Control)(this.buttonBrowseCSVFile)).Location = ((System.Drawing.Point)(resources.GetObject("buttonBrowseCSVFile.Location")));
			((System.Windows.Forms.Control)(this.buttonBrowseCSVFile)).Name = "buttonBrowseCSVFile";
			((System.Windows.Forms.Control)(this.buttonBrowseCSVFile)).RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("buttonBrowseCSVFile.RightToLeft")));
			((System.Windows.Forms.Control)(this.buttonBrowseCSVFile)).Size = ((System.Drawing.Size)(resources.GetObject("buttonBrowseCSVFile.Size")));
			((System.Windows.Forms.Control)(this.buttonBrowseCSVFile)).TabIndex = ((int)(resources.GetObject("buttonBrowseCSVFile.TabIndex")));
			((System.Windows.Forms.Control)(this.buttonBrowseCSVFile)).Text = resources.GetString("buttonBrowseCSVFile.Text");
			((System.Windows.Forms.ButtonBase)(this.buttonBrowseCSVFile)).TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("buttonBrowseCSVFile.TextAlign")));
			((System.Windows.Forms.Control)(this.buttonBrowseCSVFile)).Visible = ((bool)(resources.GetObject("buttonBrowseCSVFile.Visible")));
			this.buttonBrowseCSVFile.Click += new System.EventHandler(this.buttonBrowseCSVFile_Click);
			// 
			// textBoxCSVFile
			// 
			((System.Windows.Forms.Control)(this.textBoxCSVFile)).AccessibleDescription = resources.GetString("textBoxCSVFile.AccessibleDescription");
			((System.Windows.Forms.Control)(this.textBoxCSVFile)).AccessibleName = resources.GetString("textBoxCSVFile.AccessibleName");
			((System.Windows.Forms.Control)(this.textBoxCSVFile)).Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("textBoxCSVFile.Anchor")));
			((System.Windows.Forms.TextBoxBase)(this.textBoxCSVFile)).AutoSize = ((bool)(resources.GetObject("textBoxCSVFile.AutoSize")));
			((System.Windows.Forms.Control)(this.textBoxCSVFile)).BackgroundImage = ((System.Drawing.Image)(resources.GetObject("textBoxCSVFile.BackgroundImage")));
			((System.Windows.Forms.Control)(this.textBoxCSVFile)).Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("textBoxCSVFile.Dock")));
			((System.Windows.Forms.Control)(this.textBoxCSVFile)).Enabled = ((bool)(resources.GetObject("textBoxCSVFile.Enabled")));
			((System.Windows.Forms.Control)(this.textBoxCSVFile)).Font = ((System.Drawing.Font)(resources.GetObject("textBoxCSVFile.Font")));
			((System.Windows.Forms.Control)(this.textBoxCSVFile)).ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("textBoxCSVFile.ImeMode")));
			((System.Windows.Forms.Control)(this.textBoxCSVFile)).Location = ((System.Drawing.Point)(resources.GetObject("textBoxCSVFile.Location")));
			((System.Windows.Forms.TextBoxBase)(this.textBoxCSVFile)).MaxLength = ((int)(resources.GetObject("textBoxCSVFile.MaxLength")));
			((System.Windows.Forms.TextBoxBase)(this.textBoxCSVFile)).Multiline = ((bool)(resources.GetObject("textBoxCSVFile.Multiline")));
			((System.Windows.Forms.Control)(this.textBoxCSVFile)).Name = "textBoxCSVFile";
			this.textBoxCSVFile.PasswordChar = ((char)(resources.GetObject("textBoxCSVFile.PasswordChar")));
			((System.Windows.Forms.Control)(this.textBoxCSVFile)).RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("textBoxCSVFile.RightToLeft")));
			this.textBoxCSVFile.ScrollBars = ((System.Windows.Forms.ScrollBars)(resources.GetObject("textBoxCSVFile.ScrollBars")));
			((System.Windows.Forms.Control)(this.textBoxCSVFile)).Size = ((System.Drawing.Size)(resources.GetObject("textBoxCSVFile.Size")));
			((System.Windows.Forms.Control)(this.textBoxCSVFile)).TabIndex = ((int)(resources.GetObject("textBoxCSVFile.TabIndex")));
			((System.Windows.Forms.Control)(this.textBoxCSVFile)).Text = resources.GetString("textBoxCSVFile.Text");
			this.textBoxCSVFile.TextAlign = ((System.Windows.Forms.HorizontalAlignment)(resources.GetObject("textBoxCSVFile.TextAlign")));
			((System.Windows.Forms.Control)(this.textBoxCSVFile)).Visible = ((bool)(resources.GetObject("textBoxCSVFile.Visible")));
			((System.Windows.Forms.TextBoxBase)(this.textBoxCSVFile)).WordWrap = ((bool)(resources.GetObject("textBoxCSVFile.WordWrap")));
			// 
			// openFileDialog
			// 
			((System.Windows.Forms.FileDialog)(this.openFileDialog)).Filter = resources.GetString("openFileDialog.Filter");
			((System.Windows.Forms.FileDialog)(this.openFileDialog)).Title = resources.GetString("openFileDialog.Title");
			// 
			// labelStarting
			// 
			((System.Windows.Forms.Control)(this.labelStarting)).AccessibleDescription = resources.GetString("labelStarting.AccessibleDescription");
			((System.Windows.Forms.Control)(this.labelStarting)).AccessibleName = resources.GetString("labelStarting.AccessibleName");
			((System.Windows.Forms.Control)(this.labelStarting)).Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("labelStarting.Anchor")));
			this.labelStarting.AutoSize = ((bool)(resources.GetObject("labelStarting.AutoSize")));
			((System.Windows.Forms.Control)(this.labelStarting)).Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("labelStarting.Dock")));
			((System.Windows.Forms.Control)(this.labelStarting)).Enabled = ((bool)(resources.GetObject("labelStarting.Enabled")));
			((System.Windows.Forms.Control)(this.labelStarting)).Font = ((System.Drawing.Font)(resources.GetObject("labelStarting.Font")));
			this.labelStarting.Image = ((System.Drawing.Image)(resources.GetObject("labelStarting.Image")));
			this.labelStarting.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("labelStarting.ImageAlign")));
			this.labelStarting.ImageIndex = ((int)(resources.GetObject("labelStarting.ImageIndex")));
			this.labelStarting.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("labelStarting.ImeMode")));
			((System.Windows.Forms.Control)(this.labelStarting)).Location = ((System.Drawing.Point)(resources.GetObject("labelStarting.Location")));
			((System.Windows.Forms.Control)(this.labelStarting)).Name = "labelStarting";
			((System.Windows.Forms.Control)(this.labelStarting)).RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("labelStarting.RightToLeft")));
			((System.Windows.Forms.Control)(this.labelStarting)).Size = ((System.Drawing.Size)(resources.GetObject("labelStarting.Size")));
			((System.Windows.Forms.Control)(this.labelStarting)).TabIndex = ((int)(resources.GetObject("labelStarting.TabIndex")));
			((System.Windows.Forms.Control)(this.labelStarting)).Text = resources.GetString("labelStarting.Text");
			this.labelStarting.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("labelStarting.TextAlign")));
			((System.Windows.Forms.Control)(this.labelStarting)).Visible = ((bool)(resources.GetObject("labelStarting.Visible")));
			// 
			// textBoxStarting
			// 
			((System.Windows.Forms.Control)(this.textBoxStarting)).AccessibleDescription = resources.GetString("textBoxStarting.AccessibleDescription");
			((System.Windows.Forms.Control)(this.textBoxStarting)).AccessibleName = resources.GetString("textBoxStarting.AccessibleName");
			((System.Windows.Forms.Control)(this.textBoxStarting)).Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("textBoxStarting.Anchor")));
			((System.Windows.Forms.TextBoxBase)(this.textBoxStarting)).AutoSize = ((bool)(resources.GetObject("textBoxStarting.AutoSize")));
			((System.Windows.Forms.Control)(this.textBoxStarting)).BackgroundImage = ((System.Drawing.Image)(resources.GetObject("textBoxStarting.BackgroundImage")));
			((System.Windows.Forms.Control)(this.textBoxStarting)).Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("textBoxStarting.Dock")));
			((System.Windows.Forms.Control)(this.textBoxStarting)).Enabled = ((bool)(resources.GetObject("textBoxStarting.Enabled")));
			((System.Windows.Forms.Control)(this.textBoxStarting)).Font = ((System.Drawing.Font)(resources.GetObject("textBoxStarting.Font")));
			((System.Windows.Forms.Control)(this.textBoxStarting)).ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("textBoxStarting.ImeMode")));
			((System.Windows.Forms.Control)(this.textBoxStarting)).Location = ((System.Drawing.Point)(resources.GetObject("textBoxStarting.Location")));
			((System.Windows.Forms.TextBoxBase)(this.textBoxStarting)).MaxLength = ((int)(resources.GetObject("textBoxStarting.MaxLength")));
			((System.Windows.Forms.TextBoxBase)(this.textBoxStarting)).Multiline = ((bool)(resources.GetObject("textBoxStarting.Multiline")));
			((System.Windows.Forms.Control)(this.textBoxStarting)).Name = "textBoxStarting";
			this.textBoxStarting.PasswordChar = ((char)(resources.GetObject("textBoxStarting.PasswordChar")));
			((System.Windows.Forms.Control)(this.textBoxStarting)).RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("textBoxStarting.RightToLeft")));
			this.textBoxStarting.ScrollBars = ((System.Windows.Forms.ScrollBars)(resources.GetObject("textBoxStarting.ScrollBars")));
			((System.Windows.Forms.Control)(this.textBoxStarting)).Size = ((System.Drawing.Size)(resources.GetObject("textBoxStarting.Size")));
			((System.Windows.Forms.Control)(this.textBoxStarting)).TabIndex = ((int)(resources.GetObject("textBoxStarting.TabIndex")));
			((System.Windows.Forms.Control)(this.textBoxStarting)).Text = resources.GetString("textBoxStarting.Text");
			this.textBoxStarting.TextAlign = ((System.Windows.Forms.HorizontalAlignment)(resources.GetObject("textBoxStarting.TextAlign")));
			((System.Windows.Forms.Control)(this.textBoxStarting)).Visible = ((bool)(resources.GetObject("textBoxStarting.Visible")));
			((System.Windows.Forms.TextBoxBase)(this.textBoxStarting)).WordWrap = ((bool)(resources.GetObject("textBoxStarting.WordWrap")));
			this.textBoxStarting.TextChanged += new System.EventHandler(this.textBoxStarting_TextChanged);
			// 
			// textBoxEnding
			// 
			((System.Windows.Forms.Control)(this.textBoxEnding)).AccessibleDescription = resources.GetString("textBoxEnding.AccessibleDescription");
			((System.Windows.Forms.Control)(this.textBoxEnding)).AccessibleName = resources.GetString("textBoxEnding.AccessibleName");
			((System.Windows.Forms.Control)(this.textBoxEnding)).Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("textBoxEnding.Anchor")));
			((System.Windows.Forms.TextBoxBase)(this.textBoxEnding)).AutoSize = ((bool)(resources.GetObject("textBoxEnding.AutoSize")));
			((System.Windows.Forms.Control)(this.textBoxEnding)).BackgroundImage = ((System.Drawing.Image)(resources.GetObject("textBoxEnding.BackgroundImage")));
			((System.Windows.Forms.Control)(this.textBoxEnding)).Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("textBoxEnding.Dock")));
			((System.Windows.Forms.Control)(this.textBoxEnding)).Enabled = ((bool)(resources.GetObject("textBoxEnding.Enabled")));
			((System.Windows.Forms.Control)(this.textBoxEnding)).Font = ((System.Drawing.Font)(resources.GetObject("textBoxEnding.Font")));
			((System.Windows.Forms.Control)(this.textBoxEnding)).ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("textBoxEnding.ImeMode")));
			((System.Windows.Forms.Control)(this.textBoxEnding)).Location = ((System.Drawing.Point)(resources.GetObject("textBoxEnding.Location")));
			((System.Windows.Forms.TextBoxBase)(this.textBoxEnding)).MaxLength = ((int)(resources.GetObject("textBoxEnding.MaxLength")));
			((System.Windows.Forms.TextBoxBase)(this.textBoxEnding)).Multiline = ((bool)(resources.GetObject("textBoxEnding.Multiline")));
			((System.Windows.Forms.Control)(this.textBoxEnding)).Name = "textBoxEnding";
			this.textBoxEnding.PasswordChar = ((char)(resources.GetObject("textBoxEnding.PasswordChar")));
			((System.Windows.Forms.Control)(this.textBoxEnding)).RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("textBoxEnding.RightToLeft")));
			this.textBoxEnding.ScrollBars = ((System.Windows.Forms.ScrollBars)(resources.GetObject("textBoxEnding.ScrollBars")));
			((System.Windows.Forms.Control)(this.textBoxEnding)).Size = ((System.Drawing.Size)(resources.GetObject("textBoxEnding.Size")));
			((System.Windows.Forms.Control)(this.textBoxEnding)).TabIndex = ((int)(resources.GetObject("textBoxEnding.TabIndex")));
			((System.Windows.Forms.Control)(this.textBoxEnding)).Text = resources.GetString("textBoxEnding.Text");
			this.textBoxEnding.TextAlign = ((System.Windows.Forms.HorizontalAlignment)(resources.GetObject("textBoxEnding.TextAlign")));
			((System.Windows.Forms.Control)(this.textBoxEnding)).Visible = ((bool)(resources.GetObject("textBoxEnding.Visible")));
			((System.Windows.Forms.TextBoxBase)(this.textBoxEnding)).WordWrap = ((bool)(resources.GetObject("textBoxEnding.WordWrap")));
			this.textBoxEnding.TextChanged += new System.EventHandler(this.textBoxEnding_TextChanged);
			// 
			// labelEnding
			// 
			((System.Windows.Forms.Control)(this.labelEnding)).AccessibleDescription = resources.GetString("labelEnding.AccessibleDescription");
			((System.Windows.Forms.Control)(this.labelEnding)).AccessibleName = resources.GetString("labelEnding.AccessibleName");
			((System.Windows.Forms.Control)(this.labelEnding)).Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("labelEnding.Anchor")));
			this.labelEnding.AutoSize = ((bool)(resources.GetObject("labelEnding.AutoSize")));
			((System.Windows.Forms.Control)(this.labelEnding)).Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("labelEnding.Dock")));
			((System.Windows.Forms.Control)(this.labelEnding)).Enabled = ((bool)(resources.GetObject("labelEnding.Enabled")));
			((System.Windows.Forms.Control)(this.labelEnding)).Font = ((System.Drawing.Font)(resources.GetObject("labelEnding.Font")));
			this.labelEnding.Image = ((System.Drawing.Image)(resources.GetObject("labelEnding.Image")));
			this.labelEnding.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("labelEnding.ImageAlign")));
			this.labelEnding.ImageIndex = ((int)(resources.GetObject("labelEnding.ImageIndex")));
			this.labelEnding.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("labelEnding.ImeMode")));
			((System.Windows.Forms.Control)(this.labelEnding)).Location = ((System.Drawing.Point)(resources.GetObject("labelEnding.Location")));
			((System.Windows.Forms.Control)(this.labelEnding)).Name = "labelEnding";
			((System.Windows.Forms.Control)(this.labelEnding)).RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("labelEnding.RightToLeft")));
			((System.Windows.Forms.Control)(this.labelEnding)).Size = ((System.Drawing.Size)(resources.GetObject("labelEnding.Size")));
			((System.Windows.Forms.Control)(this.labelEnding)).TabIndex = ((int)(resources.GetObject("labelEnding.TabIndex")));
			((System.Windows.Forms.Control)(this.labelEnding)).Text = resources.GetString("labelEnding.Text");
			this.labelEnding.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("labelEnding.TextAlign")));
			((System.Windows.Forms.Control)(this.labelEnding)).Visible = ((bool)(resources.GetObject("labelEnding.Visible")));
			// 
			// textBoxQuery
			// 
			((System.Windows.Forms.Control)(this.textBoxQuery)).AccessibleDescription = resources.GetString("textBoxQuery.AccessibleDescription");
			((System.Windows.Forms.Control)(this.textBoxQuery)).AccessibleName = resources.GetString("textBoxQuery.AccessibleName");
			((System.Windows.Forms.Control)(this.textBoxQuery)).Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("textBoxQuery.Anchor")));
			((System.Windows.Forms.TextBoxBase)(this.textBoxQuery)).AutoSize = ((bool)(resources.GetObject("textBoxQuery.AutoSize")));
			((System.Windows.Forms.Control)(this.textBoxQuery)).BackgroundImage = ((System.Drawing.Image)(resources.GetObject("textBoxQuery.BackgroundImage")));
			((System.Windows.Forms.Control)(this.textBoxQuery)).Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("textBoxQuery.Dock")));
			((System.Windows.Forms.Control)(this.textBoxQuery)).Enabled = ((bool)(resources.GetObject("textBoxQuery.Enabled")));
			((System.Windows.Forms.Control)(this.textBoxQuery)).Font = ((System.Drawing.Font)(resources.GetObject("textBoxQuery.Font")));
			((System.Windows.Forms.Control)(this.textBoxQuery)).ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("textBoxQuery.ImeMode")));
			((System.Windows.Forms.Control)(this.textBoxQuery)).Location = ((System.Drawing.Point)(resources.GetObject("textBoxQuery.Location")));
			((System.Windows.Forms.TextBoxBase)(this.textBoxQuery)).MaxLength = ((int)(resources.GetObject("textBoxQuery.MaxLength")));
			((System.Windows.Forms.TextBoxBase)(this.textBoxQuery)).Multiline = ((bool)(resources.GetObject("textBoxQuery.Multiline")));
			((System.Windows.Forms.Control)(this.textBoxQuery)).Name = "textBoxQuery";
			this.textBoxQuery.PasswordChar = ((char)(resources.GetObject("textBoxQuery.PasswordChar")));
			((System.Windows.Forms.Control)(this.textBoxQuery)).RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("textBoxQuery.RightToLeft")));
			this.textBoxQuery.ScrollBars = ((System.Windows.Forms.ScrollBars)(resources.GetObject("textBoxQuery.ScrollBars")));
			((System.Windows.Forms.Control)(this.textBoxQuery)).Size = ((System.Drawing.Size)(resources.GetObject("textBoxQuery.Size")));
			((System.Windows.Forms.Control)(this.textBoxQuery)).TabIndex = ((int)(resources.GetObject("textBoxQuery.TabIndex")));
			((System.Windows.Forms.Control)(this.textBoxQuery)).Text = resources.GetString("textBoxQuery.Text");
			this.textBoxQuery.TextAlign = ((System.Windows.Forms.HorizontalAlignment)(resources.GetObject("textBoxQuery.TextAlign")));
			((System.Windows.Forms.Control)(this.textBoxQuery)).Visible = ((bool)(resources.GetObject("textBoxQuery.Visible")));
			((System.Windows.Forms.TextBoxBase)(this.textBoxQuery)).WordWrap = ((bool)(resources.GetObject("textBoxQuery.WordWrap")));
			// 
			// buttonPreview
			// 
			((System.Windows.Forms.Control)(this.buttonPreview)).AccessibleDescription = resources.GetString("buttonPreview.AccessibleDescription");
			((System.Windows.Forms.Control)(this.buttonPreview)).AccessibleName = resources.GetString("buttonPreview.AccessibleName");
			((System.Windows.Forms.Control)(this.buttonPreview)).Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("buttonPreview.Anchor")));
			((System.Windows.Forms.Control)(this.buttonPreview)).BackgroundImage = ((System.Drawing.Image)(resources.GetObject("buttonPreview.BackgroundImage")));
			((System.Windows.Forms.Control)(this.buttonPreview)).Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("buttonPreview.Dock")));
			((System.Windows.Forms.Control)(this.buttonPreview)).Enabled = ((bool)(resources.GetObject("buttonPreview.Enabled")));
			((System.Windows.Forms.ButtonBase)(this.buttonPreview)).FlatStyle = ((System.Windows.Forms.FlatStyle)(resources.GetObject("buttonPreview.FlatStyle")));
			((System.Windows.Forms.Control)(this.buttonPreview)).Font = ((System.Drawing.Font)(resources.GetObject("buttonPreview.Font")));
			((System.Windows.Forms.ButtonBase)(this.buttonPreview)).Image = ((System.Drawing.Image)(resources.GetObject("buttonPreview.Image")));
			((System.Windows.Forms.ButtonBase)(this.buttonPreview)).ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("buttonPreview.ImageAlign")));
			((System.Windows.Forms.ButtonBase)(this.buttonPreview)).ImageIndex = ((int)(resources.GetObject("buttonPreview.ImageIndex")));
			((System.Windows.Forms.ButtonBase)(this.buttonPreview)).ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("buttonPreview.ImeMode")));
			((System.Windows.Forms.Control)(this.buttonPreview)).Location = ((System.Drawing.Point)(resources.GetObject("buttonPreview.Location")));
			((System.Windows.Forms.Control)(this.buttonPreview)).Name = "buttonPreview";
			((System.Windows.Forms.Control)(this.buttonPreview)).RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("buttonPreview.RightToLeft")));
			((System.Windows.Forms.Control)(this.buttonPreview)).Size = ((System.Drawing.Size)(resources.GetObject("buttonPreview.Size")));
			((System.Windows.Forms.Control)(this.buttonPreview)).TabIndex = ((int)(resources.GetObject("buttonPreview.TabIndex")));
			((System.Windows.Forms.Control)(this.buttonPreview)).Text = resources.GetString("buttonPreview.Text");
			((System.Windows.Forms.ButtonBase)(this.buttonPreview)).TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("buttonPreview.TextAlign")));
			((System.Windows.Forms.Control)(this.buttonPreview)).Visible = ((bool)(resources.GetObject("buttonPreview.Visible")));
			this.buttonPreview.Click += new System.EventHandler(this.buttonPreview_Click);
			// 
			// labelStatus
			// 
			((System.Windows.Forms.Control)(this.labelStatus)).AccessibleDescription = resources.GetString("labelStatus.AccessibleDescription");
			((System.Windows.Forms.Control)(this.labelStatus)).AccessibleName = resources.GetString("labelStatus.AccessibleName");
			((System.Windows.Forms.Control)(this.labelStatus)).Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("labelStatus.Anchor")));
			this.labelStatus.AutoSize = ((bool)(resources.GetObject("labelStatus.AutoSize")));
			((System.Windows.Forms.Control)(this.labelStatus)).Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("labelStatus.Dock")));
			((System.Windows.Forms.Control)(this.labelStatus)).Enabled = ((bool)(resources.GetObject("labelStatus.Enabled")));
			((System.Windows.Forms.Control)(this.labelStatus)).Font = ((System.Drawing.Font)(resources.GetObject("labelStatus.Font")));
			this.labelStatus.Image = ((System.Drawing.Image)(resources.GetObject("labelStatus.Image")));
			this.labelStatus.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("labelStatus.ImageAlign")));
			this.labelStatus.ImageIndex = ((int)(resources.GetObject("labelStatus.ImageIndex")));
			this.labelStatus.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("labelStatus.ImeMode")));
			((System.Windows.Forms.Control)(this.labelStatus)).Location = ((System.Drawing.Point)(resources.GetObject("labelStatus.Location")));
			((System.Windows.Forms.Control)(this.labelStatus)).Name = "labelStatus";
			((System.Windows.Forms.Control)(this.labelStatus)).RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("labelStatus.RightToLeft")));
			((System.Windows.Forms.Control)(this.labelStatus)).Size = ((System.Drawing.Size)(resources.GetObject("labelStatus.Size")));
			((System.Windows.Forms.Control)(this.labelStatus)).TabIndex = ((int)(resources.GetObject("labelStatus.TabIndex")));
			((System.Windows.Forms.Control)(this.labelStatus)).Text = resources.GetString("labelStatus.Text");
			this.labelStatus.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("labelStatus.TextAlign")));
			((System.Windows.Forms.Control)(this.labelStatus)).Visible = ((bool)(resources.GetObject("labelStatus.Visible")));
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
			this.Controls.Add(this.buttonPreview);
			this.Controls.Add(this.textBoxQuery);
			this.Controls.Add(this.textBoxEnding);
			this.Controls.Add(this.labelEnding);
			this.Controls.Add(this.textBoxStarting);
			this.Controls.Add(this.labelStarting);
			this.Controls.Add(this.buttonBrowseCSVFile);
			this.Controls.Add(this.textBoxCSVFile);
			this.Controls.Add(this.comboBoxCOS);
			this.Controls.Add(this.comboBoxPDL);
			this.Controls.Add(this.radioButtonCriteria_Query);
			this.Controls.Add(this.radioButtonCriteria_COS);
			this.Controls.Add(this.radioButtonCriteria_CSV);
			this.Controls.Add(this.radioButtonCriteria_PDL);
			this.Controls.Add(this.radioButtonCriteria_Extension);
			this.Controls.Add(this.radioButtonCriteria_All);
			this.Enabled = ((bool)(resources.GetObject("$this.Enabled")));
			this.Font = ((System.Drawing.Font)(resources.GetObject("$this.Font")));
			this.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("$this.ImeMode")));
			this.Location = ((System.Drawing.Point)(resources.GetObject("$this.Location")));
			this.Logo = ((System.Drawing.Image)(resources.GetObject("$this.Logo")));
			this.Name = "WizardStep3ExportCriteria";
			this.NextStep = "WizardStep4";
			this.PreviousStep = "WizardStep3";
			this.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("$this.RightToLeft")));
			this.Size = ((System.Drawing.Size)(resources.GetObject("$this.Size")));
			this.StepDescription = "Select the criteria for the objects to include";
			this.StepTitle = "Select Criteria to Use for Exporting";
			this.ValidateStep += new System.ComponentModel.CancelEventHandler(this.WizardStep3ExportCriteria_ValidateStep);
			this.ShowStep += new TSWizards.ShowStepEventHandler(this.WizardStep3ExportCriteria_ShowStep);
			this.Controls.SetChildIndex(this.radioButtonCriteria_All, 0);
			this.Controls.SetChildIndex(this.Description, 0);
			this.Controls.SetChildIndex(this.radioButtonCriteria_Extension, 0);
			this.Controls.SetChildIndex(this.radioButtonCriteria_PDL, 0);
			this.Controls.SetChildIndex(this.radioButtonCriteria_CSV, 0);
			this.Controls.SetChildIndex(this.radioButtonCriteria_COS, 0);
			this.Controls.SetChildIndex(this.radioButtonCriteria_Query, 0);
			this.Controls.SetChildIndex(this.comboBoxPDL, 0);
			this.Controls.SetChildIndex(this.comboBoxCOS, 0);
			this.Controls.SetChildIndex(this.textBoxCSVFile, 0);
			this.Controls.SetChildIndex(this.buttonBrowseCSVFile, 0);
			this.Controls.SetChildIndex(this.labelStarting, 0);
			this.Controls.SetChildIndex(this.textBoxStarting, 0);
			this.Controls.SetChildIndex(this.labelEnding, 0);
			this.Controls.SetChildIndex(this.textBoxEnding, 0);
			this.Controls.SetChildIndex(this.textBoxQuery, 0);
			this.Controls.SetChildIndex(this.buttonPreview, 0);
			this.Controls.SetChildIndex(this.labelStatus, 0);
			this.ResumeLayout(false);
		}
		#endregion 

		private void WizardStep3ExportCriteria_ShowStep(object sender, TSWizards.ShowStepEventArgs e)
		{
			string traceParams = "Calranex.Unity.BulkAdministrationManager.Wizard.WizardStep3ExportCriteria.WizardStep3ExportCriteria_ShowStep()";
			Trace.WriteLineIf(generalTraceSwitch.TraceVerbose, "Entering: " + traceParams);

			//Get Current options
			bamOptions = BamOptions.GetBamOptions();

			switch(bamOptions.DBObject)
			{
				case objectType.Users:
					radioButtonCriteria_All.Text = "All users";
					radioButtonCriteria_All.Checked = true;
					radioButtonCriteria_Extension.Text = "Users within extension range:";
					radioButtonCriteria_Extension.Enabled = false;
					radioButtonCriteria_PDL.Text = "Users in this public distribution list";
					radioButtonCriteria_PDL.Enabled = false;
					radioButtonCriteria_COS.Text = "Users associated with this class of service:";
					radioButtonCriteria_COS.Enabled = false;
					radioButtonCriteria_CSV.Visible = false;
					radioButtonCriteria_CSV.Text = "Users referenced in this CSV file:";
					radioButtonCriteria_CSV.Enabled = false;
					radioButtonCriteria_Query.Visible = false;
					radioButtonCriteria_Query.Text = "Users using this SQL query:";
					radioButtonCriteria_Query.Enabled = false;
					break;
				case objectType.Subscribers:
					radioButtonCriteria_All.Text = "All Subscribers (Users with Voice Mail)";
					radioButtonCriteria_Extension.Text = "Subscribers within extension range:";
					radioButtonCriteria_Extension.Enabled = true;
					radioButtonCriteria_Extension.Visible = true;
					radioButtonCriteria_PDL.Text = "Subscribers in this public distribution list";
					radioButtonCriteria_PDL.Enabled = true;
					radioButtonCriteria_PDL.Visible = true;
					radioButtonCriteria_COS.Text = "Subscribers associated with this class of service:";
					radioButtonCriteria_COS.Enabled = true;
					radioButtonCriteria_COS.Visible = true;
					radioButtonCriteria_CSV.Visible = false;
					radioButtonCriteria_CSV.Text = "Subscribers referenced in this CSV file:";
					radioButtonCriteria_CSV.Enabled = false;
					radioButtonCriteria_Query.Visible = false;
					radioButtonCriteria_Query.Text = "Subscribers using this SQL query:";
					radioButtonCriteria_Query.Enabled = false;
					break;
				case objectType.SystemContacts:
					radioButtonCriteria_All.Text = "All system contacts";
					radioButtonCriteria_All.Checked = true;
					radioButtonCriteria_Extension.Text = "System contacts within extension range:";
					radioButtonCriteria_Extension.Enabled = true;
					radioButtonCriteria_Extension.Visible = true;
					radioButtonCriteria_PDL.Text = "System contacts in this public distribution list";
					radioButtonCriteria_PDL.Enabled = false;
					radioButtonCriteria_COS.Text = "System contacts associated with this class of service:";
					radioButtonCriteria_COS.Enabled = false;
					radioButtonCriteria_CSV.Visible = false;
					radioButtonCriteria_CSV.Text = "System contacts referenced in this CSV file:";
					radioButtonCriteria_CSV.Enabled = false;
					radioButtonCriteria_Query.Visible = false;
					radioButtonCriteria_Query.Text = "System contacts using this SQL query:";
					radioButtonCriteria_Query.Enabled = false;
					break;
			}


			Trace.WriteLineIf(generalTraceSwitch.TraceVerbose, " Exiting: " + traceParams);
		}

		private void hideControls()
		{
			comboBoxCOS.Visible = false;
			comboBoxPDL.Visible = false;
			textBoxCSVFile.Visible = false;
			buttonBrowseCSVFile.Visible = false;
			labelStarting.Visible = false;
			textBoxStarting.Visible = false;
			labelEnding.Visible = false;
			textBoxEnding.Visible = false;
			textBoxQuery.Visible = false;
		}

		private void radioButtonCriteria_All_CheckedChanged(object sender, System.EventArgs e)
		{
			string traceParams = "Calranex.Unity.BulkAdministrationManager.Wizard.WizardStep3ExportCriteria.radioButtonCriteria_All_CheckedChanged()";
			Trace.WriteLineIf(generalTraceSwitch.TraceVerbose, "Entering: " + traceParams);

			hideControls();

			Trace.WriteLineIf(generalTraceSwitch.TraceVerbose, " Exiting: " + traceParams);
		}

		private void radioButtonCriteria_Extension_CheckedChanged(object sender, System.EventArgs e)
		{
			string traceParams = "Calranex.Unity.BulkAdministrationManager.Wizard.WizardStep3ExportCriteria.radioButtonCriteria_Extension_CheckedChanged()";
			Trace.WriteLineIf(generalTraceSwitch.TraceVerbose, "Entering: " + traceParams);
			hideControls();
			labelStarting.Visible = true;
			textBoxStarting.Visible = true;
			labelEnding.Visible = true; ;
			textBoxEnding.Visible = true;

			Trace.WriteLineIf(generalTraceSwitch.TraceVerbose, " Exiting: " + traceParams);
		}

		private void radioButtonCriteria_PDL_CheckedChanged(object sender, System.EventArgs e)
		{
			string traceParams = "Calranex.Unity.BulkAdministrationManager.Wizard.WizardStep3ExportCriteria.radioButtonCriteria_PDL_CheckedChanged()";
			Trace.WriteLineIf(generalTraceSwitch.TraceVerbose, "Entering: " + traceParams);
			hideControls();
			MyList[] myPDLs ;

			myPDLs = DBQuery.GetPublicDistributionLists();
			comboBoxPDL.Items.Clear();
			comboBoxPDL.Items.AddRange(myPDLs);
			if (myPDLs.Length > 0)
				comboBoxPDL.SelectedIndex = 0;
			comboBoxPDL.Visible = true;
			Trace.WriteLineIf(generalTraceSwitch.TraceVerbose, " Exiting: " + traceParams);
	
		}

		private void radioButtonCriteria_CSV_CheckedChanged(object sender, System.EventArgs e)
		{
			string traceParams = "Calranex.Unity.BulkAdministrationManager.Wizard.WizardStep3ExportCriteria.radioButtonCriteria_CSV_CheckedChanged()";
			Trace.WriteLineIf(generalTraceSwitch.TraceVerbose, "Entering: " + traceParams);

			hideControls();
			textBoxCSVFile.Visible =  true;
			buttonBrowseCSVFile.Visible = true;

			Trace.WriteLineIf(generalTraceSwitch.TraceVerbose, " Exiting: " + traceParams);
		}

		private void radioButtonCriteria_COS_CheckedChanged(object sender, System.EventArgs e)
		{
			string traceParams = "Calranex.Unity.BulkAdministrationManager.Wizard.WizardStep3ExportCriteria.radioButtonCriteria_COS_CheckedChanged()";
			Trace.WriteLineIf(generalTraceSwitch.TraceVerbose, "Entering: " + traceParams);

			hideControls();
			MyList[] myCOSs;

			myCOSs = DBQuery.GetClassOfService();
			comboBoxCOS.Items.Clear();
			comboBoxCOS.Items.AddRange(myCOSs);
			if (myCOSs.Length > 0)
				comboBoxCOS.SelectedIndex = 0;
			comboBoxCOS.Visible = true;

			Trace.WriteLineIf(generalTraceSwitch.TraceVerbose, " Exiting: " + traceParams);
		}

		private void radioButtonCriteria_Query_CheckedChanged(object sender, System.EventArgs e)
		{
			string traceParams = "Calranex.Unity.BulkAdministrationManager.Wizard.WizardStep3ExportCriteria.radioButtonCriteria_Query_CheckedChanged()";
			Trace.WriteLineIf(generalTraceSwitch.TraceVerbose, "Entering: " + traceParams);

			hideControls();
			textBoxQuery.Visible = true;
			if(textBoxQuery.Text.Length == 0)
			{
				switch(bamOptions.DBObject)
				{
					case objectType.Users:
						textBoxQuery.Text = "SELECT DisplayName, Alias, ObjectId FROM vw_UserNonSubscriber";
						break;
					case objectType.Subscribers:
						textBoxQuery.Text = "SELECT DisplayName, Alias, ObjectId FROM vw_Subscriber";
						break;
					case objectType.SystemContacts:
						textBoxQuery.Text = "SELECT DisplayName, Alias, ObjectId FROM vw_Contact";
						break;

				}

			}

			Trace.WriteLineIf(generalTraceSwitch.TraceVerbose, " Exiting: " + traceParams);
		}

		private void buttonBrowseCSVFile_Click(object sender, System.EventArgs e)
		{
			string traceParams = "Calranex.Unity.BulkAdministrationManager.Wizard.WizardStep3ExportCriteria.buttonBrowseCSVFile_Click()";
			Trace.WriteLineIf(generalTraceSwitch.TraceVerbose, "Entering: " + traceParams);

			openFileDialog.Filter = "csv files (*.csv)|*.csv|All Files (*.*)|*.*";
			openFileDialog.FilterIndex = 1 ;
			if( openFileDialog.ShowDialog() == DialogResult.OK )
			{
				Trace.WriteLineIf(generalTraceSwitch.TraceVerbose, "CSV File Selected: " + openFileDialog.FileName );
				textBoxCSVFile.Text = openFileDialog.FileName;
			}

			Trace.WriteLineIf(generalTraceSwitch.TraceVerbose, " Exiting: " + traceParams);
		}

		private void buttonPreview_Click(object sender, System.EventArgs e)
		{
			string traceParams = "Calranex.Unity.BulkAdministrationManager.Wizard.WizardStep3ExportCriteria.buttonPreview_Click()";
			Trace.WriteLineIf(generalTraceSwitch.TraceVerbose, "Entering: " + traceParams);

			SetOptions();
			Helper.ConstructQuery(bamOptions);

			DataSet results = DBQuery.AdHocQuery(bamOptions.SqlQuery);

			if(results.Tables[0].Rows.Count > 0)
			{
				Preview previewForm = new Preview();
				previewForm.dataGrid1.DataSource = results;
				previewForm.dataGrid1.DataMember = "Table";
				previewForm.ShowDialog();
				previewForm.Dispose();

			}
			else
			{
				MessageBox.Show("No objects found matching that criteria.", "No matching objects");
			}


			Trace.WriteLineIf(generalTraceSwitch.TraceVerbose, " Exiting: " + traceParams);
		}

		private void SetOptions()
		{
			string traceParams = "Calranex.Unity.BulkAdministrationManager.Wizard.WizardStep3ExportCriteria.SetOptions()";
			Trace.WriteLineIf(generalTraceSwitch.TraceVerbose, "Entering: " + traceParams);

			if(radioButtonCriteria_All.Checked)
			{
				bamOptions.TypeOfCriteria = criteriaType.All;
			}
			else if(radioButtonCriteria_Extension.Checked)
			{
				bamOptions.TypeOfCriteria = criteriaType.ExtRange;
				bamOptions.ExtRangeStart = textBoxStarting.Text;
				bamOptions.ExtRangeEnd = textBoxEnding.Text;
			}
			else if(radioButtonCriteria_PDL.Checked)
			{
				bamOptions.TypeOfCriteria = criteriaType.PDL;
				bamOptions.PdlDisplayName = Convert.ToString(comboBoxPDL.SelectedItem);
			}
			else if(radioButtonCriteria_CSV.Checked)
			{
				bamOptions.TypeOfCriteria = criteriaType.CSV;
				bamOptions.CsvCriteriaFile = textBoxCSVFile.Text;
			}
			else if(radioButtonCriteria_COS.Checked)
			{
				bamOptions.TypeOfCriteria = criteriaType.COS;
				bamOptions.COS = Convert.ToString(comboBoxCOS.SelectedItem);

			}
			else if(radioButtonCriteria_Query.Checked)
			{
				bamOptions.TypeOfCriteria = criteriaType.SQLQuery;
				bamOptions.SqlQuery = textBoxQuery.Text;
			}

			Trace.WriteLineIf(generalTraceSwitch.TraceVerbose, " Exiting: " + traceParams);
		}

		private void WizardStep3ExportCriteria_ValidateStep(object sender, System.ComponentModel.CancelEventArgs e)
		{
			string traceParams = "Calranex.Unity.BulkAdministrationManager.Wizard.WizardStep3ExportCriteria.WizardStep3ExportCriteria_ValidateStep()";
			Trace.WriteLineIf(generalTraceSwitch.TraceVerbose, "Entering: " + traceParams);

			SetOptions();
			Helper.ConstructQuery(bamOptions);

			Trace.WriteLineIf(generalTraceSwitch.TraceVerbose, " Exiting: " + traceParams);
		}

		private void textBoxStarting_TextChanged(object sender, System.EventArgs e)
		{
			if(!UtilityMethods.IsNumeric(textBoxStarting.Text))
			{
				string temp = "";
				foreach(char c in textBoxStarting.Text.ToCharArray())
				{
					if((c >= 48)&&(c<=57))
					{
						temp += c;
					}
				}
				textBoxStarting.Text = temp;

			}
		}

		private void textBoxEnding_TextChanged(object sender, System.EventArgs e)
		{
			if(!UtilityMethods.IsNumeric(textBoxEnding.Text))
			{
				string temp = "";
				foreach(char c in textBoxEnding.Text.ToCharArray())
				{
					if((c >= 48)&&(c<=57))
					{
						temp += c;
					}
				}
				textBoxEnding.Text = temp;

			}
		}
	}
}
