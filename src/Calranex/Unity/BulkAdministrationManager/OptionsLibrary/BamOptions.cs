/*
 * Keeps one shared set of run options for the bulk tool. GetBamOptions creates it on first use and
 * hands the same object to every later caller, so any setter changes what all other code reads.
 * Most options are filled through plain properties. Two kinds are handled differently: the export
 * criteria string is split on semicolons and validated by parseCLICriteria before its parts are
 * stored, and the output and failed path setters refuse existing read-only files. ToString reads
 * the stored action to decide which other fields to report, giving a one-line summary of the
 * chosen options.
 */
using System;
using Microsoft.Win32;
using System.IO;
using System.Text.RegularExpressions;
using Calranex.Unity.BulkAdministrationManager.UtilityLibrary;

namespace Calranex.Unity.BulkAdministrationManager.OptionsLibrary
{
	/// <summary>
	/// This is a Singleton class.  It uses a lazy initialization pattern.  The single instance is created
	/// on the first call to GetBamOptions.
	/// </summary>
	public class BamOptions
	{
        /// <summary>
        /// Shared trace switch; the Entering and Exiting lines are written only when it is at
        /// verbose level.
        /// </summary>
        private static System.Diagnostics.TraceSwitch generalTraceSwitch = UnityLoggerSettings.applicationTraceSwitch;

		/// <summary>
		/// The one instance handed out by GetBamOptions; null until the first call.
		/// </summary>
		private static BamOptions instanceDV = null;
        
		private bool m_commandLine;
		/// <summary>
		/// The action decides which file and option fields ToString reports, and the object kind is
		/// always reported after it.
		/// </summary>
		private actionType action;
		private objectType dbObject;

		private string inputFile;
		private string outputFile;
		private string failedFile;

		/// <summary>
		/// Each flag is reported by ToString only under its matching action: createSystemContacts
		/// for Update, forceDeletion for Delete.
		/// </summary>
		private bool createSystemContacts;
		private bool forceDeletion;

		/// <summary>
		/// Flag that gates the criteria part of ToString; parseCLICriteria fills the type and its
		/// values but does not set this flag.
		/// </summary>
		private bool criteria;
		private criteriaType typeOfCriteria;
		/// <summary>
		/// Extension bounds are kept as strings, which parseCLICriteria limits to 1 to 40 digits,
		/// so leading zeros survive and no numeric conversion takes place here.
		/// </summary>
		private string extRangeStart;
		private string extRangeEnd;
		private string pdlDisplayName;
		private string csvCriteriaFile;
		private string cos;
		private string sqlQueryFile;
		/// <summary>
		/// Query text, set only through SqlQuery; the sqlquery criteria fills sqlQueryFile instead.
		/// </summary>
		private string sqlQuery;

		private bool summary;
		private string templateAlias;

		/// <summary>
		/// Interface to create and retrieve singleton BamOptions
		/// </summary>
		/// <returns>BamOptions instance</returns>
		public static BamOptions GetBamOptions()
		{
			string FUNCTION_NAME =
				"Calranex.Unity.BulkAdministrationManager.OptionsLibrary.BamOptions.GetBamOptions()";

			System.Diagnostics.Trace.WriteLineIf(generalTraceSwitch.TraceVerbose, "Entering: " + FUNCTION_NAME);

			// The first call builds the instance; every later call returns that same object, so
			// all callers share one set of options.
			if(instanceDV == null)
			{
				instanceDV = new BamOptions();
			}

			System.Diagnostics.Trace.WriteLineIf(generalTraceSwitch.TraceVerbose, " Exiting: " + FUNCTION_NAME);
			return instanceDV;
		}

		/// <summary>
		/// Private Constructor 
		/// Pattern: public is NOT permitted  Use factory method GetBamOptions to acquire instance
		/// </summary>
		private BamOptions()
		{
			// Sets no fields, so strings start as null, flags as false and the enums at their zero
			// value until assigned.
			string FUNCTION_NAME =
				"Calranex.Unity.BulkAdministrationManager.OptionsLibrary.BamOptions.BamOptions()";
			System.Diagnostics.Trace.WriteLineIf(generalTraceSwitch.TraceVerbose, "Entering: " + FUNCTION_NAME);

			System.Diagnostics.Trace.WriteLineIf(generalTraceSwitch.TraceVerbose, " Exiting: " + FUNCTION_NAME);
		}  //end BamOptions Constructor

