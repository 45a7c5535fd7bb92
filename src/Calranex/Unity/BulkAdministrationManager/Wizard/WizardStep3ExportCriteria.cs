/*
 * Builds the export-criteria page of the wizard. Six radio buttons choose how the objects to
 * export are picked, and each button's handler shows only the inputs that choice needs. When the
 * page is shown, the current BamOptions is loaded and the button captions, enabled states and
 * visibility are set for its object type. SetOptions copies the chosen criterion and its inputs
 * into that BamOptions, and Helper.ConstructQuery is then called on it, both when Preview is
 * clicked and when the step is validated. Preview also runs the options' SqlQuery and shows any
 * rows in a Preview dialog.
 */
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
		/// <summary>
		/// Loaded by ShowStep. The Query handler, SetOptions, Preview and ValidateStep all read or
		/// write it, so they depend on ShowStep having run first.
		/// </summary>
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
			// Starts with every criterion input hidden, overriding the Visible values loaded from
			// resources, so only the radio buttons show until one is checked.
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
			this.Description.Name = "Description";
			this.Description.Size = ((System.Drawing.Size)(resources.GetObject("Description.Size")));
			this.Description.TabIndex = ((int)(resources.GetObject("Description.TabIndex")));
			this.Description.Text = resources.GetString("Description.Text");
			// 
			// radioButtonCriteria_All
			// 
			this.radioButtonCriteria_All.AccessibleDescription = resources.GetString("radioButtonCriteria_All.AccessibleDescription");
			this.radioButtonCriteria_All.AccessibleName = resources.GetString("radioButtonCriteria_All.AccessibleName");
			this.radioButtonCriteria_All.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("radioButtonCriteria_All.Anchor")));
			this.radioButtonCriteria_All.Appearance = ((System.Windows.Forms.Appearance)(resources.GetObject("radioButtonCriteria_All.Appearance")));
			this.radioButtonCriteria_All.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("radioButtonCriteria_All.BackgroundImage")));
			this.radioButtonCriteria_All.CheckAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("radioButtonCriteria_All.CheckAlign")));
			this.radioButtonCriteria_All.Checked = true;
			this.radioButtonCriteria_All.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("radioButtonCriteria_All.Dock")));
			this.radioButtonCriteria_All.Enabled = ((bool)(resources.GetObject("radioButtonCriteria_All.Enabled")));
			this.radioButtonCriteria_All.FlatStyle = ((System.Windows.Forms.FlatStyle)(resources.GetObject("radioButtonCriteria_All.FlatStyle")));
			this.radioButtonCriteria_All.Font = ((System.Drawing.Font)(resources.GetObject("radioButtonCriteria_All.Font")));
			this.radioButtonCriteria_All.Image = ((System.Drawing.Image)(resources.GetObject("radioButtonCriteria_All.Image")));
			this.radioButtonCriteria_All.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("radioButtonCriteria_All.ImageAlign")));
			this.radioButtonCriteria_All.ImageIndex = ((int)(resources.GetObject("radioButtonCriteria_All.ImageIndex")));
			this.radioButtonCriteria_All.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("radioButtonCriteria_All.ImeMode")));
			this.radioButtonCriteria_All.Location = ((System.Drawing.Point)(resources.GetObject("radioButtonCriteria_All.Location")));
			this.radioButtonCriteria_All.Name = "radioButtonCriteria_All";
			this.radioButtonCriteria_All.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("radioButtonCriteria_All.RightToLeft")));
			this.radioButtonCriteria_All.Size = ((System.Drawing.Size)(resources.GetObject("radioButtonCriteria_All.Size")));
			this.radioButtonCriteria_All.TabIndex = ((int)(resources.GetObject("radioButtonCriteria_All.TabIndex")));
			this.radioButtonCriteria_All.TabStop = true;
			this.radioButtonCriteria_All.Text = resources.GetString("radioButtonCriteria_All.Text");
			this.radioButtonCriteria_All.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("radioButtonCriteria_All.TextAlign")));
			this.radioButtonCriteria_All.Visible = ((bool)(resources.GetObject("radioButtonCriteria_All.Visible")));
			this.radioButtonCriteria_All.CheckedChanged += new System.EventHandler(this.radioButtonCriteria_All_CheckedChanged);
			// 
			// radioButtonCriteria_Extension
			// 
			this.radioButtonCriteria_Extension.AccessibleDescription = resources.GetString("radioButtonCriteria_Extension.AccessibleDescription");
			this.radioButtonCriteria_Extension.AccessibleName = resources.GetString("radioButtonCriteria_Extension.AccessibleName");
			this.radioButtonCriteria_Extension.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("radioButtonCriteria_Extension.Anchor")));
			this.radioButtonCriteria_Extension.Appearance = ((System.Windows.Forms.Appearance)(resources.GetObject("radioButtonCriteria_Extension.Appearance")));
			this.radioButtonCriteria_Extension.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("radioButtonCriteria_Extension.BackgroundImage")));
			this.radioButtonCriteria_Extension.CheckAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("radioButtonCriteria_Extension.CheckAlign")));
			this.radioButtonCriteria_Extension.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("radioButtonCriteria_Extension.Dock")));
			this.radioButtonCriteria_Extension.Enabled = ((bool)(resources.GetObject("radioButtonCriteria_Extension.Enabled")));
			this.radioButtonCriteria_Extension.FlatStyle = ((System.Windows.Forms.FlatStyle)(resources.GetObject("radioButtonCriteria_Extension.FlatStyle")));
			this.radioButtonCriteria_Extension.Font = ((System.Drawing.Font)(resources.GetObject("radioButtonCriteria_Extension.Font")));
			this.radioButtonCriteria_Extension.Image = ((System.Drawing.Image)(resources.GetObject("radioButtonCriteria_Extension.Image")));
			this.radioButtonCriteria_Extension.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("radioButtonCriteria_Extension.ImageAlign")));
			this.radioButtonCriteria_Extension.ImageIndex = ((int)(resources.GetObject("radioButtonCriteria_Extension.ImageIndex")));
			this.radioButtonCriteria_Extension.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("radioButtonCriteria_Extension.ImeMode")));
			this.radioButtonCriteria_Extension.Location = ((System.Drawing.Point)(resources.GetObject("radioButtonCriteria_Extension.Location")));
			this.radioButtonCriteria_Extension.Name = "radioButtonCriteria_Extension";
			this.radioButtonCriteria_Extension.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("radioButtonCriteria_Extension.RightToLeft")));
			this.radioButtonCriteria_Extension.Size = ((System.Drawing.Size)(resources.GetObject("radioButtonCriteria_Extension.Size")));
			this.radioButtonCriteria_Extension.TabIndex = ((int)(resources.GetObject("radioButtonCriteria_Extension.TabIndex")));
			this.radioButtonCriteria_Extension.Text = resources.GetString("radioButtonCriteria_Extension.Text");
			this.radioButtonCriteria_Extension.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("radioButtonCriteria_Extension.TextAlign")));
			this.radioButtonCriteria_Extension.Visible = ((bool)(resources.GetObject("radioButtonCriteria_Extension.Visible")));
			this.radioButtonCriteria_Extension.CheckedChanged += new System.EventHandler(this.radioButtonCriteria_Extension_CheckedChanged);
			// 
			// radioButtonCriteria_PDL
			// 
			this.radioButtonCriteria_PDL.AccessibleDescription = resources.GetString("radioButtonCriteria_PDL.AccessibleDescription");
			this.radioButtonCriteria_PDL.AccessibleName = resources.GetString("radioButtonCriteria_PDL.AccessibleName");
			this.radioButtonCriteria_PDL.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("radioButtonCriteria_PDL.Anchor")));
			this.radioButtonCriteria_PDL.Appearance = ((System.Windows.Forms.Appearance)(resources.GetObject("radioButtonCriteria_PDL.Appearance")));
			this.radioButtonCriteria_PDL.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("radioButtonCriteria_PDL.BackgroundImage")));
			this.radioButtonCriteria_PDL.CheckAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("radioButtonCriteria_PDL.CheckAlign")));
			this.radioButtonCriteria_PDL.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("radioButtonCriteria_PDL.Dock")));
			this.radioButtonCriteria_PDL.Enabled = ((bool)(resources.GetObject("radioButtonCriteria_PDL.Enabled")));
			this.radioButtonCriteria_PDL.FlatStyle = ((System.Windows.Forms.FlatStyle)(resources.GetObject("radioButtonCriteria_PDL.FlatStyle")));
			this.radioButtonCriteria_PDL.Font = ((System.Drawing.Font)(resources.GetObject("radioButtonCriteria_PDL.Font")));
			this.radioButtonCriteria_PDL.Image = ((System.Drawing.Image)(resources.GetObject("radioButtonCriteria_PDL.Image")));
			this.radioButtonCriteria_PDL.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("radioButtonCriteria_PDL.ImageAlign")));
			this.radioButtonCriteria_PDL.ImageIndex = ((int)(resources.GetObject("radioButtonCriteria_PDL.ImageIndex")));
			this.radioButtonCriteria_PDL.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("radioButtonCriteria_PDL.ImeMode")));
			this.radioButtonCriteria_PDL.Location = ((System.Drawing.Point)(resources.GetObject("radioButtonCriteria_PDL.Location")));
			this.radioButtonCriteria_PDL.Name = "radioButtonCriteria_PDL";
			this.radioButtonCriteria_PDL.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("radioButtonCriteria_PDL.RightToLeft")));
			this.radioButtonCriteria_PDL.Size = ((System.Drawing.Size)(resources.GetObject("radioButtonCriteria_PDL.Size")));
			this.radioButtonCriteria_PDL.TabIndex = ((int)(resources.GetObject("radioButtonCriteria_PDL.TabIndex")));
			this.radioButtonCriteria_PDL.Text = resources.GetString("radioButtonCriteria_PDL.Text");
			this.radioButtonCriteria_PDL.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("radioButtonCriteria_PDL.TextAlign")));
			this.radioButtonCriteria_PDL.Visible = ((bool)(resources.GetObject("radioButtonCriteria_PDL.Visible")));
			this.radioButtonCriteria_PDL.CheckedChanged += new System.EventHandler(this.radioButtonCriteria_PDL_CheckedChanged);
			// 
			// radioButtonCriteria_CSV
			// 
			this.radioButtonCriteria_CSV.AccessibleDescription = resources.GetString("radioButtonCriteria_CSV.AccessibleDescription");
			this.radioButtonCriteria_CSV.AccessibleName = resources.GetString("radioButtonCriteria_CSV.AccessibleName");
			this.radioButtonCriteria_CSV.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("radioButtonCriteria_CSV.Anchor")));
			this.radioButtonCriteria_CSV.Appearance = ((System.Windows.Forms.Appearance)(resources.GetObject("radioButtonCriteria_CSV.Appearance")));
			this.radioButtonCriteria_CSV.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("radioButtonCriteria_CSV.BackgroundImage")));
			this.radioButtonCriteria_CSV.CheckAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("radioButtonCriteria_CSV.CheckAlign")));
			this.radioButtonCriteria_CSV.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("radioButtonCriteria_CSV.Dock")));
			this.radioButtonCriteria_CSV.Enabled = ((bool)(resources.GetObject("radioButtonCriteria_CSV.Enabled")));
			this.radioButtonCriteria_CSV.FlatStyle = ((System.Windows.Forms.FlatStyle)(resources.GetObject("radioButtonCriteria_CSV.FlatStyle")));
			this.radioButtonCriteria_CSV.Font = ((System.Drawing.Font)(resources.GetObject("radioButtonCriteria_CSV.Font")));
			this.radioButtonCriteria_CSV.Image = ((System.Drawing.Image)(resources.GetObject("radioButtonCriteria_CSV.Image")));
			this.radioButtonCriteria_CSV.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("radioButtonCriteria_CSV.ImageAlign")));
			this.radioButtonCriteria_CSV.ImageIndex = ((int)(resources.GetObject("radioButtonCriteria_CSV.ImageIndex")));
			this.radioButtonCriteria_CSV.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("radioButtonCriteria_CSV.ImeMode")));
			this.radioButtonCriteria_CSV.Location = ((System.Drawing.Point)(resources.GetObject("radioButtonCriteria_CSV.Location")));
			this.radioButtonCriteria_CSV.Name = "radioButtonCriteria_CSV";
			this.radioButtonCriteria_CSV.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("radioButtonCriteria_CSV.RightToLeft")));
			this.radioButtonCriteria_CSV.Size = ((System.Drawing.Size)(resources.GetObject("radioButtonCriteria_CSV.Size")));
			this.radioButtonCriteria_CSV.TabIndex = ((int)(resources.GetObject("radioButtonCriteria_CSV.TabIndex")));
			this.radioButtonCriteria_CSV.Text = resources.GetString("radioButtonCriteria_CSV.Text");
			this.radioButtonCriteria_CSV.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("radioButtonCriteria_CSV.TextAlign")));
			this.radioButtonCriteria_CSV.Visible = ((bool)(resources.GetObject("radioButtonCriteria_CSV.Visible")));
			this.radioButtonCriteria_CSV.CheckedChanged += new System.EventHandler(this.radioButtonCriteria_CSV_CheckedChanged);
			// 
			// radioButtonCriteria_COS
			// 
			this.radioButtonCriteria_COS.AccessibleDescription = resources.GetString("radioButtonCriteria_COS.AccessibleDescription");
			this.radioButtonCriteria_COS.AccessibleName = resources.GetString("radioButtonCriteria_COS.AccessibleName");
			this.radioButtonCriteria_COS.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("radioButtonCriteria_COS.Anchor")));
			this.radioButtonCriteria_COS.Appearance = ((System.Windows.Forms.Appearance)(resources.GetObject("radioButtonCriteria_COS.Appearance")));
			this.radioButtonCriteria_COS.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("radioButtonCriteria_COS.BackgroundImage")));
			this.radioButtonCriteria_COS.CheckAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("radioButtonCriteria_COS.CheckAlign")));
			this.radioButtonCriteria_COS.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("radioButtonCriteria_COS.Dock")));
			this.radioButtonCriteria_COS.Enabled = ((bool)(resources.GetObject("radioButtonCriteria_COS.Enabled")));
			this.radioButtonCriteria_COS.FlatStyle = ((System.Windows.Forms.FlatStyle)(resources.GetObject("radioButtonCriteria_COS.FlatStyle")));
			this.radioButtonCriteria_COS.Font = ((System.Drawing.Font)(resources.GetObject("radioButtonCriteria_COS.Font")));
			this.radioButtonCriteria_COS.Image = ((System.Drawing.Image)(resources.GetObject("radioButtonCriteria_COS.Image")));
			this.radioButtonCriteria_COS.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("radioButtonCriteria_COS.ImageAlign")));
			this.radioButtonCriteria_COS.ImageIndex = ((int)(resources.GetObject("radioButtonCriteria_COS.ImageIndex")));
			this.radioButtonCriteria_COS.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("radioButtonCriteria_COS.ImeMode")));
			this.radioButtonCriteria_COS.Location = ((System.Drawing.Point)(resources.GetObject("radioButtonCriteria_COS.Location")));
			this.radioButtonCriteria_COS.Name = "radioButtonCriteria_COS";
			this.radioButtonCriteria_COS.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("radioButtonCriteria_COS.RightToLeft")));
			this.radioButtonCriteria_COS.Size = ((System.Drawing.Size)(resources.GetObject("radioButtonCriteria_COS.Size")));
			this.radioButtonCriteria_COS.TabIndex = ((int)(resources.GetObject("radioButtonCriteria_COS.TabIndex")));
			this.radioButtonCriteria_COS.Text = resources.GetString("radioButtonCriteria_COS.Text");
			this.radioButtonCriteria_COS.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("radioButtonCriteria_COS.TextAlign")));
			this.radioButtonCriteria_COS.Visible = ((bool)(resources.GetObject("radioButtonCriteria_COS.Visible")));
			this.radioButtonCriteria_COS.CheckedChanged += new System.EventHandler(this.radioButtonCriteria_COS_CheckedChanged);
			// 
			// radioButtonCriteria_Query
			// 
			this.radioButtonCriteria_Query.AccessibleDescription = resources.GetString("radioButtonCriteria_Query.AccessibleDescription");
			this.radioButtonCriteria_Query.AccessibleName = resources.GetString("radioButtonCriteria_Query.AccessibleName");
			this.radioButtonCriteria_Query.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("radioButtonCriteria_Query.Anchor")));
			this.radioButtonCriteria_Query.Appearance = ((System.Windows.Forms.Appearance)(resources.GetObject("radioButtonCriteria_Query.Appearance")));
			this.radioButtonCriteria_Query.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("radioButtonCriteria_Query.BackgroundImage")));
			this.radioButtonCriteria_Query.CheckAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("radioButtonCriteria_Query.CheckAlign")));
			this.radioButtonCriteria_Query.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("radioButtonCriteria_Query.Dock")));
			this.radioButtonCriteria_Query.Enabled = ((bool)(resources.GetObject("radioButtonCriteria_Query.Enabled")));
			this.radioButtonCriteria_Query.FlatStyle = ((System.Windows.Forms.FlatStyle)(resources.GetObject("radioButtonCriteria_Query.FlatStyle")));
			this.radioButtonCriteria_Query.Font = ((System.Drawing.Font)(resources.GetObject("radioButtonCriteria_Query.Font")));
			this.radioButtonCriteria_Query.Image = ((System.Drawing.Image)(resources.GetObject("radioButtonCriteria_Query.Image")));
			this.radioButtonCriteria_Query.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("radioButtonCriteria_Query.ImageAlign")));
			this.radioButtonCriteria_Query.ImageIndex = ((int)(resources.GetObject("radioButtonCriteria_Query.ImageIndex")));
			this.radioButtonCriteria_Query.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("radioButtonCriteria_Query.ImeMode")));
			this.radioButtonCriteria_Query.Location = ((System.Drawing.Point)(resources.GetObject("radioButtonCriteria_Query.Location")));
			this.radioButtonCriteria_Query.Name = "radioButtonCriteria_Query";
			this.radioButtonCriteria_Query.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("radioButtonCriteria_Query.RightToLeft")));
			this.radioButtonCriteria_Query.Size = ((System.Drawing.Size)(resources.GetObject("radioButtonCriteria_Query.Size")));
			this.radioButtonCriteria_Query.TabIndex = ((int)(resources.GetObject("radioButtonCriteria_Query.TabIndex")));
			this.radioButtonCriteria_Query.Text = resources.GetString("radioButtonCriteria_Query.Text");
			this.radioButtonCriteria_Query.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("radioButtonCriteria_Query.TextAlign")));
			this.radioButtonCriteria_Query.Visible = ((bool)(resources.GetObject("radioButtonCriteria_Query.Visible")));
			this.radioButtonCriteria_Query.CheckedChanged += new System.EventHandler(this.radioButtonCriteria_Query_CheckedChanged);
			// 
			// comboBoxPDL
			// 
			this.comboBoxPDL.AccessibleDescription = resources.GetString("comboBoxPDL.AccessibleDescription");
			this.comboBoxPDL.AccessibleName = resources.GetString("comboBoxPDL.AccessibleName");
			this.comboBoxPDL.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("comboBoxPDL.Anchor")));
			this.comboBoxPDL.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("comboBoxPDL.BackgroundImage")));
			this.comboBoxPDL.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("comboBoxPDL.Dock")));
			this.comboBoxPDL.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.comboBoxPDL.Enabled = ((bool)(resources.GetObject("comboBoxPDL.Enabled")));
			this.comboBoxPDL.Font = ((System.Drawing.Font)(resources.GetObject("comboBoxPDL.Font")));
			this.comboBoxPDL.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("comboBoxPDL.ImeMode")));
			this.comboBoxPDL.IntegralHeight = ((bool)(resources.GetObject("comboBoxPDL.IntegralHeight")));
			this.comboBoxPDL.ItemHeight = ((int)(resources.GetObject("comboBoxPDL.ItemHeight")));
			this.comboBoxPDL.Location = ((System.Drawing.Point)(resources.GetObject("comboBoxPDL.Location")));
			this.comboBoxPDL.MaxDropDownItems = ((int)(resources.GetObject("comboBoxPDL.MaxDropDownItems")));
			this.comboBoxPDL.MaxLength = ((int)(resources.GetObject("comboBoxPDL.MaxLength")));
			this.comboBoxPDL.Name = "comboBoxPDL";
			this.comboBoxPDL.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("comboBoxPDL.RightToLeft")));
			this.comboBoxPDL.Size = ((System.Drawing.Size)(resources.GetObject("comboBoxPDL.Size")));
			this.comboBoxPDL.TabIndex = ((int)(resources.GetObject("comboBoxPDL.TabIndex")));
			this.comboBoxPDL.Text = resources.GetString("comboBoxPDL.Text");
			this.comboBoxPDL.Visible = ((bool)(resources.GetObject("comboBoxPDL.Visible")));
			// 
			// comboBoxCOS
			// 
			this.comboBoxCOS.AccessibleDescription = resources.GetString("comboBoxCOS.AccessibleDescription");
			this.comboBoxCOS.AccessibleName = resources.GetString("comboBoxCOS.AccessibleName");
			this.comboBoxCOS.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("comboBoxCOS.Anchor")));
			this.comboBoxCOS.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("comboBoxCOS.BackgroundImage")));
			this.comboBoxCOS.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("comboBoxCOS.Dock")));
			this.comboBoxCOS.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.comboBoxCOS.Enabled = ((bool)(resources.GetObject("comboBoxCOS.Enabled")));
			this.comboBoxCOS.Font = ((System.Drawing.Font)(resources.GetObject("comboBoxCOS.Font")));
			this.comboBoxCOS.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("comboBoxCOS.ImeMode")));
			this.comboBoxCOS.IntegralHeight = ((bool)(resources.GetObject("comboBoxCOS.IntegralHeight")));
			this.comboBoxCOS.ItemHeight = ((int)(resources.GetObject("comboBoxCOS.ItemHeight")));
			this.comboBoxCOS.Location = ((System.Drawing.Point)(resources.GetObject("comboBoxCOS.Location")));
			this.comboBoxCOS.MaxDropDownItems = ((int)(resources.GetObject("comboBoxCOS.MaxDropDownItems")));
			this.comboBoxCOS.MaxLength = ((int)(resources.GetObject("comboBoxCOS.MaxLength")));
			this.comboBoxCOS.Name = "comboBoxCOS";
			this.comboBoxCOS.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("comboBoxCOS.RightToLeft")));
			this.comboBoxCOS.Size = ((System.Drawing.Size)(resources.GetObject("comboBoxCOS.Size")));
			this.comboBoxCOS.TabIndex = ((int)(resources.GetObject("comboBoxCOS.TabIndex")));
			this.comboBoxCOS.Text = resources.GetString("comboBoxCOS.Text");
			this.comboBoxCOS.Visible = ((bool)(resources.GetObject("comboBoxCOS.Visible")));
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
			// 
			// openFileDialog
			// 
			this.openFileDialog.Filter = resources.GetString("openFileDialog.Filter");
			this.openFileDialog.Title = resources.GetString("openFileDialog.Title");
			// 
			// labelStarting
			// 
			this.labelStarting.AccessibleDescription = resources.GetString("labelStarting.AccessibleDescription");
			this.labelStarting.AccessibleName = resources.GetString("labelStarting.AccessibleName");
			this.labelStarting.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("labelStarting.Anchor")));
			this.labelStarting.AutoSize = ((bool)(resources.GetObject("labelStarting.AutoSize")));
			this.labelStarting.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("labelStarting.Dock")));
			this.labelStarting.Enabled = ((bool)(resources.GetObject("labelStarting.Enabled")));
			this.labelStarting.Font = ((System.Drawing.Font)(resources.GetObject("labelStarting.Font")));
			this.labelStarting.Image = ((System.Drawing.Image)(resources.GetObject("labelStarting.Image")));
			this.labelStarting.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("labelStarting.ImageAlign")));
			this.labelStarting.ImageIndex = ((int)(resources.GetObject("labelStarting.ImageIndex")));
			this.labelStarting.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("labelStarting.ImeMode")));
			this.labelStarting.Location = ((System.Drawing.Point)(resources.GetObject("labelStarting.Location")));
			this.labelStarting.Name = "labelStarting";
			this.labelStarting.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("labelStarting.RightToLeft")));
			this.labelStarting.Size = ((System.Drawing.Size)(resources.GetObject("labelStarting.Size")));
			this.labelStarting.TabIndex = ((int)(resources.GetObject("labelStarting.TabIndex")));
			this.labelStarting.Text = resources.GetString("labelStarting.Text");
			this.labelStarting.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("labelStarting.TextAlign")));
			this.labelStarting.Visible = ((bool)(resources.GetObject("labelStarting.Visible")));
			// 
			// textBoxStarting
			// 
			this.textBoxStarting.AccessibleDescription = resources.GetString("textBoxStarting.AccessibleDescription");
			this.textBoxStarting.AccessibleName = resources.GetString("textBoxStarting.AccessibleName");
			this.textBoxStarting.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("textBoxStarting.Anchor")));
			this.textBoxStarting.AutoSize = ((bool)(resources.GetObject("textBoxStarting.AutoSize")));
			this.textBoxStarting.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("textBoxStarting.BackgroundImage")));
			this.textBoxStarting.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("textBoxStarting.Dock")));
			this.textBoxStarting.Enabled = ((bool)(resources.GetObject("textBoxStarting.Enabled")));
			this.textBoxStarting.Font = ((System.Drawing.Font)(resources.GetObject("textBoxStarting.Font")));
			this.textBoxStarting.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("textBoxStarting.ImeMode")));
			this.textBoxStarting.Location = ((System.Drawing.Point)(resources.GetObject("textBoxStarting.Location")));
			this.textBoxStarting.MaxLength = ((int)(resources.GetObject("textBoxStarting.MaxLength")));
			this.textBoxStarting.Multiline = ((bool)(resources.GetObject("textBoxStarting.Multiline")));
			this.textBoxStarting.Name = "textBoxStarting";
			this.textBoxStarting.PasswordChar = ((char)(resources.GetObject("textBoxStarting.PasswordChar")));
			this.textBoxStarting.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("textBoxStarting.RightToLeft")));
			this.textBoxStarting.ScrollBars = ((System.Windows.Forms.ScrollBars)(resources.GetObject("textBoxStarting.ScrollBars")));
			this.textBoxStarting.Size = ((System.Drawing.Size)(resources.GetObject("textBoxStarting.Size")));
			this.textBoxStarting.TabIndex = ((int)(resources.GetObject("textBoxStarting.TabIndex")));
			this.textBoxStarting.Text = resources.GetString("textBoxStarting.Text");
			this.textBoxStarting.TextAlign = ((System.Windows.Forms.HorizontalAlignment)(resources.GetObject("textBoxStarting.TextAlign")));
			this.textBoxStarting.Visible = ((bool)(resources.GetObject("textBoxStarting.Visible")));
			this.textBoxStarting.WordWrap = ((bool)(resources.GetObject("textBoxStarting.WordWrap")));
			this.textBoxStarting.TextChanged += new System.EventHandler(this.textBoxStarting_TextChanged);
			// 
			// textBoxEnding
			// 
			this.textBoxEnding.AccessibleDescription = resources.GetString("textBoxEnding.AccessibleDescription");
			this.textBoxEnding.AccessibleName = resources.GetString("textBoxEnding.AccessibleName");
			this.textBoxEnding.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("textBoxEnding.Anchor")));
			this.textBoxEnding.AutoSize = ((bool)(resources.GetObject("textBoxEnding.AutoSize")));
			this.textBoxEnding.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("textBoxEnding.BackgroundImage")));
			this.textBoxEnding.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("textBoxEnding.Dock")));
			this.textBoxEnding.Enabled = ((bool)(resources.GetObject("textBoxEnding.Enabled")));
			this.textBoxEnding.Font = ((System.Drawing.Font)(resources.GetObject("textBoxEnding.Font")));
			this.textBoxEnding.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("textBoxEnding.ImeMode")));
			this.textBoxEnding.Location = ((System.Drawing.Point)(resources.GetObject("textBoxEnding.Location")));
			this.textBoxEnding.MaxLength = ((int)(resources.GetObject("textBoxEnding.MaxLength")));
			this.textBoxEnding.Multiline = ((bool)(resources.GetObject("textBoxEnding.Multiline")));
			this.textBoxEnding.Name = "textBoxEnding";
			this.textBoxEnding.PasswordChar = ((char)(resources.GetObject("textBoxEnding.PasswordChar")));
			this.textBoxEnding.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("textBoxEnding.RightToLeft")));
			this.textBoxEnding.ScrollBars = ((System.Windows.Forms.ScrollBars)(resources.GetObject("textBoxEnding.ScrollBars")));
			this.textBoxEnding.Size = ((System.Drawing.Size)(resources.GetObject("textBoxEnding.Size")));
			this.textBoxEnding.TabIndex = ((int)(resources.GetObject("textBoxEnding.TabIndex")));
			this.textBoxEnding.Text = resources.GetString("textBoxEnding.Text");
			this.textBoxEnding.TextAlign = ((System.Windows.Forms.HorizontalAlignment)(resources.GetObject("textBoxEnding.TextAlign")));
			this.textBoxEnding.Visible = ((bool)(resources.GetObject("textBoxEnding.Visible")));
			this.textBoxEnding.WordWrap = ((bool)(resources.GetObject("textBoxEnding.WordWrap")));
			this.textBoxEnding.TextChanged += new System.EventHandler(this.textBoxEnding_TextChanged);
			// 
			// labelEnding
			// 
			this.labelEnding.AccessibleDescription = resources.GetString("labelEnding.AccessibleDescription");
			this.labelEnding.AccessibleName = resources.GetString("labelEnding.AccessibleName");
			this.labelEnding.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("labelEnding.Anchor")));
			this.labelEnding.AutoSize = ((bool)(resources.GetObject("labelEnding.AutoSize")));
			this.labelEnding.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("labelEnding.Dock")));
			this.labelEnding.Enabled = ((bool)(resources.GetObject("labelEnding.Enabled")));
			this.labelEnding.Font = ((System.Drawing.Font)(resources.GetObject("labelEnding.Font")));
			this.labelEnding.Image = ((System.Drawing.Image)(resources.GetObject("labelEnding.Image")));
			this.labelEnding.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("labelEnding.ImageAlign")));
			this.labelEnding.ImageIndex = ((int)(resources.GetObject("labelEnding.ImageIndex")));
			this.labelEnding.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("labelEnding.ImeMode")));
			this.labelEnding.Location = ((System.Drawing.Point)(resources.GetObject("labelEnding.Location")));
			this.labelEnding.Name = "labelEnding";
			this.labelEnding.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("labelEnding.RightToLeft")));
			this.labelEnding.Size = ((System.Drawing.Size)(resources.GetObject("labelEnding.Size")));
			this.labelEnding.TabIndex = ((int)(resources.GetObject("labelEnding.TabIndex")));
			this.labelEnding.Text = resources.GetString("labelEnding.Text");
			this.labelEnding.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("labelEnding.TextAlign")));
			this.labelEnding.Visible = ((bool)(resources.GetObject("labelEnding.Visible")));
			// 
			// textBoxQuery
			// 
			this.textBoxQuery.AccessibleDescription = resources.GetString("textBoxQuery.AccessibleDescription");
			this.textBoxQuery.AccessibleName = resources.GetString("textBoxQuery.AccessibleName");
			this.textBoxQuery.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("textBoxQuery.Anchor")));
			this.textBoxQuery.AutoSize = ((bool)(resources.GetObject("textBoxQuery.AutoSize")));
			this.textBoxQuery.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("textBoxQuery.BackgroundImage")));
			this.textBoxQuery.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("textBoxQuery.Dock")));
			this.textBoxQuery.Enabled = ((bool)(resources.GetObject("textBoxQuery.Enabled")));
			this.textBoxQuery.Font = ((System.Drawing.Font)(resources.GetObject("textBoxQuery.Font")));
			this.textBoxQuery.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("textBoxQuery.ImeMode")));
			this.textBoxQuery.Location = ((System.Drawing.Point)(resources.GetObject("textBoxQuery.Location")));
			this.textBoxQuery.MaxLength = ((int)(resources.GetObject("textBoxQuery.MaxLength")));
			this.textBoxQuery.Multiline = ((bool)(resources.GetObject("textBoxQuery.Multiline")));
			this.textBoxQuery.Name = "textBoxQuery";
			this.textBoxQuery.PasswordChar = ((char)(resources.GetObject("textBoxQuery.PasswordChar")));
			this.textBoxQuery.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("textBoxQuery.RightToLeft")));
			this.textBoxQuery.ScrollBars = ((System.Windows.Forms.ScrollBars)(resources.GetObject("textBoxQuery.ScrollBars")));
			this.textBoxQuery.Size = ((System.Drawing.Size)(resources.GetObject("textBoxQuery.Size")));
			this.textBoxQuery.TabIndex = ((int)(resources.GetObject("textBoxQuery.TabIndex")));
			this.textBoxQuery.Text = resources.GetString("textBoxQuery.Text");
			this.textBoxQuery.TextAlign = ((System.Windows.Forms.HorizontalAlignment)(resources.GetObject("textBoxQuery.TextAlign")));
			this.textBoxQuery.Visible = ((bool)(resources.GetObject("textBoxQuery.Visible")));
			this.textBoxQuery.WordWrap = ((bool)(resources.GetObject("textBoxQuery.WordWrap")));
			// 
			// buttonPreview
			// 
			this.buttonPreview.AccessibleDescription = resources.GetString("buttonPreview.AccessibleDescription");
			this.buttonPreview.AccessibleName = resources.GetString("buttonPreview.AccessibleName");
			this.buttonPreview.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("buttonPreview.Anchor")));
			this.buttonPreview.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("buttonPreview.BackgroundImage")));
			this.buttonPreview.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("buttonPreview.Dock")));
			this.buttonPreview.Enabled = ((bool)(resources.GetObject("buttonPreview.Enabled")));
			this.buttonPreview.FlatStyle = ((System.Windows.Forms.FlatStyle)(resources.GetObject("buttonPreview.FlatStyle")));
			this.buttonPreview.Font = ((System.Drawing.Font)(resources.GetObject("buttonPreview.Font")));
			this.buttonPreview.Image = ((System.Drawing.Image)(resources.GetObject("buttonPreview.Image")));
			this.buttonPreview.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("buttonPreview.ImageAlign")));
			this.buttonPreview.ImageIndex = ((int)(resources.GetObject("buttonPreview.ImageIndex")));
			this.buttonPreview.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("buttonPreview.ImeMode")));
			this.buttonPreview.Location = ((System.Drawing.Point)(resources.GetObject("buttonPreview.Location")));
			this.buttonPreview.Name = "buttonPreview";
			this.buttonPreview.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("buttonPreview.RightToLeft")));
			this.buttonPreview.Size = ((System.Drawing.Size)(resources.GetObject("buttonPreview.Size")));
			this.buttonPreview.TabIndex = ((int)(resources.GetObject("buttonPreview.TabIndex")));
			this.buttonPreview.Text = resources.GetString("buttonPreview.Text");
			this.buttonPreview.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("buttonPreview.TextAlign")));
			this.buttonPreview.Visible = ((bool)(resources.GetObject("buttonPreview.Visible")));
			this.buttonPreview.Click += new System.EventHandler(this.buttonPreview_Click);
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

		/// <summary>
		/// Runs each time the page is shown, so the captions and enabled states follow the current
		/// bamOptions.DBObject even after going back and forward.
		/// </summary>
		private void WizardStep3ExportCriteria_ShowStep(object sender, TSWizards.ShowStepEventArgs e)
		{
			string traceParams = "Calranex.Unity.BulkAdministrationManager.Wizard.WizardStep3ExportCriteria.WizardStep3ExportCriteria_ShowStep()";
			Trace.WriteLineIf(generalTraceSwitch.TraceVerbose, "Entering: " + traceParams);

			//Get Current options
			bamOptions = BamOptions.GetBamOptions();

			// An object type outside these three cases leaves every control as it was.
			switch(bamOptions.DBObject)
			{
				// For users only All is usable. Checking All also unchecks any other button, and
				// Extension, PDL and COS are disabled.
				case objectType.Users:
					radioButtonCriteria_All.Text = "All users";
					radioButtonCriteria_All.Checked = true;
					radioButtonCriteria_Extension.Text = "Users within extension range:";
					radioButtonCriteria_Extension.Enabled = false;
					radioButtonCriteria_PDL.Text = "Users in this public distribution list";
					radioButtonCriteria_PDL.Enabled = false;
					radioButtonCriteria_COS.Text = "Users associated with this class of service:";
					radioButtonCriteria_COS.Enabled = false;
					// CSV and Query stay hidden and disabled for every object type, so their
					// captions are set but not seen.
					radioButtonCriteria_CSV.Visible = false;
					radioButtonCriteria_CSV.Text = "Users referenced in this CSV file:";
					radioButtonCriteria_CSV.Enabled = false;
					radioButtonCriteria_Query.Visible = false;
					radioButtonCriteria_Query.Text = "Users using this SQL query:";
					radioButtonCriteria_Query.Enabled = false;
					break;
				// Subscribers get Extension, PDL and COS, each enabled and made visible. All is
				// not checked here, so whichever button was checked before stays checked.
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
				// System contacts get All, checked, plus the extension range; PDL and COS are
				// disabled.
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

		/// <summary>
		/// Each radio handler calls this first and then shows its own inputs, so at most one
		/// criterion's inputs are visible at a time.
		/// </summary>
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

		/// <summary>
		/// All needs no inputs. Like every radio handler here, this runs on both check and uncheck,
		/// because CheckedChanged fires either way and the handler does not test Checked.
		/// </summary>
		private void radioButtonCriteria_All_CheckedChanged(object sender, System.EventArgs e)
		{
			string traceParams = "Calranex.Unity.BulkAdministrationManager.Wizard.WizardStep3ExportCriteria.radioButtonCriteria_All_CheckedChanged()";
			Trace.WriteLineIf(generalTraceSwitch.TraceVerbose, "Entering: " + traceParams);

			hideControls();

			Trace.WriteLineIf(generalTraceSwitch.TraceVerbose, " Exiting: " + traceParams);
		}

		/// <summary>
		/// Shows the start and end boxes; their TextChanged handlers keep them to digits.
		/// </summary>
		private void radioButtonCriteria_Extension_CheckedChanged(object sender, System.EventArgs e)
		{
			string traceParams = "Calranex.Unity.BulkAdministrationManager.Wizard.WizardStep3ExportCriteria.radioButtonCriteria_Extension_CheckedChanged()";
			Trace.WriteLineIf(generalTraceSwitch.TraceVerbose, "Entering: " + traceParams);
			hideControls();
			labelStarting.Visible = true;
			textBoxStarting.Visible = true;
			labelEnding.Visible = true;
			textBoxEnding.Visible = true;

			Trace.WriteLineIf(generalTraceSwitch.TraceVerbose, " Exiting: " + traceParams);
		}

		/// <summary>
		/// Queries the distribution lists every time this runs, including on uncheck, and refills
		/// the combo box. The first entry is preselected. With no lists, SelectedItem stays null
		/// and SetOptions stores an empty display name, because Convert.ToString turns null into an
		/// empty string.
		/// </summary>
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

		/// <summary>
		/// Same pattern as the PDL handler, using the class-of-service list. An empty list makes
		/// COS an empty string.
		/// </summary>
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

		/// <summary>
		/// Fills in a starting query for the current object type only when the box is empty, so
		/// typed text survives switching criteria. It reads bamOptions, which ShowStep must have
		/// loaded.
		/// </summary>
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

			// Replaces the filter loaded from resources. FilterIndex is one-based, so 1 selects
			// the csv entry.
			openFileDialog.Filter = "csv files (*.csv)|*.csv|All Files (*.*)|*.*";
			openFileDialog.FilterIndex = 1 ;
			// On Cancel the text box keeps its previous path.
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

			// Uses the same steps as ValidateStep, so the preview reflects the same options as
			// moving on.
			SetOptions();
			Helper.ConstructQuery(bamOptions);

			// Runs whatever SqlQuery holds after ConstructQuery. For the Query criterion,
			// SetOptions first sets it to the typed text.
			DataSet results = DBQuery.AdHocQuery(bamOptions.SqlQuery);

			// Only the first table's row count decides between the grid and the message box.
			if(results.Tables[0].Rows.Count > 0)
			{
				// The dialog is modal and is disposed once it is closed.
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

		/// <summary>
		/// The first checked button in this order wins. Only that criterion's fields are written,
		/// and values stored for other criteria stay as they were. If no button is checked,
		/// TypeOfCriteria is unchanged.
		/// </summary>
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

		/// <summary>
		/// Never sets e.Cancel, so this never holds the wizard on the page. Its effect is to leave
		/// bamOptions filled and ConstructQuery applied.
		/// </summary>
		private void WizardStep3ExportCriteria_ValidateStep(object sender, System.ComponentModel.CancelEventArgs e)
		{
			string traceParams = "Calranex.Unity.BulkAdministrationManager.Wizard.WizardStep3ExportCriteria.WizardStep3ExportCriteria_ValidateStep()";
			Trace.WriteLineIf(generalTraceSwitch.TraceVerbose, "Entering: " + traceParams);

			SetOptions();
			Helper.ConstructQuery(bamOptions);

			Trace.WriteLineIf(generalTraceSwitch.TraceVerbose, " Exiting: " + traceParams);
		}

		/// <summary>
		/// Keeps only the characters 0 to 9, which are codes 48 to 57. For example, if IsNumeric
		/// rejects "12a4", the loop keeps 1, 2 and 4 and the text becomes "124". Setting Text
		/// raises TextChanged again; on digits-only text the loop rebuilds the same string.
		/// </summary>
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

		/// <summary>
		/// Same digit filter as the start box, for the end of the range.
		/// </summary>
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
