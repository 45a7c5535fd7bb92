/*
 * The Bulk Administration wizard: the TSWizards form that holds the steps and shows them in the
 * order their NextStep and PreviousStep names give, starting with the welcome page. Build it after
 * StartLogger, because the steps trace through the switch that StartLogger registers.
 */
using System;
using System.Diagnostics;

using TSWizards;
using Calranex.Unity.BulkAdministrationManager.UtilityLibrary; // for logging

namespace Calranex.Unity.BulkAdministrationManager.Wizard
{
	/// <summary>
	/// The wizard form shown by StartBamWizard.
	/// </summary>
	public class BamWizard : TSWizards.WizardForm
	{
		private static TraceSwitch generalTraceSwitch = UnityLoggerSettings.applicationTraceSwitch;

		/// <summary>
		/// Adds the steps; the first added is shown first.
		/// </summary>
		public BamWizard()
		{
			string strFunctionName = "Calranex.Unity.BulkAdministrationManager.Wizard.BamWizard.BamWizard()";
			Trace.WriteLineIf(generalTraceSwitch.TraceVerbose, "Entering: " + strFunctionName);

			this.Name = "BamWizard";
			this.Text = "Calranex Unity Connection Bulk Administration Manager";
			this.AddStep(new WizardStep1());
			this.AddStep(new WizardStep2());
			this.AddStep(new WizardStep3());
			this.AddStep(new WizardStep3ExportCriteria());
			this.AddStep(new WizardStep4());
			this.AddStep(new WizardStep5());

			Trace.WriteLineIf(generalTraceSwitch.TraceVerbose, " Exiting: " + strFunctionName);
		}
	}
}
