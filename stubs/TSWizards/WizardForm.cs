/*
 * Stand-in for the TSWizards wizard library, which no package registry serves: the wizard form.
 * AddStep registers a step by its Name; the first added is shown first. Next raises the current
 * step's ValidateStep, then shows the step its NextStep names; Back shows its PreviousStep, without
 * validation. Each button is enabled only while the name it follows is registered; a step with
 * IsFinished turns Next into Finish, which closes the dialog with OK. Cancel closes the dialog,
 * unless a step's own Click handler on the button (WizardStep4 while it works) set WizardState to
 * cancelling: the wizard then asks whether to stop and sets aborting or cancelled. A close asked
 * from another thread (Application.Exit in a worker) is re-posted to the form's thread, so that
 * ShowDialog returns under Mono.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.Windows.Forms;

namespace TSWizards
{
	/// <summary>State of a step's work: cancelling pauses it, cancelled resumes it, aborting stops it.</summary>
	public enum WizardState { started, cancelling, cancelled, aborting }

	/// <summary>When the window's close box may end the wizard.</summary>
	public enum AllowClose { Always, Never, WhenFinishEnabled }

	/// <summary>
	/// A dialog with a header (the step's title and logo), the current step, and bottomPanel holding
	/// the Help, Back, Next and Cancel buttons (named help, back, next and cancel).
	/// </summary>
	public class WizardForm : Form
	{
		private static TraceSwitch generalTraceSwitch = new TraceSwitch("General", "Entire Application");

		private Hashtable steps = new Hashtable();
		private string firstStep = null;
		private BaseStep current = null;
		private volatile WizardState wizardState = WizardState.started;
		private AllowClose allowClose = AllowClose.Always;
		private bool closing = false;

		private Label title;
		private PictureBox logo;
		private Panel stepPanel;
		private Panel bottomPanel;
		private Button help;
		private Button back;
		private Button next;
		private Button cancel;

		public WizardForm()
		{
			Panel headerPanel = new Panel();
			headerPanel.SetBounds(0, 0, 512, 56);
			headerPanel.BackColor = SystemColors.Window;
			this.title = new Label();
			this.title.SetBounds(16, 8, 424, 40);
			this.title.Font = new Font(this.Font, FontStyle.Bold);
			this.logo = new PictureBox();
			this.logo.SetBounds(456, 4, 48, 48);
			this.logo.SizeMode = PictureBoxSizeMode.StretchImage;
			headerPanel.Controls.Add(this.title);
			headerPanel.Controls.Add(this.logo);

			this.stepPanel = new Panel();
			this.stepPanel.SetBounds(8, 60, 496, 296);

			this.bottomPanel = new Panel();
			this.bottomPanel.Name = "bottomPanel";
			this.bottomPanel.SetBounds(0, 360, 512, 48);
			this.help = AddButton("help", "&Help", 8, new EventHandler(help_Click));
			this.back = AddButton("back", "< &Back", 256, new EventHandler(back_Click));
			this.next = AddButton("next", "&Next >", 336, new EventHandler(next_Click));
			this.cancel = AddButton("cancel", "Cancel", 424, new EventHandler(cancel_Click));
			this.help.Enabled = false;

			this.bottomPanel.Controls.Add(NewLine(0));

			this.Controls.Add(headerPanel);
			this.Controls.Add(NewLine(56));
			this.Controls.Add(this.stepPanel);
			this.Controls.Add(this.bottomPanel);
			this.ClientSize = new Size(512, 408);
			this.FormBorderStyle = FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.StartPosition = FormStartPosition.CenterScreen;
		}

		private Button AddButton(string name, string text, int x, EventHandler click)
		{
			Button button = new Button();
			button.Name = name;
			button.Text = text;
			button.SetBounds(x, 13, 75, 23);
			button.Click += click;
			this.bottomPanel.Controls.Add(button);
			return button;
		}

		private static Label NewLine(int y)
		{
			Label line = new Label();
			line.BorderStyle = BorderStyle.Fixed3D;
			line.SetBounds(0, y, 512, 2);
			return line;
		}

		#region Properties
		public WizardState WizardState
		{
			get { return wizardState; }
			set { wizardState = value; }
		}

		public AllowClose AllowClose
		{
			get { return allowClose; }
			set { allowClose = value; }
		}

		public bool CancelEnabled
		{
			get { return cancel.Enabled; }
			set { cancel.Enabled = value; }
		}

		public bool HelpEnabled
		{
			get { return help.Enabled; }
			set { help.Enabled = value; }
		}

		/// <summary>The step on show; null before the form loads.</summary>
		public BaseStep CurrentStep
		{
			get { return current; }
		}
		#endregion

		#region Steps
		public void AddStep(BaseStep step)
		{
			step.Wizard = this;
			step.Visible = false;
			steps[step.Name] = step;
			this.stepPanel.Controls.Add(step);
			if (firstStep == null)
				firstStep = step.Name;
		}

		public BaseStep GetStep(string name)
		{
			return name == null ? null : (BaseStep) steps[name];
		}

		/// <summary>Validates the current step, then shows its NextStep, or finishes.</summary>
		public void MoveNext()
		{
			Trace.WriteLineIf(generalTraceSwitch.TraceVerbose, "Entering: TSWizards.WizardForm.MoveNext() from " + current.Name);
			CancelEventArgs e = new CancelEventArgs();
			current.RaiseValidateStep(e);
			if (!e.Cancel && current.IsFinished)
				CloseWizard(DialogResult.OK);
			else if (!e.Cancel)
				MoveTo(current.NextStep);
			Trace.WriteLineIf(generalTraceSwitch.TraceVerbose, " Exiting: TSWizards.WizardForm.MoveNext() at " + current.Name);
		}

		public void MoveBack()
		{
			MoveTo(current.PreviousStep);
		}

		private void MoveTo(string name)
		{
			BaseStep step = GetStep(name);
			if (step == null)
				return;
			if (current != null)
				current.Visible = false;
			current = step;
			step.Visible = true;
			UpdateStep(step);
			step.RaiseShowStep(new ShowStepEventArgs());
		}

		/// <summary>Shows the step's header and sets Back and Next from the names it holds now.</summary>
		internal void UpdateStep(BaseStep step)
		{
			if (step != current)
				return;
			if (this.InvokeRequired)
			{
				this.BeginInvoke(new MethodInvoker(delegate { UpdateStep(step); }));
				return;
			}
			this.title.Text = step.StepTitle;
			this.logo.Image = step.Logo;
			this.back.Enabled = GetStep(step.PreviousStep) != null;
			this.next.Enabled = step.IsFinished || GetStep(step.NextStep) != null;
			this.next.Text = step.IsFinished ? "&Finish" : "&Next >";
		}
		#endregion

		#region Buttons and closing
		private void back_Click(object sender, EventArgs e)
		{
			MoveBack();
		}

		private void next_Click(object sender, EventArgs e)
		{
			MoveNext();
		}

		private void help_Click(object sender, EventArgs e)
		{
			MessageBox.Show(this, current.StepDescription, current.StepTitle);
		}

		private void cancel_Click(object sender, EventArgs e)
		{
			// Runs before any Click handler a step adds later: decide once they have run.
			this.BeginInvoke(new MethodInvoker(CancelWizard));
		}

		private void CancelWizard()
		{
			Trace.WriteLineIf(generalTraceSwitch.TraceVerbose, "Entering: TSWizards.WizardForm.CancelWizard() " + wizardState);
			if (wizardState != WizardState.cancelling)
				CloseWizard(DialogResult.Cancel);
			else if (MessageBox.Show(this, "Stop now? The objects not yet processed will be skipped.", this.Text, MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
				wizardState = WizardState.aborting;
			else
				wizardState = WizardState.cancelled;
		}

		private void CloseWizard(DialogResult result)
		{
			closing = true;
			this.DialogResult = result;
			this.Close();
		}

		protected override void OnLoad(EventArgs e)
		{
			base.OnLoad(e);
			MoveTo(firstStep);
		}

		protected override void OnFormClosing(FormClosingEventArgs e)
		{
			if (this.InvokeRequired)
			{
				// From another thread Mono's ShowDialog would not return: close on the form's own.
				e.Cancel = true;
				this.BeginInvoke(new MethodInvoker(delegate { CloseWizard(DialogResult.Abort); }));
				return;
			}
			if (!closing)
			{
				// The close box: as Cancel while Cancel is enabled, if AllowClose lets it close at all.
				bool allowed = allowClose == AllowClose.Always || (allowClose == AllowClose.WhenFinishEnabled && current != null && current.IsFinished && next.Enabled);
				e.Cancel = !allowed || cancel.Enabled;
				if (allowed && cancel.Enabled)
					cancel.PerformClick();
			}
			base.OnFormClosing(e);
		}
		#endregion
	}
}
