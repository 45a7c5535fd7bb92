/*
 * A wizard page on which the administrator picks one operation and one record type from two radio
 * groups, with two option checkboxes whose visibility CheckedChanged handlers keep in step with
 * those choices. The designer preselects Create and Subscribers. When the page is shown it fetches
 * the shared BamOptions object. When the wizard validates the page, SetOptions copies the radio
 * and checkbox states into that object. ShowStep must therefore run before ValidateStep, because
 * SetOptions writes through the field that ShowStep fills.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

using TSWizards;
using Calranex.Unity.BulkAdministrationManager.OptionsLibrary; // for setting options
using Calranex.Unity.BulkAdministrationManager.UtilityLibrary; // for logging

namespace Calranex.Unity.BulkAdministrationManager.Wizard
{
	/// <summary>
	/// Second Step of the Bulk Administration Wizard.
	/// </summary>
	public class WizardStep2 : TSWizards.BaseInteriorStep
	{
		/// <summary>
		/// Shared with the logger settings, so every Entering and Exiting trace line here is
		/// written only when that switch is at verbose level.
		/// </summary>
		private static System.Diagnostics.TraceSwitch generalTraceSwitch = UnityLoggerSettings.applicationTraceSwitch;

        /// <summary>
        /// The two group boxes act as separate radio containers, because WinForms lets only one
        /// radio button per container be checked. So one operation and one record type can be
        /// checked at the same time, and neither group clears the other.
        /// </summary>
        private System.Windows.Forms.GroupBox groupBoxOperation;
        private System.Windows.Forms.GroupBox groupBoxObjectType;
        /// <summary>
        /// The designer checks this button, and it has no CheckedChanged handler. Moving to Create
        /// is seen only through the unchecked event of Update or Delete.
        /// </summary>
        private System.Windows.Forms.RadioButton radioButtonOperation_Create;
        private System.Windows.Forms.RadioButton radioButtonOperation_Update;
        private System.Windows.Forms.RadioButton radioButtonOperation_Delete;
        /// <summary>
        /// Export has no handler either, so leaving Update or Delete for Export also depends on
        /// their unchecked events to hide the checkboxes.
        /// </summary>
        private System.Windows.Forms.RadioButton radioButtonOperation_Export;
        /// <summary>
        /// No handler is attached here. Choosing Users is reflected only when Subscribers raises
        /// its unchecked event.
        /// </summary>
        private System.Windows.Forms.RadioButton radioButtonObject_Users;
        /// <summary>
        /// Preselected in InitializeComponent before its handler is attached, so that initial check
        /// runs no visibility logic.
        /// </summary>
        private System.Windows.Forms.RadioButton radioButtonObject_Subscribers;
        private System.Windows.Forms.RadioButton radioButtonObject_SystemContacts;
        /// <summary>
        /// Placed inside the object-type group. Its starting visibility comes from the resource
        /// file, because no handler has run when the page first appears.
        /// </summary>
        private System.Windows.Forms.CheckBox checkBoxCreateSystemContacts;
		/// <summary>
		/// Also inside the object-type group. A handler makes it visible only for the Subscribers
		/// and Delete pair.
		/// </summary>
		private System.Windows.Forms.CheckBox checkBoxForceDeletion;
		/// <summary>
		/// Stays null until ShowStep assigns it, and SetOptions dereferences it without a check.
		/// </summary>
		private BamOptions bamOptions = null;
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;

		/// <summary>
		/// Constructor for WizardStep2.
		/// </summary>
		public WizardStep2()
		{
			// Used only to tag the entry and exit trace lines.
			string strFunctionName = "Calranex.Unity.BulkAdministrationManager.Wizard.WizardStep2.WizardStep2()";
			// The message string is built even when verbose tracing is off, because the argument
			// is evaluated before WriteLineIf tests the condition.
			System.Diagnostics.Trace.WriteLineIf(generalTraceSwitch.TraceVerbose, "Entering: " + strFunctionName);

			// This call is required by the Windows Form Designer.
			InitializeComponent();

			// Skipped if InitializeComponent throws, so a missing exit line in the trace marks a
			// failed construction.
			System.Diagnostics.Trace.WriteLineIf(generalTraceSwitch.TraceVerbose, " Exiting: " + strFunctionName);
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			// InitializeComponent as shown never assigns components, so this null test is what
			// keeps Dispose from dereferencing it.
			if (disposing && components != null)
				components.Dispose();
            
			// The base call runs whether or not disposing is true. It disposes the child controls
			// that InitializeComponent added to Controls.
			base.Dispose(disposing);
		}

		#region Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
            System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(WizardStep2));
            this.groupBoxOperation = new System.Windows.Forms.GroupBox();
            this.radioButtonOperation_Export = new System.Windows.Forms.RadioButton();
            this.radioButtonOperation_Delete = new System.Windows.Forms.RadioButton();
            this.radioButtonOperation_Update = new System.Windows.Forms.RadioButton();
            this.radioButtonOperation_Create = new System.Windows.Forms.RadioButton();
            this.groupBoxObjectType = new System.Windows.Forms.GroupBox();
            this.checkBoxForceDeletion = new System.Windows.Forms.CheckBox();
            this.checkBoxCreateSystemContacts = new System.Windows.Forms.CheckBox();
            this.radioButtonObject_SystemContacts = new System.Windows.Forms.RadioButton();
            this.radioButtonObject_Subscribers = new System.Windows.Forms.RadioButton();
            this.radioButtonObject_Users = new System.Windows.Forms.RadioButton();
            this.groupBoxOperation.SuspendLayout();
            this.groupBoxObjectType.SuspendLayout();
            this.SuspendLayout();
            // 
            // Description
            // 
            this.Description.Name = "Description";
            this.Description.Size = ((System.Drawing.Size)(resources.GetObject("Description.Size")));
            this.Description.TabIndex = ((int)(resources.GetObject("Description.TabIndex")));
            this.Description.Text = resources.GetString("Description.Text");
            // 
            // groupBoxOperation
            // 
            this.groupBoxOperation.AccessibleDescription = resources.GetString("groupBoxOperation.AccessibleDescription");
            this.groupBoxOperation.AccessibleName = resources.GetString("groupBoxOperation.AccessibleName");
            this.groupBoxOperation.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("groupBoxOperation.Anchor")));
            this.groupBoxOperation.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("groupBoxOperation.BackgroundImage")));
            this.groupBoxOperation.Controls.Add(this.radioButtonOperation_Export);
            this.groupBoxOperation.Controls.Add(this.radioButtonOperation_Delete);
            this.groupBoxOperation.Controls.Add(this.radioButtonOperation_Update);
            this.groupBoxOperation.Controls.Add(this.radioButtonOperation_Create);
            this.groupBoxOperation.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("groupBoxOperation.Dock")));
            this.groupBoxOperation.Enabled = ((bool)(resources.GetObject("groupBoxOperation.Enabled")));
            this.groupBoxOperation.Font = ((System.Drawing.Font)(resources.GetObject("groupBoxOperation.Font")));
            this.groupBoxOperation.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("groupBoxOperation.ImeMode")));
            this.groupBoxOperation.Location = ((System.Drawing.Point)(resources.GetObject("groupBoxOperation.Location")));
            this.groupBoxOperation.Name = "groupBoxOperation";
            this.groupBoxOperation.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("groupBoxOperation.RightToLeft")));
            this.groupBoxOperation.Size = ((System.Drawing.Size)(resources.GetObject("groupBoxOperation.Size")));
            this.groupBoxOperation.TabIndex = ((int)(resources.GetObject("groupBoxOperation.TabIndex")));
            this.groupBoxOperation.TabStop = false;
            this.groupBoxOperation.Text = resources.GetString("groupBoxOperation.Text");
            this.groupBoxOperation.Visible = ((bool)(resources.GetObject("groupBoxOperation.Visible")));
            // 
            // radioButtonOperation_Export
            // 
            this.radioButtonOperation_Export.AccessibleDescription = resources.GetString("radioButtonOperation_Export.AccessibleDescription");
            this.radioButtonOperation_Export.AccessibleName = resources.GetString("radioButtonOperation_Export.AccessibleName");
            this.radioButtonOperation_Export.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("radioButtonOperation_Export.Anchor")));
            this.radioButtonOperation_Export.Appearance = ((System.Windows.Forms.Appearance)(resources.GetObject("radioButtonOperation_Export.Appearance")));
            this.radioButtonOperation_Export.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("radioButtonOperation_Export.BackgroundImage")));
            this.radioButtonOperation_Export.CheckAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("radioButtonOperation_Export.CheckAlign")));
            this.radioButtonOperation_Export.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("radioButtonOperation_Export.Dock")));
            this.radioButtonOperation_Export.Enabled = ((bool)(resources.GetObject("radioButtonOperation_Export.Enabled")));
            this.radioButtonOperation_Export.FlatStyle = ((System.Windows.Forms.FlatStyle)(resources.GetObject("radioButtonOperation_Export.FlatStyle")));
            this.radioButtonOperation_Export.Font = ((System.Drawing.Font)(resources.GetObject("radioButtonOperation_Export.Font")));
            this.radioButtonOperation_Export.Image = ((System.Drawing.Image)(resources.GetObject("radioButtonOperation_Export.Image")));
            this.radioButtonOperation_Export.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("radioButtonOperation_Export.ImageAlign")));
            this.radioButtonOperation_Export.ImageIndex = ((int)(resources.GetObject("radioButtonOperation_Export.ImageIndex")));
            this.radioButtonOperation_Export.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("radioButtonOperation_Export.ImeMode")));
            this.radioButtonOperation_Export.Location = ((System.Drawing.Point)(resources.GetObject("radioButtonOperation_Export.Location")));
            this.radioButtonOperation_Export.Name = "radioButtonOperation_Export";
            this.radioButtonOperation_Export.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("radioButtonOperation_Export.RightToLeft")));
            this.radioButtonOperation_Export.Size = ((System.Drawing.Size)(resources.GetObject("radioButtonOperation_Export.Size")));
            this.radioButtonOperation_Export.TabIndex = ((int)(resources.GetObject("radioButtonOperation_Export.TabIndex")));
            this.radioButtonOperation_Export.Text = resources.GetString("radioButtonOperation_Export.Text");
            this.radioButtonOperation_Export.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("radioButtonOperation_Export.TextAlign")));
            this.radioButtonOperation_Export.Visible = ((bool)(resources.GetObject("radioButtonOperation_Export.Visible")));
            // 
            // radioButtonOperation_Delete
            // 
            this.radioButtonOperation_Delete.AccessibleDescription = resources.GetString("radioButtonOperation_Delete.AccessibleDescription");
            this.radioButtonOperation_Delete.AccessibleName = resources.GetString("radioButtonOperation_Delete.AccessibleName");
            this.radioButtonOperation_Delete.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("radioButtonOperation_Delete.Anchor")));
            this.radioButtonOperation_Delete.Appearance = ((System.Windows.Forms.Appearance)(resources.GetObject("radioButtonOperation_Delete.Appearance")));
            this.radioButtonOperation_Delete.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("radioButtonOperation_Delete.BackgroundImage")));
            this.radioButtonOperation_Delete.CheckAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("radioButtonOperation_Delete.CheckAlign")));
            this.radioButtonOperation_Delete.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("radioButtonOperation_Delete.Dock")));
            this.radioButtonOperation_Delete.Enabled = ((bool)(resources.GetObject("radioButtonOperation_Delete.Enabled")));
            this.radioButtonOperation_Delete.FlatStyle = ((System.Windows.Forms.FlatStyle)(resources.GetObject("radioButtonOperation_Delete.FlatStyle")));
            this.radioButtonOperation_Delete.Font = ((System.Drawing.Font)(resources.GetObject("radioButtonOperation_Delete.Font")));
            this.radioButtonOperation_Delete.Image = ((System.Drawing.Image)(resources.GetObject("radioButtonOperation_Delete.Image")));
            this.radioButtonOperation_Delete.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("radioButtonOperation_Delete.ImageAlign")));
            this.radioButtonOperation_Delete.ImageIndex = ((int)(resources.GetObject("radioButtonOperation_Delete.ImageIndex")));
            this.radioButtonOperation_Delete.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("radioButtonOperation_Delete.ImeMode")));
            this.radioButtonOperation_Delete.Location = ((System.Drawing.Point)(resources.GetObject("radioButtonOperation_Delete.Location")));
            this.radioButtonOperation_Delete.Name = "radioButtonOperation_Delete";
            this.radioButtonOperation_Delete.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("radioButtonOperation_Delete.RightToLeft")));
            this.radioButtonOperation_Delete.Size = ((System.Drawing.Size)(resources.GetObject("radioButtonOperation_Delete.Size")));
            this.radioButtonOperation_Delete.TabIndex = ((int)(resources.GetObject("radioButtonOperation_Delete.TabIndex")));
            this.radioButtonOperation_Delete.Text = resources.GetString("radioButtonOperation_Delete.Text");
            this.radioButtonOperation_Delete.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("radioButtonOperation_Delete.TextAlign")));
            this.radioButtonOperation_Delete.Visible = ((bool)(resources.GetObject("radioButtonOperation_Delete.Visible")));
            this.radioButtonOperation_Delete.CheckedChanged += new System.EventHandler(this.radioButtonOperation_Delete_CheckedChanged);
            // 
            // radioButtonOperation_Update
            // 
            this.radioButtonOperation_Update.AccessibleDescription = resources.GetString("radioButtonOperation_Update.AccessibleDescription");
            this.radioButtonOperation_Update.AccessibleName = resources.GetString("radioButtonOperation_Update.AccessibleName");
            this.radioButtonOperation_Update.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("radioButtonOperation_Update.Anchor")));
            this.radioButtonOperation_Update.Appearance = ((System.Windows.Forms.Appearance)(resources.GetObject("radioButtonOperation_Update.Appearance")));
            this.radioButtonOperation_Update.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("radioButtonOperation_Update.BackgroundImage")));
            this.radioButtonOperation_Update.CheckAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("radioButtonOperation_Update.CheckAlign")));
            this.radioButtonOperation_Update.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("radioButtonOperation_Update.Dock")));
            this.radioButtonOperation_Update.Enabled = ((bool)(resources.GetObject("radioButtonOperation_Update.Enabled")));
            this.radioButtonOperation_Update.FlatStyle = ((System.Windows.Forms.FlatStyle)(resources.GetObject("radioButtonOperation_Update.FlatStyle")));
            this.radioButtonOperation_Update.Font = ((System.Drawing.Font)(resources.GetObject("radioButtonOperation_Update.Font")));
            this.radioButtonOperation_Update.Image = ((System.Drawing.Image)(resources.GetObject("radioButtonOperation_Update.Image")));
            this.radioButtonOperation_Update.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("radioButtonOperation_Update.ImageAlign")));
            this.radioButtonOperation_Update.ImageIndex = ((int)(resources.GetObject("radioButtonOperation_Update.ImageIndex")));
            this.radioButtonOperation_Update.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("radioButtonOperation_Update.ImeMode")));
            this.radioButtonOperation_Update.Location = ((System.Drawing.Point)(resources.GetObject("radioButtonOperation_Update.Location")));
            this.radioButtonOperation_Update.Name = "radioButtonOperation_Update";
            this.radioButtonOperation_Update.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("radioButtonOperation_Update.RightToLeft")));
            this.radioButtonOperation_Update.Size = ((System.Drawing.Size)(resources.GetObject("radioButtonOperation_Update.Size")));
            this.radioButtonOperation_Update.TabIndex = ((int)(resources.GetObject("radioButtonOperation_Update.TabIndex")));
            this.radioButtonOperation_Update.Text = resources.GetString("radioButtonOperation_Update.Text");
            this.radioButtonOperation_Update.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("radioButtonOperation_Update.TextAlign")));
            this.radioButtonOperation_Update.Visible = ((bool)(resources.GetObject("radioButtonOperation_Update.Visible")));
            this.radioButtonOperation_Update.CheckedChanged += new System.EventHandler(this.radioButtonOperation_Update_CheckedChanged);
            // 
            // radioButtonOperation_Create
            // 
            this.radioButtonOperation_Create.AccessibleDescription = resources.GetString("radioButtonOperation_Create.AccessibleDescription");
            this.radioButtonOperation_Create.AccessibleName = resources.GetString("radioButtonOperation_Create.AccessibleName");
            this.radioButtonOperation_Create.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("radioButtonOperation_Create.Anchor")));
            this.radioButtonOperation_Create.Appearance = ((System.Windows.Forms.Appearance)(resources.GetObject("radioButtonOperation_Create.Appearance")));
            this.radioButtonOperation_Create.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("radioButtonOperation_Create.BackgroundImage")));
            this.radioButtonOperation_Create.CheckAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("radioButtonOperation_Create.CheckAlign")));
            this.radioButtonOperation_Create.Checked = true;
            this.radioButtonOperation_Create.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("radioButtonOperation_Create.Dock")));
            this.radioButtonOperation_Create.Enabled = ((bool)(resources.GetObject("radioButtonOperation_Create.Enabled")));
            this.radioButtonOperation_Create.FlatStyle = ((System.Windows.Forms.FlatStyle)(resources.GetObject("radioButtonOperation_Create.FlatStyle")));
            this.radioButtonOperation_Create.Font = ((System.Drawing.Font)(resources.GetObject("radioButtonOperation_Create.Font")));
            this.radioButtonOperation_Create.Image = ((System.Drawing.Image)(resources.GetObject("radioButtonOperation_Create.Image")));
            this.radioButtonOperation_Create.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("radioButtonOperation_Create.ImageAlign")));
            this.radioButtonOperation_Create.ImageIndex = ((int)(resources.GetObject("radioButtonOperation_Create.ImageIndex")));
            this.radioButtonOperation_Create.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("radioButtonOperation_Create.ImeMode")));
            this.radioButtonOperation_Create.Location = ((System.Drawing.Point)(resources.GetObject("radioButtonOperation_Create.Location")));
            this.radioButtonOperation_Create.Name = "radioButtonOperation_Create";
            this.radioButtonOperation_Create.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("radioButtonOperation_Create.RightToLeft")));
            this.radioButtonOperation_Create.Size = ((System.Drawing.Size)(resources.GetObject("radioButtonOperation_Create.Size")));
            this.radioButtonOperation_Create.TabIndex = ((int)(resources.GetObject("radioButtonOperation_Create.TabIndex")));
            this.radioButtonOperation_Create.TabStop = true;
            this.radioButtonOperation_Create.Text = resources.GetString("radioButtonOperation_Create.Text");
            this.radioButtonOperation_Create.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("radioButtonOperation_Create.TextAlign")));
            this.radioButtonOperation_Create.Visible = ((bool)(resources.GetObject("radioButtonOperation_Create.Visible")));
            // 
            // groupBoxObjectType
            // 
            this.groupBoxObjectType.AccessibleDescription = resources.GetString("groupBoxObjectType.AccessibleDescription");
            this.groupBoxObjectType.AccessibleName = resources.GetString("groupBoxObjectType.AccessibleName");
            this.groupBoxObjectType.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("groupBoxObjectType.Anchor")));
            this.groupBoxObjectType.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("groupBoxObjectType.BackgroundImage")));
            this.groupBoxObjectType.Controls.Add(this.checkBoxForceDeletion);
            this.groupBoxObjectType.Controls.Add(this.checkBoxCreateSystemContacts);
            this.groupBoxObjectType.Controls.Add(this.radioButtonObject_SystemContacts);
            this.groupBoxObjectType.Controls.Add(this.radioButtonObject_Subscribers);
            this.groupBoxObjectType.Controls.Add(this.radioButtonObject_Users);
            this.groupBoxObjectType.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("groupBoxObjectType.Dock")));
            this.groupBoxObjectType.Enabled = ((bool)(resources.GetObject("groupBoxObjectType.Enabled")));
            this.groupBoxObjectType.Font = ((System.Drawing.Font)(resources.GetObject("groupBoxObjectType.Font")));
            this.groupBoxObjectType.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("groupBoxObjectType.ImeMode")));
            this.groupBoxObjectType.Location = ((System.Drawing.Point)(resources.GetObject("groupBoxObjectType.Location")));
            this.groupBoxObjectType.Name = "groupBoxObjectType";
            this.groupBoxObjectType.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("groupBoxObjectType.RightToLeft")));
            this.groupBoxObjectType.Size = ((System.Drawing.Size)(resources.GetObject("groupBoxObjectType.Size")));
            this.groupBoxObjectType.TabIndex = ((int)(resources.GetObject("groupBoxObjectType.TabIndex")));
            this.groupBoxObjectType.TabStop = false;
            this.groupBoxObjectType.Text = resources.GetString("groupBoxObjectType.Text");
            this.groupBoxObjectType.Visible = ((bool)(resources.GetObject("groupBoxObjectType.Visible")));
            // 
            // checkBoxForceDeletion
            // 
            this.checkBoxForceDeletion.AccessibleDescription = resources.GetString("checkBoxForceDeletion.AccessibleDescription");
            this.checkBoxForceDeletion.AccessibleName = resources.GetString("checkBoxForceDeletion.AccessibleName");
            this.checkBoxForceDeletion.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("checkBoxForceDeletion.Anchor")));
            this.checkBoxForceDeletion.Appearance = ((System.Windows.Forms.Appearance)(resources.GetObject("checkBoxForceDeletion.Appearance")));
            this.checkBoxForceDeletion.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("checkBoxForceDeletion.BackgroundImage")));
            this.checkBoxForceDeletion.CheckAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("checkBoxForceDeletion.CheckAlign")));
            this.checkBoxForceDeletion.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("checkBoxForceDeletion.Dock")));
            this.checkBoxForceDeletion.Enabled = ((bool)(resources.GetObject("checkBoxForceDeletion.Enabled")));
            this.checkBoxForceDeletion.FlatStyle = ((System.Windows.Forms.FlatStyle)(resources.GetObject("checkBoxForceDeletion.FlatStyle")));
            this.checkBoxForceDeletion.Font = ((System.Drawing.Font)(resources.GetObject("checkBoxForceDeletion.Font")));
            this.checkBoxForceDeletion.Image = ((System.Drawing.Image)(resources.GetObject("checkBoxForceDeletion.Image")));
            this.checkBoxForceDeletion.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("checkBoxForceDeletion.ImageAlign")));
            this.checkBoxForceDeletion.ImageIndex = ((int)(resources.GetObject("checkBoxForceDeletion.ImageIndex")));
            this.checkBoxForceDeletion.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("checkBoxForceDeletion.ImeMode")));
            this.checkBoxForceDeletion.Location = ((System.Drawing.Point)(resources.GetObject("checkBoxForceDeletion.Location")));
            this.checkBoxForceDeletion.Name = "checkBoxForceDeletion";
            this.checkBoxForceDeletion.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("checkBoxForceDeletion.RightToLeft")));
            this.checkBoxForceDeletion.Size = ((System.Drawing.Size)(resources.GetObject("checkBoxForceDeletion.Size")));
            this.checkBoxForceDeletion.TabIndex = ((int)(resources.GetObject("checkBoxForceDeletion.TabIndex")));
            this.checkBoxForceDeletion.Text = resources.GetString("checkBoxForceDeletion.Text");
            this.checkBoxForceDeletion.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("checkBoxForceDeletion.TextAlign")));
            this.checkBoxForceDeletion.Visible = ((bool)(resources.GetObject("checkBoxForceDeletion.Visible")));
            // 
            // checkBoxCreateSystemContacts
            // 
            this.checkBoxCreateSystemContacts.AccessibleDescription = resources.GetString("checkBoxCreateSystemContacts.AccessibleDescription");
            this.checkBoxCreateSystemContacts.AccessibleName = resources.GetString("checkBoxCreateSystemContacts.AccessibleName");
            this.checkBoxCreateSystemContacts.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("checkBoxCreateSystemContacts.Anchor")));
            this.checkBoxCreateSystemContacts.Appearance = ((System.Windows.Forms.Appearance)(resources.GetObject("checkBoxCreateSystemContacts.Appearance")));
            this.checkBoxCreateSystemContacts.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("checkBoxCreateSystemContacts.BackgroundImage")));
            this.checkBoxCreateSystemContacts.CheckAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("checkBoxCreateSystemContacts.CheckAlign")));
            this.checkBoxCreateSystemContacts.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("checkBoxCreateSystemContacts.Dock")));
            this.checkBoxCreateSystemContacts.Enabled = ((bool)(resources.GetObject("checkBoxCreateSystemContacts.Enabled")));
            this.checkBoxCreateSystemContacts.FlatStyle = ((System.Windows.Forms.FlatStyle)(resources.GetObject("checkBoxCreateSystemContacts.FlatStyle")));
            this.checkBoxCreateSystemContacts.Font = ((System.Drawing.Font)(resources.GetObject("checkBoxCreateSystemContacts.Font")));
            this.checkBoxCreateSystemContacts.Image = ((System.Drawing.Image)(resources.GetObject("checkBoxCreateSystemContacts.Image")));
            this.checkBoxCreateSystemContacts.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("checkBoxCreateSystemContacts.ImageAlign")));
            this.checkBoxCreateSystemContacts.ImageIndex = ((int)(resources.GetObject("checkBoxCreateSystemContacts.ImageIndex")));
            this.checkBoxCreateSystemContacts.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("checkBoxCreateSystemContacts.ImeMode")));
            this.checkBoxCreateSystemContacts.Location = ((System.Drawing.Point)(resources.GetObject("checkBoxCreateSystemContacts.Location")));
            this.checkBoxCreateSystemContacts.Name = "checkBoxCreateSystemContacts";
            this.checkBoxCreateSystemContacts.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("checkBoxCreateSystemContacts.RightToLeft")));
            this.checkBoxCreateSystemContacts.Size = ((System.Drawing.Size)(resources.GetObject("checkBoxCreateSystemContacts.Size")));
            this.checkBoxCreateSystemContacts.TabIndex = ((int)(resources.GetObject("checkBoxCreateSystemContacts.TabIndex")));
            this.checkBoxCreateSystemContacts.Text = resources.GetString("checkBoxCreateSystemContacts.Text");
            this.checkBoxCreateSystemContacts.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("checkBoxCreateSystemContacts.TextAlign")));
            this.checkBoxCreateSystemContacts.Visible = ((bool)(resources.GetObject("checkBoxCreateSystemContacts.Visible")));
            // 
            // radioButtonObject_SystemContacts
            // 
            this.radioButtonObject_SystemContacts.AccessibleDescription = resources.GetString("radioButtonObject_SystemContacts.AccessibleDescription");
            this.radioButtonObject_SystemContacts.AccessibleName = resources.GetString("radioButtonObject_SystemContacts.AccessibleName");
            this.radioButtonObject_SystemContacts.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("radioButtonObject_SystemContacts.Anchor")));
            this.radioButtonObject_SystemContacts.Appearance = ((System.Windows.Forms.Appearance)(resources.GetObject("radioButtonObject_SystemContacts.Appearance")));
            this.radioButtonObject_SystemContacts.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("radioButtonObject_SystemContacts.BackgroundImage")));
            this.radioButtonObject_SystemContacts.CheckAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("radioButtonObject_SystemContacts.CheckAlign")));
            this.radioButtonObject_SystemContacts.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("radioButtonObject_SystemContacts.Dock")));
            this.radioButtonObject_SystemContacts.Enabled = ((bool)(resources.GetObject("radioButtonObject_SystemContacts.Enabled")));
            this.radioButtonObject_SystemContacts.FlatStyle = ((System.Windows.Forms.FlatStyle)(resources.GetObject("radioButtonObject_SystemContacts.FlatStyle")));
            this.radioButtonObject_SystemContacts.Font = ((System.Drawing.Font)(resources.GetObject("radioButtonObject_SystemContacts.Font")));
            this.radioButtonObject_SystemContacts.Image = ((System.Drawing.Image)(resources.GetObject("radioButtonObject_SystemContacts.Image")));
            this.radioButtonObject_SystemContacts.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("radioButtonObject_SystemContacts.ImageAlign")));
            this.radioButtonObject_SystemContacts.ImageIndex = ((int)(resources.GetObject("radioButtonObject_SystemContacts.ImageIndex")));
            this.radioButtonObject_SystemContacts.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("radioButtonObject_SystemContacts.ImeMode")));
            this.radioButtonObject_SystemContacts.Location = ((System.Drawing.Point)(resources.GetObject("radioButtonObject_SystemContacts.Location")));
            this.radioButtonObject_SystemContacts.Name = "radioButtonObject_SystemContacts";
            this.radioButtonObject_SystemContacts.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("radioButtonObject_SystemContacts.RightToLeft")));
            this.radioButtonObject_SystemContacts.Size = ((System.Drawing.Size)(resources.GetObject("radioButtonObject_SystemContacts.Size")));
            this.radioButtonObject_SystemContacts.TabIndex = ((int)(resources.GetObject("radioButtonObject_SystemContacts.TabIndex")));
            this.radioButtonObject_SystemContacts.Text = resources.GetString("radioButtonObject_SystemContacts.Text");
            this.radioButtonObject_SystemContacts.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("radioButtonObject_SystemContacts.TextAlign")));
            this.radioButtonObject_SystemContacts.Visible = ((bool)(resources.GetObject("radioButtonObject_SystemContacts.Visible")));
            // 
            // radioButtonObject_Subscribers
            // 
            this.radioButtonObject_Subscribers.AccessibleDescription = resources.GetString("radioButtonObject_Subscribers.AccessibleDescription");
            this.radioButtonObject_Subscribers.AccessibleName = resources.GetString("radioButtonObject_Subscribers.AccessibleName");
            this.radioButtonObject_Subscribers.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("radioButtonObject_Subscribers.Anchor")));
            this.radioButtonObject_Subscribers.Appearance = ((System.Windows.Forms.Appearance)(resources.GetObject("radioButtonObject_Subscribers.Appearance")));
            this.radioButtonObject_Subscribers.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("radioButtonObject_Subscribers.BackgroundImage")));
            this.radioButtonObject_Subscribers.CheckAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("radioButtonObject_Subscribers.CheckAlign")));
            this.radioButtonObject_Subscribers.Checked = true;
            this.radioButtonObject_Subscribers.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("radioButtonObject_Subscribers.Dock")));
            this.radioButtonObject_Subscribers.Enabled = ((bool)(resources.GetObject("radioButtonObject_Subscribers.Enabled")));
            this.radioButtonObject_Subscribers.FlatStyle = ((System.Windows.Forms.FlatStyle)(resources.GetObject("radioButtonObject_Subscribers.FlatStyle")));
            this.radioButtonObject_Subscribers.Font = ((System.Drawing.Font)(resources.GetObject("radioButtonObject_Subscribers.Font")));
            this.radioButtonObject_Subscribers.Image = ((System.Drawing.Image)(resources.GetObject("radioButtonObject_Subscribers.Image")));
            this.radioButtonObject_Subscribers.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("radioButtonObject_Subscribers.ImageAlign")));
            this.radioButtonObject_Subscribers.ImageIndex = ((int)(resources.GetObject("radioButtonObject_Subscribers.ImageIndex")));
            this.radioButtonObject_Subscribers.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("radioButtonObject_Subscribers.ImeMode")));
            this.radioButtonObject_Subscribers.Location = ((System.Drawing.Point)(resources.GetObject("radioButtonObject_Subscribers.Location")));
            this.radioButtonObject_Subscribers.Name = "radioButtonObject_Subscribers";
            this.radioButtonObject_Subscribers.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("radioButtonObject_Subscribers.RightToLeft")));
            this.radioButtonObject_Subscribers.Size = ((System.Drawing.Size)(resources.GetObject("radioButtonObject_Subscribers.Size")));
            this.radioButtonObject_Subscribers.TabIndex = ((int)(resources.GetObject("radioButtonObject_Subscribers.TabIndex")));
            this.radioButtonObject_Subscribers.TabStop = true;
            this.radioButtonObject_Subscribers.Text = resources.GetString("radioButtonObject_Subscribers.Text");
            this.radioButtonObject_Subscribers.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("radioButtonObject_Subscribers.TextAlign")));
            this.radioButtonObject_Subscribers.Visible = ((bool)(resources.GetObject("radioButtonObject_Subscribers.Visible")));
            this.radioButtonObject_Subscribers.CheckedChanged += new System.EventHandler(this.radioButtonObject_Subscribers_CheckedChanged);
            // 
            // radioButtonObject_Users
            // 
            this.radioButtonObject_Users.AccessibleDescription = resources.GetString("radioButtonObject_Users.AccessibleDescription");
            this.radioButtonObject_Users.AccessibleName = resources.GetString("radioButtonObject_Users.AccessibleName");
            this.radioButtonObject_Users.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("radioButtonObject_Users.Anchor")));
            this.radioButtonObject_Users.Appearance = ((System.Windows.Forms.Appearance)(resources.GetObject("radioButtonObject_Users.Appearance")));
            this.radioButtonObject_Users.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("radioButtonObject_Users.BackgroundImage")));
            this.radioButtonObject_Users.CheckAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("radioButtonObject_Users.CheckAlign")));
            this.radioButtonObject_Users.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("radioButtonObject_Users.Dock")));
            this.radioButtonObject_Users.Enabled = ((bool)(resources.GetObject("radioButtonObject_Users.Enabled")));
            this.radioButtonObject_Users.FlatStyle = ((System.Windows.Forms.FlatStyle)(resources.GetObject("radioButtonObject_Users.FlatStyle")));
            this.radioButtonObject_Users.Font = ((System.Drawing.Font)(resources.GetObject("radioButtonObject_Users.Font")));
            this.radioButtonObject_Users.Image = ((System.Drawing.Image)(resources.GetObject("radioButtonObject_Users.Image")));
            this.radioButtonObject_Users.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("radioButtonObject_Users.ImageAlign")));
            this.radioButtonObject_Users.ImageIndex = ((int)(resources.GetObject("radioButtonObject_Users.ImageIndex")));
            this.radioButtonObject_Users.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("radioButtonObject_Users.ImeMode")));
            this.radioButtonObject_Users.Location = ((System.Drawing.Point)(resources.GetObject("radioButtonObject_Users.Location")));
            this.radioButtonObject_Users.Name = "radioButtonObject_Users";
            this.radioButtonObject_Users.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("radioButtonObject_Users.RightToLeft")));
            this.radioButtonObject_Users.Size = ((System.Drawing.Size)(resources.GetObject("radioButtonObject_Users.Size")));
            this.radioButtonObject_Users.TabIndex = ((int)(resources.GetObject("radioButtonObject_Users.TabIndex")));
            this.radioButtonObject_Users.Text = resources.GetString("radioButtonObject_Users.Text");
            this.radioButtonObject_Users.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("radioButtonObject_Users.TextAlign")));
            this.radioButtonObject_Users.Visible = ((bool)(resources.GetObject("radioButtonObject_Users.Visible")));
            // 
            // WizardStep2
            // 
            this.AccessibleDescription = resources.GetString("$this.AccessibleDescription");
            this.AccessibleName = resources.GetString("$this.AccessibleName");
            this.AutoScroll = ((bool)(resources.GetObject("$this.AutoScroll")));
            this.AutoScrollMargin = ((System.Drawing.Size)(resources.GetObject("$this.AutoScrollMargin")));
            this.AutoScrollMinSize = ((System.Drawing.Size)(resources.GetObject("$this.AutoScrollMinSize")));
            this.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("$this.BackgroundImage")));
            this.Controls.Add(this.groupBoxObjectType);
            this.Controls.Add(this.groupBoxOperation);
            this.Enabled = ((bool)(resources.GetObject("$this.Enabled")));
            this.Font = ((System.Drawing.Font)(resources.GetObject("$this.Font")));
            this.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("$this.ImeMode")));
            this.Location = ((System.Drawing.Point)(resources.GetObject("$this.Location")));
            this.Logo = ((System.Drawing.Image)(resources.GetObject("$this.Logo")));
            this.Name = "WizardStep2";
            this.NextStep = "WizardStep3";
            this.PreviousStep = "WizardStep1";
            this.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("$this.RightToLeft")));
            this.Size = ((System.Drawing.Size)(resources.GetObject("$this.Size")));
            this.StepDescription = "Specify whether to create, update, or delete users or contacts, or to export use" +
                "rs or contacts to a CSV file.";
            this.StepTitle = "Select Operation";
            this.ValidateStep += new System.ComponentModel.CancelEventHandler(this.WizardStep2_ValidateStep);
            this.ShowStep += new TSWizards.ShowStepEventHandler(this.WizardStep2_ShowStep);
            this.Controls.SetChildIndex(this.groupBoxOperation, 0);
            this.Controls.SetChildIndex(this.groupBoxObjectType, 0);
            this.Controls.SetChildIndex(this.Description, 0);
            this.groupBoxOperation.ResumeLayout(false);
            this.groupBoxObjectType.ResumeLayout(false);
            this.ResumeLayout(false);

        }
		#endregion

		/// <summary>
		/// Event delegate for ShowStep Event of Step 2. Loads the current BamOptions.
		/// </summary>
		private void WizardStep2_ShowStep(object sender, TSWizards.ShowStepEventArgs e)
		{
			// Only the trace lines in this handler use this name.
			string strFunctionName = "Calranex.Unity.BulkAdministrationManager.Wizard.WizardStep2.WizardStep2_ShowStep()";
			System.Diagnostics.Trace.WriteLineIf(generalTraceSwitch.TraceVerbose, "Entering: " + strFunctionName);
			// Fetched again on every show, so moving back and forth through the wizard always
			// writes into whatever GetBamOptions currently returns.
			bamOptions = BamOptions.GetBamOptions();

			// Written after the fetch, so if GetBamOptions throws, only the Entering line appears.
			System.Diagnostics.Trace.WriteLineIf(generalTraceSwitch.TraceVerbose, " Exiting: " + strFunctionName);
		}

		/// <summary>
		/// Event delegate for CheckedChanged Event of Radio Button Subscribers.
		/// </summary>
		private void radioButtonObject_Subscribers_CheckedChanged(object sender, System.EventArgs e)
		{
			// Recomputes both checkboxes from the current states of both groups. For example,
			// Subscribers with Update shows only CreateSystemContacts, and Subscribers with Delete
			// shows only ForceDeletion. Users and SystemContacts have no handler, so leaving
			// Subscribers for either relies on this handler's unchecked event to hide both boxes.
			if (radioButtonObject_Subscribers.Checked && 
                (radioButtonOperation_Update.Checked == true))
			{
				// Shown only for the Subscribers and Update pair. For example, Users with Update
				// falls through to the else branch.
				checkBoxCreateSystemContacts.Visible = true;
			}
			else
			{
				checkBoxCreateSystemContacts.Visible = false;
			}

            // This test is independent of the one above. Update and Delete share a radio group, so
            // at most one of the two checkboxes can end up visible.
            if (radioButtonObject_Subscribers.Checked &&
                (radioButtonOperation_Delete.Checked == true))
            {
                checkBoxForceDeletion.Visible = true;
            }
            else
            {
                // Hiding the box does not clear it, and the getters below read Checked alone.
                checkBoxForceDeletion.Visible = false;
            }
		}

		/// <summary>
		/// Event delegate for CheckedChanged Event of Radio Button Update.
		/// </summary>
		private void radioButtonOperation_Update_CheckedChanged(object sender, System.EventArgs e)
		{
			// Also recomputes ForceDeletion, because Create and Export have no handler of their
			// own. Leaving Update or Delete for one of them depends on the Update or Delete
			// button's unchecked event to hide the boxes.
			if (radioButtonObject_Subscribers.Checked && 
                (radioButtonOperation_Update.Checked == true))
			{
				// Same rule as in the Subscribers handler, so both entry points give the same
				// visibility for the same pair of choices.
				checkBoxCreateSystemContacts.Visible = true;
			}
			else
			{
				checkBoxCreateSystemContacts.Visible = false;
			}

            // When the choice moves from Delete to Update, this recompute agrees with Delete's own
            // unchecked handler, whichever of the two runs first.
            if (radioButtonObject_Subscribers.Checked &&
                (radioButtonOperation_Delete.Checked == true))
            {
                checkBoxForceDeletion.Visible = true;
            }
            else
            {
                checkBoxForceDeletion.Visible = false;
            }		
		}

		/// <summary>
		/// Event delegate for CheckedChanged Event of Radio Button Delete.
		/// </summary>
		private void radioButtonOperation_Delete_CheckedChanged(object sender, System.EventArgs e)
		{
            // Touches only ForceDeletion, and leaves CreateSystemContacts to the Update and
            // Subscribers handlers.
            if (radioButtonObject_Subscribers.Checked && 
                (radioButtonOperation_Delete.Checked == true))
            {
                // Requires Subscribers as well. For example, Delete with SystemContacts leaves the
                // box hidden.
                checkBoxForceDeletion.Visible = true;
            }
            else
            {
                // This else branch runs on Delete's unchecked event, which is what hides the box
                // when Create or Export is picked next.
                checkBoxForceDeletion.Visible = false;
            }		
		}

		/// <summary>
		/// Return the choosen operation type.
		/// </summary>
		public actionType GetOperation()
		{
			// Each test overwrites the result, and the radio group lets only one button be
			// checked. If none were checked, Create would be returned. Update maps to
			// actionType.Update.
			actionType action = actionType.Create;
			
			// The tests run in order, and the last checked button wins. With one button checked
			// per group, the order does not change the result.
			if (radioButtonOperation_Create.Checked) 
			{
				action = actionType.Create;
			}
			
			if (radioButtonOperation_Update.Checked) 
			{
				action = actionType.Update;
			}

			if (radioButtonOperation_Delete.Checked) 
			{
				action = actionType.Delete;
			}

			// Export is tested last. If Export were somehow checked alongside another button, it
			// would override that button's value.
			if (radioButtonOperation_Export.Checked)
			{
				action = actionType.Export;
			}

			return action;
		}

		/// <summary>
		/// Return the choosen object type.
		/// </summary>
		public objectType GetObject()
		{
			// Same pattern as GetOperation, with Users as the fallback; the SystemContacts button
			// maps to objectType.SystemContacts.
			objectType dbObject = objectType.Users;

            // This repeats the fallback assignment, so Users gives the same result whether or not
            // its button reports Checked.
            if (radioButtonObject_Users.Checked)
            {
                dbObject = objectType.Users;
            }
			
			if (radioButtonObject_Subscribers.Checked) 
			{
				dbObject = objectType.Subscribers;
			}
			
			if (radioButtonObject_SystemContacts.Checked) 
			{
				dbObject = objectType.SystemContacts;
			}

			// Exactly one of Users, Subscribers or SystemContacts is returned.
			return dbObject;
		}

		/// <summary>
		/// Returns whether the user has selected to create system contacts for subscribers.
		/// </summary>
		public bool IsCreateSystemContacts()
		{
			// Reads Checked only, not Visible, so a box ticked while shown and later hidden by a
			// change of operation or object still returns true.
			if (checkBoxCreateSystemContacts.Checked)
			{
				// True whenever the box is ticked, even when the current operation is Create,
				// Delete or Export.
				return true;
			}
			else
			{
				return false;
			}
		}

        /// <summary>
        /// Returns whether the user has selected to force delete of subscribers
        /// and corresponding system contacts and distribution lists.
        /// </summary>
        public bool IsForceDeletion()
        {
            // Likewise depends only on Checked, regardless of whether Delete and Subscribers are
            // still selected.
            if (checkBoxForceDeletion.Checked)
            {
                // True whenever the box is ticked, even when Update or a non-Subscribers type is
                // now selected.
                return true;
            }
            else
            {
                return false;
            }
        }

		/// <summary>
		/// Sets the wizard settings based on the choices made in this step.
		/// </summary>
		private void SetOptions()
		{
			// Used only in the trace lines of this method.
			string strFunctionName = "Calranex.Unity.BulkAdministrationManager.Wizard.WizardStep2.SetOptions()";
			System.Diagnostics.Trace.WriteLineIf(generalTraceSwitch.TraceVerbose, "Entering: " + strFunctionName);

			// All four settings are overwritten on every validation, so the last pass through this
			// step decides them.
			bamOptions.Action			  = GetOperation();
			// For example, Delete with Subscribers and the force box ticked gives Action Delete,
			// DBObject Subscribers and ForceDeletion true. CreateSystemContacts then keeps
			// whatever tick that box holds.
			bamOptions.DBObject			  = GetObject();
			bamOptions.CreateSystemContacts = IsCreateSystemContacts();
            // Written last. Later steps read these values through the shared object that
            // GetBamOptions returns, not through this page's controls.
            bamOptions.ForceDeletion		  = IsForceDeletion();

			System.Diagnostics.Trace.WriteLineIf(generalTraceSwitch.TraceVerbose, " Exiting: " + strFunctionName);
		}

		/// <summary>
		/// Event delegate for Validate Event of Step 2. Updates the BamOptions.
		/// </summary>
		private void WizardStep2_ValidateStep(object sender, System.ComponentModel.CancelEventArgs e)
		{
			// Used only to tag this handler's trace output.
			string strFunctionName = "Calranex.Unity.BulkAdministrationManager.Wizard.WizardStep2.WizardStep2_ValidateStep()";
			System.Diagnostics.Trace.WriteLineIf(generalTraceSwitch.TraceVerbose, "Entering: " + strFunctionName);

			// e.Cancel is never set, so this step never blocks the move to WizardStep3; it only
			// records the choices.
			SetOptions();

			// If SetOptions throws, this line is skipped and the exception propagates out of the
			// ValidateStep handler.
			System.Diagnostics.Trace.WriteLineIf(generalTraceSwitch.TraceVerbose, " Exiting: " + strFunctionName);
		}
	}
}
