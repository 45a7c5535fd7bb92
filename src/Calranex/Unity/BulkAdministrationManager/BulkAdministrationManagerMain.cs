using System;
using System.Diagnostics;
using System.IO;
using System.Runtime.InteropServices;
using System.Security.Principal;
using System.Threading;
using System.Windows.Forms;

using Calranex.Unity.BulkAdministrationManager;
using Calranex.Unity.BulkAdministrationManager.Resources;
using Calranex.Unity.BulkAdministrationManager.Wizard;
using Calranex.Unity.BulkAdministrationManager.DataLayer;
using Calranex.Unity.BulkAdministrationManager.Process;
using Calranex.Unity.BulkAdministrationManager.UtilityLibrary;
using Calranex.Unity.BulkAdministrationManager.OptionsLibrary;
using Microsoft.ApplicationBlocks.ExceptionManagement;

namespace Calranex.Unity.BulkAdministrationManager
{
	public sealed class BulkAdministrationManagerMain
	{
		#region Static members
		private static UnityLogger	logger = null;
		private static BamOptions	bamOptions = null;
		private static BamProcess bamProcess = null;
		public static BamOutput bamOutput = null;
		private static TraceSwitch generalTraceSwitch =
		new TraceSwitch("General","Entire Application");

		#endregion
		#region GUI Methods
		//
			// We have to allow for a Console right??? Here's what!!!
		//
		[DllImport("kernel32.dll")]
		public static extern bool AllocConsole();

		[DllImport("kernel32.dll")]
		public static extern bool FreeConsole();
		#endregion GUI Methods
		#region Main Method
		private BulkAdministrationManagerMain()
		{
			
		}
		/// <summary>
		/// The main entry point for the application.
		/// </summary>
		/// 
		[STAThread]
		static void Main(string[] args)
		{
			//
			// Run below normal priority so we don't hog the machine.
			System.Diagnostics.Process curProc =  System.Diagnostics.Process.GetCurrentProcess();

			curProc.PriorityClass = ProcessPriorityClass.BelowNormal;
			

			if(args.Length == 0)
			{
				//
				// We're using the Wizard!
				//

				//
				// We release our default Console...
				//
				FreeConsole();
				StartBamWizard();
			}
			else
			{
				//
				// We are using the Command line!
				//
				StartBamCommandLine(args);

			}
		}
		#endregion Main Method

