/*
 * Builds the settings object for a configuration section. Each child element named "object"
 * becomes an ObjectSettings added to a BamSettings, in document order. Any failure while parsing
 * is rethrown as a ConfigurationException tied to the section, and entry and exit are traced when
 * verbose tracing is on.
 */
using System;
using System.Configuration;
using System.Xml;
using System.Diagnostics;
using Calranex.Unity.BulkAdministrationManager.UtilityLibrary;

namespace Calranex.Unity.BulkAdministrationManager.Process
{
	/// <summary>
	/// Summary description for InputFileSectionHandler.
	/// </summary>
	public class InputFileSectionHandler : IConfigurationSectionHandler
	{
		private static TraceSwitch generalTraceSwitch = UnityLoggerSettings.applicationTraceSwitch;
		
		public object Create(object parent, object configContext, XmlNode section)
		{
			string mName = "Calranex.Unity.BulkAdministrationManager.Process.InputFileSectionHandler.Create()"; 
			Trace.WriteLineIf( generalTraceSwitch.TraceVerbose, "Entering: " + mName );
			
			try 
			{
				BamSettings settings = new BamSettings();
				
				// A missing section still yields an empty settings object instead of null.
				if (section == null)	return settings;
				
				foreach( XmlNode nd in section.ChildNodes)
				{
					// Other child elements, comments and text nodes are skipped without error.
					if( nd.Name == "object" )
					{
						ObjectSettings objSettings = new ObjectSettings( nd );
						settings.AddEntity( objSettings );
					}
				}

				return settings;
			} 
			catch (Exception e)
			{
				throw new ConfigurationException("Exception while loading Bam settings", e, section);
			}
			finally 
			{
				Trace.WriteLineIf( generalTraceSwitch.TraceVerbose, " Exiting: " + mName );
			} //end finnaly		
		} //end Create
	}
}