		/// <summary>
		/// Public routine for validating exactly which switches were present on the command-line
		/// </summary>
		/// <returns>String of all set parameters</returns>
		public override string ToString()
		{
			string FUNCTION_NAME =
				"Calranex.Unity.BulkAdministrationManager.OptionsLibrary.BamOptions.ToString()";
			System.Diagnostics.Trace.WriteLineIf(generalTraceSwitch.TraceVerbose, "Entering: " + FUNCTION_NAME);

			// Builds the summary by appending in a fixed order: action, objects, then the fields
			// that depend on the action.
			string currentOptions = "";
			currentOptions = currentOptions + "Action: " + this.getActionType();
			currentOptions = currentOptions + ", Objects: " + this.getDBObjectType();

			// Example: a Delete of Users with input in.csv, failed bad.csv and forceDeletion true
			// gives "Action: Delete, Objects: Users, Input: in.csv, Failed: bad.csv,
			// ForceDeletion". An action outside the four cases adds nothing after the object part.
			switch(action)
			{
				case actionType.Create:
					currentOptions = currentOptions + ", Input: " + inputFile;
					currentOptions = currentOptions + ", Failed: " + failedFile;
					break;

				case actionType.Update:
					currentOptions = currentOptions + ", Input: " + inputFile;
					currentOptions = currentOptions + ", Failed: " + failedFile;
					if(createSystemContacts)
					{
						currentOptions += ", CreateSystemContacts";
					}
					break;

				case actionType.Delete:
					currentOptions = currentOptions + ", Input: " + inputFile;
					currentOptions = currentOptions + ", Failed: " + failedFile;
					if(forceDeletion)
					{
						currentOptions += ", ForceDeletion";
					}
		
					break;

				case actionType.Export:
					currentOptions = currentOptions + ", Output: " + outputFile;
					// Criteria details appear only when the Criteria flag is true. For ExtRange
					// 100 to 199 this adds "Criteria: Extension Range, Starting: 100, Ending:
					// 199".
					if(criteria)
					{
						currentOptions += ", Criteria: ";
						switch(this.typeOfCriteria)
						{
							case criteriaType.All:
								currentOptions += "All";
								break;

							case criteriaType.ExtRange:
								currentOptions = currentOptions + "Extension Range, Starting: " + extRangeStart 
									+ ", Ending: " + extRangeEnd;
								break;

							case criteriaType.PDL:
								currentOptions = currentOptions + "Public Distribution List: " + pdlDisplayName;
								break;

							case criteriaType.CSV:
								currentOptions = currentOptions + "CSV File: " + csvCriteriaFile;
								break;

							case criteriaType.COS:
								currentOptions = currentOptions + "Class of Server: " + cos;
								break;

							// Reports the query file path, not the SqlQuery text.
							case criteriaType.SQLQuery:
								currentOptions = currentOptions + "SQL Query: " + sqlQueryFile;
								break;
						}
					}
					break;
			}

			System.Diagnostics.Trace.WriteLineIf(generalTraceSwitch.TraceVerbose, " Exiting: " + FUNCTION_NAME);
			return currentOptions;
		}

