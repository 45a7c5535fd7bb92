/*
 * Stand-in for the TSWizards wizard library, which no package registry serves: the steps. A step
 * is a UserControl that the wizard finds by its Name. PreviousStep and NextStep name the steps
 * around it (the wizard reads them at each click, and a change updates its buttons at once);
 * StepTitle and Logo go to the wizard's header; the Description label, a direct child of the step,
 * shows StepDescription. ValidateStep is raised on Next (e.Cancel keeps the step), ShowStep each
 * time the step becomes current, after it is parented and visible.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace TSWizards
{
	public delegate void ShowStepEventHandler(object sender, ShowStepEventArgs e);

	public class ShowStepEventArgs : EventArgs
	{
	}

	/// <summary>
	/// One page of the wizard; the steps derive from BaseInteriorStep or BaseExteriorStep.
	/// </summary>
	public class BaseStep : UserControl
	{
		protected System.Windows.Forms.Label Description;

		private string nextStep = "";
		private string previousStep = "";
		private string stepTitle = "";
		private string stepDescription = "";
		private Image logo = null;
		private bool isFinished = false;
		private WizardForm wizard = null;

		public event CancelEventHandler ValidateStep;
		public event ShowStepEventHandler ShowStep;

		public BaseStep()
		{
			this.Description = new System.Windows.Forms.Label();
			this.Description.Name = "Description";
			this.Description.SetBounds(8, 8, 480, 32);
			this.Controls.Add(this.Description);
			this.Size = new Size(496, 296);
		}

		#region Properties
		/// <summary>The wizard that holds this step; null until WizardForm.AddStep.</summary>
		public WizardForm Wizard
		{
			get { return wizard; }
			internal set { wizard = value; }
		}

		public string NextStep
		{
			get { return nextStep; }
			set { nextStep = value; Changed(); }
		}

		public string PreviousStep
		{
			get { return previousStep; }
			set { previousStep = value; Changed(); }
		}

		public string StepTitle
		{
			get { return stepTitle; }
			set { stepTitle = value; Changed(); }
		}

		public string StepDescription
		{
			get { return stepDescription; }
			set { stepDescription = value; this.Description.Text = value; }
		}

		public Image Logo
		{
			get { return logo; }
			set { logo = value; Changed(); }
		}

		/// <summary>True turns Next into Finish, which closes the wizard.</summary>
		public bool IsFinished
		{
			get { return isFinished; }
			set { isFinished = value; Changed(); }
		}
		#endregion

		#region Events
		private void Changed()
		{
			if (wizard != null)
				wizard.UpdateStep(this);
		}

		internal void RaiseValidateStep(CancelEventArgs e)
		{
			if (ValidateStep != null)
				ValidateStep(this, e);
		}

		internal void RaiseShowStep(ShowStepEventArgs e)
		{
			OnShowStep(e);
		}

		protected virtual void OnShowStep(ShowStepEventArgs e)
		{
			if (ShowStep != null)
				ShowStep(this, e);
		}
		#endregion
	}

	/// <summary>A page inside the run of the wizard.</summary>
	public class BaseInteriorStep : BaseStep
	{
	}

	/// <summary>A welcome or closing page, on the window's background colour.</summary>
	public class BaseExteriorStep : BaseStep
	{
		public BaseExteriorStep()
		{
			this.BackColor = SystemColors.Window;
		}
	}
}
