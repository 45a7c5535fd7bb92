/*
 * Models the parsed configuration as a two-level tree. BamSettings holds a list of ObjectSettings,
 * each built from an element with a name attribute and a "columns" child whose "column" elements
 * become ColumnRequirements. Callers find an entity with GetObjectSetting and check header names
 * with Exists.
 */
using System;
using System.Collections;
using System.Xml;
using System.Diagnostics;

using Calranex.Unity.BulkAdministrationManager.UtilityLibrary;

namespace Calranex.Unity.BulkAdministrationManager.Process
{
	/// <summary>
	/// Summary description for ProcessSettings.
	/// </summary>
	public class ObjectSettings
	{
		private string			 objectName;		
		private ArrayList	columns = new ArrayList();
		
		public ObjectSettings( XmlNode node )
		{
			objectName =  XmlHelper.GetAttributeValue( node, "name" );
			// SelectSingleNode returns null when there is no "columns" child, and the foreach
			// below then throws a NullReferenceException.
			XmlNode columnsNode = node.SelectSingleNode("columns");

			foreach( XmlNode nd in columnsNode.ChildNodes)
			{
				if( nd.Name == "column" )
				{
					ColumnRequirements reqment = new ColumnRequirements( nd );
					columns.Add( reqment );
				}
			}
		}

		public bool Exists( string columnToCheck )
		{
			bool exists = false;
			// Matching ignores case on both sides, so "UserID" matches a header "userid".
			columnToCheck = columnToCheck.ToLower();

			foreach( ColumnRequirements column in Columns )
			{
				if( column.CsvHeader.ToLower() == columnToCheck )
				{ 
					exists = true;
					break;
				}
			}
			return exists;
		}

		public string EntityName
		{
			get {return objectName;}
		}

		public ArrayList Columns
		{
			get {return columns;}
		}
	}

	public class BamSettings
	{
		private ArrayList objectSettings = new ArrayList();
		
		public BamSettings()
		{

		}

		public void AddEntity( ObjectSettings settings )
		{
			objectSettings.Add( settings );
		}

		public ArrayList ObjectSettings
		{
			get { return objectSettings; }
		}

		public ObjectSettings GetObjectSetting( string entity )
		{
			foreach( ObjectSettings objectSetting in ObjectSettings )
			{
				// Unlike Exists, this comparison is case-sensitive. The first entity with a
				// matching name is returned, so later duplicates are never reached, and null is
				// returned when nothing matches.
				if( objectSetting.EntityName == entity)
					return objectSetting;
			}
			return null;
		}
	}
}