		/// <summary>
		/// Parse the Criteria option passed in on the command line
		/// </summary>
		/// <param name="rawCriteria">full criteria string</param>
		public void parseCLICriteria(string rawCriteria)
		{
			string FUNCTION_NAME =
				"Calranex.Unity.BulkAdministrationManager.OptionsLibrary.BamOptions.parseCLICriteria()";
			System.Diagnostics.Trace.WriteLineIf(generalTraceSwitch.TraceVerbose, "Entering: " + FUNCTION_NAME);

			// Transform original string to lower-case
			string rawLowerCriteria = rawCriteria.ToLower();

			// Split string on the semicolon and throw errors if not in the correct format
			string[] criteriaReport = rawLowerCriteria.Split(new char[] {';'});

			// The input has already been lower-cased, so the PDL name, COS name and file paths
			// below are stored in lower case, while error messages quote rawCriteria as given.
			// Splitting gives one token per semicolon-separated part; for example,
			// "ExtRange;1000;1999" becomes extrange, 1000 and 1999.
			if(criteriaReport.Length == 0)
			{
				throw new ArgumentException("/Criteria argument is not valid.  Criteria = " + rawCriteria);
			}

			// Determine the first token of the string (which should be a criteria type) and process accordingly
			switch(criteriaReport[0])
			{
				// All Subscribers
				case "all":
					// The type is assigned before the token count is checked, so a rejected string
					// still leaves typeOfCriteria changed; every case below follows the same
					// order. "all" takes no further token, so "all;x" is rejected.
					typeOfCriteria = criteriaType.All;
					if (criteriaReport.Length > 1)
					{
						throw new ArgumentException("/Criteria argument is not valid.  Criteria = " + rawCriteria);
					}
					break;

				// Extension Range
				case "extrange":
					typeOfCriteria = criteriaType.ExtRange;
					if (criteriaReport.Length != 3)
					{
						throw new ArgumentException("/Criteria argument is not valid.  Criteria = " + rawCriteria);
					}
					// Each bound must be 1 to 40 characters of digits only. The regex alone
					// accepts an empty string, so the length test is what rejects "extrange;;5",
					// while "extrange;10a;20" fails the regex.
					if (criteriaReport[1].Length < 1
						|| !Regex.IsMatch(criteriaReport[1], "^\\d*$")
						|| criteriaReport[1].Length > 40)
				    {
				        throw new ArgumentException("/Criteria argument is not valid.  Criteria = " + rawCriteria);
				    }
				    if (criteriaReport[2].Length < 1
				        || !Regex.IsMatch(criteriaReport[2], "^\\d*$")
				        || criteriaReport[2].Length > 40)
				    {
				        throw new ArgumentException("/Criteria argument is not valid.  Criteria = " + rawCriteria);
					}

					// Bounds are stored only after both pass, so a failed check leaves the
					// previous bounds in place.
					extRangeStart = criteriaReport[1];
					extRangeEnd = criteriaReport[2];

					break;

				// Public Distribution List
				case "pdl":
					// Needs exactly one non-empty name after the keyword; for example, "pdl;Sales
					// Team" stores "sales team".
					typeOfCriteria = criteriaType.PDL;
					if (criteriaReport.Length != 2)
					{
						throw new ArgumentException("/Criteria argument is not valid.  Criteria = " + rawCriteria);
					}
					if (criteriaReport[1].Length < 1)
					{
						throw new ArgumentException("/Criteria argument is not valid.  Criteria = " + rawCriteria);
					}

					pdlDisplayName = criteriaReport[1];
				    break;

				// CSV File
				case "csv":
					// Takes exactly one token after the keyword and stores the path as given, in
					// lower case, without checking that the file exists.
					typeOfCriteria = criteriaType.CSV;
					if (criteriaReport.Length != 2)
					{
						throw new ArgumentException("/Criteria argument is not valid.  Criteria = " + rawCriteria);
					}

					csvCriteriaFile = criteriaReport[1];
                    
					break;

				// Class of Service
				case "cos":
					// Stores the class of service name from the single following token.
					typeOfCriteria = criteriaType.COS;
					if (criteriaReport.Length != 2)
					{
						throw new ArgumentException("/Criteria argument is not valid.  Criteria = " + rawCriteria);
					}

					cos = criteriaReport[1];

					break;

				// SQL Query
				case "sqlquery":
					// Fills sqlQueryFile only; the query text itself is left for SqlQuery.
					typeOfCriteria = criteriaType.SQLQuery;
					if (criteriaReport.Length != 2)
					{
						throw new ArgumentException("/Criteria argument is not valid.  Criteria = " + rawCriteria);
					}

					sqlQueryFile = criteriaReport[1];

					break;

				// Any other first token is rejected, including the empty token produced by a
				// leading semicolon.
				default:
					throw new ArgumentException("/Criteria argument is not valid.  Criteria = " + rawCriteria);
			}

			System.Diagnostics.Trace.WriteLineIf(generalTraceSwitch.TraceVerbose, " Exiting: " + FUNCTION_NAME);
		}
		
