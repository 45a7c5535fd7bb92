/*
 * The wizard's welcome page: text only, leading to WizardStep2.
 */
using System;
using System.Diagnostics;

using TSWizards;
using Calranex.Unity.BulkAdministrationManager.UtilityLibrary; // for logging

namespace Calranex.Unity.BulkAdministrationManager.Wizard
{
	/// <summary>
	/// First Step of the Bulk Administration Wizard.
	/// </summary>
	public class WizardStep1 : TSWizards.BaseExteriorStep
	{
		/// <summary>
		/// This is the shared trace switch from UnityLoggerSettings. The Entering and Exiting lines
		/// are written only when it is set to verbose.
		/// </summary>
		private static TraceSwitch generalTraceSwitch = UnityLoggerSettings.applicationTraceSwitch;

		public WizardStep1()
		{
			string strFunctionName = "Calranex.Unity.BulkAdministrationManager.Wizard.WizardStep1.WizardStep1()";
			Trace.WriteLineIf(generalTraceSwitch.TraceVerbose, "Entering: " + strFunctionName);

			this.Description.Height = 120;
			this.Name = "WizardStep1";
			// The wizard finds the next page by this string, so it has to match the Name of the
			// step registered as WizardStep2.
			this.NextStep = "WizardStep2";
			this.StepTitle = "Welcome to the Bulk Administration Manager";
			// The "\n\n" puts a blank line before the prompt, inside the Description height set
			// above.
			this.StepDescription = "This wizard creates, updates or deletes users, subscribers or system contacts " +
				"from a CSV file, or exports them to one.\n\nClick Next to continue.";

			Trace.WriteLineIf(generalTraceSwitch.TraceVerbose, " Exiting: " + strFunctionName);
		}
	}
}
