using System;

namespace Calranex.Unity.BulkAdministrationManager.CommandLine
{
	/// <summary>
	/// Marks a public field of an arguments class as a command line switch: /name for a bool,
	/// /name:value for a string. The switch is LongName (or the field name), ShortName an
	/// optional second name.
	/// </summary>
	[AttributeUsage(AttributeTargets.Field)]
	public class ArgumentAttribute : Attribute
	{
		private ArgumentType type;
		private string helpText = "";
		private string shortName = "";
		private string longName = "";
		private string syntaxHelpOverride = "";

		public ArgumentAttribute(ArgumentType type)
		{
			this.type = type;
		}

		public ArgumentType Type
		{
			get { return type; }
		}

		public string HelpText
		{
			get { return helpText; }
			set { helpText = value; }
		}

		public string ShortName
		{
			get { return shortName; }
			set { shortName = value; }
		}

		public string LongName
		{
			get { return longName; }
			set { longName = value; }
		}

		public string SyntaxHelpOverride
		{
			get { return syntaxHelpOverride; }
			set { syntaxHelpOverride = value; }
		}
	}
}