		/// <summary>
		/// Retrieve the current action string
		/// </summary>
		/// <returns>current action string</returns>
		private string getActionType()
		{
			// Maps the action to its display word; values outside the four cases give an empty
			// string.
			string currentAction = "";

			switch(action)
			{
				case actionType.Create:
					currentAction = "Create";
					break;

				case actionType.Update:
					currentAction = "Update";
					break;

				case actionType.Delete:
					currentAction = "Delete";
					break;

				case actionType.Export:
					currentAction = "Export";
					break;
			}
			return currentAction;
		}

		/// <summary>
		/// Retrieve the current object string
		/// </summary>
		/// <returns>current object string</returns>
		private string getDBObjectType()
		{
			// Same mapping for the object kind; Subscribers gets a longer label, and unmatched
			// values give an empty string.
			string currentObject = "";

			switch(dbObject)
			{
				case objectType.Users:
					currentObject = "Users";
					break;

				case objectType.Subscribers:
					currentObject = "Subscribers (Users with Voice Mailboxes)";
					break;

				case objectType.SystemContacts:
					currentObject = "System Contacts";
					break;
			}
			return currentObject;
		}

		/// <summary>
		/// True if running from command-line.  False if from GUI.
		/// </summary>
		public bool CommandLine
		{
			get
			{
				return m_commandLine;
			}
			set
			{
				m_commandLine = value;
			}
		}

		/// <summary>
		/// Action type to perform: create, update, delete, export
		/// </summary>
		public actionType Action
		{
			get
			{
				return action;
			}
			set
			{
				this.action = value;
			}
		}

		/// <summary>
		/// Type of database object to work upon:  users, subscribers, or system contact
		/// </summary>
		public objectType DBObject
		{
			get
			{
				return dbObject;
			}
			set
			{
				this.dbObject = value;
			}
		}

		/// <summary>
		/// Full pathname to CSV input filename. Options: create|update|delete
		/// </summary>
		public string InputFile
		{
			get
			{
				return inputFile;
			}
			set
			{
				inputFile = value;
			}
		}

		/// <summary>
		/// Full pathname to CSV output filename.  Options: export
		/// but will overwrite any existing file
		/// </summary>
		public string OutputFile
		{
			get
			{
				return outputFile;
			}
			set
			{
				// An empty path is ignored and the previous value kept. Only an existing file is
				// checked; a path to a missing file is accepted as is.
				if(value.Length!=0)
				{
					if(System.IO.File.Exists(value))
					{
	                    System.IO.FileAttributes fileAttrib = System.IO.File.GetAttributes(value);
	                    // Masks the attribute flags with ReadOnly. For Archive plus ReadOnly the
	                    // masked value equals ReadOnly, so the setter throws and outputFile keeps
	                    // its earlier value.
	                    bool fileIsReadOnly = (((int)fileAttrib & (int)FileAttributes.ReadOnly) == (int)FileAttributes.ReadOnly);
	                    if (fileIsReadOnly)
	                    {
	                        throw new System.UnauthorizedAccessException("Access denied to output file: " + value + ".  File is marked read-only.");
	                    }else
	                    {
	                        this.outputFile = value;
	                    }
					}
					else
					{
						this.outputFile = value;
					}
				}
			}
		}

		/// <summary>
		/// Full pathname to failed CSV output filename:  create|update|delete
		/// but will overwrite any existing file.  It should be identical format as
		/// the input except with an additional Error column;
		/// </summary>
		public string FailedFile
		{
			get
			{
				return failedFile;
			}
			set
			{
				// Same rules as OutputFile: an empty value is ignored, an existing read-only file
				// throws UnauthorizedAccessException, and anything else is stored.
				if(value.Length!=0)
				{
					if(System.IO.File.Exists(value))
					{
						System.IO.FileAttributes fileAttrib = System.IO.File.GetAttributes(value);
						bool fileIsReadOnly = (((int)fileAttrib & (int)FileAttributes.ReadOnly) == (int)FileAttributes.ReadOnly);
						if (fileIsReadOnly)
						{
							throw new System.UnauthorizedAccessException("Access denied to failed file: " + value + ".  File is marked read-only.");
						}else
						{
							this.failedFile = value;
						}
					}
					else
					{
						this.failedFile = value;
					}
				}
			}
		}