		#region Start BAM Command Line
		private static void StartBamCommandLine(string[] args)
		{
			string thisMethod = "Calranex.Unity.BulkAdministrationManager.BulkAdministrationManagerMain.StartBamCommandLine()";
			try
			{				
				//
				// Get our operator's identity...
				//
				WindowsIdentity identity = WindowsIdentity.GetCurrent();
				WindowsPrincipal principal = new WindowsPrincipal(identity);

				//
				// Start our logger and establish our trace.
				//
				StartLogger();

				Trace.WriteLine("Bulk Administration Manager  Version: " +
					Application.ProductVersion.ToString() + " Started " + DateTime.Now);

				Trace.WriteLine("User running Bulk Administration Manager: " +
					principal.Identity.Name);


				Trace.WriteLineIf(generalTraceSwitch.TraceVerbose,"Entering: " + thisMethod);

				//
				// Create a Max Progress Delegate
				//

				SetMaxOperations SetMaxProgressDelegate = new
					SetMaxOperations(BamConsole.SetMaxProgress);
			
				//
				// Create a Current Progress Delegate.
				//
				SetCurrentOperation SetCurrentProgressDelegate = new
					SetCurrentOperation(BamConsole.SetCurrentProgress);


				//
				// Create a Current Failed Delegate.
				//
				SetCurrentFailedOperation SetCurrentFailedProgressDelegate = new
					SetCurrentFailedOperation(BamConsole.SetCurrentFailed);

				//
				// Create a Current Success Delegate.
				//
				SetCurrentSuccessOperation SetCurrentSuccessProgressDelegate = new
					SetCurrentSuccessOperation(BamConsole.SetCurrentSuccess);


				//
				// Create our OutputMethod - which is going to equate to
				// Console.WriteLine since this is coming out of the Command
				// Line
				//
				OutputMethod outputMethod = new OutputMethod(Console.WriteLine);

				//
				// Create our static BamOutput class.
				bamOutput = new BamOutput(outputMethod,SetMaxProgressDelegate,
					SetCurrentProgressDelegate,SetCurrentSuccessProgressDelegate,
					SetCurrentFailedProgressDelegate); 


				//
				// Check our arguments.  We define our class options
				//
				if (OptionsLibrary.Options.CheckArguments(args))
				{
					bamOutput.WriteLine("===============================================================================");
					bamOutput.WriteLine(BamResources.LocRM.GetString("BamStarted") + " " + DateTime.Now);

					bamOptions = BamOptions.GetBamOptions();

					bamOptions.CommandLine = true;

					//
					// If we are doing an export, we have to construct the
					// Query alongside.  Let's have acknowledgement of that
					// and run it.
					//
					if(bamOptions.Action == actionType.Export)
					{
						//
						// Construct Out Query
						Helper.ConstructQuery(bamOptions);
					}
					bamOutput.WriteLine("Command line arguments[" + bamOptions.ToString() + "]");

					bamProcess = BamProcess.GetBamProcess( bamOptions);

					//
					// Register our output overloading Console for the CSV line
					//
					BamProcess.SetBamOutput(bamOutput);

					Thread thPump = new Thread(new ThreadStart(bamProcess.Start));

					thPump.Start();

					thPump.Join();

					if(bamOptions.Summary)
					{
						//
						// write out our summary...
						//
						bamOutput.WriteLine("Summary Results: Total=" +
							bamOutput.MaxOperations + " Success=" + 
							bamOutput.CurrentSuccess	+ " Failed=" +
							bamOutput.CurrentFailed);
					}

					bamOutput.WriteLine("Finished");
					bamOutput.WriteLine("Bulk Administration Manager Ended " + DateTime.Now);
					bamOutput.WriteLine("===============================================================================");
				}
			}
			catch(ArgumentException a)
			{
				//
				// On our help call, we'll intercept this exception and simply
				// output the options for our capabilities.
				//
				if(a.Message != "Help argument specified.")
				{
					ExceptionManager.Publish(a);
					bamOutput.WriteLine(a.Message);
				}
				else if(a.Message == "Help argument specified.")
				{
					//
					// Output BAM Usage...
					//
					bamOutput.WriteLine("BulkAdministrationManager [/Operation] [/Object] [/Input:<filename>]");
					bamOutput.WriteLine("   [/Failed:<filename>] [/Output:<filename>]");
					bamOutput.WriteLine("");
					bamOutput.WriteLine("Operation");
					bamOutput.WriteLine("/Create - create the objects specified in the input CSV file.");
					bamOutput.WriteLine("/Update - update the objects specified in the input CSV file.");
					bamOutput.WriteLine("/Delete - delete the objects specified in the input CSV file.");
					bamOutput.WriteLine("/Export - export the objects specified.");
					bamOutput.WriteLine("");
					bamOutput.WriteLine("Object");
					bamOutput.WriteLine("/Users - indicates that the specified operation will take place on users.");
					bamOutput.WriteLine("/Subscribers - indicates that the specified operation will take place");
					bamOutput.WriteLine("                  on subscribers (users with voice mailboxes).");
					bamOutput.WriteLine("/SystemContacts - indicates that the specified operation will take place");
					bamOutput.WriteLine("                  on system contacts.");
					bamOutput.WriteLine("");
					bamOutput.WriteLine("/Input:<filename> - specifies the full path to the input CSV file.");
					bamOutput.WriteLine("/Failed:<filename> - specifies the full path to the failed objects output");
					bamOutput.WriteLine("                     file.");
					bamOutput.WriteLine("/Output:<filename> - specifies the full path to the export CSV file.");
					bamOutput.WriteLine("                     /Export only.");
					bamOutput.WriteLine("");
					bamOutput.WriteLine("Optional arguments");
					bamOutput.WriteLine("/CreateSystemContacts - indicates that system contacts should be created");
					bamOutput.WriteLine("                        during an update operation.");
					bamOutput.WriteLine("/ForceDeletion - deletes a user with a mailbox even if that user has");
					bamOutput.WriteLine("                 messages.");
					bamOutput.WriteLine("/Criteria:[All, ExtRange, PDL, CSV, COS, SQLQuery] - Criterion used to select");
					bamOutput.WriteLine("                 objects during export.");
					bamOutput.WriteLine("/TemplateAlias:<alias of template> - specify the template alias on the command");
					bamOutput.WriteLine("                 line if your input file doesn't include this column.");
					bamOutput.WriteLine("");
					bamOutput.WriteLine("Please see the Bulk Administration Manager's Help file for more detailed");
					bamOutput.WriteLine("description of these command line options.");
				}
			}
			catch (FileNotFoundException f)
			{
				ExceptionManager.Publish(f);
				bamOutput.WriteLine(f.Message);
			}
			catch (UnauthorizedAccessException u)
			{
				ExceptionManager.Publish(u);
				bamOutput.WriteLine(u.Message);
			}
			catch(BamBaseException b)
			{
				ExceptionManager.Publish(b);
				bamOutput.WriteLine(b.Message);
			}
			finally
			{
				Trace.WriteLineIf(generalTraceSwitch.TraceVerbose," Exiting: " + thisMethod);
				UnityLoggerSettings.StopMonitoring();
			}
		}
		#endregion Start BAM Command Line

