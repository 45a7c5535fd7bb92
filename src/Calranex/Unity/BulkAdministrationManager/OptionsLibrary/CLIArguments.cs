using System;
using Calranex.Unity.BulkAdministrationManager.CommandLine;

namespace Calranex.Unity.BulkAdministrationManager.OptionsLibrary
{
	/// <summary>
	/// Class represents the command line options for the product
	/// </summary>
	public class CLIArguments
	{
		/// <summary>
		/// The four action switches; the help text of each names the object, files and optional
		/// switches that action expects, e.g. export needs an object and output and may take
		/// /criteria.
		/// </summary>
		[Argument(ArgumentType.AtMostOnce, HelpText="Action: Create Objects (Requires: object, input, failed)", ShortName = "", LongName="create", SyntaxHelpOverride = "")]
		public bool actionCreate;
		[Argument(ArgumentType.AtMostOnce, HelpText="Action: Update Objects (Requires: object, input, failed  Optional:/createsystemcontacts)", ShortName = "", LongName="update", SyntaxHelpOverride = "")]
		public bool actionUpdate;
		[Argument(ArgumentType.AtMostOnce, HelpText="Action: Delete Objects (Requires: object, input, failed  Optional:/forcedeletion)", ShortName = "", LongName="delete", SyntaxHelpOverride = "")]
		public bool actionDelete;
		[Argument(ArgumentType.AtMostOnce, HelpText="Action: Export Objects (Requires: object, output         Optional:/criteria)", ShortName = "", LongName="export", SyntaxHelpOverride = "")]
		public bool actionExport;

		/// <summary>
		/// Object kind switches, one for each object label that BamOptions can report.
		/// </summary>
		[Argument(ArgumentType.AtMostOnce, HelpText="Object: Users", ShortName = "", LongName="users", SyntaxHelpOverride = "")]
		public bool objectUsers;
		[Argument(ArgumentType.AtMostOnce, HelpText="Object: Subscribers", ShortName = "", LongName="subscribers", SyntaxHelpOverride = "")]
		public bool objectSubscribers;
		[Argument(ArgumentType.AtMostOnce, HelpText="Object: System Contacts", ShortName = "", LongName="systemcontacts", SyntaxHelpOverride = "")]
		public bool objectSystemContacts;
		
		/// <summary>
		/// Option flags; the help texts tie forcedeletion to delete and createsystemcontacts to
		/// update.
		/// </summary>
		[Argument(ArgumentType.AtMostOnce, HelpText="Option: Delete a subscriber even if that subscriber has messages.", ShortName="", LongName="forcedeletion", SyntaxHelpOverride = "")]
		public bool optionForceDeletion;
		[Argument(ArgumentType.AtMostOnce, HelpText="Option: Create system contacts for non-existant subscribers.", ShortName="", LongName="createsystemcontacts", SyntaxHelpOverride = "")]
		public bool optionCreateSystemContacts;
		/// <summary>
		/// Help is the only switch here with a short name, "?".
		/// </summary>
		[Argument(ArgumentType.AtMostOnce, HelpText="Option: Display Help Text",ShortName="?", LongName="help", SyntaxHelpOverride = "")]
		public bool optionHelp;
		[Argument(ArgumentType.AtMostOnce, HelpText="Summary", ShortName="", LongName="summary", SyntaxHelpOverride = "")]
		public bool optionSummary;
		
		/// <summary>
		/// File paths default to an empty string rather than null; an empty string is what the
		/// BamOptions OutputFile and FailedFile setters ignore.
		/// </summary>
		[Argument(ArgumentType.AtMostOnce, HelpText = "File:   Full Path to Input CSV File", LongName = "input", ShortName = "", SyntaxHelpOverride = ":<file>")]
		public string fileInput = "";
		[Argument(ArgumentType.AtMostOnce, HelpText = "File:   Full Path to Failed objects output File", LongName = "failed", ShortName = "", SyntaxHelpOverride = ":<file>")]
		public string fileFailed = "";
		[Argument(ArgumentType.AtMostOnce, HelpText = "File:   Full Path to export CSV File", LongName = "output", ShortName = "", SyntaxHelpOverride = ":<file>")]
		public string fileOutput= "";

		/// <summary>
		/// Criteria text in the semicolon form that BamOptions.parseCLICriteria reads, such as
		/// extrange;100;199; empty when the switch is absent.
		/// </summary>
		[Argument(ArgumentType.AtMostOnce, HelpText="Option: Criterion for selection of objects for export", ShortName = "", LongName="criteria", SyntaxHelpOverride = ":<see docs>")]
		public string optionCriteria = "";
		/// <summary>
		/// Template alias to use when the input file names none; empty when the switch is absent.
		/// </summary>
		[Argument(ArgumentType.AtMostOnce, HelpText="Option: TemplateAlias to use if not specified in the input file", ShortName = "", LongName="templatealias", SyntaxHelpOverride = ":<see docs>")]
		public string optionTemplateAlias = "";

	}
}
