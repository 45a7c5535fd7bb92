/*
 * Runs a bulk create, update, delete or export from inside the wizard and shows its progress. When
 * the step's ShowStep event fires, a MethodInvoker runs Process on a thread-pool thread. Process
 * relabels the page on the UI thread, wires the progress callbacks into a BamOutput and starts the
 * BamProcess. Each callback re-invokes itself on the UI thread when called from another thread, so
 * control updates run on the thread that owns the controls. The wizard's cancel button starts a
 * one-second timer that interrupts the worker once the wizard state turns cancelled or aborting.
 * When Process returns, DoneProcessing stops the timer and moves to WizardStep5.
 */
using System;
using System.Diagnostics;
using System.Drawing;
using System.Threading;
using System.Windows.Forms;

using TSWizards;

using Microsoft.ApplicationBlocks.ExceptionManagement;

using Calranex.Unity.BulkAdministrationManager.OptionsLibrary;
using Calranex.Unity.BulkAdministrationManager.UtilityLibrary;
using Calranex.Unity.BulkAdministrationManager.Process;

namespace Calranex.Unity.BulkAdministrationManager.Wizard
{
	public class WizardStep4 : BaseInteriorStep
	{
		/// <summary>
		/// Shared application switch; every method here gates its verbose entry, exit and value
		/// traces on it.
		/// </summary>
		private static TraceSwitch generalTraceSwitch = UnityLoggerSettings.applicationTraceSwitch;

		private System.Windows.Forms.Label labelPleaseWait;
		private System.Windows.Forms.Label labelStatus;
		private System.Windows.Forms.ProgressBar progressBar;
		/// <summary>
		/// The three count text boxes are both display and storage: GetCountSuccess, GetCountFailed
		/// and GetCountTotal parse their text back.
		/// </summary>
		private System.Windows.Forms.TextBox textBoxNumberOfObjects_Failed;
		private System.Windows.Forms.Label labelNumberOfObjects_Failed;
		private System.Windows.Forms.TextBox textBoxNumberOfObjects_Total;
		private System.Windows.Forms.Label labelNumberOfObjects_Total;
		private System.Windows.Forms.Label labelNumberOfObjects_Success;
		private System.Windows.Forms.TextBox textBoxNumberOfObjects_Success;
		/// <summary>
		/// Enabled by cancel_Click and disabled by its own tick or by DoneProcessing; the designer
		/// sets it to tick every 1000 ms.
		/// </summary>
		private System.Windows.Forms.Timer timerCheckForCancelAbort;
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;

		/// <summary>
		/// Holds the delegate whose BeginInvoke runs Process off the UI thread.
		/// </summary>
		private MethodInvoker mi;

		/// <summary>
		/// Set by Process to the pool thread running the job, so the timer tick can interrupt it.
		/// </summary>
		private Thread  processThread = null;
		/// <summary>
		/// Assigned when the cancel button is found in OnShowStep; nothing else here reads it.
		/// </summary>
		private Button  parentsCancelButton = null;

		public WizardStep4()
		{
			// This call is required by the Windows.Forms Designer.
			System.String strWho = "Calranex.Unity.BulkAdministrationManager.Wizard.WizardStep4.WizardStep4()";
			Trace.WriteLineIf(WizardStep4.generalTraceSwitch.TraceVerbose, "Entering: " + strWho);

			InitializeComponent();
			
			Trace.WriteLineIf(WizardStep4.generalTraceSwitch.TraceVerbose, " Exiting: " + strWho);
		}

		protected override void OnShowStep(TSWizards.ShowStepEventArgs e)
		{
			System.String strWho = "Calranex.Unity.BulkAdministrationManager.Wizard.WizardStep4.OnShowStep()";
			Trace.WriteLineIf(WizardStep4.generalTraceSwitch.TraceVerbose, "Entering: " + strWho);

			// The base call runs first; the search then looks for a child named bottomPanel and,
			// inside it, a control named cancel.
			base.OnShowStep (e);
			foreach (Control root in this.ParentForm.Controls)
			{
				if (root.Name == "bottomPanel")
				{
					foreach (Control control in root.Controls)
					{
						if (control.Name == "cancel")
						{
							// Removing before adding keeps one handler even if the step is shown
							// again; removing a handler that is not attached does nothing.
							control.Click -= new EventHandler(cancel_Click);
							control.Click += new EventHandler(cancel_Click);
							this.parentsCancelButton = (Button) control;
							break;
						}
					}
					
					// Stops after the first bottomPanel whether or not a cancel control was found
					// in it.
					break;
				}
			}

			Trace.WriteLineIf(WizardStep4.generalTraceSwitch.TraceVerbose, " Exiting: " + strWho);
		}

