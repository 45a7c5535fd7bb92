/*
 * Fills the public fields of an arguments object from command line strings by reflection, driven
 * by each field's ArgumentAttribute. ParseArguments matches each argument to a field through
 * FindField and sets it, then reports every Required field that was never seen. It reports each
 * error and keeps going, so one call can report several. ParseArgumentsWithUsage sends errors to
 * the console and, after a failure, leaves ArgumentsUsage text in the static UsageHelp.
 */
using System;
using System.Collections;
using System.Reflection;
using System.Text;

namespace Calranex.Unity.BulkAdministrationManager.CommandLine
{
	/// <summary>
	/// Fills the [Argument] fields of an arguments object from the command line.
	/// </summary>
	public sealed class Parser
	{
		private static string usageHelp = "";

		private Parser()
		{}

		/// <summary>
		/// The usage text of the last failed parse; empty after a successful one.
		/// </summary>
		public static string UsageHelp
		{
			get { return usageHelp; }
		}

		/// <summary>
		/// Parses args into destination. On an error, reports it, keeps the usage text in
		/// UsageHelp and returns false.
		/// </summary>
		public static bool ParseArgumentsWithUsage(string[] args, object destination)
		{
			// Cleared first so that a successful parse leaves UsageHelp empty even after an
			// earlier failure.
			usageHelp = "";
			if (ParseArguments(args, destination, new ErrorReporter(Console.WriteLine)))
			{
				return true;
			}
			usageHelp = ArgumentsUsage(destination.GetType());
			return false;
		}

		/// <summary>
		/// Parses args into destination, reporting each error; returns false on any error.
		/// </summary>
		public static bool ParseArguments(string[] args, object destination, ErrorReporter reporter)
		{
			bool hadError = false;
			Hashtable seen = new Hashtable();
			foreach (string arg in args)
			{
				FieldInfo field = null;
				string value = null;
				if (arg.Length > 1 && (arg[0] == '/' || arg[0] == '-'))
				{
					string name = arg.Substring(1);
					// Only the first colon splits, so '/path:c:\x' gives name 'path' and value
					// 'c:\x'; with no colon the value stays null.
					int colon = name.IndexOf(':');
					if (colon >= 0)
					{
						value = name.Substring(colon + 1);
						name = name.Substring(0, colon);
					}
					field = FindField(destination.GetType(), name, false);
				}
				else
				{
					value = arg;
					// An argument without a switch prefix goes to the first field marked with
					// DefaultArgumentAttribute; if there is no such field, it is reported as
					// unrecognized.
					field = FindField(destination.GetType(), null, true);
				}

				if (field == null)
				{
					reporter("Unrecognized command line argument '" + arg + "'");
					hadError = true;
					continue;
				}

				ArgumentAttribute attribute = GetAttribute(field);
				// A repeat is an error unless the attribute's type has the Multiple flag; an
				// allowed repeat replaces the earlier value, because each SetValue overwrites it.
				if (seen.Contains(field) && (attribute.Type & ArgumentType.Multiple) == 0)
				{
					reporter("Duplicate '" + arg + "' argument");
					hadError = true;
					continue;
				}
				// Recorded before the value checks, so a switch with a bad value still counts as
				// present for the required check.
				seen[field] = true;

				if (field.FieldType == typeof(bool))
				{
					// A bool switch accepts '/flag' and '/flag:' but rejects '/flag:x'; a present
					// bool switch always sets true.
					if (value != null && value.Length > 0)
					{
						reporter("The '" + arg + "' argument does not take a value");
						hadError = true;
						continue;
					}
					field.SetValue(destination, true);
				}
				else
				{
					if (value == null || value.Length == 0)
					{
						reporter("Missing value for the '" + arg + "' argument");
						hadError = true;
						continue;
					}
					field.SetValue(destination, value);
				}
			}

			foreach (FieldInfo field in destination.GetType().GetFields())
			{
				ArgumentAttribute attribute = GetAttribute(field);
				if (attribute != null && (attribute.Type & ArgumentType.Required) != 0 && !seen.Contains(field))
				{
					reporter("Missing required argument '/" + SwitchName(field) + "'");
					hadError = true;
				}
			}
			return !hadError;
		}

		/// <summary>
		/// One line per switch: its syntax and its help text.
		/// </summary>
		public static string ArgumentsUsage(Type argumentType)
		{
			StringBuilder usage = new StringBuilder();
			foreach (FieldInfo field in argumentType.GetFields())
			{
				ArgumentAttribute attribute = GetAttribute(field);
				if (attribute == null)
				{
					continue;
				}
				string syntax = "/" + SwitchName(field);
				if (attribute.SyntaxHelpOverride.Length > 0)
				{
					syntax += attribute.SyntaxHelpOverride;
				}
				else if (field.FieldType != typeof(bool))
				{
					// Non-bool fields show their type name in lower case, e.g. an Int32 field
					// 'count' gives '/count:<int32>'.
					syntax += ":<" + field.FieldType.Name.ToLower() + ">";
				}
				if (attribute.ShortName.Length > 0)
				{
					syntax += " (/" + attribute.ShortName + ")";
				}
				// The syntax is left-aligned in 32 characters before the help text; longer syntax
				// pushes the text right and is not cut.
				usage.AppendFormat("{0,-32} {1}{2}", syntax, attribute.HelpText, Environment.NewLine);
			}
			return usage.ToString();
		}

		private static ArgumentAttribute GetAttribute(FieldInfo field)
		{
			object[] attributes = field.GetCustomAttributes(typeof(ArgumentAttribute), false);
			return attributes.Length == 1 ? (ArgumentAttribute)attributes[0] : null;
		}

		private static string SwitchName(FieldInfo field)
		{
			ArgumentAttribute attribute = GetAttribute(field);
			return attribute.LongName.Length > 0 ? attribute.LongName : field.Name;
		}

		private static FieldInfo FindField(Type argumentType, string name, bool defaultArgument)
		{
			foreach (FieldInfo field in argumentType.GetFields())
			{
				ArgumentAttribute attribute = GetAttribute(field);
				if (attribute == null)
				{
					continue;
				}
				// Positional lookup takes the first DefaultArgumentAttribute field. Named lookup
				// skips those fields and compares the switch name or ShortName ignoring case, so
				// '/OUT' matches 'out'.
				if (defaultArgument)
				{
					if (attribute is DefaultArgumentAttribute)
					{
						return field;
					}
				}
				else if (!(attribute is DefaultArgumentAttribute) &&
					(String.Compare(SwitchName(field), name, true) == 0 ||
					(attribute.ShortName.Length > 0 && String.Compare(attribute.ShortName, name, true) == 0)))
				{
					return field;
				}
			}
			return null;
		}
	}
}
