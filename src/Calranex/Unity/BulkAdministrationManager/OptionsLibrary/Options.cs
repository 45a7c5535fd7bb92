/*
 * Validates the tool's command line and copies the accepted values into the options object
 * returned by BamOptions.GetBamOptions(). CheckArguments lowercases the arguments in place, parses
 * them into a new CLIArguments held in the static field bamArgs, and then checks that exactly one
 * action flag and exactly one object flag are set. It applies per-action rules on which file and
 * option arguments are required or not allowed, and checks that the directory of each file
 * argument exists before copying the values across. Every rejection is an ArgumentException, a
 * help request included; false comes back only for an empty argument list, and true on success.
 */
using System;
using System.Diagnostics;
using System.IO;

using Calranex.Unity.BulkAdministrationManager.UtilityLibrary;
using Calranex.Unity.BulkAdministrationManager.CommandLine;

namespace Calranex.Unity.BulkAdministrationManager.OptionsLibrary
{
	/// <summary>
	/// This class contains code that runs the Options of the BAM Tool
	/// </summary>

	public class Options
	{

		#region Variables

		/// <summary>
		/// The generalTraceSwitch is used for general tracing
		/// </summary>
        public static TraceSwitch generalTraceSwitch = UnityLoggerSettings.applicationTraceSwitch;

		// local arguments object
        private static CLIArguments bamArgs;

		#endregion variables

		#region Methods
		