		private void cancel_Click(object sender, EventArgs e)
		{
			System.String strWho = "Calranex.Unity.BulkAdministrationManager.Wizard.WizardStep4.cancel_Click()";
			Trace.WriteLineIf(WizardStep4.generalTraceSwitch.TraceVerbose, "Entering: " + strWho);

			// The timer waits for the state to move on from cancelling to cancelled or aborting;
			// this class never sets either of those states itself.
			this.timerCheckForCancelAbort.Enabled = true;

			this.Wizard.WizardState = TSWizards.WizardState.cancelling;
			Trace.WriteLineIf(WizardStep4.generalTraceSwitch.TraceVerbose, " Exiting: " + strWho);
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if(disposing)
			{
				if(components != null) 
				{
					components.Dispose();
				}
			}

			base.Dispose(disposing);
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(WizardStep4));
			this.labelPleaseWait = new System.Windows.Forms.Label();
			this.labelStatus = new System.Windows.Forms.Label();
			this.progressBar = new System.Windows.Forms.ProgressBar();
			this.labelNumberOfObjects_Success = new System.Windows.Forms.Label();
			this.textBoxNumberOfObjects_Success = new System.Windows.Forms.TextBox();
			this.textBoxNumberOfObjects_Failed = new System.Windows.Forms.TextBox();
			this.labelNumberOfObjects_Failed = new System.Windows.Forms.Label();
			this.textBoxNumberOfObjects_Total = new System.Windows.Forms.TextBox();
			this.labelNumberOfObjects_Total = new System.Windows.Forms.Label();
			this.timerCheckForCancelAbort = new System.Windows.Forms.Timer(this.components);
			this.SuspendLayout();
			// 
			// Description
			// 
			this.Description.Name = "Description";
			this.Description.Text = resources.GetString("Description.Text");
			// 
			// labelPleaseWait
			// 
			this.labelPleaseWait.AccessibleDescription = ((System.String)(resources.GetObject("labelPleaseWait.AccessibleDescription")));
			this.labelPleaseWait.AccessibleName = ((System.String)(resources.GetObject("labelPleaseWait.AccessibleName")));
			this.labelPleaseWait.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("labelPleaseWait.Anchor")));
			this.labelPleaseWait.AutoSize = ((System.Boolean)(resources.GetObject("labelPleaseWait.AutoSize")));
			this.labelPleaseWait.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("labelPleaseWait.Dock")));
			this.labelPleaseWait.Enabled = ((System.Boolean)(resources.GetObject("labelPleaseWait.Enabled")));
			this.labelPleaseWait.Font = ((System.Drawing.Font)(resources.GetObject("labelPleaseWait.Font")));
			this.labelPleaseWait.Image = ((System.Drawing.Image)(resources.GetObject("labelPleaseWait.Image")));
			this.labelPleaseWait.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("labelPleaseWait.ImageAlign")));
			this.labelPleaseWait.ImageIndex = ((System.Int32)(resources.GetObject("labelPleaseWait.ImageIndex")));
			this.labelPleaseWait.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("labelPleaseWait.ImeMode")));
			this.labelPleaseWait.Location = ((System.Drawing.Point)(resources.GetObject("labelPleaseWait.Location")));
			this.labelPleaseWait.Name = "labelPleaseWait";
			this.labelPleaseWait.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("labelPleaseWait.RightToLeft")));
			this.labelPleaseWait.Size = ((System.Drawing.Size)(resources.GetObject("labelPleaseWait.Size")));
			this.labelPleaseWait.TabIndex = ((System.Int32)(resources.GetObject("labelPleaseWait.TabIndex")));
			this.labelPleaseWait.Text = resources.GetString("labelPleaseWait.Text");
			this.labelPleaseWait.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("labelPleaseWait.TextAlign")));
			this.labelPleaseWait.Visible = ((System.Boolean)(resources.GetObject("labelPleaseWait.Visible")));
			// 
			// labelStatus
			// 
			this.labelStatus.AccessibleDescription = ((System.String)(resources.GetObject("labelStatus.AccessibleDescription")));
			this.labelStatus.AccessibleName = ((System.String)(resources.GetObject("labelStatus.AccessibleName")));
			this.labelStatus.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("labelStatus.Anchor")));
			this.labelStatus.AutoSize = ((System.Boolean)(resources.GetObject("labelStatus.AutoSize")));
			this.labelStatus.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("labelStatus.Dock")));
			this.labelStatus.Enabled = ((System.Boolean)(resources.GetObject("labelStatus.Enabled")));
			this.labelStatus.Font = ((System.Drawing.Font)(resources.GetObject("labelStatus.Font")));
			this.labelStatus.Image = ((System.Drawing.Image)(resources.GetObject("labelStatus.Image")));
			this.labelStatus.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("labelStatus.ImageAlign")));
			this.labelStatus.ImageIndex = ((System.Int32)(resources.GetObject("labelStatus.ImageIndex")));
			this.labelStatus.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("labelStatus.ImeMode")));
			this.labelStatus.Location = ((System.Drawing.Point)(resources.GetObject("labelStatus.Location")));
			this.labelStatus.Name = "labelStatus";
			this.labelStatus.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("labelStatus.RightToLeft")));
			this.labelStatus.Size = ((System.Drawing.Size)(resources.GetObject("labelStatus.Size")));
			this.labelStatus.TabIndex = ((System.Int32)(resources.GetObject("labelStatus.TabIndex")));
			this.labelStatus.Text = resources.GetString("labelStatus.Text");
			this.labelStatus.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("labelStatus.TextAlign")));
			this.labelStatus.Visible = ((System.Boolean)(resources.GetObject("labelStatus.Visible")));
			// 
			// progressBar
			// 
			this.progressBar.AccessibleDescription = ((System.String)(resources.GetObject("progressBar.AccessibleDescription")));
			this.progressBar.AccessibleName = ((System.String)(resources.GetObject("progressBar.AccessibleName")));
			this.progressBar.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("progressBar.Anchor")));
			this.progressBar.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("progressBar.BackgroundImage")));
			this.progressBar.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("progressBar.Dock")));
			this.progressBar.Enabled = ((System.Boolean)(resources.GetObject("progressBar.Enabled")));
			this.progressBar.Font = ((System.Drawing.Font)(resources.GetObject("progressBar.Font")));
			this.progressBar.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("progressBar.ImeMode")));
			this.progressBar.Location = ((System.Drawing.Point)(resources.GetObject("progressBar.Location")));
			this.progressBar.Name = "progressBar";
			this.progressBar.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("progressBar.RightToLeft")));
			this.progressBar.Size = ((System.Drawing.Size)(resources.GetObject("progressBar.Size")));
			this.progressBar.TabIndex = ((System.Int32)(resources.GetObject("progressBar.TabIndex")));
			this.progressBar.Text = resources.GetString("progressBar.Text");
			this.progressBar.Visible = ((System.Boolean)(resources.GetObject("progressBar.Visible")));
			// 
			// labelNumberOfObjects_Success
			// 
			this.labelNumberOfObjects_Success.AccessibleDescription = ((System.String)(resources.GetObject("labelNumberOfObjects_Success.AccessibleDescription")));
			this.labelNumberOfObjects_Success.AccessibleName = ((System.String)(resources.GetObject("labelNumberOfObjects_Success.AccessibleName")));
			this.labelNumberOfObjects_Success.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("labelNumberOfObjects_Success.Anchor")));
			this.labelNumberOfObjects_Success.AutoSize = ((System.Boolean)(resources.GetObject("labelNumberOfObjects_Success.AutoSize")));
			this.labelNumberOfObjects_Success.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("labelNumberOfObjects_Success.Dock")));
			this.labelNumberOfObjects_Success.Enabled = ((System.Boolean)(resources.GetObject("labelNumberOfObjects_Success.Enabled")));
			this.labelNumberOfObjects_Success.Font = ((System.Drawing.Font)(resources.GetObject("labelNumberOfObjects_Success.Font")));
			this.labelNumberOfObjects_Success.Image = ((System.Drawing.Image)(resources.GetObject("labelNumberOfObjects_Success.Image")));
			this.labelNumberOfObjects_Success.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("labelNumberOfObjects_Success.ImageAlign")));
			this.labelNumberOfObjects_Success.ImageIndex = ((System.Int32)(resources.GetObject("labelNumberOfObjects_Success.ImageIndex")));
			this.labelNumberOfObjects_Success.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("labelNumberOfObjects_Success.ImeMode")));
			this.labelNumberOfObjects_Success.Location = ((System.Drawing.Point)(resources.GetObject("labelNumberOfObjects_Success.Location")));
			this.labelNumberOfObjects_Success.Name = "labelNumberOfObjects_Success";
			this.labelNumberOfObjects_Success.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("labelNumberOfObjects_Success.RightToLeft")));
			this.labelNumberOfObjects_Success.Size = ((System.Drawing.Size)(resources.GetObject("labelNumberOfObjects_Success.Size")));
			this.labelNumberOfObjects_Success.TabIndex = ((System.Int32)(resources.GetObject("labelNumberOfObjects_Success.TabIndex")));
			this.labelNumberOfObjects_Success.Text = resources.GetString("labelNumberOfObjects_Success.Text");
			this.labelNumberOfObjects_Success.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("labelNumberOfObjects_Success.TextAlign")));
			this.labelNumberOfObjects_Success.Visible = ((System.Boolean)(resources.GetObject("labelNumberOfObjects_Success.Visible")));
			// 
			// textBoxNumberOfObjects_Success
			// 
			this.textBoxNumberOfObjects_Success.AccessibleDescription = ((System.String)(resources.GetObject("textBoxNumberOfObjects_Success.AccessibleDescription")));
			this.textBoxNumberOfObjects_Success.AccessibleName = ((System.String)(resources.GetObject("textBoxNumberOfObjects_Success.AccessibleName")));
			this.textBoxNumberOfObjects_Success.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("textBoxNumberOfObjects_Success.Anchor")));
			this.textBoxNumberOfObjects_Success.AutoSize = ((System.Boolean)(resources.GetObject("textBoxNumberOfObjects_Success.AutoSize")));
			this.textBoxNumberOfObjects_Success.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("textBoxNumberOfObjects_Success.BackgroundImage")));
			this.textBoxNumberOfObjects_Success.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("textBoxNumberOfObjects_Success.Dock")));
			this.textBoxNumberOfObjects_Success.Enabled = ((System.Boolean)(resources.GetObject("textBoxNumberOfObjects_Success.Enabled")));
			this.textBoxNumberOfObjects_Success.Font = ((System.Drawing.Font)(resources.GetObject("textBoxNumberOfObjects_Success.Font")));
			this.textBoxNumberOfObjects_Success.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("textBoxNumberOfObjects_Success.ImeMode")));
			this.textBoxNumberOfObjects_Success.Location = ((System.Drawing.Point)(resources.GetObject("textBoxNumberOfObjects_Success.Location")));
			this.textBoxNumberOfObjects_Success.MaxLength = ((System.Int32)(resources.GetObject("textBoxNumberOfObjects_Success.MaxLength")));
			this.textBoxNumberOfObjects_Success.Multiline = ((System.Boolean)(resources.GetObject("textBoxNumberOfObjects_Success.Multiline")));
			this.textBoxNumberOfObjects_Success.Name = "textBoxNumberOfObjects_Success";
			this.textBoxNumberOfObjects_Success.PasswordChar = ((System.Char)(resources.GetObject("textBoxNumberOfObjects_Success.PasswordChar")));
			this.textBoxNumberOfObjects_Success.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("textBoxNumberOfObjects_Success.RightToLeft")));
			this.textBoxNumberOfObjects_Success.ScrollBars = ((System.Windows.Forms.ScrollBars)(resources.GetObject("textBoxNumberOfObjects_Success.ScrollBars")));
			this.textBoxNumberOfObjects_Success.Size = ((System.Drawing.Size)(resources.GetObject("textBoxNumberOfObjects_Success.Size")));
			this.textBoxNumberOfObjects_Success.TabIndex = ((System.Int32)(resources.GetObject("textBoxNumberOfObjects_Success.TabIndex")));
			this.textBoxNumberOfObjects_Success.Text = resources.GetString("textBoxNumberOfObjects_Success.Text");
			this.textBoxNumberOfObjects_Success.TextAlign = ((System.Windows.Forms.HorizontalAlignment)(resources.GetObject("textBoxNumberOfObjects_Success.TextAlign")));
			this.textBoxNumberOfObjects_Success.Visible = ((System.Boolean)(resources.GetObject("textBoxNumberOfObjects_Success.Visible")));
			this.textBoxNumberOfObjects_Success.WordWrap = ((System.Boolean)(resources.GetObject("textBoxNumberOfObjects_Success.WordWrap")));
			// 
			// textBoxNumberOfObjects_Failed
			// 
			this.textBoxNumberOfObjects_Failed.AccessibleDescription = ((System.String)(resources.GetObject("textBoxNumberOfObjects_Failed.AccessibleDescription")));
			this.textBoxNumberOfObjects_Failed.AccessibleName = ((System.String)(resources.GetObject("textBoxNumberOfObjects_Failed.AccessibleName")));
			this.textBoxNumberOfObjects_Failed.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("textBoxNumberOfObjects_Failed.Anchor")));
			this.textBoxNumberOfObjects_Failed.AutoSize = ((System.Boolean)(resources.GetObject("textBoxNumberOfObjects_Failed.AutoSize")));
			this.textBoxNumberOfObjects_Failed.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("textBoxNumberOfObjects_Failed.BackgroundImage")));
			this.textBoxNumberOfObjects_Failed.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("textBoxNumberOfObjects_Failed.Dock")));
			this.textBoxNumberOfObjects_Failed.Enabled = ((System.Boolean)(resources.GetObject("textBoxNumberOfObjects_Failed.Enabled")));
			this.textBoxNumberOfObjects_Failed.Font = ((System.Drawing.Font)(resources.GetObject("textBoxNumberOfObjects_Failed.Font")));
			this.textBoxNumberOfObjects_Failed.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("textBoxNumberOfObjects_Failed.ImeMode")));
			this.textBoxNumberOfObjects_Failed.Location = ((System.Drawing.Point)(resources.GetObject("textBoxNumberOfObjects_Failed.Location")));
			this.textBoxNumberOfObjects_Failed.MaxLength = ((System.Int32)(resources.GetObject("textBoxNumberOfObjects_Failed.MaxLength")));
			this.textBoxNumberOfObjects_Failed.Multiline = ((System.Boolean)(resources.GetObject("textBoxNumberOfObjects_Failed.Multiline")));
			this.textBoxNumberOfObjects_Failed.Name = "textBoxNumberOfObjects_Failed";
			this.textBoxNumberOfObjects_Failed.PasswordChar = ((System.Char)(resources.GetObject("textBoxNumberOfObjects_Failed.PasswordChar")));
			this.textBoxNumberOfObjects_Failed.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("textBoxNumberOfObjects_Failed.RightToLeft")));
			this.textBoxNumberOfObjects_Failed.ScrollBars = ((System.Windows.Forms.ScrollBars)(resources.GetObject("textBoxNumberOfObjects_Failed.ScrollBars")));
			this.textBoxNumberOfObjects_Failed.Size = ((System.Drawing.Size)(resources.GetObject("textBoxNumberOfObjects_Failed.Size")));
			this.textBoxNumberOfObjects_Failed.TabIndex = ((System.Int32)(resources.GetObject("textBoxNumberOfObjects_Failed.TabIndex")));
			this.textBoxNumberOfObjects_Failed.Text = resources.GetString("textBoxNumberOfObjects_Failed.Text");
			this.textBoxNumberOfObjects_Failed.TextAlign = ((System.Windows.Forms.HorizontalAlignment)(resources.GetObject("textBoxNumberOfObjects_Failed.TextAlign")));
			this.textBoxNumberOfObjects_Failed.Visible = ((System.Boolean)(resources.GetObject("textBoxNumberOfObjects_Failed.Visible")));
			this.textBoxNumberOfObjects_Failed.WordWrap = ((System.Boolean)(resources.GetObject("textBoxNumberOfObjects_Failed.WordWrap")));
			// 
			// labelNumberOfObjects_Failed
			// 
			this.labelNumberOfObjects_Failed.AccessibleDescription = ((System.String)(resources.GetObject("labelNumberOfObjects_Failed.AccessibleDescription")));
			this.labelNumberOfObjects_Failed.AccessibleName = ((System.String)(resources.GetObject("labelNumberOfObjects_Failed.AccessibleName")));
			this.labelNumberOfObjects_Failed.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("labelNumberOfObjects_Failed.Anchor")));
			this.labelNumberOfObjects_Failed.AutoSize = ((System.Boolean)(resources.GetObject("labelNumberOfObjects_Failed.AutoSize")));
			this.labelNumberOfObjects_Failed.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("labelNumberOfObjects_Failed.Dock")));
			this.labelNumberOfObjects_Failed.Enabled = ((System.Boolean)(resources.GetObject("labelNumberOfObjects_Failed.Enabled")));
			this.labelNumberOfObjects_Failed.Font = ((System.Drawing.Font)(resources.GetObject("labelNumberOfObjects_Failed.Font")));
			this.labelNumberOfObjects_Failed.Image = ((System.Drawing.Image)(resources.GetObject("labelNumberOfObjects_Failed.Image")));
			this.labelNumberOfObjects_Failed.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("labelNumberOfObjects_Failed.ImageAlign")));
			this.labelNumberOfObjects_Failed.ImageIndex = ((System.Int32)(resources.GetObject("labelNumberOfObjects_Failed.ImageIndex")));
			this.labelNumberOfObjects_Failed.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("labelNumberOfObjects_Failed.ImeMode")));
			this.labelNumberOfObjects_Failed.Location = ((System.Drawing.Point)(resources.GetObject("labelNumberOfObjects_Failed.Location")));
			this.labelNumberOfObjects_Failed.Name = "labelNumberOfObjects_Failed";
			this.labelNumberOfObjects_Failed.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("labelNumberOfObjects_Failed.RightToLeft")));
			this.labelNumberOfObjects_Failed.Size = ((System.Drawing.Size)(resources.GetObject("labelNumberOfObjects_Failed.Size")));
			this.labelNumberOfObjects_Failed.TabIndex = ((System.Int32)(resources.GetObject("labelNumberOfObjects_Failed.TabIndex")));
			this.labelNumberOfObjects_Failed.Text = resources.GetString("labelNumberOfObjects_Failed.Text");
			this.labelNumberOfObjects_Failed.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("labelNumberOfObjects_Failed.TextAlign")));
			this.labelNumberOfObjects_Failed.Visible = ((System.Boolean)(resources.GetObject("labelNumberOfObjects_Failed.Visible")));
			// 
			// textBoxNumberOfObjects_Total
			// 
			this.textBoxNumberOfObjects_Total.AccessibleDescription = ((System.String)(resources.GetObject("textBoxNumberOfObjects_Total.AccessibleDescription")));
			this.textBoxNumberOfObjects_Total.AccessibleName = ((System.String)(resources.GetObject("textBoxNumberOfObjects_Total.AccessibleName")));
			this.textBoxNumberOfObjects_Total.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("textBoxNumberOfObjects_Total.Anchor")));
			this.textBoxNumberOfObjects_Total.AutoSize = ((System.Boolean)(resources.GetObject("textBoxNumberOfObjects_Total.AutoSize")));
			this.textBoxNumberOfObjects_Total.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("textBoxNumberOfObjects_Total.BackgroundImage")));
			this.textBoxNumberOfObjects_Total.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("textBoxNumberOfObjects_Total.Dock")));
			this.textBoxNumberOfObjects_Total.Enabled = ((System.Boolean)(resources.GetObject("textBoxNumberOfObjects_Total.Enabled")));
			this.textBoxNumberOfObjects_Total.Font = ((System.Drawing.Font)(resources.GetObject("textBoxNumberOfObjects_Total.Font")));
			this.textBoxNumberOfObjects_Total.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("textBoxNumberOfObjects_Total.ImeMode")));
			this.textBoxNumberOfObjects_Total.Location = ((System.Drawing.Point)(resources.GetObject("textBoxNumberOfObjects_Total.Location")));
			this.textBoxNumberOfObjects_Total.MaxLength = ((System.Int32)(resources.GetObject("textBoxNumberOfObjects_Total.MaxLength")));
			this.textBoxNumberOfObjects_Total.Multiline = ((System.Boolean)(resources.GetObject("textBoxNumberOfObjects_Total.Multiline")));
			this.textBoxNumberOfObjects_Total.Name = "textBoxNumberOfObjects_Total";
			this.textBoxNumberOfObjects_Total.PasswordChar = ((System.Char)(resources.GetObject("textBoxNumberOfObjects_Total.PasswordChar")));
			this.textBoxNumberOfObjects_Total.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("textBoxNumberOfObjects_Total.RightToLeft")));
			this.textBoxNumberOfObjects_Total.ScrollBars = ((System.Windows.Forms.ScrollBars)(resources.GetObject("textBoxNumberOfObjects_Total.ScrollBars")));
			this.textBoxNumberOfObjects_Total.Size = ((System.Drawing.Size)(resources.GetObject("textBoxNumberOfObjects_Total.Size")));
			this.textBoxNumberOfObjects_Total.TabIndex = ((System.Int32)(resources.GetObject("textBoxNumberOfObjects_Total.TabIndex")));
			this.textBoxNumberOfObjects_Total.Text = resources.GetString("textBoxNumberOfObjects_Total.Text");
			this.textBoxNumberOfObjects_Total.TextAlign = ((System.Windows.Forms.HorizontalAlignment)(resources.GetObject("textBoxNumberOfObjects_Total.TextAlign")));
			this.textBoxNumberOfObjects_Total.Visible = ((System.Boolean)(resources.GetObject("textBoxNumberOfObjects_Total.Visible")));
			this.textBoxNumberOfObjects_Total.WordWrap = ((System.Boolean)(resources.GetObject("textBoxNumberOfObjects_Total.WordWrap")));
			// 
			// labelNumberOfObjects_Total
			// 
			this.labelNumberOfObjects_Total.AccessibleDescription = ((System.String)(resources.GetObject("labelNumberOfObjects_Total.AccessibleDescription")));
			this.labelNumberOfObjects_Total.AccessibleName = ((System.String)(resources.GetObject("labelNumberOfObjects_Total.AccessibleName")));
			this.labelNumberOfObjects_Total.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("labelNumberOfObjects_Total.Anchor")));
			this.labelNumberOfObjects_Total.AutoSize = ((System.Boolean)(resources.GetObject("labelNumberOfObjects_Total.AutoSize")));
			this.labelNumberOfObjects_Total.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("labelNumberOfObjects_Total.Dock")));
			this.labelNumberOfObjects_Total.Enabled = ((System.Boolean)(resources.GetObject("labelNumberOfObjects_Total.Enabled")));
			this.labelNumberOfObjects_Total.Font = ((System.Drawing.Font)(resources.GetObject("labelNumberOfObjects_Total.Font")));
			this.labelNumberOfObjects_Total.Image = ((System.Drawing.Image)(resources.GetObject("labelNumberOfObjects_Total.Image")));
			this.labelNumberOfObjects_Total.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("labelNumberOfObjects_Total.ImageAlign")));
			this.labelNumberOfObjects_Total.ImageIndex = ((System.Int32)(resources.GetObject("labelNumberOfObjects_Total.ImageIndex")));
			this.labelNumberOfObjects_Total.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("labelNumberOfObjects_Total.ImeMode")));
			this.labelNumberOfObjects_Total.Location = ((System.Drawing.Point)(resources.GetObject("labelNumberOfObjects_Total.Location")));
			this.labelNumberOfObjects_Total.Name = "labelNumberOfObjects_Total";
			this.labelNumberOfObjects_Total.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("labelNumberOfObjects_Total.RightToLeft")));
			this.labelNumberOfObjects_Total.Size = ((System.Drawing.Size)(resources.GetObject("labelNumberOfObjects_Total.Size")));
			this.labelNumberOfObjects_Total.TabIndex = ((System.Int32)(resources.GetObject("labelNumberOfObjects_Total.TabIndex")));
			this.labelNumberOfObjects_Total.Text = resources.GetString("labelNumberOfObjects_Total.Text");
			this.labelNumberOfObjects_Total.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("labelNumberOfObjects_Total.TextAlign")));
			this.labelNumberOfObjects_Total.Visible = ((System.Boolean)(resources.GetObject("labelNumberOfObjects_Total.Visible")));
			// 
			// timerCheckForCancelAbort
			// 
			this.timerCheckForCancelAbort.Interval = 1000;
			this.timerCheckForCancelAbort.Tick += new System.EventHandler(this.timerCheckForCancelAbort_Tick);
			// 
			// WizardStep4
			// 
			this.AccessibleDescription = ((System.String)(resources.GetObject("$this.AccessibleDescription")));
			this.AccessibleName = ((System.String)(resources.GetObject("$this.AccessibleName")));
			this.AutoScroll = ((System.Boolean)(resources.GetObject("$this.AutoScroll")));
			this.AutoScrollMargin = ((System.Drawing.Size)(resources.GetObject("$this.AutoScrollMargin")));
			this.AutoScrollMinSize = ((System.Drawing.Size)(resources.GetObject("$this.AutoScrollMinSize")));
			this.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("$this.BackgroundImage")));
			this.Controls.Add(this.textBoxNumberOfObjects_Total);
			this.Controls.Add(this.labelNumberOfObjects_Total);
			this.Controls.Add(this.textBoxNumberOfObjects_Failed);
			this.Controls.Add(this.labelNumberOfObjects_Failed);
			this.Controls.Add(this.textBoxNumberOfObjects_Success);
			this.Controls.Add(this.labelNumberOfObjects_Success);
			this.Controls.Add(this.progressBar);
			this.Controls.Add(this.labelStatus);
			this.Controls.Add(this.labelPleaseWait);
			this.Enabled = ((System.Boolean)(resources.GetObject("$this.Enabled")));
			this.Font = ((System.Drawing.Font)(resources.GetObject("$this.Font")));
			this.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("$this.ImeMode")));
			this.Location = ((System.Drawing.Point)(resources.GetObject("$this.Location")));
			this.Logo = ((System.Drawing.Image)(resources.GetObject("$this.Logo")));
			this.Name = "WizardStep4";
			this.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("$this.RightToLeft")));
			this.Size = ((System.Drawing.Size)(resources.GetObject("$this.Size")));
			this.StepDescription = "";
			this.ShowStep += new TSWizards.ShowStepEventHandler(this.WizardStep4_ShowStep);
			this.Controls.SetChildIndex(this.labelPleaseWait, 0);
			this.Controls.SetChildIndex(this.labelStatus, 0);
			this.Controls.SetChildIndex(this.progressBar, 0);
			this.Controls.SetChildIndex(this.labelNumberOfObjects_Success, 0);
			this.Controls.SetChildIndex(this.textBoxNumberOfObjects_Success, 0);
			this.Controls.SetChildIndex(this.Description, 0);
			this.Controls.SetChildIndex(this.labelNumberOfObjects_Failed, 0);
			this.Controls.SetChildIndex(this.textBoxNumberOfObjects_Failed, 0);
			this.Controls.SetChildIndex(this.labelNumberOfObjects_Total, 0);
			this.Controls.SetChildIndex(this.textBoxNumberOfObjects_Total, 0);
			this.ResumeLayout(false);

		}
		#endregion

		private void WizardStep4_ShowStep(object sender, TSWizards.ShowStepEventArgs e)
		{
			System.String strWho = "Calranex.Unity.BulkAdministrationManager.Wizard.WizardStep4.WizardStep4_ShowStep()";
			Trace.WriteLineIf(WizardStep4.generalTraceSwitch.TraceVerbose, "Entering: " + strWho);

			// Marks the run as started before work begins, so a later cancelling state can only
			// come from the cancel button.
			Wizard.WizardState = TSWizards.WizardState.started;

			mi = new MethodInvoker(this.Process);
			// Process runs on a pool thread; when it returns, DoneProcessing is called on that
			// same thread. No state object is passed.
			mi.BeginInvoke (new AsyncCallback(this.DoneProcessing), null);
		
			Trace.WriteLineIf(WizardStep4.generalTraceSwitch.TraceVerbose, " Exiting: " + strWho);
		}

		delegate void IntDelegate(int value);
		delegate void IntStateDelegate(int value, out int state);
		delegate void StringDelegate(string str);

		private void DoneProcessing(IAsyncResult result)
		{
			String strWho = "Calranex.Unity.BulkAdministrationManager.Wizard.WizardStep4.DoneProcessing()";
			Trace.WriteLineIf(WizardStep4.generalTraceSwitch.TraceVerbose, "Entering: " + strWho);

			// The async callback arrives on the pool thread, so it re-enters itself synchronously
			// on the UI thread before touching the timer or navigation.
			if(this.InvokeRequired == true)
			{
				this.Invoke(new AsyncCallback(this.DoneProcessing), new object[] {result});
				return;
			}

			this.timerCheckForCancelAbort.Enabled = false;

			// NextStep must be set before MoveNext so the wizard goes to WizardStep5. Process
			// catches its exceptions, so this also runs after a failure, after Application.Exit
			// has been called.
			this.NextStep = "WizardStep5";
			Trace.WriteLineIf(WizardStep4.generalTraceSwitch.TraceVerbose, " Exiting: " + strWho);
			this.Wizard.MoveNext();
		}

		private void Process()
		{
			System.String strWho = "Calranex.Unity.BulkAdministrationManager.Wizard.WizardStep4.Process()";
			Trace.WriteLineIf(WizardStep4.generalTraceSwitch.TraceVerbose, "Entering: " + strWho);

			try
			{
				// Registers the pool thread running Process, not the form's thread, with
				// BamProcess.
				BamProcess.SetBamUIThread(System.Threading.Thread.CurrentThread);
				// Recorded so timerCheckForCancelAbort_Tick can interrupt this thread while it
				// waits.
				this.processThread = Thread.CurrentThread;

				BamOptions roBamOptions = BamOptions.GetBamOptions();
				
				#region determine action

				// Marks these options as coming from the wizard rather than the command line.
				roBamOptions.CommandLine = false;
				Trace.WriteLineIf(WizardStep4.generalTraceSwitch.TraceVerbose, "Wizard arguments[" + roBamOptions.ToString()+"]");

				// The labels and the step title belong to the UI thread; Process runs on a pool thread.
				this.Invoke((MethodInvoker)delegate
				{
					switch (roBamOptions.Action)
					{
						case actionType.Create:
						{
							this.StepTitle = "Creating Objects";
							this.labelPleaseWait.Text = "Please wait while objects are being created...";
							this.labelNumberOfObjects_Success.Text = "Number of Objects Created:";
							this.labelNumberOfObjects_Failed.Text = "Number of Objects Failed:";
							this.labelNumberOfObjects_Total.Text = "Total Number of Objects to be Created:";

							break;
						}
				
						case actionType.Update:
						{
							this.StepTitle = "Updating Objects";
							this.labelPleaseWait.Text = "Please wait while objects are being updated...";
							this.labelNumberOfObjects_Success.Text = "Number of Objects Updated:";
							this.labelNumberOfObjects_Failed.Text = "Number of Objects Failed:";
							this.labelNumberOfObjects_Total.Text = "Total Number of Objects to be Updated:";
							break;
						}

						case actionType.Delete:
						{
							this.StepTitle = "Deleting Objects";
							this.labelPleaseWait.Text = "Please wait while objects are being deleted...";
							this.labelNumberOfObjects_Success.Text = "Number of Objects Deleted:";
							this.labelNumberOfObjects_Failed.Text = "Number of Objects Failed:";
							this.labelNumberOfObjects_Total.Text = "Total Number of Objects to be Deleted:";

							break;
						}

						case actionType.Export:
						{
							this.StepTitle = "Exporting Objects";
							this.labelPleaseWait.Text = "Please wait while objects are being exported...";
							this.labelNumberOfObjects_Success.Text = "Number of Objects Exported:";
							// Export hides the failed counter; its text box keeps whatever text it
							// already had, and GetCountFailed still parses that text.
							this.labelNumberOfObjects_Failed.Visible = false;
							this.textBoxNumberOfObjects_Failed.Visible = false;
							this.labelNumberOfObjects_Total.Text = "Total Number of Objects to be Exported:";
							
							break;
						}
					}
				});

				#endregion determine action

				SetMaxOperations SetMaximum = new SetMaxOperations(this.SetMaxProgress);
				SetCurrentOperationWithState SetCurrent = new SetCurrentOperationWithState(this.SetCurrentProgress);
				SetCurrentFailedOperation SetCurrentFailed = new SetCurrentFailedOperation(this.SetCurrentFailed);
				SetCurrentSuccessOperation SetCurrentSuccess = new SetCurrentSuccessOperation(this.SetCurrentSuccess);

				OutputMethod Status = new OutputMethod(this.Status);

				// The callbacks are bundled so BamProcess can report status, total, progress and
				// counts back to this page.
				BamOutput roBamOutput = new BamOutput(Status, SetMaximum, SetCurrent, SetCurrentSuccess, SetCurrentFailed);

				BamProcess roBamProcess = BamProcess.GetBamProcess(roBamOptions);
				// The output must be registered before Start, or progress from the run would not
				// reach this page.
				BamProcess.SetBamOutput(roBamOutput);

				// Process, and so DoneProcessing, does not finish until Start returns.
				roBamProcess.Start();
			}
			catch (ThreadAbortException e)
			{				
				// An abort of the worker is logged and ends the application.
				Trace.WriteLineIf(WizardStep4.generalTraceSwitch.TraceVerbose, e.Message);
				Application.Exit();
			}
			catch (Exception e)
			{
				ExceptionManager.Publish(e);
				// CR-LF pairs become "|" so a multi-line message stays on one trace line.
				Trace.WriteLine("Exception: " + e.Message.Replace("\r\n", "|"));
				Application.Exit();
			}
			finally
			{
				Trace.WriteLineIf(WizardStep4.generalTraceSwitch.TraceVerbose, " Exiting: " + strWho);
			}
		}

		private void SetMaxProgress(int value)
		{
			Trace.WriteLineIf(WizardStep4.generalTraceSwitch.TraceVerbose, "Beg->SetMaxProgress value: [" + value + "]");

			if(this.InvokeRequired == true)
			{
				this.Invoke(new IntDelegate(this.SetMaxProgress), new object [] {value});
				return;
			}

			// The bar maximum and the total box are set together; for example, a value of 250
			// gives a bar that ends at 250 and a total box that shows "250".
			this.progressBar.Maximum = value;
			this.textBoxNumberOfObjects_Total.Text = value.ToString();

			Trace.WriteLineIf(WizardStep4.generalTraceSwitch.TraceVerbose, "End->SetMaxProgress value: [" + value + "]");
		}

		private void SetCurrentProgress(int value, out int state)
		{
			Trace.WriteLineIf(WizardStep4.generalTraceSwitch.TraceVerbose, "Beg->SetCurrentProgress value: [" + value + "]");

			// The state is read before marshaling. On the Invoke path the inner call writes its
			// out value into the argument array, not back to this caller, so the caller gets this
			// reading.
			state = (int) this.Wizard.WizardState;

			if(this.InvokeRequired == true)
			{
				this.Invoke(new IntStateDelegate(this.SetCurrentProgress), new object [] {value, state});
				return;
			}

			// ProgressBar throws ArgumentOutOfRangeException for a value outside its Minimum and
			// Maximum, so SetMaxProgress has to be called first.
			this.progressBar.Value = value;
			Trace.WriteLineIf(WizardStep4.generalTraceSwitch.TraceVerbose, "Beg->SetCurrentProgress value: [" + value + "]");
		}

		private void SetCurrentSuccess(int value)
		{
			Trace.WriteLineIf(WizardStep4.generalTraceSwitch.TraceVerbose, "Beg->SetCurrentSuccess value: [" + value + "]");

			if(this.InvokeRequired == true)
			{
				this.Invoke(new IntDelegate(this.SetCurrentSuccess), new object[] {value});
				return;
			}

			// This text is what GetCountSuccess later parses.
			this.textBoxNumberOfObjects_Success.Text = value.ToString();
			Trace.WriteLineIf(WizardStep4.generalTraceSwitch.TraceVerbose, "End->SetCurrentSuccess value: [" + value + "]");

		}

		private void SetCurrentFailed(int value)
		{
			Trace.WriteLineIf(WizardStep4.generalTraceSwitch.TraceVerbose, "Beg->SetCurrentFailed value: [" + value + "]");

			if(this.InvokeRequired == true)
			{
				this.Invoke(new IntDelegate(this.SetCurrentFailed), new object[] {value});
				return;
			}
		
			// This text is what GetCountFailed later parses.
			this.textBoxNumberOfObjects_Failed.Text = value.ToString();
			Trace.WriteLineIf(WizardStep4.generalTraceSwitch.TraceVerbose, "End->SetCurrentFailed value: [" + value + "]");

		}

		public void Status(string status)
		{
			System.String strWho = "Calranex.Unity.BulkAdministrationManager.Wizard.WizardStep4.Status()";
			System.String strWhoShort = "Status()";			
			Trace.WriteLineIf(WizardStep4.generalTraceSwitch.TraceVerbose, "Entering: " + strWho);
			
			if(this.InvokeRequired == true)
			{
				this.Invoke(new StringDelegate(this.Status), new object[] {status});
				return;
			}

			// Shows the latest status message in place of the previous one; no history is kept.
			this.labelStatus.Text = status;
			Trace.WriteLineIf(WizardStep4.generalTraceSwitch.TraceVerbose, strWhoShort + ": Status = " + status);
			Trace.WriteLineIf(WizardStep4.generalTraceSwitch.TraceVerbose, " Exiting: " + strWho);
		}

		public int GetCountSuccess()
		{
			// Reads the control on the calling thread without marshaling; text that is not a whole
			// number makes Convert.ToInt32 throw FormatException.
			return System.Convert.ToInt32(this.textBoxNumberOfObjects_Success.Text);
		}

		public int GetCountFailed()
		{
			return System.Convert.ToInt32(this.textBoxNumberOfObjects_Failed.Text);
		}

		public int GetCountTotal()
		{
			return System.Convert.ToInt32(this.textBoxNumberOfObjects_Total.Text);
		}

		private void timerCheckForCancelAbort_Tick(object sender, EventArgs e)
		{
			// On cancelled, the state is reset to started and polling stops. The worker is
			// interrupted only while it is blocked, so the wait it is in throws
			// ThreadInterruptedException on that thread.
			if(this.Wizard.WizardState == TSWizards.WizardState.cancelled)
			{
				this.Wizard.WizardState = TSWizards.WizardState.started;
				this.timerCheckForCancelAbort.Enabled = false;
				if ((this.processThread.ThreadState & System.Threading.ThreadState.WaitSleepJoin) == System.Threading.ThreadState.WaitSleepJoin)
				{
					this.processThread.Interrupt();
				}
			}

			// On aborting, polling stops and the blocked worker is interrupted, but the state is
			// left as aborting.
			if(this.Wizard.WizardState == TSWizards.WizardState.aborting)
			{
				this.timerCheckForCancelAbort.Enabled = false;
				if ((this.processThread.ThreadState & System.Threading.ThreadState.WaitSleepJoin) == System.Threading.ThreadState.WaitSleepJoin)
				{
					this.processThread.Interrupt();
				}
			}
		}
	}
}