		/// <summary>
		/// update system contacts option.  User must have told BAM to
		/// create system contacts when during subscriber update.
		/// This option merely supercedes that update choice
		/// </summary>
		public bool CreateSystemContacts
		{
			get
			{
				return createSystemContacts;
			}
			set
			{
				// Reported by ToString only when the action is Update.
				createSystemContacts = value;
			}
		}

		/// <summary>
		/// Option to delete subscriber even if subscriber has unheard messages
		/// </summary>
		public bool ForceDeletion
		{
			get
			{
				return forceDeletion;
			}
			set
			{
				// Reported by ToString only when the action is Delete.
				forceDeletion = value;
			}
		}

		/// <summary>
		/// Criteria chosen to select subscribers for bulk export feature
		/// </summary>
		public bool Criteria
		{
			get
			{
				return criteria;
			}
			set
			{
				// The caller must set this to true for ToString to show criteria; parseCLICriteria
				// leaves it unchanged.
				criteria = value;
			}
		}

		/// <summary>
		/// Type of criteria chosen select subscribers for bulk export feature
		/// </summary>
		public criteriaType TypeOfCriteria
		{
			get
			{
				return typeOfCriteria;
			}
			set
			{
				// Setting the type here skips the token checks of parseCLICriteria and leaves the
				// matching value fields unchanged.
				typeOfCriteria = value;
			}
		}

		/// <summary>
		/// Starting value for extension range that denotes subscribers to
		/// select for bulk export
		/// </summary>
		public string ExtRangeStart
		{
			get
			{
				return extRangeStart;
			}
			set
			{
				// Direct assignment skips the digit and length checks that parseCLICriteria
				// applies.
				extRangeStart = value;
			}
		}

		/// <summary>
		/// Ending value for extension range that denotes subscribers to
		/// select for bulk export
		/// </summary>
		public string ExtRangeEnd
		{
			get
			{
				return extRangeEnd;
			}
			set
			{
				extRangeEnd = value;
			}
		}

		/// <summary>
		/// Display name of Public Distribution List choice to denote
		/// which subscribers need to be selected for bulk export
		/// </summary>
		public string PdlDisplayName
		{
			get
			{
				return pdlDisplayName;
			}
			set
			{
				pdlDisplayName = value;
			}
		}
		
		/// <summary>
		/// CSV file choice to denote which subscribers need to be
		/// selected for bulk export
		/// </summary>
		public string CsvCriteriaFile
		{
			get
			{
				return csvCriteriaFile;
			}
			set
			{
				csvCriteriaFile = value;
			}
		}

		/// <summary>
		/// COS Display Name choice to denote which subscribers need to be
		/// selected for bulk export
		/// </summary>
		public string COS
		{
			get
			{
				return cos;
			}
			set
			{
				cos = value;
			}
		}
		
		/// <summary>
		/// SQL Query file choice to denote which subscribers need to be
		/// selected for bulk export
		/// </summary>
		public string SqlQueryFile
		{
			get
			{
				return sqlQueryFile;
			}
			set
			{
				sqlQueryFile = value;
			}
		}

		/// <summary>
		/// SQL Query used to select subscribers for bulk export
		/// </summary>
		public string SqlQuery
		{
			get
			{
				return sqlQuery;
			}
			set
			{
				// Independent of SqlQueryFile and not included in ToString.
				sqlQuery = value;
			}
		}

		/// <summary>
		/// Summary option
		/// </summary>
		public bool Summary
		{
			get
			{
				return summary;
			}
			set
			{
				// Not part of the ToString text.
				summary = value;
			}
		}

		/// <summary>
		/// TemplateAlias use if not specified by csv/db object
		/// </summary>
		public string TemplateAlias
		{
			get
			{
				return templateAlias;
			}
			set
			{
				// Not part of the ToString text; the value is stored without any check.
				templateAlias = value;
			}
		}
	}
}
