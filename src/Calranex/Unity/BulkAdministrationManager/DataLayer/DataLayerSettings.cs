/*
 * Holds the parsed data-layer configuration: a list of entities, each with an ordered list of
 * column mappings read from XML attributes. DataLayerSectionHandler fills DataLayerSettings
 * through AddEntity, and callers look entities up by name and use getColumnHeaders to build a CSV
 * header line from the exportable columns.
 */
using System.Collections;
using System.Xml;
using Calranex.Unity.BulkAdministrationManager.UtilityLibrary;

namespace Calranex.Unity.BulkAdministrationManager.DataLayer
{
  public class ColumnSettings
  {
    public string Name;
    public string View;
    public string Column;
    public bool IsExportable;
    public string CsvHeader;

    public ColumnSettings( XmlNode node )
    {
      Name = XmlHelper.GetAttributeValue( node, "name" );
      View = XmlHelper.GetAttributeValue( node, "view" );
      Column = XmlHelper.GetAttributeValue( node, "column" );
      // Only the exact attribute value "1" marks a column exportable; "true", "yes" or a missing
      // attribute all give false.
      IsExportable = ( XmlHelper.GetAttributeValue( node, "exportable" ) == "1" ) ? true : false;
      CsvHeader = XmlHelper.GetAttributeValue( node, "csvheader" );
    }
  }

  public class EntitySettings
  {
    private string entityName;
    private ArrayList columns = new ArrayList();

    public EntitySettings( XmlNode node )
    {
      entityName = XmlHelper.GetAttributeValue( node, "name" );

      XmlNode columns = node.SelectSingleNode( "columns" );
      // Columns are kept in document order, which sets the order of the CSV headers produced by
      // getColumnHeaders.
      foreach ( XmlNode column in columns.ChildNodes )
      {
        if ( column.Name == "column" )
        {
          ColumnSettings temp = new ColumnSettings( column );
          this.columns.Add( temp );
        }
      }
    }

    public string EntityName
    {
      get
      {
        return entityName;
      }
    }

    /// <summary>
    /// Joins the CsvHeader of every exportable column with commas, e.g. exportable headers "Name"
    /// and "Ext" give "Name,Ext,", which is trimmed to "Name,Ext".
    /// </summary>
    public string getColumnHeaders()
    {
      string columnHeaders = "";
      foreach ( ColumnSettings columnSetting in columns )
      {
        if ( columnSetting.IsExportable == true)
        {
          columnHeaders += columnSetting.CsvHeader + ",";
        }
      }
      // With no exportable columns the string is empty, and returning early avoids calling
      // Substring with a length of -1.
      if ( columnHeaders.Length == 0 ) return columnHeaders;
      return columnHeaders.Substring( 0, columnHeaders.Length - 1 );  //Removing the last comma
    }

    public ArrayList Columns
    {
      get 
      {
        return columns;
      }
    }
  }

  public class DataLayerSettings
  {
    private ArrayList entitySettings = new ArrayList();

    public DataLayerSettings()
    {
    }

    public void AddEntity( EntitySettings entity )
    {
      entitySettings.Add( entity );
    }

    public ArrayList EntitySettings
    {
      get
      {
        return entitySettings;
      }
    }

    /// <summary>
    /// Case-sensitive linear search that returns the first entity whose name matches, or null if
    /// none does; duplicate names after the first are never returned.
    /// </summary>
    public EntitySettings getEntitySettings( string entity )
    {
      foreach ( EntitySettings ret in entitySettings )
      {
        if ( ret.EntityName == entity )
        {
          return ret;
        }
      }

      return null;
    }
  }
}
