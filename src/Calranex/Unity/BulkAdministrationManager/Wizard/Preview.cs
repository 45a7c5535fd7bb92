/*
 * The export criteria page's preview: a dialog showing the objects that the chosen criteria select.
 */
using System;
using System.Diagnostics;
using System.Drawing;
using System.Windows.Forms;

using Calranex.Unity.BulkAdministrationManager.UtilityLibrary; // for logging

namespace Calranex.Unity.BulkAdministrationManager.Wizard
{
	/// <summary>
	/// Shows the rows that WizardStep3ExportCriteria binds to dataGrid1.
	/// </summary>
	public class Preview : System.Windows.Forms.Form
	{
		private static TraceSwitch generalTraceSwitch = UnityLoggerSettings.applicationTraceSwitch;

		public System.Windows.Forms.DataGrid dataGrid1;

		public Preview()
		{
			string strFunctionName = "Calranex.Unity.BulkAdministrationManager.Wizard.Preview.Preview()";
			Trace.WriteLineIf(generalTraceSwitch.TraceVerbose, "Entering: " + strFunctionName);

			this.dataGrid1 = new System.Windows.Forms.DataGrid();
			this.dataGrid1.Name = "dataGrid1";
			this.dataGrid1.Dock = DockStyle.Fill;
			this.dataGrid1.ReadOnly = true;
			this.Controls.Add(this.dataGrid1);
			this.Name = "Preview";
			this.Text = "Preview";
			this.ClientSize = new Size(640, 400);
			this.StartPosition = FormStartPosition.CenterParent;

			Trace.WriteLineIf(generalTraceSwitch.TraceVerbose, " Exiting: " + strFunctionName);
		}
	}
}
