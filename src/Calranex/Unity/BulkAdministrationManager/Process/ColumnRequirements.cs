/*
 * Holds one column's rules, read from a configuration element: a CSV header name plus a one-letter
 * code for each of create, update and delete. Action picks the code that matches an action type
 * and returns it in lowercase.
 */
using System;
using System.Xml;
using Calranex.Unity.BulkAdministrationManager.OptionsLibrary;
using Calranex.Unity.BulkAdministrationManager.UtilityLibrary;

namespace Calranex.Unity.BulkAdministrationManager.Process
{
	/// <summary>
	/// Summary description for ColumnRequirements.
	/// </summary>
	public class ColumnRequirements
	{
		public string CsvHeader;
		public char Create;
		public char Update;
		public char Delete;	

		public ColumnRequirements( XmlNode node )
		{
			CsvHeader = XmlHelper.GetAttributeValue(node, "csvheader");
			// Only the first character of each attribute is kept, uppercased, so "yes" is stored
			// as 'Y'; an empty value throws when indexed.
			Create = XmlHelper.GetAttributeValue(node, "create").ToUpper()[0];
			Update = XmlHelper.GetAttributeValue(node, "update").ToUpper()[0];
			Delete = XmlHelper.GetAttributeValue(node, "delete").ToUpper()[0];
		}

		public ColumnRequirements()
		{
			CsvHeader = "";
			// new char() is '\0', so Action returns a one-character string holding '\0' for a
			// default instance.
			Create = new char();
			Update = new char();
			Delete = new char();
		}
		public string Action( actionType action )
		{
			string requirement = "";
			
			switch( action )
			{
				case actionType.Create:
					requirement = Create.ToString();
					break;
				case actionType.Update:
					requirement = Update.ToString();
					break;
				case actionType.Delete:
					requirement = Delete.ToString();
					break;
			}
			
			// Codes are stored uppercase but returned lowercase; stored 'Y' comes back as "y". An
			// action matching no case gives "".
			return requirement.ToLower();
		}
	}
}
