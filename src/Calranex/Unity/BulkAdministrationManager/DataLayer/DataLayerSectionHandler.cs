/*
 * Builds a DataLayerSettings object from an XML configuration section by turning each "entity"
 * child element into an EntitySettings entry, in document order. Any exception raised while
 * parsing is rethrown as a ConfigurationException that carries the offending section.
 */
using System;
using System.Configuration;
using System.Diagnostics;
using System.Xml;
using Calranex.Unity.BulkAdministrationManager.UtilityLibrary;

namespace Calranex.Unity.BulkAdministrationManager.DataLayer
{
  public class DataLayerSectionHandler : IConfigurationSectionHandler
  {
    private static TraceSwitch generalTraceSwitch = UnityLoggerSettings.applicationTraceSwitch;

    #region IConfigurationSectionHandler Members

    public object Create( object parent, object configContext, XmlNode section )
    {
      string functionName = "Calranex.Unity.BulkAdministrationManager.DataLayer.DataLayerSectionHandler.Create()";
      Trace.WriteLineIf( generalTraceSwitch.TraceVerbose, "Entering: " + functionName );
      try
      {
        DataLayerSettings settings = new DataLayerSettings();

        // A missing section is not an error: callers get an empty settings object with no
        // entities.
        if ( section == null ) return settings;

        foreach ( XmlNode node in section.ChildNodes )
        {
          // Only elements named exactly "entity" are read; other child nodes, such as comments or
          // whitespace, are skipped.
          if ( node.Name == "entity" )
          {
            EntitySettings entity = new EntitySettings( node );
            settings.AddEntity( entity );
          }
        }

        return settings;
      }
      catch ( System.Exception e )
      {
        throw new ConfigurationException( "Exception while loading DataLayer settings", e, section );
      }
      finally
      {
        Trace.WriteLineIf( generalTraceSwitch.TraceVerbose, " Exiting: " + functionName );
      }
    }
    #endregion
  }
}