		#region Start BAM Wizard
		private static void StartBamWizard()
		{
			string thisMethod = "Calranex.Unity.BulkAdministrationManager.BulkAdministrationManagerMain.StartBamWizard()";
			try
			{
				//
				// Get our operator's identity...
				//
				WindowsIdentity identity = WindowsIdentity.GetCurrent();
				WindowsPrincipal principal = new WindowsPrincipal(identity);

				//
				// Start our logger and establish our trace.
				//
				StartLogger();

				Trace.WriteLine("Bulk Administration Manager  Version: " +
					Application.ProductVersion.ToString() + " Started " + DateTime.Now);

				Trace.WriteLine("User running Bulk Administration Manager: " +
					principal.Identity.Name);

				Trace.WriteLineIf(generalTraceSwitch.TraceVerbose,"Entering: " + thisMethod);

				//
				// Create our OutputMethod - which is going to be a modal dialog
				//				

				OutputMethod outputMethod = new OutputMethod(WizardOutput);

				//
				// Create our static BamOutput class.
				bamOutput = new BamOutput(outputMethod); 


				//
				// Start our wizard!
				//
				BamWizard bamWiz = new BamWizard();
				bamWiz.ShowDialog();

				Trace.WriteLine("Bulk Administration Manager Ended " + DateTime.Now);
				Trace.WriteLine("===============================================================================");
			}
			catch (BamBaseException b)
			{
				ExceptionManager.Publish(b);
				bamOutput.WriteLine(b.Message);
			}
			finally
			{
				Trace.WriteLineIf(generalTraceSwitch.TraceVerbose," Exiting: " + thisMethod);
				UnityLoggerSettings.StopMonitoring();
			}

		}
		#endregion Start BAM Wizard

		#region WizardOutput
		private static void WizardOutput(string value)
		{
			MessageBox.Show(value,"Fatal Error",MessageBoxButtons.OK,MessageBoxIcon.Hand);
			Trace.WriteLine(value);
		}
		#endregion WizardOutput
		#region Start Logger
		/// <summary>
		/// Synopsis: Starts the Logger Trace Listener
		/// </summary>
		public static void StartLogger()
		{
			//
			// Set up our default logger.
			//
			if (logger == null)
			{
				//
				// Create and register our fresh instance of a
				// logger
				//

				logger = new UnityLogger();

				Trace.Listeners.Add(logger);

				//Register for notification of the diagnostic codes.
				UnityLoggerSettings.MonitorDiag("BulkAdministrationManager", ref generalTraceSwitch);
				Thread.Sleep(500);

				//
				// Write out a summary line.
				//
				string sLogLevel = "";
				if (generalTraceSwitch.TraceVerbose)
				{
					sLogLevel = "TraceVerbose";
				}
				else if(generalTraceSwitch.TraceInfo)
				{
					sLogLevel = "TraceInformational";
				}
				else if (generalTraceSwitch.TraceWarning)
				{
					sLogLevel = "TraceWarnings";
				}
				else if (generalTraceSwitch.TraceError)
				{
					sLogLevel = "TraceErrors";
				}
				else
				{
					sLogLevel = "None";
				}
				Trace.WriteLine("Trace Level: " + sLogLevel);
			}
		}

		#endregion
	}
}