        /// <summary>
		/// This static method will check if tool should run without prompting user for any input.
		/// Refer more details in the Technical Specification document.
        /// </summary>
		/// <param name="args">The arguments on the command line</param>
		/// <returns>bool</returns>
		public static bool CheckArguments( string[] args )
		{
            // Used only to label the entry and exit trace lines of this method.
            string strMyName = "Calranex.Unity.BulkAdministrationManager.OptionsLibrary.Options.CheckArguments()";

			// Trace.WriteLineIf writes only when the switch is at Verbose level, so this and the
			// other trace calls here do not change behaviour.
			Trace.WriteLineIf( Options.generalTraceSwitch.TraceVerbose, "Entering: " + strMyName );

            // Fetched before any validation; Action and DBObject are assigned on it part way
            // through, so a call that throws at a later check can still leave those two properties
            // changed.
            BamOptions myBamOptions = BamOptions.GetBamOptions();

            // The only path that returns false rather than throwing; a null array would instead
            // throw here when Length is read.
            if (args.Length == 0) //No parameters specified!
            {
                return false;
            }

            // the arguments must be converted to lowercase before BamOptions handles them
            // since it does string comparisons and they are case senstive.
            bamArgs = new CLIArguments();

            //Convert all the argument to lowercase before parsing the arguments
            for ( int i = 0; i < args.Length; i++ )
            {
                // Writes back into the caller's array, so the caller sees lowercased values
                // afterwards; file paths are lowercased too, e.g. "/Input:C:\Data\In.csv" arrives
                // as "/input:c:\data\in.csv".
                args[i] = args[i].ToLower();
            }

            // allow this to throw an exception
            bool parsed = Calranex.Unity.BulkAdministrationManager.CommandLine.Parser.ParseArgumentsWithUsage(args, bamArgs);

            // When parsing fails, control goes to the else branch at the end, which always throws.
            if (parsed)
            {
                // stop right here if they want help
                if ( bamArgs.optionHelp )
                {
                    // if help was specified, throw an ArgumentException saying so.

                    throw new ArgumentException("Help argument specified.");
                }

                // The block of traces below only logs the parsed flags and strings; none of it
                // affects validation.
                Trace.WriteLineIf( Options.generalTraceSwitch.TraceVerbose, "Command line arguments..." );

                if ( bamArgs.actionCreate )
                    Trace.WriteLineIf( Options.generalTraceSwitch.TraceVerbose, "Action: Create" );
                if ( bamArgs.actionUpdate )
                    Trace.WriteLineIf( Options.generalTraceSwitch.TraceVerbose, "Action: Update" );
                if ( bamArgs.actionDelete )
                    Trace.WriteLineIf( Options.generalTraceSwitch.TraceVerbose, "Action: Delete" );
                if ( bamArgs.actionExport )
                    Trace.WriteLineIf( Options.generalTraceSwitch.TraceVerbose, "Action: Export" );

                // These Length calls dereference the string fields, so they rely on CLIArguments
                // giving fileInput, fileFailed, fileOutput and optionCriteria a non-null value
                // when the argument is absent; the same holds for optionTemplateAlias further
                // down.
                if ( bamArgs.fileInput.Length != 0 )
                    Trace.WriteLineIf( Options.generalTraceSwitch.TraceVerbose, "File Input: " + bamArgs.fileInput );
                if ( bamArgs.fileFailed.Length != 0 )
                    Trace.WriteLineIf( Options.generalTraceSwitch.TraceVerbose, "File Failed: " + bamArgs.fileFailed );
                if ( bamArgs.fileOutput.Length != 0 )
                    Trace.WriteLineIf( Options.generalTraceSwitch.TraceVerbose, "File Output: " + bamArgs.fileOutput );

                if ( bamArgs.objectUsers )
                    Trace.WriteLineIf( Options.generalTraceSwitch.TraceVerbose, "Object: Users" );
                if ( bamArgs.objectSubscribers )
                    Trace.WriteLineIf( Options.generalTraceSwitch.TraceVerbose, "Object: Subscribers" );
                if ( bamArgs.objectSystemContacts )
                    Trace.WriteLineIf( Options.generalTraceSwitch.TraceVerbose, "Object: System Contacts" );

                if ( bamArgs.optionCreateSystemContacts )
                    Trace.WriteLineIf( Options.generalTraceSwitch.TraceVerbose, "Option: Create System Contacts" );
                if ( bamArgs.optionForceDeletion )
                    Trace.WriteLineIf( Options.generalTraceSwitch.TraceVerbose, "Option: Force Deletion" );

                if ( bamArgs.optionCriteria.Length != 0 )
                    Trace.WriteLineIf( Options.generalTraceSwitch.TraceVerbose, "Option: Criteria: " + bamArgs.optionCriteria );

                // Rejects the case where no action flag is set at all.
                if ( bamArgs.actionCreate == false &&
                     bamArgs.actionDelete == false &&
                     bamArgs.actionExport == false &&
                     bamArgs.actionUpdate == false )
                {
                    throw new ArgumentException( "You must specify one Action (/Create, /Update, /Delete, or /Export) argument." );
                }
                // True when two or more action flags are set; e.g. "/create /update" makes the
                // first clause true because actionCreate is set together with actionUpdate.
                if (
                     ( bamArgs.actionCreate     &&  (bamArgs.actionDelete ||  bamArgs.actionExport || bamArgs.actionUpdate) )||
                     ( bamArgs.actionDelete     &&  (bamArgs.actionCreate ||  bamArgs.actionExport || bamArgs.actionUpdate) )||
                     ( bamArgs.actionExport     &&  (bamArgs.actionCreate ||  bamArgs.actionDelete || bamArgs.actionUpdate) )||
                     ( bamArgs.actionUpdate     &&  (bamArgs.actionCreate ||  bamArgs.actionDelete || bamArgs.actionExport) )

                    )
                {
                    throw new ArgumentException("You can only specify one Action (/Create, /Update, /Delete, or /Export) argument.");
                }

                // now set the correct action
                if (bamArgs.actionCreate)
                {
                    // After the two checks above exactly one action flag is true, so exactly one
                    // branch of this chain assigns Action.
                    myBamOptions.Action = actionType.Create;
                }
                else if (bamArgs.actionDelete)
                {
                    myBamOptions.Action = actionType.Delete;
                }
                else if (bamArgs.actionExport)
                {
                    myBamOptions.Action = actionType.Export;
                }
                else if (bamArgs.actionUpdate)
                {
                    myBamOptions.Action = actionType.Update;
                }
                else
                {
                    throw new ArgumentException("You must specify one Action (/Create, /Update, /Delete, or /Export) argument.");
                }

                // Rejects the case where no object flag is set.
                if (bamArgs.objectUsers == false &&
                     bamArgs.objectSubscribers == false &&
                     bamArgs.objectSystemContacts == false)
                {
                    throw new ArgumentException("You must specify one object (/Users, /Subscribers, or /SystemContacts) argument.");
                }
                // True when two or more object flags are set, e.g. "/users /subscribers" matches
                // the first clause.
                if (
                     ( bamArgs.objectUsers       &&  (bamArgs.objectSubscribers || bamArgs.objectSystemContacts) )||
                     ( bamArgs.objectSubscribers &&  (bamArgs.objectUsers || bamArgs.objectSystemContacts) )||
                     ( bamArgs.objectSystemContacts &&  (bamArgs.objectUsers || bamArgs.objectSubscribers) )
                    )
                {
                    throw new ArgumentException("You can only specify one object (/Users, /Subscribers, or /SystemContacts) argument.");
                }

                // As with the action, exactly one object flag is true here, so one branch assigns
                // DBObject.
                if (bamArgs.objectUsers)
                {
                    myBamOptions.DBObject = objectType.Users;
                }
                else if (bamArgs.objectSubscribers)
                {
                    myBamOptions.DBObject = objectType.Subscribers;
                }
                else if (bamArgs.objectSystemContacts)
                {
                    myBamOptions.DBObject = objectType.SystemContacts;
                }
                else
                {
                    throw new ArgumentException("You must specify one object (/Users, /Subscribers, or /SystemContacts) argument.");
                }

                // we've got action and object. Now we can do some context sensistive validation.
                // the arguments used depend on the action
                string errorMessage = "";
                // A missing required argument throws at once with a single message, while
                // arguments that do not apply are appended to errorMessage, each ending in "\r\n",
                // so one exception lists all of them; e.g. "/export /users /output:x /input:a
                // /failed:b" throws with two lines, one for /Input and one for /Failed.
                switch (myBamOptions.Action)
                {
                    case actionType.Create:
                        if (bamArgs.fileInput == "")
                        {
                            throw new ArgumentException("Required /Input argument not specified.");
                        }
                        if (bamArgs.fileFailed == "")
                        {
                            throw new ArgumentException("Required /Failed argument not specified.");
                        }
                        // Compares the path text ignoring case, so two different spellings of the
                        // same file, such as a relative and an absolute path, are not detected as
                        // equal.
                        if (bamArgs.fileInput.ToLower() == bamArgs.fileFailed.ToLower())
                        {
                            throw new ArgumentException("/Input and /Failed file cannot be the same.");
                        }
                        if (bamArgs.fileOutput.Length > 0)
                        {
                            errorMessage += "/Output argument is not applicable for this operation.\r\n";
                        }
                        if (bamArgs.optionCriteria.Length > 0)
                        {
                            errorMessage += "/Criteria argument is not applicable for this operation.\r\n";
                        }
                        if (bamArgs.optionForceDeletion)
                        {
                            errorMessage += "/ForceDeletion argument is not applicable for this operation.\r\n";
                        }
                        if (bamArgs.optionCreateSystemContacts)
                        {
                            errorMessage += "/CreateSystemContacts argument is not applicable for this operation.\r\n";
                        }
                        // For Create, /TemplateAlias is rejected only when the object is system
                        // contacts; it is accepted with /Users or /Subscribers.
                        if (bamArgs.optionTemplateAlias.Length > 0 && bamArgs.objectSystemContacts)
                        {
                            errorMessage += "/TemplateAlias is not applicable for system contacts.\r\n";
                        }

                        if (errorMessage.Length > 0)
                        {
                            throw new ArgumentException(errorMessage);
                        }
                        break;
                    // Update has the same required files as Create, but /TemplateAlias is rejected
                    // for every object.
                    case actionType.Update:
                        if (bamArgs.fileInput == "")
                        {
                            throw new ArgumentException("Required /Input argument not specified.");
                        }
                        if (bamArgs.fileFailed == "")
                        {
                            throw new ArgumentException("Required /Failed argument not specified.");
                        }
                        if (bamArgs.fileInput.ToLower() == bamArgs.fileFailed.ToLower())
                        {
                            throw new ArgumentException("/Input and /Failed file cannot be the same.");
                        }
                        if (bamArgs.fileOutput.Length > 0)
                        {
                            errorMessage += "/Output argument is not applicable for this operation.\r\n";
                        }
                        if (bamArgs.optionCriteria.Length > 0)
                        {
                            errorMessage += "/Criteria argument is not applicable for this operation.\r\n";
                        }
                        if (bamArgs.optionForceDeletion)
                        {
                            errorMessage += "/ForceDeletion argument is not applicable for this operation.\r\n";
                        }
                        // Update accepts /CreateSystemContacts only together with /Subscribers;
                        // with /Users or /SystemContacts it is reported as not applicable.
                        if (!(bamArgs.objectSubscribers) && bamArgs.optionCreateSystemContacts)
                        {
                            errorMessage += "/CreateSystemContacts argument is not applicable for this operation.\r\n";
                        }
                        if (bamArgs.optionTemplateAlias.Length > 0)
                        {
                            errorMessage += "/TemplateAlias is not applicable for this operation.\r\n";
                        }

                        if (errorMessage.Length > 0)
                        {
                            throw new ArgumentException(errorMessage);
                        }
                        break;
                    // Delete is the only action that accepts /ForceDeletion.
                    case actionType.Delete:
                        if (bamArgs.fileInput == "")
                        {
                            throw new ArgumentException("Required /Input argument not specified.");
                        }
                        if (bamArgs.fileFailed == "")
                        {
                            throw new ArgumentException("Required /Failed argument not specified.");
                        }
                        if (bamArgs.fileInput.ToLower() == bamArgs.fileFailed.ToLower())
                        {
                            throw new ArgumentException("/Input and /Failed file cannot be the same.");
                        }
                        if (bamArgs.fileOutput.Length > 0)
                        {
                            errorMessage += "/Output argument is not applicable for this operation.\r\n";
                        }
                        if (bamArgs.optionCriteria.Length > 0)
                        {
                            errorMessage += "/Criteria argument is not applicable for this operation.\r\n";
                        }
                        if (bamArgs.optionCreateSystemContacts)
                        {
                            errorMessage += "/CreateSystemContacts argument is not applicable for this operation.\r\n";
                        }
                        if (bamArgs.optionTemplateAlias.Length > 0)
                        {
                            errorMessage += "/TemplateAlias is not applicable for this operation.\r\n";
                        }

                        if (errorMessage.Length > 0)
                        {
                            throw new ArgumentException(errorMessage);
                        }
                        break;
                    // Export needs only /Output and is the only action that accepts /Criteria;
                    // /Summary is not checked by any of these cases.
                    case actionType.Export:
                        if (bamArgs.fileOutput == "")
                        {
                            throw new ArgumentException("Required /Output argument not specified.");
                        }
                        if (bamArgs.fileInput.Length > 0)
                        {
                            errorMessage += "/Input argument is not applicable for this operation.\r\n";
                        }
                        if (bamArgs.fileFailed.Length > 0)
                        {
                            errorMessage += "/Failed argument is not applicable for this operation.\r\n";
                        }
                        if (bamArgs.optionForceDeletion)
                        {
                            errorMessage += "/ForceDeletion argument is not applicable for this operation.\r\n";
                        }
                        if (bamArgs.optionCreateSystemContacts)
                        {
                            errorMessage += "/CreateSystemContacts argument is not applicable for this operation.\r\n";
                        }
                        if (bamArgs.optionTemplateAlias.Length > 0)
                        {
                            errorMessage += "/TemplateAlias is not applicable for this operation.\r\n";
                        }

                        if (errorMessage.Length > 0)
                        {
                            throw new ArgumentException(errorMessage);
                        }
                        break;
                    // Not reached, because Action was set above to one of the four handled values.
                    default:
                        break;
                }

                // here we'll check for a valid path for each file parameter given
                string filename = "";
                // Checks only that the parent directory of each file argument exists; the files
                // themselves are not required to exist.
                try
                {
                    switch (myBamOptions.Action)
                    {
                        case actionType.Create:
                            // filename is set before each check so that both the "does not exist"
                            // message and the NotSupportedException handler below name the
                            // argument being checked.
                            filename = "/Input:" + bamArgs.fileInput;
                            FileInfo file = new FileInfo( bamArgs.fileInput );
                            // FileInfo.DirectoryName is the parent directory of the resolved full
                            // path, so a bare name such as "in.csv" is checked against the current
                            // working directory.
                            DirectoryInfo directory = new DirectoryInfo( file.DirectoryName );
                            if ( !directory.Exists )
                            {
                                throw new ArgumentException( "Directory does not exist for parameter '" + filename + "'" );
                            }

                            // The /Failed path gets the same parent-directory check as /Input.
                            filename = "/Failed:" + bamArgs.fileFailed;
                            file = new FileInfo( bamArgs.fileFailed );
                            directory = new DirectoryInfo( file.DirectoryName );
                            if ( !directory.Exists )
                            {
                                throw new ArgumentException( "Directory does not exist for parameter '" + filename + "'" );
                            }
                            break;
                        case actionType.Update:
                            // Same two checks as for Create, with /Input checked first and then
                            // /Failed.
                            filename = "/Input:" + bamArgs.fileInput;
                            file = new FileInfo( bamArgs.fileInput );
                            directory = new DirectoryInfo( file.DirectoryName );
                            if ( !directory.Exists )
                            {
                                throw new ArgumentException( "Directory does not exist for parameter '" + filename + "'" );
                            }

                            filename = "/Failed:" + bamArgs.fileFailed;
                            file = new FileInfo( bamArgs.fileFailed );
                            directory = new DirectoryInfo( file.DirectoryName );
                            if ( !directory.Exists )
                            {
                                throw new ArgumentException( "Directory does not exist for parameter '" + filename + "'" );
                            }
                            break;
                        case actionType.Delete:
                            // Same two checks as for Create and Update.
                            filename = "/Input:" + bamArgs.fileInput;
                            file = new FileInfo( bamArgs.fileInput );
                            directory = new DirectoryInfo( file.DirectoryName );
                            if ( !directory.Exists )
                            {
                                throw new ArgumentException( "Directory does not exist for parameter '" + filename + "'" );
                            }

                            filename = "/Failed:" + bamArgs.fileFailed;
                            file = new FileInfo( bamArgs.fileFailed );
                            directory = new DirectoryInfo( file.DirectoryName );
                            if ( !directory.Exists )
                            {
                                throw new ArgumentException( "Directory does not exist for parameter '" + filename + "'" );
                            }
                            break;
                        case actionType.Export:
                            // Export has only the /Output file to check.
                            filename = "/Output:" + bamArgs.fileOutput;
                            file = new FileInfo( bamArgs.fileOutput );
                            directory = new DirectoryInfo( file.DirectoryName );
                            if ( !directory.Exists )
                            {
                                throw new ArgumentException( "Directory does not exist for parameter '" + filename + "'" );
                            }
                            break;
                        default:
                            break;

                    }
                }
                catch (NotSupportedException nse)
                {
                    // FileInfo throws NotSupportedException for a path with a colon that does not
                    // follow a drive letter; line breaks in the message are replaced with "|" to
                    // keep one trace line, and the error is rethrown as an ArgumentException
                    // naming the argument held in filename. Other exceptions from these
                    // constructors pass through unchanged.
                    Trace.WriteLineIf(Options.generalTraceSwitch.TraceVerbose, "Exception: " + nse.Message.Replace("\r\n", "|"));

                    // IO.Path.GetFullPath throws NotSupportedException
                    throw new ArgumentException(filename + " is invalid or the directory does not exist.");
                }

                // well, all looking good. Set all variables
                myBamOptions.InputFile = bamArgs.fileInput;
                // All three file fields are copied whatever the action; the ones that do not apply
                // are empty here because the per-action checks rejected any non-empty value for
                // them.
                myBamOptions.OutputFile = bamArgs.fileOutput;
                myBamOptions.FailedFile = bamArgs.fileFailed;

                myBamOptions.CreateSystemContacts = bamArgs.optionCreateSystemContacts;
                myBamOptions.ForceDeletion = bamArgs.optionForceDeletion;
                // /Summary and /TemplateAlias are copied as parsed; only TemplateAlias was
                // restricted above.
                myBamOptions.Summary = bamArgs.optionSummary;
                myBamOptions.TemplateAlias = bamArgs.optionTemplateAlias;

                // The per-action checks reject /Criteria for Create, Update and Delete, so this
                // branch runs only for Export.
                if (bamArgs.optionCriteria.Length != 0)
                {
                    myBamOptions.Criteria = true;
                    myBamOptions.parseCLICriteria(bamArgs.optionCriteria);
                }
                else
                {
                    myBamOptions.Criteria = false;
                }

            } // end of if(parse)
            else // Parsing of the Tool parameters had an error.
            {
                // A failed parse that still produced usage help text is reported with the same
                // message as an explicit /help, so the caller can treat both the same way.
                if ( Calranex.Unity.BulkAdministrationManager.CommandLine.Parser.UsageHelp.Length != 0 )
                {
                    // if help was specified, throw an ArgumentException saying so.
                    throw new ArgumentException("Help argument specified.");
                }

                // Any other parse failure yields this generic message; the parser's own details
                // are not included.
                throw new ArgumentException( "Invalid argument(s)." );
            }

			// Reached only after every check has passed and every value has been copied into the
			// options object.
			Trace.WriteLineIf( Options.generalTraceSwitch.TraceVerbose, " Exiting: " + strMyName );

			// Success is always true; every failure after the empty-argument check is reported by
			// an exception instead.
			return true;

		}


        #endregion methods
		
	}
}
